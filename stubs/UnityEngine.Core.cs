// Stands in for the core of the engine: objects, game objects, components, transforms, the
// lifecycle messages, coroutines, scene loading, time, input and physics. The host drives it all
// through EngineHost: it builds the scenes, runs the frames and says what is touched and aimed at.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string n;
		internal bool destroyed;
		public virtual string name { get { return n; } set { n = value; } }

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) { return (object)a == b || (b is null ? a.destroyed : a is null && b.destroyed); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { EngineHost.doomed.Add(o); }
		public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).keep = true; }
		public static T Instantiate<T>(T original) where T : Object { return EngineHost.Clone(original, original is GameObject g ? g.transform : ((Component)(Object)original).transform); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, null, position, rotation); }
		public static T[] FindObjectsOfType<T>() where T : Object { return EngineHost.comps.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).OfType<T>().ToArray(); }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool self = true, keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name = "New Game Object") { this.name = name; EngineHost.objects.Add(this); Add(typeof(Transform)); }

		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.p is null || transform.p.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool v)
		{
			bool was = activeInHierarchy;
			self = v;
			if (was != activeInHierarchy) EngineHost.Activate(this, v);
		}

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }
		internal Component Add(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			if (c is Transform r)
			{
				Transform o = transform;
				if (o != null)
				{
					// A RectTransform takes the place of the plain Transform.
					r.localPosition = o.localPosition; r.localRotation = o.localRotation; r.localScale = o.localScale;
					r.kids = o.kids; r.kids.ForEach(k => k.p = r);
					if (o.p is not null) o.p.kids[o.p.kids.IndexOf(o)] = r;
					r.p = o.p;
					comps.Remove(o);
					o.destroyed = true;
				}
				transform = r;
				comps.Insert(0, r);
			}
			else comps.Add(c);
			EngineHost.comps.Add(c);
			EngineHost.Made(c);
			return c;
		}

		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
		// Active objects only, this one first, then its children depth first.
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return activeInHierarchy ? Tree(true).SelectMany(g => g.comps.OfType<T>()).ToArray() : new T[0]; }
		// This object and its descendants (the active ones only when active).
		internal IEnumerable<GameObject> Tree(bool active) { return new[] { this }.Concat(transform.kids.Where(k => !active || k.gameObject.self).SelectMany(k => k.gameObject.Tree(active))); }
		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// This matches the whole name among active objects, whereas Unity's also takes a path such
		/// as "a/b" down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return EngineHost.FindActive(name); }
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) EngineHost.Send(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// This returns nothing here, whereas Unity's returns a Coroutine that StopCoroutine can
		/// take.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { EngineHost.Begin(this, null, routine, false); }
		public void StartCoroutine(string methodName) { EngineHost.Begin(this, methodName, (IEnumerator)EngineHost.Send(this, methodName), false); }
		// Stops every coroutine started under that name, the one that calls it too.
		public void StopCoroutine(string methodName) { EngineHost.Stop(this, methodName, false); }
		public void Invoke(string methodName, float time) { EngineHost.Begin(this, null, Later(methodName, time), true); }
		IEnumerator Later(string m, float t)
		{
			yield return new WaitForSeconds(t);
			EngineHost.Send(this, m);
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds
	{
		internal float s;
		public WaitForSeconds(float seconds) { s = seconds; }
	}

	public class AsyncOperation { }

	// Scale does not enter world positions.
	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return p is null ? localPosition : p.position + p.rotation * localPosition; }
			set { localPosition = p is null ? value : Quaternion.Inverse(p.rotation) * (value - p.position); }
		}
		public Quaternion rotation
		{
			get { return p is null ? localRotation : p.rotation * localRotation; }
			set { localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }

		public Transform parent { get { return p; } set { SetParent(value); } }
		// Keeps the world position and rotation; the child goes last.
		public void SetParent(Transform t)
		{
			Vector3 v = position;
			Quaternion r = rotation;
			bool was = gameObject.activeInHierarchy;
			Attach(t);
			position = v;
			rotation = r;
			if (was != gameObject.activeInHierarchy) EngineHost.Activate(gameObject, !was);
		}
		internal void Attach(Transform t)
		{
			p?.kids.Remove(this);
			p = t;
			t?.kids.Add(this);
		}

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		// A path of child names split by '/'; inactive children are found too.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string s in n.Split('/'))
				if (s != "" && (t = t.kids.Find(k => k.name == s)) is null) break;
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }
	}

	public class RectTransform : Transform { public Vector2 sizeDelta; }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
		// The first enabled camera tagged MainCamera on an active object.
		public static Camera main { get { return EngineHost.comps.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.on && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy); } }
		/// <summary>
		/// The screen point is ignored: the ray always starts at the camera and runs along its
		/// forward, unlike Unity, which casts through that point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos) { return new Ray(transform.position, transform.forward); }
	}

	public class AudioListener : Behaviour { }

	/// <summary>
	/// Colliders never touch each other here: isTrigger has no effect, and trigger messages come
	/// only from EngineHost.Trigger.
	/// </summary>
	public class Collider : Component { public bool enabled = true, isTrigger; }
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	/// <summary>
	/// Nothing moves a Rigidbody here. Unlike Unity, no gravity or forces are simulated, and
	/// isKinematic and constraints are only stored.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	[Flags]
	public enum RigidbodyConstraints { FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	// Moves its transform. The height of the first move's start is the ground: a move that ends at
	// or below it stops there and is grounded.
	public class CharacterController : Collider
	{
		float ground = float.NaN;
		public bool isGrounded { get; private set; }
		public void Move(Vector3 motion)
		{
			Vector3 v = transform.position;
			if (float.IsNaN(ground)) ground = v.y;
			v += motion;
			isGrounded = v.y <= ground;
			if (isGrounded) v.y = ground;
			transform.position = v;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider?.transform; } }
	}

	// Every ray hits what the host aims at (or taps), whatever its direction, if that point lies
	// within its length.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = Hit(ray, maxDistance); return hitInfo.collider != null; }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			RaycastHit h = Hit(ray, maxDistance);
			return h.collider != null ? new[] { h } : new RaycastHit[0];
		}

		static RaycastHit Hit(Ray ray, float maxDistance)
		{
			RaycastHit h = EngineHost.Hit();
			return Vector3.Distance(ray.origin, h.point) <= maxDistance ? h : default(RaycastHit);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame lasts the fixed FrameTime scaled by timeScale, so at timeScale 0.5 deltaTime
		/// is 0.01. Unity measures each frame instead.
		/// </summary>
		public static float deltaTime { get { return EngineHost.FrameTime * timeScale; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// This is always the screen centre, unlike Unity, where it follows the pointer.
		/// </summary>
		public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }
		/// <summary>
		/// An axis never set gives 0 here, unlike Unity, which throws for an axis not set up in its
		/// input settings.
		/// </summary>
		public static float GetAxis(string axisName) { axes.TryGetValue(axisName, out float v); return v; }
		/// <summary>
		/// These are true only in the frame that EngineHost.Tap runs, and only for Fire1 or button
		/// 0, whereas Unity reads the real buttons.
		/// </summary>
		public static bool GetButtonUp(string buttonName) { return EngineHost.tap && buttonName == "Fire1"; }
		public static bool GetMouseButtonDown(int button) { return EngineHost.tap && button == 0; }
	}

	// The host's side of the engine.
	public static class EngineHost
	{
		public const float FrameTime = 0.02f;
		public static int frameCount;
		public static int sceneLoads;                    // how many scenes have been loaded
		public static bool Building;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> comps = new List<Component>();
		internal static List<Object> doomed = new List<Object>();
		internal static bool tap;
		static List<Component> fresh = new List<Component>();
		static List<Co> cos = new List<Co>();
		static Dictionary<(Type, string, int), MethodInfo> found = new Dictionary<(Type, string, int), MethodInfo>();
		static GameObject aim, tapped;
		static Vector3 aimAt;
		static int depth;
		static string load;

		class Co
		{
			public MonoBehaviour b;
			public string name;
			public bool invoke, dead;
			public double left;
			public int frame;
			public Stack<IEnumerator> s = new Stack<IEnumerator>();
		}

		public static void BeginBuild() { Building = true; }
		public static void EndBuild()
		{
			Building = false;
			List<Component> l = fresh;
			fresh = new List<Component>();
			Wake(l);
		}

		public static void Frame()
		{
			frameCount++;
			Run(() =>
			{
				foreach (Component c in comps.ToArray())
					if (c is MonoBehaviour m && m.awoken && !m.started && m.on && !m.destroyed && m.gameObject.activeInHierarchy)
					{
						m.started = true;
						Send(m, "Start");
					}
				// FixedUpdate runs exactly once per frame while timeScale is above 0, whereas
				// Unity may run it zero or several times in a frame.
				if (Time.timeScale > 0) Each("FixedUpdate");
				Each("Update");
				foreach (Co c in cos.ToArray())
					if (!c.dead && c.frame != frameCount && (c.left -= Time.deltaTime) <= 1e-4f) Step(c);
				cos.RemoveAll(c => c.dead);
				Each("LateUpdate");
			});
			Time.time += Time.deltaTime;
			tap = false;
			tapped = null;
		}

		public static void Wait(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Frame();
		}

		public static GameObject Find(string name) { return objects.Find(g => !g.destroyed && g.name == name); }
		public static GameObject FindActive(string name) { return objects.Find(g => !g.destroyed && g.name == name && g.activeInHierarchy); }

		public static void SetAim(GameObject target, Vector3 point) { aim = target; aimAt = point; }
		public static void Tap(GameObject target)
		{
			tap = true;
			tapped = target;
			Frame();
		}
		public static void SetAxis(string axis, float v) { Input.axes[axis] = v; }
		public static void Look(float dx, float dy)
		{
			Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f), m = new Vector2(c.x + dx, c.y + dy);
			float x = Input.GetAxis("Mouse X"), y = Input.GetAxis("Mouse Y");
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = c } };
			Frame();
			SetAxis("Mouse X", dx); SetAxis("Mouse Y", dy);
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = m } };
			Frame();
			SetAxis("Mouse X", x); SetAxis("Mouse Y", y);
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = m } };
			Frame();
			Input.touches = new Touch[0];
		}

		public static void Trigger(GameObject target, GameObject player, bool enter)
		{
			string m = enter ? "OnTriggerEnter" : "OnTriggerExit";
			Collider t = Col(target), p = Col(player);
			Run(() =>
			{
				Tell(new[] { target }, m, p);
				Tell(player.Tree(false).ToArray(), m, t);
			});
		}
		public static void SendApplicationPause(bool p) { Run(() => Tell(objects.ToArray(), "OnApplicationPause", p)); }
		public static void SendApplicationFocus(bool f) { Run(() => Tell(objects.ToArray(), "OnApplicationFocus", f)); }

		// Calls the most derived method so named with as many parameters as args, converting each
		// (a GameObject by its name); Destroys and a scene load then happen as at a frame's end.
		public static void Call(Component c, string method, params string[] args)
		{
			MethodInfo m = Method(c.GetType(), method, args.Length);
			ParameterInfo[] p = m.GetParameters();
			object[] v = new object[args.Length];
			for (int i = 0; i < v.Length; i++)
			{
				Type t = p[i].ParameterType;
				v[i] = t == typeof(GameObject) ? Find(args[i]) : t.IsEnum ? Enum.Parse(t, args[i]) : Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture);
			}
			Run(() => Invoke(m, c, v));
		}

		internal static void Load(string scene) { if (depth > 0) load = scene; else Run(() => load = scene); }

		// Runs a, then, unless inside another run, the Destroys asked for and a scene load.
		static void Run(Action a)
		{
			depth++;
			a();
			depth--;
			if (depth > 0) return;
			for (; ; )
			{
				while (doomed.Count > 0)
				{
					Object o = doomed[0];
					doomed.RemoveAt(0);
					Kill(o);
				}
				if (load == null) break;
				string n = load;
				load = null;
				sceneLoads++;
				depth++;
				foreach (GameObject g in objects.ToArray())
					if (g.transform.p is null && !g.keep) Kill(g);
				BeginBuild();
				SceneManagement.SceneManager.scenes[n]();
				EndBuild();
				depth--;
			}
			objects.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
		}

		static void Kill(Object o)
		{
			if (o == null) return;
			if (o is GameObject g)
			{
				foreach (Transform k in g.transform.kids.ToArray()) Kill(k.gameObject);
				foreach (Component c in g.comps.ToArray()) Kill(c);
				g.transform.Attach(null);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour m)
				{
					if (m.awoken && m.on && m.gameObject.activeInHierarchy) Send(m, "OnDisable");
					if (m.awoken) Send(m, "OnDestroy");
					Stop(m, null, true);
				}
				c.gameObject.comps.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void Made(Component c)
		{
			if (Building) fresh.Add(c);
			else Wake(new List<Component> { c });
		}

		// Fills null public strings with "", then Awake and OnEnable on active objects.
		static void Wake(List<Component> l)
		{
			foreach (Component c in l)
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
			foreach (Component c in l)
				if (c is MonoBehaviour m && !m.destroyed && m.gameObject.activeInHierarchy) Awake(m);
		}

		static void Awake(MonoBehaviour m)
		{
			if (m.awoken) return;
			m.awoken = true;
			Send(m, "Awake");
			if (m.on && m.gameObject.activeInHierarchy) Send(m, "OnEnable");
		}

		// g became active or inactive in the hierarchy: its components and its active children's
		// get Awake (once) or OnEnable, or OnDisable with their coroutines stopped.
		internal static void Activate(GameObject g, bool on)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour m)
				{
					if (!on)
					{
						if (m.awoken && m.on) Send(m, "OnDisable");
						Stop(m, null, false);
					}
					else if (!m.awoken) { if (!Building) Awake(m); }
					else if (m.on) Send(m, "OnEnable");
				}
			foreach (Transform k in g.transform.kids.ToArray())
				if (k.gameObject.self) Activate(k.gameObject, on);
		}

		static void Each(string msg)
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour m && m.started && m.on && !m.destroyed && m.gameObject.activeInHierarchy) Send(m, msg);
		}

		static void Tell(GameObject[] l, string msg, object arg)
		{
			foreach (GameObject g in l)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.comps.ToArray())
						if (c is MonoBehaviour m && m.awoken) Send(m, msg, arg);
		}

		static Collider Col(GameObject g) { return g.GetComponent<Collider>() ?? g.AddComponent<Collider>(); }

		internal static RaycastHit Hit()
		{
			GameObject g = tap && tapped != null ? tapped : aim;
			if (g == null || !g.activeInHierarchy) return default(RaycastHit);
			Collider c = Col(g);
			return c.enabled ? new RaycastHit { collider = c, point = g == tapped ? g.transform.position : aimAt } : default(RaycastHit);
		}

		// The most derived method so named, public or not (with n parameters when n >= 0).
		internal static MethodInfo Method(Type t, string name, int n = -1)
		{
			if (found.TryGetValue((t, name, n), out MethodInfo m)) return m;
			for (Type x = t; m == null && x != null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(i => i.Name == name && (n < 0 || i.GetParameters().Length == n));
			return found[(t, name, n)] = m;
		}

		// Calls a message if the component has it; an exception is printed and the game goes on.
		internal static object Send(MonoBehaviour b, string msg, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), msg);
			return m == null ? null : Invoke(m, b, args);
		}

		static object Invoke(MethodInfo m, object o, object[] args)
		{
			try { return m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Console.WriteLine(e); return null; }
		}

		// Runs a new coroutine to its first yield; on an inactive object it does not start.
		internal static void Begin(MonoBehaviour b, string name, IEnumerator e, bool invoke)
		{
			if (!invoke && !b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return;
			}
			Co c = new Co { b = b, name = name, invoke = invoke };
			c.s.Push(e);
			cos.Add(c);
			Step(c);
		}

		// Stops b's coroutines: those started under name, or (name null) all of them, with the
		// Invokes too when all.
		internal static void Stop(MonoBehaviour b, string name, bool all)
		{
			foreach (Co c in cos)
				if (c.b == (object)b && (name == null ? all || !c.invoke : c.name == name)) c.dead = true;
		}

		// Resumes c until it waits: null or a finished request waits a frame, WaitForSeconds its
		// scaled time, an IEnumerator runs inside it.
		static void Step(Co c)
		{
			while (!c.dead)
			{
				IEnumerator e = c.s.Peek();
				try
				{
					if (!e.MoveNext())
					{
						c.s.Pop();
						c.dead = c.s.Count == 0;
						continue;
					}
				}
				catch (Exception x) { Console.WriteLine(x); c.dead = true; return; }
				if (e.Current is IEnumerator n) c.s.Push(n);
				else
				{
					c.left = e.Current is WaitForSeconds w ? w.s : 0;
					c.frame = frameCount;
					return;
				}
			}
		}

		// A deep copy of the original's object: public and [SerializeField] fields copied, references
		// into the copy's hierarchy turned into the copies; the root placed at (pos, rot) or where
		// the original's transform (at) is.
		internal static T Clone<T>(T o, Transform at, Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion)) where T : Object
		{
			bool b = Building;
			int n = fresh.Count;
			Building = true;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject g = Copy((o as Component)?.gameObject ?? o as GameObject, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component) Fields(p.Key, p.Value, typeof(Component), map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is UnityEngine.UI.Button k) ((UnityEngine.UI.Button)p.Value).onClick.Copy(k.onClick, x => map.TryGetValue(x, out Object c) ? c : x);
			g.name += "(Clone)";
			g.transform.position = at is null ? pos : at.position;
			g.transform.rotation = at is null ? rot : at.rotation;
			Building = b;
			if (!b)
			{
				List<Component> l = fresh.GetRange(n, fresh.Count - n);
				fresh.RemoveRange(n, l.Count);
				Wake(l);
			}
			return (T)map[o];
		}

		static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
		{
			GameObject n = new GameObject(g.name) { tag = g.tag, self = g.self };
			map[g] = n;
			foreach (Component c in g.comps)
				map[c] = c.GetType() == typeof(Transform) ? n.transform : n.Add(c.GetType());
			foreach (Transform k in g.transform.kids) Copy(k.gameObject, map).transform.Attach(n.transform);
			return n;
		}

		static void Fields(object from, object to, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Kept(f.FieldType))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		// The field types the engine copies: values, strings, objects, arrays, lists and [Serializable] classes.
		static bool Kept(Type t)
		{
			return t.IsValueType || t.IsArray || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) : t.IsDefined(typeof(SerializableAttribute), false));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (v is Array a)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList l)
			{
				IList b = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) b.Add(Remap(x, map));
				return b;
			}
			if (v == null || v is string || v is ValueType) return v;
			object d = Activator.CreateInstance(v.GetType(), true);
			Fields(v, d, typeof(object), map);
			return d;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// The host names each scene's builder, which creates the scene's objects.
		public static void Register(string name, Action build) { scenes[name] = build; }
		// Inside a frame the scene is loaded at its end, outside one at once.
		public static void LoadScene(string sceneName)
		{
			Console.WriteLine("Scene " + sceneName);
			EngineHost.Load(sceneName);
		}
		/// <summary>
		/// This loads just as LoadScene does, without spreading the load over frames as Unity does.
		/// The returned operation has no isDone or progress to watch.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
			return new AsyncOperation();
		}
	}
}
