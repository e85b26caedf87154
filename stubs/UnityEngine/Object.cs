// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour). Plain: no rendering, no physics, no rotation maths; see Engine.cs for the loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string ownName = "";

		public virtual string name { get { return ownName; } set { ownName = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Casts the original to GameObject, so passing a component throws InvalidCastException
		/// here. Unity instead clones the component's whole object and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Copy((GameObject)original, g => { g.transform.position = position; g.transform.rotation = rotation; });
		}
		public static void Destroy(Object obj) { Engine.Doom(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Doom(obj, t); }
		public static void DontDestroyOnLoad(Object target) { ((target as Component)?.gameObject ?? (GameObject)target).keep = true; }

		/// <summary>Components of that type on active scene objects, in the order the objects were made.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.Alive(true).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			var result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool keep, asset;
		[NonSerialized] internal long order;
		bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Born(this);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (activeInHierarchy) Engine.Woken(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>Self, then active descendants depth-first.</summary>
		public T GetComponentInChildren<T>()
		{
			var own = GetComponent<T>();
			if (own != null) return own;
			foreach (var child in transform.children)
			{
				if (!child.gameObject.activeSelf) continue;
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default;
		}

		/// <summary>Calls the method of that name, private or not, on every script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, value);
		}

		/// <summary>An active scene object by name, or by a path of names such as "a/b/c".</summary>
		public static GameObject Find(string name)
		{
			var path = name.Trim('/').Split('/');
			return Engine.Alive(true).FirstOrDefault(g => Fits(g.transform, path, path.Length - 1));
		}

		static bool Fits(Transform t, string[] path, int i)
		{
			if (t == null || t.name != path[i]) return false;
			return i == 0 || Fits(t.parent, path, i - 1);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Alive(true).Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }

		/// <summary>Starts the coroutine method of that name, passing it value.</summary>
		public void StartCoroutine(string methodName, object value)
		{
			var method = Engine.Method(GetType(), methodName, 1);
			Engine.Run(this, (IEnumerator)method.Invoke(this, new[] { value }));
		}
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform up;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Returns and sets only localRotation, so a child ignores its parent's rotation. In Unity,
		/// rotation is the world rotation, combined with the parents'.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public int childCount { get { return children.Count; } }

		/// <summary>World position: the parent's plus localPosition, with no rotation or scale.</summary>
		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		/// <summary>Setting it keeps the world position; null puts the object at the scene root.</summary>
		public Transform parent
		{
			get { return up; }
			set
			{
				var world = position;
				if (up != null) up.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				up = value;
				if (up != null) up.children.Add(this);
				else if (!gameObject.asset) Engine.roots.Add(gameObject);
				position = world;
			}
		}

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A child by name or path, active or not; a real null when there is none.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (ReferenceEquals(t, null)) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		/// <summary>
		/// Only adds to localEulerAngles and leaves localRotation unchanged, whereas Unity keeps
		/// the Euler angles and the rotation in step.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localEulerAngles += new Vector3(xAngle, yAngle, zAngle); }
		/// <summary>
		/// Adds straight to localPosition, ignoring the object's rotation, while Unity's Translate
		/// by default moves along the object's own axes.
		/// </summary>
		public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
	}
}
