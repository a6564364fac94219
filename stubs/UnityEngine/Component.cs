// Stand-in for the Unity engine's Component, Transform, Behaviour and MonoBehaviour (the message methods by reflection, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Component : Object
	{
		/// <summary>
		/// Components, transforms and behaviours are held as plain state. Message methods such as
		/// Awake and OnEnable are found by reflection, cached per type and name (a miss is cached
		/// as null). Coroutines and Invoke calls are queued on Engine.
		/// </summary>
		internal GameObject gameObjectValue;

		public GameObject gameObject { get { return gameObjectValue; } }

		public override string name
		{
			get { return gameObjectValue != null ? gameObjectValue.name : base.name; }
			set { if (gameObjectValue != null) gameObjectValue.name = value; else base.name = value; }
		}

		public Transform transform { get { return gameObjectValue.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public partial class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
			{
				t = t?.children.FirstOrDefault(c => c.gameObject.name == part);
			}
			return t;
		}

		/// <summary>No rotation is modelled: world position adds the parents' scaled offsets.</summary>
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		/// <summary>A world point in this transform's space (no rotation, as position).</summary>
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 s = lossyScale, d = position - this.position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }

		/// <summary>
		/// Unlike Unity, where eulerAngles is the world rotation, this stub returns the local
		/// angles and ignores every parent's rotation.
		/// </summary>
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

		public void SetParent(Transform value) { SetParent(value, true); }

		/// <summary>
		/// worldPositionStays is ignored in this stub and localPosition is kept, so the world
		/// position moves with the new parent. Unity instead adjusts the local values to keep the
		/// world position when the flag is true. Only activeInHierarchy changes fire Activate or
		/// Deactivate here.
		/// </summary>
		public void SetParent(Transform value, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			SetParentRaw(value);
			if (!was && gameObject.activeInHierarchy) gameObject.Activate();
			else if (was && !gameObject.activeInHierarchy) gameObject.Deactivate();
		}

		internal void SetParentRaw(Transform value)
		{
			parentValue?.children.Remove(this);
			parentValue = value;
			value?.children.Add(this);
		}

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parent) if (t == other) return true;
			return false;
		}
	}

	public partial class Behaviour : Component
	{
		internal bool enabledValue = true;
		internal bool awake, started;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				if (!awake || !gameObject.activeInHierarchy) return;
				Call(value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; } }

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				Call("Awake");
			}
			if (enabledValue && !destroyed && gameObject.activeInHierarchy) Call("OnEnable");
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		/// <summary>Runs a message method as the engine does; an IEnumerator result runs as a coroutine.</summary>
		internal bool Call(string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = Find(GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { withArg ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			if (ps.Length == 1 && args[0] == null && ps[0].ParameterType.IsValueType) args[0] = Activator.CreateInstance(ps[0].ParameterType);
			object result;
			try { result = m.Invoke(this, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
			return true;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waiting;
		internal float waitUntil;
		internal bool done;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public partial class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		public void StopAllCoroutines() { foreach (var co in Engine.coroutines.Where(c => c.owner == this)) co.done = true; }

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.Item1 == this); }

		public static void print(object message) { Debug.Log(message); }
	}
}
