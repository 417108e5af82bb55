// The host that starts the game in place of Unity: it loads the scene (Scene.cs) at the start
// menu, then reads one typed command a line, standing in for a player's fingers on the screen.
// Each command is printed back after "> ", then its result; an unknown object or member is a
// one-line error, and the host goes on. It ends at the end of input or at Application.Quit().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
	public static void Main()
	{
		Host host = new Host();
		Scene.Load();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			string result = host.Run(line);
			if (result.Length > 0)
			{
				Console.WriteLine(result);
			}
		}
	}
}

/// <summary>
/// The typed commands. Each one that touches the game runs inside a frame: the touch, then one
/// Engine.Step, as Unity handles input during the frame.
/// <code>
/// click &lt;object&gt; &lt;Component&gt;.&lt;Method&gt; [argument]   a button: the public method, with an int, number or string argument
/// tap &lt;object&gt;                                     a touch on a slot (OnPointerClick) or a world object (OnMouseDown)
/// drag &lt;object&gt; &lt;target|x,y&gt; [seconds]             a finger drag, held for seconds, let go over target
/// touch &lt;object&gt; &lt;other&gt; / leave &lt;object&gt; &lt;other&gt;  trigger enter / exit, sent to both objects
/// hit &lt;object&gt; &lt;other&gt;                             a collision, sent to both
/// wait &lt;seconds&gt;                                   runs frames of 1/60 s
/// get &lt;object&gt; &lt;Component&gt;.&lt;path&gt;                  prints a value: fields, properties, [index], .member
/// </code>
/// Names with spaces go in double quotes. Objects are found by name, inactive ones too (the first made, for clones);
/// tap and drag refuse a hidden object, and tap a world object without an enabled collider.
/// </summary>
public class Host
{
	public Host()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	public string Run(string line)
	{
		List<string> words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
		try
		{
			switch (words[0])
			{
				case "click":
					Click(Object(words, 1), Word(words, 2), words.Count > 3 ? words[3] : null);
					break;
				case "tap":
					Tap(Shown(words, 1));
					break;
				case "drag":
					Drag(Shown(words, 1), Word(words, 2), words.Count > 3 ? float.Parse(words[3]) : 0f);
					break;
				case "touch":
				case "leave":
					Contact(Object(words, 1), Object(words, 2), words[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit");
					break;
				case "hit":
					Hit(Object(words, 1), Object(words, 2));
					break;
				case "wait":
					for (int frames = (int)Math.Round(float.Parse(Word(words, 1)) * 60f); frames > 0; frames--)
					{
						Engine.Step();
					}
					break;
				case "get":
					return Format(Get(Object(words, 1), Word(words, 2)));
				default:
					return "error: unknown command " + words[0];
			}
			return string.Empty;
		}
		catch (HostError error)
		{
			return "error: " + error.Message;
		}
		catch (Exception exception) when (exception is TargetInvocationException || exception is FormatException)
		{
			Exception inner = exception.InnerException ?? exception;
			return "error: " + inner.GetType().Name + ": " + inner.Message;
		}
	}

	static string Word(List<string> words, int index)
	{
		if (words.Count <= index)
		{
			throw new HostError("missing argument " + index + " of " + words[0]);
		}
		return words[index];
	}

	static GameObject Object(List<string> words, int index) => Named(Word(words, index));

	/// <summary>Unity sends no pointer event to an object that is not active in the hierarchy.</summary>
	static GameObject Shown(List<string> words, int index)
	{
		GameObject gameObject = Object(words, index);
		return gameObject.activeInHierarchy ? gameObject : throw new HostError(gameObject.name + " is hidden");
	}

	static GameObject Named(string name) => Engine.SceneObjects().FirstOrDefault(o => o.name == name) ?? throw new HostError("no object named " + name);

	/// <summary>The component types of the game and the stand-in, looked up once.</summary>
	static readonly Type[] componentTypes = new[] { typeof(PlayerSystem).Assembly, typeof(GameObject).Assembly }
		.SelectMany(a => a.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t)).ToArray();

	static object Component(GameObject gameObject, string typeName)
	{
		if (typeName == "GameObject")
		{
			return gameObject;
		}
		Type type = componentTypes.FirstOrDefault(t => t.Name == typeName) ?? throw new HostError("no component type " + typeName);
		return gameObject.GetComponent(type) ?? throw new HostError(gameObject.name + " has no " + typeName);
	}

	static void Click(GameObject gameObject, string member, string argument)
	{
		string[] parts = member.Split('.');
		object component = Component(gameObject, parts[0]);
		MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == parts.Last() && m.GetParameters().Length == (argument == null ? 0 : 1))
			?? throw new HostError(parts[0] + " has no public method " + parts.Last() + (argument == null ? "()" : "(argument)"));
		object[] arguments = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
		method.Invoke(component, arguments);
		Engine.Step();
	}

	static void Tap(GameObject gameObject)
	{
		IPointerClickHandler[] handlers = gameObject.GetComponents<IPointerClickHandler>();
		foreach (IPointerClickHandler handler in handlers)
		{
			handler.OnPointerClick(new PointerEventData { position = gameObject.transform.position, pointerEnter = gameObject });
		}
		if (handlers.Length == 0)
		{
			// OnMouseDown comes only through an enabled collider.
			Pick(gameObject, true);
			gameObject.SendMessage("OnMouseDown");
		}
		Engine.Step();
	}

	static void Drag(GameObject gameObject, string target, float seconds)
	{
		PointerEventData finger = new PointerEventData { position = gameObject.transform.position, pointerEnter = gameObject };
		Match point = Regex.Match(target, "^(-?[0-9.]+),(-?[0-9.]+)$");
		GameObject over = point.Success ? null : Named(target);
		foreach (IBeginDragHandler handler in gameObject.GetComponents<IBeginDragHandler>())
		{
			handler.OnBeginDrag(finger);
		}
		finger.position = point.Success ? new Vector2(float.Parse(point.Groups[1].Value), float.Parse(point.Groups[2].Value)) : (Vector2)over.transform.position;
		finger.pointerEnter = over;
		foreach (IDragHandler handler in gameObject.GetComponents<IDragHandler>())
		{
			handler.OnDrag(finger);
		}
		for (int frames = Math.Max(1, (int)Math.Round(seconds * 60f)); frames > 0; frames--)
		{
			Engine.Step();
		}
		foreach (IEndDragHandler handler in gameObject.GetComponents<IEndDragHandler>())
		{
			handler.OnEndDrag(finger);
		}
		Engine.Step();
	}

	/// <summary>Trigger messages need enabled colliders, one of them a trigger; each side gets the other's.</summary>
	static void Contact(GameObject first, GameObject second, string message)
	{
		Collider firstCollider = Pick(first, true);
		Collider secondCollider = Pick(second, true);
		if (!firstCollider.isTrigger && !secondCollider.isTrigger)
		{
			throw new HostError("neither " + first.name + " nor " + second.name + " has a trigger");
		}
		first.SendMessage(message, secondCollider);
		second.SendMessage(message, firstCollider);
		Engine.Step();
	}

	/// <summary>A collision needs an enabled collider on each side that is not a trigger.</summary>
	static void Hit(GameObject first, GameObject second)
	{
		Pick(first, false);
		Pick(second, false);
		first.SendMessage("OnCollisionEnter", new Collision(second));
		second.SendMessage("OnCollisionEnter", new Collision(first));
		Engine.Step();
	}

	/// <summary>An enabled collider of the object: a trigger if wanted and there is one, else a solid one.</summary>
	static Collider Pick(GameObject gameObject, bool trigger)
	{
		Collider[] colliders = gameObject.GetComponents<Collider>().Where(c => c.enabled).ToArray();
		return colliders.FirstOrDefault(c => c.isTrigger == trigger) ?? colliders.FirstOrDefault(c => trigger || !c.isTrigger)
			?? throw new HostError(gameObject.name + " has no enabled " + (trigger ? "" : "solid ") + "collider");
	}

	/// <summary>Follows a path of fields and properties, with [index] into arrays and lists.</summary>
	static object Get(GameObject gameObject, string path)
	{
		string[] parts = path.Split('.');
		object value = Component(gameObject, parts[0]);
		foreach (string part in parts.Skip(1))
		{
			Match member = Regex.Match(part, "^([A-Za-z_][A-Za-z0-9_]*)((\\[[0-9]+\\])*)$");
			if (!member.Success || value == null)
			{
				throw new HostError("cannot read " + part);
			}
			string name = member.Groups[1].Value;
			Type type = value.GetType();
			FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
			PropertyInfo property = field == null ? type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance) : null;
			if (field == null && (property == null || property.GetIndexParameters().Length > 0))
			{
				throw new HostError(type.Name + " has no member " + name);
			}
			value = field != null ? field.GetValue(value) : property.GetValue(value);
			foreach (Match index in Regex.Matches(member.Groups[2].Value, "[0-9]+"))
			{
				IList list = value as IList ?? throw new HostError(name + " is not a list");
				int at = int.Parse(index.Value);
				value = at < list.Count ? list[at] : throw new HostError(name + " has no element " + at);
			}
		}
		return value;
	}

	static string Format(object value)
	{
		switch (value)
		{
			case null:
				return "null";
			case UnityEngine.Object unityObject:
				return unityObject ? unityObject.name : "null";
			case string text:
				return text;
			case float number:
				return Math.Round(number, 2).ToString(CultureInfo.InvariantCulture);
			case IEnumerable list:
				return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
			default:
				return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}

	class HostError : Exception
	{
		public HostError(string message) : base(message)
		{
		}
	}
}
