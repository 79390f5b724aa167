// Drives the game as the start does: the scenes run/ builds, the commands it takes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Game {
	public static List<string> Lines = new List<string> ();

	public static void Start () {
		Lines = new List<string> ();
		Engine.Print = Lines.Add;
		UnityEngine.Random.InitState (7);
		Commands.Begin ();
	}

	public static void Do (params string[] commands) {
		foreach (string c in commands)
			Commands.Execute (c);
	}

	public static void Wait (float seconds) { Engine.Run (seconds); }

	public static void Until (Func<bool> done, float seconds = 60) {
		for (int i = 0; i < seconds / Engine.step && !done (); i++)
			Engine.Frame ();
		Assert.True (done ());
	}

	public static GameObject Obj (string path) { return Engine.Objects.FirstOrDefault (o => Engine.Path (o) == path); }
	public static bool Active (string path) { return Obj (path).activeInHierarchy; }
	public static bool Saw (string line) { return Lines.Contains (line); }

	public static void At (string path, float x, float y) {
		Vector3 p = Obj (path).transform.position;
		Assert.True (Math.Abs (p.x - x) < 0.01f && Math.Abs (p.y - y) < 0.01f, path + " is at " + p);
	}

	// The largest difference of two sets of angles, in degrees.
	public static float Apart (Vector3 a, Vector3 b) {
		float most = 0;
		foreach (float d in new[] { a.x - b.x, a.y - b.y, a.z - b.z })
			most = Math.Max (most, Math.Abs (((d % 360) + 540) % 360 - 180));
		return most;
	}

	// Into the match with the player's robot (1, the assembly scene's default) and the side that
	// won rock-paper-scissors, then on to the opening of round 1.
	public static gameControll Match (bool playerFirst) {
		Start ();
		Do ("menuControll buttonClick 0", "controll_laprap buttonClickNext");
		gameControll.playerFirst = playerFirst;
		Do ("diceControll btnUiClick 6");
		Until (() => !gameControll.instance.pausing);
		return gameControll.instance;
	}

	// Runs until it is the player's turn and the player may act.
	public static void PlayerTurn (gameControll g) {
		Until (() => g.turnPlayer && !g.pausing && !g.endround && !g.player.this_turn && g.uiControll.timeRun.activeSelf);
	}
}
