// The start: the host's part. It builds and registers the four scenes, loads the menu and runs
// frames, one command a line from standard input, until the input ends.
using System;

public static class Program {
	public static void Main () {
		Commands.Begin ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Commands.Execute (line);
	}
}
