// Stand-in for Unity: the player loop that Unity runs behind the scripts (Awake, Start, Update, coroutines,
// InvokeRepeating, triggers, Destroy at the end of the frame), Instantiate's cloning and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Repeat { internal MonoBehaviour owner; internal MethodInfo method; internal float next, rate; }

		public static TextWriter Log = Console.Out;
		// The host's loader: builds the scene that Application.LoadLevel loads.
		public static Action SceneBuilder;
		// The page that holds the web player: Application.ExternalCall(function, arguments).
		public static Action<string, object[]> ExternalCall;
		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Repeat> invokes = new List<Repeat>();
		internal static readonly List<GameObject> toDestroy = new List<GameObject>();
		internal static bool loading, reloadRequested, pointerOverUI;
		static readonly HashSet<(Rigidbody, Collider)> inside = new HashSet<(Rigidbody, Collider)>();

		public static void LoadScene()
		{
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			coroutines.Clear();
			invokes.Clear();
			inside.Clear();
			loading = true;
			SceneBuilder();
			loading = false;
			foreach (GameObject g in Roots.ToList()) AwakeTree(g);
		}

		internal static IEnumerable<GameObject> Roots => objects.Where(g => g.transform.parent == null);

		public static void Frame()
		{
			Time.frameCount++;
			Time.time = Time.frameCount * Time.deltaTime;
			List<MonoBehaviour> live = behaviours.Where(Runs).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in live.Where(Runs)) Send(b, "Update");
			foreach (Repeat r in invokes.ToList())
				for (; Runs(r.owner) && Time.time >= r.next - 1e-4f; r.next += r.rate) Call(r.owner, r.method);
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (c.waitingFor is WWW www) www.Wait();
				else if (c.waitingFor is WaitForSeconds && Time.time < c.resumeAt - 1e-4f) continue;
				Step(c);
			}
			CheckTriggers();
			foreach (GameObject g in toDestroy.ToList()) DestroyNow(g);
			toDestroy.Clear();
			Input.EndFrame();
			if (reloadRequested) { reloadRequested = false; LoadScene(); }
		}

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// Looked up once per type, name and parameter count: Start and Update are asked for every frame.
		internal static MethodInfo FindMethod(Type t, string name, int parameters)
		{
			if (!methods.TryGetValue((t, name, parameters), out MethodInfo m))
				methods[(t, name, parameters)] = m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			return m;
		}

		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), message, args.Length);
			if (m != null) Call(b, m, args);
		}

		// An exception in a script is printed, as Unity's console does, and the frame goes on.
		internal static object Call(object target, MethodInfo m, params object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		static void Report(Exception e) =>
			Log.WriteLine(e.GetType().Name + ": " + e.Message + " at " + e.StackTrace?.Split('\n')[0].Trim());

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void AwakeTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Awake(b);
			foreach (Transform child in g.transform) AwakeTree(child.gameObject);
		}

		internal static IEnumerable<GameObject> Subtree(GameObject g) =>
			new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
				c.waitingFor = c.routine.Current;
				if (c.waitingFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
			}
			catch (Exception e) { coroutines.Remove(c); Report(e); }
		}

		static void DestroyNow(GameObject g)
		{
			if (g.destroyed) return;
			foreach (GameObject d in Subtree(g).ToList())
			{
				d.destroyed = true;
				foreach (Component c in d.components) c.destroyed = true;
				objects.Remove(d);
				behaviours.RemoveAll(b => ReferenceEquals(b.gameObject, d));
			}
			g.transform.parent?.children.Remove(g.transform);
		}

		// Instantiate: the whole hierarchy with its components; references into the original point at the copies.
		internal static T Clone<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					if (t != typeof(MonoBehaviour)) // its fields are the engine's own (awoken, started)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			AwakeTree(copy);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			bool wasLoading = loading;
			loading = true;
			GameObject c = new GameObject(g.name + (parent == null ? "(Clone)" : ""), g.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			c.tag = g.tag;
			c.SetActive(g.activeSelf);
			if (parent != null)
			{
				c.transform.parent = parent;
				c.transform.localPosition = g.transform.localPosition;
				c.transform.localRotation = g.transform.localRotation;
				c.transform.localScale = g.transform.localScale;
			}
			else
			{
				c.transform.position = g.transform.position;
				c.transform.rotation = g.transform.rotation;
				c.transform.localScale = g.transform.lossyScale;
			}
			if (g.transform is RectTransform r) ((RectTransform)c.transform).sizeDelta = r.sizeDelta;
			map[g] = c;
			map[g.transform] = c.transform;
			foreach (Component comp in g.components.Where(x => !(x is Transform))) map[comp] = c.AddComponent(comp.GetType());
			foreach (Transform child in g.transform) CloneTree(child.gameObject, c.transform, map);
			loading = wasLoading;
			return c;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
			if (value is Material m) return new Material(m);
			if (value is Object[] array)
			{
				Array a = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) a.SetValue(Remap(array[i], map), i);
				return a;
			}
			return value;
		}

		// Each Rigidbody's position against each trigger box: OnTriggerEnter/Exit to the scripts of both objects.
		static void CheckTriggers()
		{
			var bodies = objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList();
			var triggers = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.isTrigger).ToList();
			foreach (Rigidbody body in bodies)
				foreach (Collider trigger in triggers.Where(t => t.gameObject != body.gameObject))
				{
					bool now = trigger.Contains(body.transform.position);
					if (now == inside.Contains((body, trigger))) continue;
					if (now) inside.Add((body, trigger)); else inside.Remove((body, trigger));
					string message = now ? "OnTriggerEnter" : "OnTriggerExit";
					trigger.gameObject.SendMessage(message, body.GetComponent<Collider>());
					body.gameObject.SendMessage(message, trigger);
				}
		}
	}
}
