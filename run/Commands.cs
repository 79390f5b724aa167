// The commands the start takes, each followed by one frame: a tapped button
// (<script> <method> [number]), drag <piece> [<spot>], swipe <dx> <dy>, wait <seconds> and
// show <object>.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Commands {
	const int moveFrames = 10;

	// A new game: every scene registered, the menu loaded and started.
	public static void Begin () {
		Engine.Reset ();
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Engine.Frame ();
		Engine.Frame ();
	}

	public static void Execute (string line) {
		string[] words = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words [0] == "wait" && words.Length == 2)
			Engine.Run (Number (words [1]));
		else if (words [0] == "drag" && words.Length >= 2)
			Drag (words [1], words.Length > 2 ? words [2] : words [1]);
		else if (words [0] == "swipe" && words.Length == 3)
			Swipe (Number (words [1]), Number (words [2]));
		else if (words [0] == "show")
			Show (line.Trim ().Substring (4).Trim ());
		else if (words.Length == 2 || words.Length == 3)
			Tap (words [0], words [1], words.Length == 3 ? words [2] : null);
		else
			Engine.Log ("unknown command: " + line);
		// A scene that loads at the end of that frame gets its first frame too.
		if (Engine.Frame ())
			Engine.Frame ();
	}

	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	static void Tap (string script, string method, string number) {
		MonoBehaviour target = Engine.Objects.SelectMany (Engine.Scripts)
			.FirstOrDefault (b => b.GetType ().Name == script);
		MethodInfo m = target == null ? null : target.GetType ().GetMethods ()
			.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == (number == null ? 0 : 1));
		if (m == null) {
			Engine.Log ("no " + script + " " + method + " in this scene");
			return;
		}
		m.Invoke (target, number == null ? new object[0] : new object[] { int.Parse (number) });
	}

	// Presses on the piece, moves it to the spot of piece <spot> on the finished model, releases.
	static void Drag (string piece, string spot) {
		GameObject from = Engine.Objects.FirstOrDefault (o => o.name == piece && o.activeInHierarchy && o.GetComponent<lb_drag> () != null);
		GameObject to = Engine.Objects.FirstOrDefault (o => o.name == spot && o.activeInHierarchy && o.transform.parent.parent != null
			&& o.transform.parent.parent.name == "robotDone");
		if (from == null || to == null) {
			Engine.Log ("no piece " + piece + " or spot " + spot + " to drag to");
			return;
		}
		Move (from.transform.position, to.transform.GetChild (0).position);
	}

	// Presses on empty space and moves by dx, dy.
	static void Swipe (float dx, float dy) {
		Vector3 start = new Vector3 (-1000, -1000, 0);
		Move (start, start + new Vector3 (dx, dy, 0));
	}

	static void Move (Vector3 from, Vector3 to) {
		Engine.pointer = from;
		Engine.pointerHeld = true;
		Engine.Frame ();
		for (int i = 1; i <= moveFrames; i++) {
			Engine.pointer = Vector3.Lerp (from, to, (float)i / moveFrames);
			Engine.Frame ();
		}
		Engine.Frame ();
		Engine.Frame ();
		Engine.pointerHeld = false;
	}

	// The object's active state, position, and its scripts' public number and bool fields.
	static void Show (string name) {
		GameObject go = Engine.Objects.OrderBy (o => !o.activeInHierarchy).FirstOrDefault (o => o.name == name);
		if (go == null) {
			Engine.Log ("no object " + name);
			return;
		}
		string text = Engine.Path (go) + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position;
		foreach (MonoBehaviour mb in Engine.Scripts (go)) {
			text += "\n  " + mb.GetType ().Name + ":";
			foreach (FieldInfo f in mb.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof (int) || f.FieldType == typeof (float) || f.FieldType == typeof (bool))
					text += " " + f.Name + "=" + Convert.ToString (f.GetValue (mb), CultureInfo.InvariantCulture);
		}
		Engine.Log (text);
	}
}
