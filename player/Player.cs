using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The host's part: loads the Menu, and turns each typed command into what a touch, a key or a
/// contact would give the scripts (see README.md for the commands).
/// </summary>
public static class Player
{
	/// <summary>A new run: the scenes registered, the Menu built and its first frame shown.</summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Load("Menu");
		Engine.Frame();
	}

	public static void Run(string line)
	{
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		try
		{
			switch (word[0])
			{
				case "click": Click(Find(word[1]), word[2], word.Length > 3 ? string.Join(" ", word.Skip(3)) : null); break;
				case "press": foreach (var h in Find(word[1]).GetComponents<IPointerDownHandler>()) Handle(() => h.OnPointerDown(new PointerEventData())); break;
				case "release": foreach (var h in Find(word[1]).GetComponents<IPointerUpHandler>()) Handle(() => h.OnPointerUp(new PointerEventData())); break;
				case "key": Engine.Press(Enum.Parse<KeyCode>(word[1])); break;
				case "enter": Touch(word, "OnTriggerEnter", c => c); break;
				case "exit": Touch(word, "OnTriggerExit", c => c); break;
				case "hit": Touch(word, "OnCollisionEnter", c => new Collision(c)); break;
				case "frames": for (int i = int.Parse(word[1]); i > 0; i--) Engine.Frame(); break;
				case "show": Show(Find(word[1])); break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is MissingMemberException)
		{
			Console.WriteLine("can't do '" + line + "': " + e.Message);
		}
	}

	/// <summary>A path from a scene root, as Transform.Find takes it below the root; inactive objects too.</summary>
	public static GameObject Find(string path)
	{
		var part = path.Split('/', 2);
		var root = Engine.Root(part[0]);
		var found = root == null ? null : part.Length == 1 ? root.transform : root.transform.Find(part[1]);
		if (found == null) throw new ArgumentException("nothing is at " + path);
		return found.gameObject;
	}

	static void Click(GameObject target, string call, string arg)
	{
		var name = call.Split('.');
		var script = target.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == name[0]);
		var method = script?.GetType().GetMethod(name[1], arg == null ? Type.EmptyTypes : new[] { typeof(string) });
		if (method == null) throw new MissingMemberException(target.name + " has no " + call + (arg == null ? "()" : "(string)"));
		Engine.Call(script, name[1], arg);
	}

	static void Handle(Action press)
	{
		try { press(); }
		catch (Exception e) { Debug.LogException(e); }
	}

	/// <summary>The two begin or stop touching: each gets the message with the other's collider.</summary>
	static void Touch(string[] word, string message, Func<Collider, object> with)
	{
		var a = Find(word[1]);
		var b = Find(word[2]);
		var ca = a.GetComponent<Collider>() ?? throw new ArgumentException(word[1] + " has no Collider");
		var cb = b.GetComponent<Collider>() ?? throw new ArgumentException(word[2] + " has no Collider");
		a.SendMessage(message, with(cb));
		b.SendMessage(message, with(ca));
	}

	/// <summary>What the screen would show of an object: each component's public fields and properties.</summary>
	static void Show(GameObject g)
	{
		Console.WriteLine(g.name + (g.activeInHierarchy ? " active" : " inactive") + " at " + g.transform.position + " turned " + g.transform.localEulerAngles);
		foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			var shown = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => m.DeclaringType.IsSubclassOf(typeof(Component)) && m.DeclaringType != typeof(MonoBehaviour))
				.Select(m => m is FieldInfo f ? m.Name + "=" + Text(f.GetValue(c))
					: m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? m.Name + "=" + Text(p.GetValue(c)) : null)
				.Where(s => s != null);
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", shown));
		}
	}

	static string Text(object value)
	{
		if (value is UnityEngine.Object o) return o ? o.name : "null";
		if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
