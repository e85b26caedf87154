// Stand-in for the Unity engine's player loop: the host (player/) registers and loads scenes, makes
// prefabs, presses keys and runs frames through this class. Scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
		static readonly List<MonoBehaviour> sleeping = new List<MonoBehaviour>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static int building, makingAsset;
		static long made;
		internal static long frame;

		/// <summary>Every line the console shows; errors holds the logged exceptions among them.</summary>
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();

		/// <summary>Forgets every object, scene, prefab, routine and log line: a new run of the host.</summary>
		public static void Reset()
		{
			roots.Clear(); scenes.Clear(); sleeping.Clear(); doomed.Clear(); routines.Clear();
			keysDown.Clear(); pressed.Clear(); log.Clear(); errors.Clear();
			PlayerPrefs.values = null;
			building = makingAsset = 0;
			frame = 0;
		}

		public static void Register(string scene, int index, Action build) { scenes[scene] = (index, build); }

		/// <summary>
		/// Application.LoadLevel: destroys what is not kept, builds the scene, wakes it, then sends
		/// OnLevelWasLoaded(build index) to every script.
		/// </summary>
		public static void Load(string scene)
		{
			foreach (var g in roots.Where(g => !g.keep).ToList()) Kill(g);
			var (index, build) = scenes[scene];
			building++;
			try { build(); }
			finally { building--; }
			WakeSleeping();
			foreach (var b in Scripts()) Call(b, "OnLevelWasLoaded", index);
		}

		/// <summary>Makes a prefab: an asset that no search finds, no frame updates and no load destroys.</summary>
		public static GameObject Prefab(Func<GameObject> make)
		{
			makingAsset++;
			try { return make(); }
			finally { makingAsset--; }
		}

		public static void Press(KeyCode key) { pressed.Add(key); }

		/// <summary>The scene root of that name, active or not; else the first scene object of that name.</summary>
		public static GameObject Root(string name)
		{
			return roots.FirstOrDefault(g => g.name == name) ?? Alive(false).FirstOrDefault(g => g.name == name);
		}

		/// <summary>One frame of 1/60 s: Start where due, Update, coroutines, then due Destroys.</summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = 1f / 60f;
			Time.time = (float)Now;
			keysDown.UnionWith(pressed);
			pressed.Clear();
			var scripts = Scripts().ToList();
			foreach (var b in scripts) Begin(b);
			foreach (var b in scripts)
			{
				if (!Runs(b)) continue;
				Begin(b);
				Call(b, "Update", null);
			}
			foreach (var r in routines.ToList())
			{
				if (!routines.Contains(r) || r.at > Now + 1e-6) continue;
				routines.Remove(r);
				if (r.owner.gameObject.activeInHierarchy && !r.owner.destroyed) Step(r.owner, r.routine);
			}
			foreach (var d in doomed.Where(d => d.at <= Now + 1e-6).ToList())
			{
				doomed.Remove(d);
				if (d.obj is GameObject g) Kill(g);
				else if (d.obj is Component c && !c.destroyed) { c.go.components.Remove(c); c.destroyed = true; }
			}
			keysDown.Clear();
		}

		static double Now { get { return frame / 60.0; } }

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Begin(MonoBehaviour b)
		{
			if (b.started || !Runs(b)) return;
			b.started = true;
			Call(b, "Start", null);
		}

		static IEnumerable<MonoBehaviour> Scripts() { return Alive(true).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (var c in g.transform.children.ToList())
				foreach (var d in Tree(c.gameObject)) yield return d;
		}

		/// <summary>Scene objects (active ones only, if asked), in the order they were made.</summary>
		internal static IEnumerable<GameObject> Alive(bool activeOnly)
		{
			return roots.ToList().SelectMany(Tree).Where(g => !activeOnly || g.activeInHierarchy).OrderBy(g => g.order);
		}

		internal static void Born(GameObject g)
		{
			g.order = made++;
			if (makingAsset > 0) g.asset = true;
			else roots.Add(g);
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b)
			{
				foreach (var f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (f.FieldType.IsArray && f.GetValue(b) == null) f.SetValue(b, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				if (makingAsset > 0 || b.gameObject.asset) return;
				if (building > 0) sleeping.Add(b);
				else if (b.gameObject.activeInHierarchy) Wake(b);
			}
		}

		/// <summary>An object became active: scripts under it that never woke wake now.</summary>
		internal static void Woken(GameObject g)
		{
			if (g.asset || building > 0) return;
			foreach (var b in Tree(g).Where(t => t.activeInHierarchy).SelectMany(t => t.components.OfType<MonoBehaviour>()).ToList())
				Wake(b);
		}

		static void WakeSleeping()
		{
			var list = sleeping.ToList();
			sleeping.Clear();
			foreach (var b in list) if (!b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		internal static void Doom(Object obj, float t) { doomed.Add((obj, Now + t)); }

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			var t = g.transform;
			if (t.up != null) t.up.children.Remove(t);
			roots.Remove(g);
			foreach (var d in Tree(g))
			{
				d.destroyed = true;
				foreach (var c in d.components) c.destroyed = true;
			}
			routines.RemoveAll(r => r.owner.destroyed);
		}

		/// <summary>Instantiate: copies the object with its children and components, at the scene root.</summary>
		internal static GameObject Copy(GameObject original, Action<GameObject> place)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from) Fields(from, (Component)pair.Value, map);
			place?.Invoke(copy);
			if (building > 0) sleeping.AddRange(Tree(copy).SelectMany(g => g.components.OfType<MonoBehaviour>()));
			else foreach (var b in Tree(copy).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Wake(b);
			return copy;
		}

		static GameObject Clone(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(from.name) { tag = from.tag };
			if (!from.activeSelf) g.SetActive(false);
			map[from] = g;
			map[from.transform] = g.transform;
			if (parent != null) g.transform.parent = parent;
			foreach (var c in from.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				g.Attach(n);
				map[c] = n;
			}
			foreach (var child in from.transform.children) Clone(child.gameObject, g.transform, map);
			return g;
		}

		/// <summary>
		/// Copies what Unity serializes: an engine component's state, a script's public fields; references
		/// to objects inside the copied tree point at their copies.
		/// </summary>
		static void Fields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				var engineType = type.Assembly == typeof(Engine).Assembly;
				foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(engineType || f.IsPublic)) continue;
					var value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
					else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var n = (Array)a.Clone();
						for (int i = 0; i < n.Length; i++)
							if (n.GetValue(i) is Object e && map.TryGetValue(e, out var m)) n.SetValue(m, i);
						value = n;
					}
					f.SetValue(to, value);
				}
			}
		}

		internal static MethodInfo Method(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			return methods[(type, name, args)] = found;
		}

		/// <summary>
		/// Sends a message to one script: the method by that name, private or not, with the value if it
		/// takes one. An exception is logged as Unity's console logs it, and the caller goes on.
		/// </summary>
		public static void Call(MonoBehaviour b, string name, object value)
		{
			var method = Method(b.GetType(), name, 1);
			var args = new[] { value };
			if (method == null)
			{
				method = Method(b.GetType(), name, 0);
				args = null;
			}
			if (method == null) return;
			try { method.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine) { Step(owner, routine); }

		static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext()) return;
			}
			catch (Exception e) { Debug.LogException(e); return; }
			var wait = routine.Current as WaitForSeconds;
			routines.Add((owner, routine, Now + (wait == null ? 1.0 / 60 : wait.seconds)));
		}
	}
}
