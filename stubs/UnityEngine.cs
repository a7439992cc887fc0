// Stand-in for the Unity engine, which these machines lack: only what the scripts in src/ call and
// what example/ needs to play the engine's part, kept plain. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object equals null and converts to false.
		public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => o != null;
		public override bool Equals (object other) => ReferenceEquals (this, other);
		public override int GetHashCode () => base.GetHashCode ();

		public static T Instantiate<T> (T original) where T : Object => (T)(Object)(original as GameObject).Clone ();
		public static void DontDestroyOnLoad (Object target) => (target as GameObject).keep = true;
		internal Object Copy () => (Object)MemberwiseClone ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		// The scripts pass true: inactive children count too.
		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			List<T> found = gameObject.components.OfType<T> ().ToList ();
			foreach (Transform child in transform) found.AddRange (child.GetComponentsInChildren<T> (includeInactive));
			return found.ToArray ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keep;
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) : this (name, true) {}

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			components.Add (transform = new Transform { gameObject = this });
			if (inScene) Engine.scene.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new () => Add (new T ());

		T Add<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			if (activeInHierarchy) Engine.Send (component, "Awake");
			return component;
		}

		// Calls the method on each script of this object, as a UI button does.
		public void SendMessage (string methodName)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) Engine.Send (script, methodName);
		}

		internal GameObject Clone ()
		{
			GameObject copy = new GameObject (name);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Skip (1)) copy.Add ((Component)component.Copy ());
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		// World values are the local ones: the scripts set them only on objects at the scene's root.
		public Vector3 position { get { return localPosition; } set { localPosition = value; } }
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public void SetParent (Transform newParent)
		{
			parent?.children.Remove (this);
			parent = newParent;
			newParent.children.Add (this);
		}

		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static float Distance (Vector2 a, Vector2 b) => MathF.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	// Holds the Euler angles it was made from.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler (Vector3 euler) => new Quaternion { eulerAngles = euler };
		public override string ToString () => eulerAngles.ToString ();
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine (message);
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// Set by example/ for the frame it runs.
	public static class Input
	{
		public static KeyCode keyDown;
		public static Touch[] touches = new Touch[0];
		public static bool GetKeyDown (KeyCode key) => keyDown == key;
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches [index];
	}

	public class Renderer : Behaviour {}
	public class Collider : Behaviour {}

	public class AudioSource : Behaviour
	{
		public void Play () => Debug.Log ("sound played");
	}

	/// <summary>
	/// Two states, idle and run: run while the bool isrun is set, a pass of it taking four frames.
	/// </summary>
	public class Animator : Behaviour
	{
		bool run;
		string state = "Base Layer.idle";
		float time;

		// The controller has the one bool, isrun.
		public void SetBool (string name, bool value)
		{
			if (name == "isrun") run = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) => new AnimatorStateInfo { fullName = state, normalizedTime = time };

		void Update ()
		{
			time = run && state == "Base Layer.run" ? time + 0.25f : 0;
			state = run ? "Base Layer.run" : "Base Layer.idle";
		}
	}

	public struct AnimatorStateInfo
	{
		internal string fullName;
		public float normalizedTime;
		public bool IsName (string name) => name == fullName;
	}

	// Loads a file:// URL at once; the yield that waits for it lasts a frame.
	public class WWW : IDisposable
	{
		public AssetBundle assetBundle;

		public WWW (string url)
		{
			string path = url.Remove (0, "file://".Length);
			if (File.Exists (path)) assetBundle = new AssetBundle (File.ReadAllLines (path));
		}

		public void Dispose () => assetBundle = null;
	}

	/// <summary>
	/// A text file, one asset a line: "GameObject NAME", "GameObject NAME Animator" for one that
	/// carries an Animator, or another type word and a name for an asset that is no GameObject.
	/// </summary>
	public class AssetBundle
	{
		Object[] assets;

		internal AssetBundle (string[] lines)
		{
			assets = lines.Select (line => line.Split (' ', StringSplitOptions.RemoveEmptyEntries)).Where (words => words.Length > 1).Select (words => {
				if (words [0] != "GameObject") return new Object { name = words [1] };
				GameObject asset = new GameObject (words [1], false);
				if (words.Skip (2).Contains ("Animator")) asset.AddComponent<Animator> ();
				return asset;
			}).ToArray ();
		}

		public Object[] LoadAllAssets () => assets;
		public void Unload (bool unloadAllLoadedObjects) => assets = null;
	}

	public static class JsonUtility
	{
		public static string ToJson (object obj) => JsonSerializer.Serialize (obj, obj.GetType (), new JsonSerializerOptions { IncludeFields = true });
	}

	// The phone app's activity: each call is printed.
	public class AndroidJavaObject
	{
		public void Call (string methodName, params object[] args) => Console.WriteLine ("android: " + methodName + "(" + string.Join (", ", args) + ")");
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) {}
		public T GetStatic<T> (string fieldName) => (T)(object)new AndroidJavaObject ();
	}

	/// <summary>
	/// The engine's own part, driven by example/: the objects of the current scene, the frame with
	/// Start, Update and coroutines, and the scene loaded at its end.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject> ();
		// Builds the named scene as its scene file would; set by example/.
		public static Action<string> buildScene;
		internal static string sceneToLoad;
		static readonly List<(Component owner, IEnumerator routine)> coroutines = new List<(Component, IEnumerator)> ();

		public static void Frame ()
		{
			var waiting = coroutines.ToList ();
			var live = scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<Behaviour> ().Where (b => b.enabled).ToList ();
			foreach (Behaviour b in live.Where (b => !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (Behaviour b in live.Where (b => b.enabled && b.gameObject.activeInHierarchy)) Send (b, "Update");
			foreach (var co in waiting) {
				if (co.owner.destroyed || !Step (co.routine)) coroutines.Remove (co);
			}
			if (sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				foreach (GameObject g in scene.Where (g => !g.keep).ToList ()) {
					scene.Remove (g);
					g.destroyed = true;
					g.components.ForEach (c => c.destroyed = true);
				}
				Console.WriteLine ("scene: " + name);
				buildScene (name);
			}
		}

		internal static void StartCoroutine (Component owner, IEnumerator routine)
		{
			if (Step (routine)) coroutines.Add ((owner, routine));
		}

		// An exception in a script is logged and the frame goes on.
		static bool Step (IEnumerator routine)
		{
			try { return routine.MoveNext (); }
			catch (Exception e) { Log (e); return false; }
		}

		internal static void Send (Component target, string method)
		{
			try { target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, null); }
			catch (TargetInvocationException e) { Log (e.InnerException); }
		}

		static void Log (Exception e) => Debug.LogError (e.GetType ().Name + ": " + e.Message);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Takes effect at the end of the frame.
		public static void LoadScene (string sceneName) => Engine.sceneToLoad = sceneName;
	}
}
