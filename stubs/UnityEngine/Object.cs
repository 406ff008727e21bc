// Stand-in for the Unity engine: objects, components and the transform hierarchy.
// It lets the game's scripts run without Unity; Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object equals null and is false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return base.Equals(o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }

		/// <summary>
		/// Any object is accepted here and its root is kept; Unity's DontDestroyOnLoad only works
		/// on root GameObjects and components on them, and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		/// <summary>
		/// The argument is cast to GameObject, so passing a component throws InvalidCastException
		/// here; Unity's Instantiate also clones components and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone((GameObject)original, position, rotation);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab;
		bool active = true;

		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Attach(new Transform());
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating here only clears the flag; Unity would also call OnDisable on the object's
		/// enabled scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Host.Awaken(this);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is Transform) transform = (Transform)c;
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.FirstOrDefault(c => c is T && !c.destroyed);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().Where(c => !c.destroyed).ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			if (c is RectTransform)
			{
				// A UI object's RectTransform takes the place of its Transform.
				components.Remove(transform);
				((Transform)(Component)c).TakePlaceOf(transform);
			}
			Attach(c);
			Host.Awaken(this);
			return c;
		}

		public static GameObject Find(string name) { return Host.Lookup(name, true); }

		/// <summary>
		/// A tag that no object carries gives an empty array here, and FindWithTag gives null,
		/// unlike Unity, which throws when the tag is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.Scene().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				received |= Host.Send(t.gameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var found = new List<T>();
			if (includeInactive || gameObject.activeInHierarchy) found.AddRange(gameObject.GetComponents<T>());
			foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>(includeInactive));
			return found.ToArray();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }

		// The engine's own components do their frame's work here.
		internal virtual void EngineUpdate() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		// Started by name, it can be stopped by name, as in Unity.
		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine c = StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
			c.method = methodName;
			return c;
		}

		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, routine); }

		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, null, methodName); }

		public void StopAllCoroutines() { Host.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time }); }

		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		internal void TakePlaceOf(Transform old)
		{
			parentTransform = old.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			foreach (Transform child in old.children) { child.parentTransform = this; children.Add(child); }
			localPosition = old.localPosition;
			localRotation = old.localRotation;
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// Re-parenting keeps the world position and rotation, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction);
		}

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// Finds a child by name, or by a "a/b" path below this transform; inactive children too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }
	}

	public class RectTransform : Transform { }
}
