// Stand-in for the Unity engine's GameObject: components, active state with its messages, SendMessage, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool persistent;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// its tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelfValue || t.gameObject.destroyed) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (!was && activeInHierarchy) Activate();
			else if (was && !activeInHierarchy) Deactivate();
		}

		internal void Attach(Component c)
		{
			c.gameObjectValue = this;
			components.Add(c);
		}

		/// <summary>Awake (first time) and OnEnable for every component of this active subtree.</summary>
		internal void Activate()
		{
			foreach (var go in Subtree().ToList())
			{
				if (!go.activeSelfValue) continue;
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components.OfType<Behaviour>().ToList()) c.Wake();
			}
		}

		internal void Deactivate()
		{
			foreach (var go in Subtree().ToList())
				foreach (var c in go.components.OfType<Behaviour>().ToList())
					if (c.awake && c.enabled) c.Call("OnDisable");
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (var child in transform.children.ToList())
				foreach (var go in child.gameObject.Subtree()) yield return go;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (c is Behaviour b && activeInHierarchy) b.Wake();
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponentInChildren<T>() { return Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>Calls the named method, public or not, on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (var c in components.OfType<MonoBehaviour>().ToList())
				received |= c.Call(methodName, value, true);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			// Only each object's own name is compared, so a hierarchy path such as "Parent/Child"
			// matches no object unless one bears that whole name, unlike Unity, which follows such
			// a path down the hierarchy.
			return Engine.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}
	}
}
