using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the host's part of the engine. It starts the game-server stand-in, builds the scene "Cage",
/// runs frames and reads commands from standard input (one a line; see README).
/// </summary>
public static partial class Host
{
	static GameObject touched;

	public static void Main(string[] args)
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Execute(line)) break;
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		Stop();
	}

	/// <summary>Runs one command; false for quit.</summary>
	public static bool Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		Console.WriteLine("> " + line.Trim());
		switch (w[0])
		{
			case "frames":
				for (int i = int.Parse(w[1]); i > 0; i--) Frame();
				break;
			case "click":
				GameObject clicked = Find(w[1]);
				if (!clicked.activeInHierarchy) throw new ArgumentException(w[1] + " is hidden");
				clicked.SendMessage("OnClick");
				Frame();
				break;
			case "send":
				GameObject receiver = Find(w[1]);
				if (receiver.GetComponent<BuyButton>() || receiver.GetComponent<BuyWindow>()) throw new ArgumentException("a purchase starts with click");
				receiver.SendMessage(w[2], Arg(receiver, w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null));
				Frame();
				break;
			case "hold":
				Hold(Find(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "touch":
				Touch(new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)));
				break;
			case "release":
				Release();
				break;
			case "create":
				Component made = Create(w[1]);
				foreach (string more in w.Skip(2)) made.gameObject.AddComponent(TypeNamed(more));
				Frame();
				break;
			case "set":
				Set(w[1], string.Join(" ", w.Skip(2)));
				break;
			case "show":
				Show(w.Length > 1 ? w[1] : null);
				break;
			case "scene":
				Engine.LoadNow(w[1]);
				Frame();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
		return true;
	}

	/// <summary>One frame, with the touch system's message to the object under the finger.</summary>
	public static void Frame()
	{
		if (touched != null && Input.touchCount > 0)
		{
			UnityEngine.Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Moved) touched.SendMessage("TouchEventMove");
			else if (t.phase == TouchPhase.Stationary) touched.SendMessage("TouchEventStationary");
		}
		Engine.Frame();
	}

	/// <summary>An object by name, active ones first.</summary>
	public static GameObject Find(string name)
	{
		var all = Engine.AllObjects.Where(g => g.name == name).ToList();
		var found = all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
		if (found == null) throw new ArgumentException("no object named " + name);
		return found;
	}

	/// <summary>The finger goes down at a screen point (or moves there): the topmost collider under it is touched.</summary>
	public static void Touch(Vector2 screen)
	{
		bool down = Input.touchCount == 0;
		Input.SetTouch(screen);
		if (down)
		{
			touched = HitTest(screen);
			if (touched != null)
			{
				Console.WriteLine("touch " + touched.name);
				touched.SendMessage("TouchEventDown");
			}
		}
		Frame();
	}

	public static void Release()
	{
		Input.ReleaseTouch();
		GameObject up = touched;
		touched = null;
		if (up != null) up.SendMessage("TouchEventUp");
		Frame();
	}

	/// <summary>Holds the finger still on the object for the given time.</summary>
	public static void Hold(GameObject target, float seconds)
	{
		Vector3 screen = ScreenPoint(target);
		Input.SetTouch(screen);
		touched = target;
		target.SendMessage("TouchEventDown");
		for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0; i--) Frame();
		Release();
	}

	public static Vector3 ScreenPoint(GameObject target)
	{
		Vector3 p = target.transform.position;
		return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, 0f);
	}

	static GameObject HitTest(Vector2 screen)
	{
		Vector3 world = new Vector3(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f, 0f);
		return Engine.AllObjects.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.GetComponents<BoxCollider>())
			.Where(c => c.enabled && Contains(c, world))
			.OrderBy(c => c.transform.position.z).Select(c => c.gameObject).FirstOrDefault();
	}

	static bool Contains(BoxCollider c, Vector3 world)
	{
		Vector3 s = Vector3.Scale(c.transform.lossyScale, c.size), p = c.transform.position + Vector3.Scale(c.transform.lossyScale, c.center);
		return Mathf.Abs(world.x - p.x) <= Mathf.Abs(s.x) / 2f && Mathf.Abs(world.y - p.y) <= Mathf.Abs(s.y) / 2f;
	}

	/// <summary>A composed object of any MonoBehaviour type, for the handlers of other scenes; later composed fields
	/// of that type point at it (Shared).</summary>
	public static Component Create(string typeName)
	{
		Type type = TypeNamed(typeName);
		if (type == null) throw new ArgumentException("no type " + typeName);
		Component made = Shared[type] = Compose(type);
		WireCreated(made);
		return made;
	}

	/// <summary>A class of the game or of the stand-ins by name, or null.</summary>
	static Type TypeNamed(string name)
	{
		return Type.GetType(name + ", Game") ?? Type.GetType(name + ", Stubs");
	}

	/// <summary>The text of a send as the receiver's parameter (a number or an enum name) when it takes no string.</summary>
	static object Arg(GameObject target, string method, string text)
	{
		var types = target.GetComponents<MonoBehaviour>().SelectMany(m => m.GetType().GetMethods(All))
			.Where(m => m.Name == method && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0].ParameterType).ToList();
		if (text == null || types.Count == 0 || types.Contains(typeof(string)) || types.Contains(typeof(object))) return text;
		return types[0].IsEnum ? Enum.Parse(types[0], text) : Convert.ChangeType(text, types[0], CultureInfo.InvariantCulture);
	}

	/// <summary>Class.member VALUE: a static field or property of a game class, or a field of the object named.</summary>
	public static void Set(string target, string value)
	{
		int dot = target.LastIndexOf('.');
		string owner = target.Substring(0, dot), member = target.Substring(dot + 1);
		Type type = TypeNamed(owner);
		if (type != null && type.GetField(member, All)?.IsStatic == false) type = null; // an object named as its type (create)
		object instance = null;
		if (type == null)
		{
			Component c = Find(owner).GetComponents<MonoBehaviour>().First(m => m.GetType().GetField(member, All) != null || m.GetType().GetProperty(member, All) != null);
			instance = c;
			type = c.GetType();
		}
		FieldInfo f = type.GetField(member, All);
		PropertyInfo p = f == null ? type.GetProperty(member, All) : null;
		Type valueType = f?.FieldType ?? p.PropertyType;
		object v = valueType.IsEnum ? Enum.Parse(valueType, value) : Convert.ChangeType(value, valueType, CultureInfo.InvariantCulture);
		if (f != null) f.SetValue(instance, v);
		else p.SetValue(instance, v);
	}

	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
}
