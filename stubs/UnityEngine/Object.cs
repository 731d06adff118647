// Stand-in for the Unity engine (not Unity's code): objects, components and their life cycle,
// with only the members that the game, its start and its tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A fresh copy of the prefab, built by the method that the start handed in; awake at once when active.
		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			int first = Engine.objects.Count;
			Engine.building++;
			// Unity clones the original with its current values. This stub builds a fresh copy
			// from the builder, so changes made to the prefab after it was created do not carry
			// over.
			GameObject copy = original.build();
			Engine.building--;
			copy.transform.SetParent(parent);
			Engine.Wake(first);
			return copy;
		}

		public static void Destroy(GameObject obj) => Engine.dying.Add(obj);

		public static void DontDestroyOnLoad(GameObject obj) => obj.kept = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal bool awoken, kept;
		internal Func<GameObject> build;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// A prefab: never awoken or updated itself; Instantiate builds each copy with build.
		public static GameObject Prefab(Func<GameObject> build)
		{
			GameObject prefab = build();
			Engine.objects.RemoveAll(g => g.Root() == prefab);
			prefab.build = build;
			return prefab;
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			// Deactivating calls nothing here, because Activate returns at once for an inactive
			// object; Unity calls OnDisable.
			if (Engine.building == 0) Engine.Activate(this);
		}

		// Calls a method by name on each behaviour of this object, as Unity's messages and animation events do.
		internal void Send(string method, params object[] args)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Call(method, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set
			{
				bool wake = value && !on;
				on = value;
				if (wake && gameObject.activeInHierarchy) Enable();
			}
		}

		internal virtual void Enable() { }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;

		internal void Call(string method, params object[] args)
		{
			if (!methods.TryGetValue((GetType(), method), out MethodInfo m))
				methods[(GetType(), method)] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal override void Enable() => Call("OnEnable");

		public void Invoke(string method, float time) => InvokeRepeating(method, time, -1);

		public void InvokeRepeating(string method, float time, float repeatRate) => Engine.timers.Add(new Engine.Timer { owner = this, method = method, left = time, rate = repeatRate });

		public void CancelInvoke(string method) => Engine.timers.RemoveAll(t => t.owner == this && t.method == method);

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		Vector3 local;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public Vector3 position
		{
			// Only positions add up here; Unity also applies the parents' rotation and scale.
			get => parent == null ? local : parent.position + local;
			set => local = parent == null ? value : value - parent.position;
		}

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = world;
		}
	}
}
