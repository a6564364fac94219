// Stand-in for the Unity engine's Input, Touch and Camera: the host feeds one finger (or the mouse), the camera maps screen pixels to the world.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static partial class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static bool buttonDown, buttonUp, buttonHeld;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
		public static bool GetMouseButton(int button) { return button == 0 && buttonHeld; }

		/// <summary>The host's finger: down (Began) where there was none, else Moved or Stationary.</summary>
		public static void SetTouch(Vector2 position)
		{
			if (touches.Count == 0 || touches[0].phase == TouchPhase.Ended)
			{
				touches.Clear();
				touches.Add(new Touch { position = position, phase = TouchPhase.Began, tapCount = 1 });
				buttonDown = buttonHeld = true;
			}
			else
			{
				Touch t = touches[0];
				t.deltaPosition = position - t.position;
				t.phase = t.deltaPosition.magnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
				t.position = position;
				touches[0] = t;
			}
			mousePosition = position;
		}

		/// <summary>The finger lifts: Ended for one frame.</summary>
		public static void ReleaseTouch()
		{
			if (touches.Count == 0) return;
			Touch t = touches[0];
			t.phase = TouchPhase.Ended;
			t.deltaPosition = Vector2.zero;
			touches[0] = t;
			buttonHeld = false;
			buttonUp = true;
		}

		internal static void EndFrame()
		{
			buttonDown = buttonUp = false;
			if (touches.Count == 0) return;
			Touch t = touches[0];
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touches.Clear(); return; }
			t.phase = TouchPhase.Stationary;
			t.deltaPosition = Vector2.zero;
			touches[0] = t;
		}

		internal static void ClearTouches() { touches.Clear(); buttonHeld = false; }
	}

	/// <summary>Orthographic, one world unit a pixel, the screen's centre at the world's origin.</summary>
	public partial class Camera : Behaviour
	{
		public static Camera main { get; set; }

		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z); }

		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z); }
	}
}
