// Stand-in for the Unity engine (UnityEngine): objects, components and the scene graph that the
// game's scripts use. No Unity runs here; Engine.cs holds the frame loop that drives them.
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

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		// As in Unity, an object of an unloaded scene compares equal to null.
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original) => Copy((GameObject)original, null);

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			Transform t = copy.transform;
			t.parent = parent;
			t.localPosition = parent == null ? original.transform.position : original.transform.localPosition;
			t.localScale = original.transform.localScale;
			t.eulerAngles = original.transform.eulerAngles;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				copy.Attach(c.CopyTo(copy));
			foreach (Transform child in original.transform.children.ToArray())
				Copy(child.gameObject, t);
			if (parent == null)
				foreach (GameObject g in copy.Tree())
					foreach (Component c in g.components)
						Engine.Enter(c);
			return copy;
		}

		public static Object FindObjectOfType(Type type) =>
			Engine.Components().FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Engine.Enter(c);
			return c;
		}

		internal IEnumerable<GameObject> Tree() =>
			new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal virtual Component CopyTo(GameObject owner) => (Component)MemberwiseClone();

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool startDone;

		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
			copy.startDone = false;
			return copy;
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, null, routine);

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.Run(this, methodName, (IEnumerator)m.Invoke(this, args));
		}

		public void StopCoroutine(string methodName) => Engine.Stop(this, methodName);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
	}
}
