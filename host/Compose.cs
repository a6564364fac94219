using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Host
{
	/// <summary>Scene-level objects that a composed field of their type points at instead of a new child.</summary>
	public static readonly Dictionary<Type, Component> Shared = new Dictionary<Type, Component>();

	/// <summary>
	/// What a scene or prefab file would hold: an object with the component, each of its inspector references
	/// (public or [SerializeField] fields of a component type or GameObject) filled with a child object of that type,
	/// composed the same way. Colliders sit on the owner's own object; Shared objects and an owner up the chain are
	/// reused; windows (MessageWindow) start closed. The object is active when it returns (Awake has run), unless
	/// activate is false (the caller sets its inspector values, then activates it).
	/// </summary>
	public static Component Compose(Type type, Transform parent = null, string name = null, bool activate = true)
	{
		var go = new GameObject(name ?? type.Name);
		go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent);
		Component c = go.AddComponent(type);
		Fill(c, new List<Component> { c }, 0);
		go.SetActive(activate);
		return c;
	}

	public static T Compose<T>(Transform parent = null, string name = null, bool activate = true) where T : Component
	{
		return (T)Compose(typeof(T), parent, name, activate);
	}

	/// <summary>Fills the empty inspector references of a component (see Compose).</summary>
	public static void Fill(Component owner, List<Component> chain, int depth)
	{
		foreach (FieldInfo f in Fields(owner.GetType()))
		{
			if (f.GetValue(owner) is UnityEngine.Object existing && existing) continue;
			Type t = f.FieldType;
			if (t == typeof(GameObject))
			{
				var child = new GameObject(f.Name);
				child.transform.SetParent(owner.transform);
				f.SetValue(owner, child);
			}
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
			{
				f.SetValue(owner, Part(owner, t, f.Name, chain, depth));
			}
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(owner) == null)
			{
				f.SetValue(owner, Activator.CreateInstance(t)); // a serialized list is never null in a scene
			}
		}
	}

	static Component Part(Component owner, Type t, string name, List<Component> chain, int depth)
	{
		if (Shared.TryGetValue(t, out Component shared) && shared) return shared;
		Component up = chain.LastOrDefault(t.IsInstanceOfType);
		if (up != null) return up;
		if (typeof(Collider).IsAssignableFrom(t) || typeof(Animator) == t)
			return owner.GetComponent(t) ?? owner.gameObject.AddComponent(t);
		if (t == typeof(Camera)) return Camera.main ?? (Camera.main = new GameObject("Camera").AddComponent<Camera>());
		var go = new GameObject(name);
		go.transform.SetParent(owner.transform);
		Component c = go.AddComponent(t);
		if (t.Name == "MessageWindow") go.SetActive(false);
		if (depth < 4)
		{
			chain.Add(c);
			Fill(c, chain, depth + 1);
			chain.RemoveAt(chain.Count - 1);
		}
		return c;
	}

	static IEnumerable<FieldInfo> Fields(Type type)
	{
		for (Type t = type; t != null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
		}
	}

	/// <summary>A button: a TouchMessage on a new child of parent named name (or on parent itself when name is
	/// null) whose click sends each message in turn, given as object, method, text.</summary>
	static GameObject Button(GameObject parent, string name, params object[] sends)
	{
		GameObject go = parent;
		if (name != null)
		{
			go = new GameObject(name);
			go.transform.SetParent(parent.transform);
		}
		var touch = go.AddComponent<TouchMessage>();
		for (int i = 0; i < sends.Length; i += 3)
			touch.sendObjects.Add(new TouchMessage.SendObject { sendObject = (GameObject)sends[i], methodName = (string)sends[i + 1], stringParam = (string)sends[i + 2] });
		return go;
	}

	/// <summary>Puts parts (objects or components) inside the parent, so they show and hide with it.</summary>
	static void Into(UnityEngine.Object parent, params UnityEngine.Object[] parts)
	{
		foreach (UnityEngine.Object part in parts) Of(part).SetParent(Of(parent));
	}

	static Transform Of(UnityEngine.Object o) { return o is GameObject go ? go.transform : ((Component)o).transform; }

	/// <summary>A [SerializeField] inspector value.</summary>
	static object Private(object owner, string field) { return owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner); }

	static void Private(object owner, string field, object value) { owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value); }
}
