// Stand-in for the Unity engine's UnityEngine.Object: names, null-on-destroy, Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		internal bool destroyed;

		string nameValue;

		public virtual string name { get { return nameValue; } set { nameValue = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only the name is returned, while Unity appends the type in parentheses, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A component or child object given here marks its root as kept, while Unity keeps
			// only root objects and, for a child, logs a warning and keeps nothing.
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		/// <summary>Clones the whole GameObject hierarchy of the original, re-pointing every reference that
		/// pointed inside the original at the clone's copy, as the engine's serializer does.</summary>
		public static Object Instantiate(Object original)
		{
			if (original is Object o && !(o is GameObject) && !(o is Component))
			{
				var copy = (Object)Activator.CreateInstance(o.GetType());
				CopyFields(o, copy, new Dictionary<object, object>(), true);
				copy.name = o.name + "(Clone)";
				return copy;
			}
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(root, null, map);
			clone.name = root.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component src && !(pair.Key is Transform))
					CopyFields(src, pair.Value, map, src.GetType().Assembly == typeof(Object).Assembly);
			}
			// The original's local position, scale and angles become the clone's own, since the
			// clone has no parent. For an original that is a child, this differs from Unity, which
			// places the clone at the original's world position and rotation.
			clone.transform.localPosition = root.transform.localPosition;
			clone.transform.localScale = root.transform.localScale;
			clone.transform.localEulerAngles = root.transform.localEulerAngles;
			if (clone.activeInHierarchy) clone.Activate();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			go.activeSelfValue = src.activeSelf;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParentRaw(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType());
				if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabled;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children.ToArray())
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static readonly HashSet<Type> Skip = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map, bool all)
		{
			for (Type t = src.GetType(); t != null && !Skip.Contains(t) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (!all && !serialized) continue;
					if (!Serializable(f.FieldType) && !all) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Object || value is string || value.GetType().IsValueType || value is Delegate) return value;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				var copy = Activator.CreateInstance(value.GetType());
				CopyFields(value, copy, map, true);
				return copy;
			}
			return value;
		}
	}
}
