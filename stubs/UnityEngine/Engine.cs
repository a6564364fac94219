// Stand-in for the Unity engine's player loop: the frame runner that the start and the tests share.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Runs frames as the engine would: Start before the first Update, Update, coroutines, Invoke, then the
	/// destroys of the frame. A scene load destroys every object not kept by DontDestroyOnLoad and calls SceneLoader.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static string pendingLevel;

		/// <summary>Builds the named scene; set by the host (the engine's scene files are not part of this build).</summary>
		public static Action<string> SceneLoader;

		public static int frameCount { get; private set; }

		/// <summary>Exceptions thrown by the scripts in a frame; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static IEnumerable<GameObject> AllObjects { get { return objects.Where(g => !g.destroyed); } }

		public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }

		public static void Frame()
		{
			var live = Behaviours();
			foreach (var b in live)
				if (!b.started && Runs(b)) { b.started = true; Guard(() => b.Call("Start")); }
			foreach (var b in Behaviours())
				if (b.started && Runs(b)) Guard(() => b.Call("Update"));
			foreach (var co in coroutines.ToList()) Guard(() => Step(co));
			coroutines.RemoveAll(c => c.done);
			foreach (var inv in invokes.Where(i => i.Item3 <= Time.time).ToList())
			{
				invokes.Remove(inv);
				if (Runs(inv.Item1)) Guard(() => inv.Item1.Call(inv.Item2));
			}
			foreach (var b in Behaviours())
				if (b.started && Runs(b)) Guard(() => b.Call("LateUpdate"));
			DestroyQueued();
			Time.Advance();
			Input.EndFrame();
			frameCount++;
			if (pendingLevel != null) LoadNow();
		}

		static void Guard(Action call)
		{
			try { call(); }
			catch (Exception e)
			{
				Errors.Add(e);
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.awake && b.enabled && b.gameObject.activeInHierarchy; }

		static List<Behaviour> Behaviours() { return objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<Behaviour>()).ToList(); }

		internal static void Step(Coroutine co)
		{
			if (co.done) return;
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
			if (co.waiting is WWW www && !www.isDone) return;
			if (co.waiting is Coroutine inner && !inner.done) return;
			if (co.waitUntil > Time.time) return;
			co.waiting = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext()) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				else co.waiting = y;
				return;
			}
			co.done = true;
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (var o in list) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (var g in go.Subtree().ToList())
				{
					foreach (var c in g.components.ToList())
					{
						if (c is Behaviour b && b.awake)
						{
							if (active && b.enabled) b.Call("OnDisable");
							b.Call("OnDestroy");
						}
						c.destroyed = true;
					}
					g.destroyed = true;
				}
				go.transform.SetParentRaw(null);
				objects.RemoveAll(g => g.destroyed);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && b.awake)
				{
					if (b.enabled && c.gameObject.activeInHierarchy) b.Call("OnDisable");
					b.Call("OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		internal static void RequestLoad(string name) { pendingLevel = name; }

		/// <summary>Loads a scene at once: destroys what is not kept, then builds the named scene.</summary>
		public static void LoadNow(string name = null)
		{
			name = name ?? pendingLevel;
			pendingLevel = null;
			foreach (var go in objects.Where(g => !g.destroyed && g.transform.parent == null && !g.persistent).ToList()) DestroyNow(go);
			invokes.RemoveAll(i => i.Item1.destroyed);
			Application.loadedLevelName = name;
			SceneLoader?.Invoke(name);
		}

		/// <summary>Destroys every object and clears time and input: a fresh player for the next test.</summary>
		public static void Reset()
		{
			foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingLevel = null;
			Errors.Clear();
			Time.Reset();
			Input.EndFrame();
			Input.ClearTouches();
		}
	}
}
