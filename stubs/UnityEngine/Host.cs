// Stand-in for the Unity engine: the player loop. It runs frames (Start, FixedUpdate, Update,
// Invoke, coroutines, destruction), sends messages by name, loads the scenes that the host
// registered, and logs exceptions thrown in callbacks as Unity's console does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
		/// <summary>
		/// Fixed at 0.02 s and read-only here, while in Unity 0.02 is only the default and
		/// fixedDeltaTime can be set.
		/// </summary>
		public static readonly float fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : YieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal float resumeAt;
		internal int resumeFrame;
		internal object waitingFor;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int scene;

		public float progress { get; internal set; }

		public bool isDone { get; internal set; }
	}

	/// <summary>What the host program (the example, the tests) calls to play Unity's part.</summary>
	public static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		static AsyncOperation loading;
		static bool building;
		static float fixedTime;

		/// <summary>Where log lines go; the console unless the host says otherwise.</summary>
		public static Action<string> Output = Console.WriteLine;

		/// <summary>
		/// Every frame lasts this long, unlike Unity, where frame time varies; at timeScale 1 this
		/// equals fixedDeltaTime, so each frame runs one FixedUpdate step, and timeScale 0 runs
		/// none.
		/// </summary>
		public const float FrameTime = 0.02f;

		internal static IEnumerable<GameObject> Scene()
		{
			return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.prefab).ToList();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>Makes an object and its children a prefab: a template kept out of the scene.</summary>
		public static GameObject Prefab(GameObject template)
		{
			template.prefab = true;
			return template;
		}

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		/// <summary>Every object, kept ones too, found by name or "a/b" path, active or not.</summary>
		public static GameObject FindAny(string name) { return Lookup(name, true) ?? Lookup(name, false); }

		// By name, or by a "a/b" path that starts at a root object (at any object when inactive ones count too).
		internal static GameObject Lookup(string name, bool activeOnly)
		{
			string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Scene().Where(g => g.name == path[0] && (path.Length == 1 || !activeOnly || g.transform.parent == null)))
			{
				Transform t = path.Length == 1 ? g.transform : g.transform.Find(path[1]);
				if (t != null && (!activeOnly || t.gameObject.activeInHierarchy)) return t.gameObject;
			}
			return null;
		}

		/// <summary>Destroys every object and forgets the saved prefs and time, as a new start of the app.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) DestroyNow(g);
			objects.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear();
			loading = null;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1f; Time.time = 0f; Time.frameCount = 0; fixedTime = 0f;
		}

		/// <summary>Destroys the scene's objects (not those kept by DontDestroyOnLoad) and builds scene index.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject g in Scene().Where(g => !g.transform.root.gameObject.kept)) DestroyNow(g);
			objects.RemoveAll(g => g.destroyed);
			building = true;
			try { scenes[index](); }
			finally { building = false; }
			foreach (GameObject g in Scene()) Awaken(g);
		}

		internal static void Load(int index, AsyncOperation operation)
		{
			operation.scene = index;
			loading = operation;
		}

		/// <summary>Runs frames for that many seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 0.0001f; t += FrameTime) Frame();
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started && b.isActiveAndEnabled))
			{
				b.started = true;
				Call(b, "Start");
			}
			float frameDelta = Time.deltaTime;
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.isActiveAndEnabled)) Call(b, "FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			foreach (Behaviour b in Scene().SelectMany(g => g.components.OfType<Behaviour>()).ToList())
			{
				if (!b.isActiveAndEnabled || b.destroyed) continue;
				if (!(b is MonoBehaviour)) b.EngineUpdate();
				else if (((MonoBehaviour)b).started) Call(b, "Update");
			}
			foreach (Invocation i in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.method);
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList())
			{
				doomed.Remove(d);
				if (d.Key is GameObject) DestroyNow((GameObject)d.Key);
				else if (d.Key != null) { d.Key.destroyed = true; ((Component)d.Key).gameObject.components.Remove((Component)d.Key); }
			}
			objects.RemoveAll(g => g.destroyed);
			if (loading != null)
			{
				// Unlike Unity, a load takes the same time whatever the scene. Progress rises by
				// 0.3 at each frame end, so an async load swaps scenes at the fourth frame end
				// after the request (0.3, 0.6, 0.9, 1). Application.LoadLevel starts at 1 and
				// swaps at the next frame end.
				loading.progress = Math.Min(1f, loading.progress + 0.3f);
				if (loading.progress >= 1f)
				{
					AsyncOperation done = loading;
					loading = null;
					done.isDone = true;
					LoadScene(done.scene);
				}
			}
		}

		/// <summary>OnApplicationPause to every object, as a phone going to the background (true) and back.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.gameObject.activeInHierarchy)) Call(b, "OnApplicationPause", paused);
		}

		/// <summary>The physics' part: OnCollisionEnter on target with other.</summary>
		public static void Collide(GameObject target, GameObject other)
		{
			// No physics runs here, and no Rigidbody is needed as in Unity. Only target's scripts
			// get OnCollisionEnter, where Unity tells both objects, and a disabled collider on
			// either object cancels the call.
			if (new[] { target, other }.Any(g => g.GetComponents<Collider>().Any(c => !c.enabled))) return;
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
				Call(b, "OnCollisionEnter", new Collision { gameObject = other });
		}

		internal static void Awaken(GameObject go)
		{
			if (building || !go.activeInHierarchy || go.transform.root.gameObject.prefab) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (Transform child in go.transform.children.ToList()) Awaken(child.gameObject);
		}

		internal static void Destroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}

		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			// Every field of the copied components is carried over, private ones too, while
			// Unity's Instantiate copies only serialized fields.
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			foreach (var pair in map.Where(p => p.Key is Behaviour)) ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
			copy.name = original.name + "(Clone)";
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			Awaken(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in original.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null && map.ContainsKey(o)) return map[o];
			Array array = value as Array;
			if (array == null) return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
			return array;
		}

		// Calls a method by name on every MonoBehaviour of the object; true if one had it.
		internal static bool Send(GameObject go, string methodName, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				received |= value == null ? Call(b, methodName) : Call(b, methodName, value);
			return received;
		}

		internal static bool Call(object target, string methodName, params object[] args)
		{
			var key = Tuple.Create(target.GetType(), methodName, args.Length);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
					methods[key] = method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == methodName && m.GetParameters().Length <= Math.Max(args.Length, 1))
						.OrderByDescending(m => m.GetParameters().Length == args.Length).FirstOrDefault();
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			try
			{
				if (parameters.Length > args.Length)
					throw new ArgumentException("Calling function " + methodName + " with no parameters but the function requires 1.");
				object[] values = parameters.Select((p, i) => p.ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
				object result = method.Invoke(target, values);
				if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			}
			catch (Exception e)
			{
				LogException(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		internal static void LogException(Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.StartsWith("at System.")) ?? "";
			Output(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? "\n  " + at : ""));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, string method = null)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && (routine == null || c.routine == routine) && (method == null || c.method == method))) c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitingFor is WaitForSeconds) return Time.time >= c.resumeAt;
			if (c.waitingFor is CustomYieldInstruction) return !((CustomYieldInstruction)c.waitingFor).keepWaiting;
			// Anything else yielded, a Coroutine or an AsyncOperation included, resumes on the
			// next frame, where Unity waits for that coroutine or load to finish.
			return Time.frameCount >= c.resumeFrame;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				c.done = true;
				LogException(e);
				return;
			}
			c.waitingFor = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1;
			if (c.waitingFor is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.waitingFor).seconds;
		}
	}
}
