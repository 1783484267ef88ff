// Stand-in for the Unity engine's core (UnityEngine): objects, components, coroutines, resources,
// scenes, time and input, with Unity's life cycle but no rendering, physics or sound.
// Engine is the host's side of it: the player registers assets and a scene builder, and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead (Object o) => o is null || o.destroyed;
		public static bool operator == (Object a, Object b) => Dead (a) ? Dead (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => this == other as Object;
		public override int GetHashCode () => base.GetHashCode ();

		public static void Destroy (Object obj, float t = 0) => Engine.doomed.Add ((obj, Time.time + t));

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be cloned in this stub: passing a component fails at this
			// cast. Unity instead clones the component's object and returns the copy of that
			// component.
			GameObject copy = Engine.Clone (original as GameObject, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Here SetActive only flips the flag and never calls OnEnable or OnDisable, as Unity does;
		/// a first activation also leaves Awake to the next Frame instead of calling it at once.
		/// </summary>
		public void SetActive (bool value) => active = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		/// <summary>
		/// A behaviour added here gets Awake at the next Frame, not during AddComponent as in
		/// Unity.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () => (T)Attach (new T ());

		internal Component Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
			{
				MethodInfo m = c.GetType ().GetMethod (methodName, Engine.Flags);
				m?.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { value });
			}
		}

		public static GameObject Find (string name) => Engine.Active ().FirstOrDefault (g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Active ().Where (g => g.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public void SendMessage (string methodName, object value) => gameObject.SendMessage (methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (string methodName) =>
			StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, Engine.Flags).Invoke (this, null));

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}
	}

	/// <summary>Positions are world positions: no parent maths, so local values are the same ones.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public void Translate (Vector3 translation) => position += rotation * translation;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object waitingFor;
		float until;
		int steppedAt;

		internal bool Ready => steppedAt < Engine.frame && waitingFor switch
		{
			AsyncOperation operation => operation.isDone,
			Coroutine other => other.done,
			_ => Time.time >= until
		};

		internal void Step ()
		{
			steppedAt = Engine.frame;
			try
			{
				done = !routine.MoveNext ();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine (e);
				done = true;
			}
			waitingFor = done ? null : routine.Current;
			until = waitingFor is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>
	/// In this stub a path that is not registered gives a new empty GameObject, stored under that
	/// path; Unity's Resources.Load returns null.
	/// </summary>
	public static class Resources
	{
		/// <summary>As in Unity, a MonoBehaviour's constructor or field initialisers may not load.</summary>
		public static Object Load (string path) =>
			new System.Diagnostics.StackTrace ().GetFrames ().Any (f => f.GetMethod () is ConstructorInfo c && c.DeclaringType.IsSubclassOf (typeof (MonoBehaviour)))
				? throw new InvalidOperationException ("Load is not allowed to be called from a MonoBehaviour constructor: call it in Awake or Start")
				: Engine.assets.TryGetValue (path, out Object asset) ? asset : Engine.assets[path] = Engine.Asset (new GameObject (path));
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) => Engine.pendingLevel = index;

		public static AsyncOperation LoadLevelAsync (int index)
		{
			LoadLevel (index);
			return Engine.loading = new AsyncOperation ();
		}

		public static void Quit () => Engine.Stopped = true;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame lasts a fixed 0.02 seconds here, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	/// <summary>The host sets anyKey, the button pressed and the touches for one frame.</summary>
	public static class Input
	{
		public static bool anyKey;
		public static string buttonDown;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
		public static bool GetButtonDown (string buttonName) => buttonDown == buttonName;
	}

	public struct Touch
	{
		public Vector2 deltaPosition;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	/// <summary>The host's side: assets, the scene builder and the frame loop.</summary>
	public static class Engine
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();
		internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();
		internal static int frame, pendingLevel = -1;
		internal static AsyncOperation loading;

		/// <summary>Builds scene i from nothing: the player's part.</summary>
		public static Action<int> Builder;
		public static bool Stopped;

		public static IEnumerable<GameObject> Objects => scene;
		internal static IEnumerable<GameObject> Active () => scene.Where (g => g.activeInHierarchy);

		public static void Register (string path, Object asset)
		{
			if (asset is GameObject prefab)
			{
				Asset (prefab);
			}
			assets[path] = asset;
		}

		/// <summary>Takes an object and its children out of the scene, as a prefab outside every scene.</summary>
		public static GameObject Asset (GameObject prefab)
		{
			scene.Remove (prefab);
			foreach (Transform child in prefab.transform.children)
			{
				Asset (child.gameObject);
			}
			return prefab;
		}

		internal static GameObject Clone (GameObject original, Transform parent)
		{
			var copy = new GameObject (parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
			copy.SetActive (original.activeSelf);
			copy.transform.parent = parent;
			foreach (Component c in original.components)
			{
				Component made = c is Transform ? copy.transform : copy.Attach ((Component)Activator.CreateInstance (c.GetType ()));
				foreach (FieldInfo f in c.GetType ().GetFields (Flags).Where (f => f.IsPublic || f.IsDefined (typeof (SerializeField))))
				{
					f.SetValue (made, f.GetValue (c));
				}
			}
			foreach (Transform child in original.transform.children)
			{
				Clone (child.gameObject, copy.transform);
			}
			return copy;
		}

		/// <summary>Starts afresh at scene i, with Unity's default social platform.</summary>
		public static void Boot (int level)
		{
			Stopped = false;
			Social.Active = null;
			LoadScene (level);
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / Time.deltaTime) && !Stopped; i++)
			{
				Frame ();
			}
		}

		public static void Frame ()
		{
			frame++;
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.awoken))
			{
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.enabled && !b.started))
			{
				b.started = true;
				if (Call (b, "Start") is IEnumerator routine)
				{
					b.StartCoroutine (routine);
				}
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.enabled && b.started))
			{
				Call (b, "Update");
			}
			foreach (Coroutine c in routines.ToArray ().Where (c => !c.owner.destroyed && !c.done && c.Ready))
			{
				c.Step ();
			}
			routines.RemoveAll (c => c.done || c.owner.destroyed);
			foreach (var d in doomed.Where (d => d.at <= Time.time).ToArray ())
			{
				doomed.Remove (d);
				Kill (d.obj);
			}
			if (pendingLevel >= 0)
			{
				LoadScene (pendingLevel);
			}
			Input.anyKey = false;
			Input.buttonDown = null;
			Input.touches = new Touch[0];
			Time.time += Time.deltaTime;
		}

		/// <summary>The behaviours of active objects, each checked again when its turn comes.</summary>
		static IEnumerable<MonoBehaviour> Behaviours () =>
			Active ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ()
				.Where (b => !b.destroyed && b.gameObject.activeInHierarchy);

		static object Call (MonoBehaviour behaviour, string message)
		{
			var key = (behaviour.GetType (), message);
			if (!messages.TryGetValue (key, out MethodInfo method))
			{
				messages[key] = method = key.Item1.GetMethod (message, Flags, Type.EmptyTypes);
			}
			try
			{
				return method?.Invoke (behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine (e.InnerException);
				return null;
			}
		}

		static void LoadScene (int level)
		{
			pendingLevel = -1;
			foreach (GameObject g in scene.ToArray ())
			{
				Kill (g);
			}
			Application.loadedLevel = level;
			Builder (level);
			if (loading != null)
			{
				loading.isDone = true;
			}
			Console.WriteLine ("scene " + level);
		}

		static void Kill (Object obj)
		{
			if (obj == null)
			{
				return;
			}
			if (obj is Component component)
			{
				component.gameObject.components.Remove (component);
				End (component);
				return;
			}
			var g = (GameObject)obj;
			g.destroyed = true;
			foreach (Transform child in g.transform.children.ToArray ())
			{
				Kill (child.gameObject);
			}
			foreach (Component c in g.components)
			{
				End (c);
			}
			g.transform.parent = null;
			scene.Remove (g);
		}

		static void End (Component component)
		{
			component.destroyed = true;
			// Only OnDestroy is sent here; Unity also calls OnDisable on an enabled behaviour that
			// is being destroyed.
			if (component is MonoBehaviour { awoken: true } b)
			{
				Call (b, "OnDestroy");
			}
		}
	}
}
