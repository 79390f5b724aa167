// Stand-in for the Unity engine's player loop, scene loading, Instantiate and Destroy, trigger
// physics and pointer input, plus the host's side of it: register and load scenes, run frames,
// move the pointer, and print one line for each thing a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Engine {
		public const float step = 1f / 30;
		public static Action<string> Print = Console.WriteLine;

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static bool building;
		internal static double time;
		static int frameCount;
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<(Object obj, double at)> destroys = new List<(Object, double)> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)> ();
		static int pendingScene = -1;
		internal static Scene activeScene;

		// The pointer: the host sets where it is and whether it is held before a frame.
		public static Vector3 pointer;
		public static bool pointerHeld;
		internal static bool pointerDown, pointerUp;
		internal static Vector3 pointerMove;
		static bool wasHeld;
		static Vector3 lastPointer;
		static GameObject mouseTarget;

		public static IEnumerable<GameObject> Objects { get { return objects.Where (o => !o.destroyed); } }
		public static IEnumerable<MonoBehaviour> Scripts (GameObject go) { return go.components.OfType<MonoBehaviour> (); }

		public static void Log (string line) {
			if (Print != null)
				Print (line);
		}

		public static string Path (GameObject go) {
			Transform p = go.transform.parent_;
			return p == null ? go.name : Path (p.go) + "/" + go.name;
		}

		// Everything goes, persistent objects too: a new game.
		public static void Reset () {
			foreach (GameObject go in objects.ToArray ())
				Kill (go);
			objects.Clear ();
			coroutines.Clear ();
			destroys.Clear ();
			touching.Clear ();
			scenes.Clear ();
			pendingScene = -1;
			time = 0;
			Time.timeScale = 1;
			RenderSettings.fog = false;
			pointerHeld = wasHeld = false;
			mouseTarget = null;
		}

		public static void RegisterScene (int index, string name, Action build) {
			scenes [index] = (name, build);
		}

		internal static void LoadScene (int index) { pendingScene = index; }

		// A prefab: kept out of the scene, it never runs; its copies do.
		public static void MakeAsset (GameObject root) {
			root.asset = true;
			objects.Remove (root);
			foreach (Transform t in root.transform.children)
				MakeAsset (t.go);
		}

		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds / step); i > 0; i--)
				Frame ();
		}

		// True when a scene was loaded at its end.
		public static bool Frame () {
			frameCount++;
			// deltaTime is a fixed 1/30 second scaled by timeScale, unlike Unity, where it is the
			// measured time of the frame.
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;

			foreach (MonoBehaviour mb in Behaviours ())
				if (mb.awoken && !mb.started && Runs (mb)) {
					mb.started = true;
					Send (mb, "Start");
				}
			Physics ();
			PointerEvents ();
			foreach (MonoBehaviour mb in Behaviours ())
				if (mb.started && Runs (mb))
					Send (mb, "Update");
			foreach (Coroutine c in coroutines.ToArray ())
				if (c.wait == 0 && c.frame < frameCount || c.wait == 1 && time >= c.until - 1e-6)
					Step (c);
			foreach (GameObject go in objects.ToArray ()) {
				Animator anim = go.GetComponent<Animator> ();
				if (anim != null && anim.enabled && go.activeInHierarchy)
					anim.Advance (Time.deltaTime);
			}
			foreach (MonoBehaviour mb in Behaviours ())
				if (mb.started && Runs (mb))
					Send (mb, "LateUpdate");
			foreach (Coroutine c in coroutines.ToArray ())
				if (c.wait == 2)
					Step (c);
			coroutines.RemoveAll (c => c.done);

			foreach (var d in destroys.ToArray ())
				if (d.at <= time + 1e-6) {
					destroys.Remove (d);
					Kill (d.obj);
				}
			if (pendingScene >= 0) {
				int index = pendingScene;
				pendingScene = -1;
				foreach (GameObject go in objects.ToArray ())
					if (go.transform.parent_ == null && !go.persistent)
						Kill (go);
				touching.Clear ();
				activeScene = new Scene { name = scenes [index].name, buildIndex = index };
				building = true;
				scenes [index].build ();
				building = false;
				foreach (GameObject go in objects.ToArray ())
					if (go.transform.parent_ == null)
						AwakeAll (go);
				Log ("scene " + index + " " + activeScene.name + " loaded");
				return true;
			}
			return false;
		}

		// Inactive objects and disabled scripts get no Start or updates.
		static bool Runs (MonoBehaviour mb) { return mb.enabled && mb.go.activeInHierarchy && !mb.destroyed; }

		static IEnumerable<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb)
						list.Add (mb);
			return list;
		}

		internal static void AwakeAll (GameObject go) {
			if (building || go.asset || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour mb && !mb.awoken) {
					mb.awoken = true;
					Send (mb, "Awake");
				}
			foreach (Transform t in go.transform.children.ToArray ())
				AwakeAll (t.go);
		}

		// Messages are found by name, private ones too, as the engine does.
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		static bool Send (MonoBehaviour mb, string message, params object[] args) {
			var key = (mb.GetType (), message, args.Length);
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = mb.GetType (); m == null && t != typeof (MonoBehaviour); t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == message && x.GetParameters ().Length == args.Length);
				methods [key] = m;
			}
			if (m == null)
				return false;
			object r = m.Invoke (mb, args);
			if (r is IEnumerator e)
				StartCoroutine (mb, e);
			return true;
		}

		public static void SendMessage (GameObject go, string message, params object[] args) {
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour mb && !mb.destroyed)
					Send (mb, message, args);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		static void Step (Coroutine c) {
			if (c.done)
				return;
			// A coroutine ends with its script or when its object goes inactive.
			if (c.owner.destroyed || !c.owner.go.activeInHierarchy || !c.routine.MoveNext ()) {
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			c.frame = frameCount;
			c.wait = 0;
			if (y is WaitForSeconds w) {
				c.wait = 1;
				c.until = time + w.seconds;
			} else if (y is WaitForEndOfFrame)
				c.wait = 2;
		}

		internal static void Destroy (Object obj, float t) {
			destroys.Add ((obj, time + t));
		}

		static void Kill (Object obj) {
			if (obj is GameObject go) {
				if (go.transform.parent_ != null)
					go.transform.parent_.children.Remove (go.transform);
				KillTree (go);
			} else if (obj is Component c && !c.destroyed) {
				c.destroyed = true;
				c.go.components.Remove (c);
			}
		}

		static void KillTree (GameObject go) {
			go.destroyed = true;
			objects.Remove (go);
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform t in go.transform.children)
				KillTree (t.go);
		}

		// Instantiate: a copy of the whole hierarchy; references inside it point at the copy.
		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<(Component from, Component to)> pairs = new List<(Component, Component)> ();
			GameObject copy = CloneTree (original, map, pairs);
			// Unlike Unity, whose copy takes only serialized fields, this copies private fields
			// too, all but those marked NonSerialized.
			foreach (var p in pairs)
				for (Type t = p.from.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if ((f.Attributes & FieldAttributes.NotSerialized) == 0)
							f.SetValue (p.to, Remap (f.GetValue (p.from), map));
			copy.transform.SetParent (parent);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			AwakeAll (copy);
			return copy;
		}

		static GameObject CloneTree (GameObject original, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			map [original] = copy;
			foreach (Component c in original.components) {
				Component n = c is Transform ? copy.transform : (Component)Activator.CreateInstance (c.GetType (), true);
				n.go = copy;
				if (!(c is Transform))
					copy.components.Add (n);
				map [c] = n;
				pairs.Add ((c, n));
			}
			foreach (Transform t in original.transform.children) {
				GameObject child = CloneTree (t.go, map, pairs);
				child.transform.parent_ = copy.transform;
				copy.transform.children.Add (child.transform);
			}
			return copy;
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			Object mapped;
			if (value is Object o)
				return map.TryGetValue (o, out mapped) ? mapped : o;
			if (value is Array a) {
				Array n = (Array)a.Clone ();
				for (int i = 0; i < n.Length; i++)
					n.SetValue (Remap (n.GetValue (i), map), i);
				return n;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				IList n = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list)
					n.Add (Remap (item, map));
				return n;
			}
			return value;
		}

		// Trigger physics: velocities move their objects, then every pair of enabled colliders of
		// active objects that begins to overlap gets OnTriggerEnter on both sides, once.
		static void Physics () {
			// Unlike Unity, a Rigidbody here has no gravity and no collisions: only its velocity
			// moves it.
			foreach (GameObject go in objects.ToArray ()) {
				Rigidbody rb = go.GetComponent<Rigidbody> ();
				if (rb != null && go.activeInHierarchy)
					go.transform.position += rb.velocity * Time.deltaTime;
			}
			// Unlike Unity, every pair that begins to overlap gets OnTriggerEnter without needing
			// isTrigger or any Rigidbody. Only box colliders count, their size ignores scale and
			// rotation, and no OnTriggerStay or OnTriggerExit is ever sent.
			List<BoxCollider> boxes = Boxes ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes [i], b = boxes [j];
					Rigidbody ra = Body (a.go), rb = Body (b.go);
					if (ra != null && ra == rb || !Overlap (a, b))
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)))
						continue;
					touching.Add ((a, b));
					// The first side's message may have put either away.
					if (Present (a, b))
						SendMessage (a.go, "OnTriggerEnter", b);
					if (Present (a, b))
						SendMessage (b.go, "OnTriggerEnter", a);
				}
			touching.IntersectWith (now);
		}

		static bool Present (Collider a, Collider b) {
			return a.go.activeInHierarchy && b.go.activeInHierarchy && !a.destroyed && !b.destroyed;
		}

		static List<BoxCollider> Boxes () {
			List<BoxCollider> boxes = new List<BoxCollider> ();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider box && box.enabled)
							boxes.Add (box);
			return boxes;
		}

		static Rigidbody Body (GameObject go) {
			for (Transform t = go.transform; t != null; t = t.parent_) {
				Rigidbody rb = t.go.GetComponent<Rigidbody> ();
				if (rb != null)
					return rb;
			}
			return null;
		}

		static bool Overlap (BoxCollider a, BoxCollider b) {
			Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
			Vector3 s = (a.size + b.size) / 2;
			return Math.Abs (d.x) < s.x && Math.Abs (d.y) < s.y && Math.Abs (d.z) < s.z;
		}

		// The nearest collider under the pointer gets the mouse messages, before the updates.
		static void PointerEvents () {
			pointerDown = pointerHeld && !wasHeld;
			pointerUp = !pointerHeld && wasHeld;
			pointerMove = pointerHeld && wasHeld ? pointer - lastPointer : Vector3.zero;
			wasHeld = pointerHeld;
			lastPointer = pointer;
			if (pointerDown) {
				BoxCollider hit = null;
				// Unlike Unity, which casts a ray from the camera through the screen point, this
				// takes the pointer as a world x and y. The box whose front face has the smallest
				// z wins, and of equal ones the first found.
				foreach (BoxCollider box in Boxes ()) {
					Vector3 d = pointer - box.transform.position - box.center;
					if (Math.Abs (d.x) < box.size.x / 2 && Math.Abs (d.y) < box.size.y / 2
						&& (hit == null || box.transform.position.z - box.size.z / 2 < hit.transform.position.z - hit.size.z / 2))
						hit = box;
				}
				mouseTarget = hit == null ? null : hit.go;
				if (mouseTarget != null)
					SendMessage (mouseTarget, "OnMouseDown");
			} else if (pointerHeld && mouseTarget != null && mouseTarget.activeInHierarchy)
				SendMessage (mouseTarget, "OnMouseDrag");
			if (pointerUp && mouseTarget != null) {
				if (mouseTarget.activeInHierarchy)
					SendMessage (mouseTarget, "OnMouseUp");
				mouseTarget = null;
			}
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		// The scene changes at the end of the frame.
		public static void LoadScene (int sceneBuildIndex) { Engine.LoadScene (sceneBuildIndex); }
		public static Scene GetActiveScene () { return Engine.activeScene; }
	}
}
