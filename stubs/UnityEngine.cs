// Stand-in for the Unity engine's object model: objects, game objects, components, transforms and
// the plain components the game's scripts touch. Only what src/ calls; Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) {
			if (!a || !b)
				return !a && !b;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			return Instantiate (original, position, rotation, null);
		}
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
			// Only game objects can be cloned here. Any other original fails the cast and throws,
			// whereas Unity clones a component's game object and returns the copy's matching
			// component.
			return (T)(Object)Engine.Clone ((GameObject)(Object)original, position, rotation, parent);
		}

		public static void Destroy (Object obj, float t = 0) { Engine.Destroy (obj, t); }
		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// The whole root is kept across loads here, even when a child is passed. Unity keeps
			// only root objects and warns when given a child.
			go.transform.root.gameObject.persistent = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool asset;
		internal bool persistent;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.go = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent_ == null || transform.parent_.go.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (value == active)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (!Engine.building && !asset && !destroyed)
				Engine.Log ((value ? "show " : "hide ") + Engine.Path (this));
			if (!was && activeInHierarchy)
				Engine.AwakeAll (this);
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components)
				if (c is T t)
					return t;
			return null;
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.go = this;
			components.Add (c);
			if (activeInHierarchy)
				Engine.AwakeAll (this);
			return c;
		}

		/// <summary>
		/// The name is matched whole. Unity also reads a name holding '/' as a path down the
		/// hierarchy; that finds nothing here unless some object bears that exact name.
		/// </summary>
		public static GameObject Find (string name) {
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy && !go.destroyed)
					return go;
			return null;
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T> () where T : class { return go.GetComponent<T> (); }
	}

	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform parent_;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parent_; } set { SetParent (value); } }
		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }

		public void SetParent (Transform p, bool worldPositionStays = true) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parent_ != null)
				parent_.children.Remove (this);
			parent_ = p;
			if (p != null)
				p.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 position {
			get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition; }
			set { localPosition = parent_ == null ? value : Quaternion.Inverse (parent_.rotation) * (value - parent_.position); }
		}
		public Quaternion rotation {
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse (parent_.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		// A direct child by name, active or not.
		public Transform Find (string name) {
			foreach (Transform t in children)
				if (t.name == name)
					return t;
			return null;
		}
		/// <summary>
		/// Neither form splits the name on '/' here, whereas Unity's Transform.Find follows such a
		/// name as a path of children.
		/// </summary>
		public Transform FindChild (string name) { return Find (name); }

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here: setting it calls no OnEnable or OnDisable, as Unity's property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int wait;	// 0 next frame, 1 scaled seconds, 2 end of frame
		internal double until;
		internal int frame;
		internal bool done;
	}
	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Input {
		public static Vector3 mousePosition { get { return Engine.pointer; } }
		/// <summary>
		/// The button argument is ignored, so every index reads the one pointer, whereas Unity
		/// tells left, right and middle apart.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return Engine.pointerDown; }
		public static bool GetMouseButton (int button) { return Engine.pointerHeld; }
		public static bool GetMouseButtonUp (int button) { return Engine.pointerUp; }
		// Horizontal and Vertical carry the pointer's movement this frame while it is held.
		public static float GetAxis (string axisName) {
			if (axisName == "Horizontal")
				return Engine.pointerMove.x;
			if (axisName == "Vertical")
				return Engine.pointerMove.y;
			// Any other axis name gives 0 here, whereas Unity throws for an axis that is not set
			// up.
			return 0;
		}
	}

	public static class Debug {
		public static void Log (object message) { Engine.Log ("log " + message); }
	}

	public static class Application {
		public static void OpenURL (string url) { Engine.Log ("url " + url); }
	}

	public static class RenderSettings {
		public static bool fog;
		public static float fogDensity;
		public static Color fogColor;
	}

	// Art placeholders: a name and no content.
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Shader : Object {
		/// <summary>
		/// Every name gives a new shader here, whereas Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find (string name) { return new Shader { name = name }; }
	}
	public class Material : Object {
		public Shader shader;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = new Material[0];
	}
	public class MeshRenderer : Renderer { }

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	// A box of size around the object's position, not turned with it.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Camera : Behaviour {
		public Shader replacementShader;
		public string replacementTag;
		// The screen shows world x and y unchanged; z is the depth.
		public Vector3 WorldToScreenPoint (Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
		public void SetReplacementShader (Shader shader, string replacementTag) {
			replacementShader = shader;
			this.replacementTag = replacementTag;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		bool muted;

		public bool mute {
			get { return muted; }
			set {
				if (value != muted)
					Engine.Log ((value ? "mute " : "unmute ") + Engine.Path (go) + (isPlaying && !value ? " playing " + clip.name : ""));
				muted = value;
			}
		}
		public void Play () {
			isPlaying = true;
			if (!muted)
				Engine.Log ("play " + Engine.Path (go) + " " + clip.name);
		}
		public void PlayOneShot (AudioClip sound) {
			if (!muted)
				Engine.Log ("play " + Engine.Path (go) + " " + sound.name);
		}
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName (string name) { return state == name; }
	}

	// Plays states by name; the host gives each state the events its clip would send, by time.
	public class Animator : Behaviour {
		public float speed = 1;
		public Dictionary<string, (float time, string method)[]> clips = new Dictionary<string, (float, string)[]> ();
		internal string state;
		internal float stateTime;
		internal int nextEvent;
		internal int plays;

		public void Play (string stateName) {
			state = stateName;
			stateTime = 0;
			nextEvent = 0;
			plays++;
			Engine.Log ("anim " + Engine.Path (go) + " " + stateName);
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) {
			return new AnimatorStateInfo { state = state };
		}

		internal void Advance (float delta) {
			(float time, string method)[] events;
			if (state == null || !clips.TryGetValue (state, out events))
				return;
			stateTime += delta * speed;
			int playing = plays;
			while (nextEvent < events.Length && events [nextEvent].time <= stateTime && playing == plays) {
				string method = events [nextEvent].method;
				nextEvent++;
				Engine.SendMessage (go, method);
			}
		}
	}
}
