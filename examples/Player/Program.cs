using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of the game: creates the scene root, runs the player loop and reads one
/// command a line (go, tap, type, call, touch, drag, swipe, wait, show, list, quit).
/// </summary>
public static class Program
{
	/// <summary>
	/// Game time let pass after each action, as a player would between taps.
	/// </summary>
	private const float SETTLE_SECONDS = 0.5f;
	/// <summary>
	/// Frames a drag takes from its press point to its release point.
	/// </summary>
	private const int DRAG_FRAMES = 10;

	public static int Main()
	{
		new GameObject("GameController").AddComponent<GameController>();
		if (!EngineLoop.RunUntil(() => GameController.Obj.IsLoaded, 60f))
		{
			Console.WriteLine("The game did not load (is the CDN replacement running?)");
			return 1;
		}
		Console.WriteLine("Loaded");

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string rest = words.Length > 1 ? words[1] : string.Empty;
			Console.WriteLine("> " + line.Trim());
			try
			{
				switch (words[0])
				{
					case "go": Go(rest); break;
					case "tap": Tap(rest); break;
					case "type": Type(rest); break;
					case "call": Call(rest); break;
					case "touch": Pointer(Numbers(rest + " " + rest), 0); break;
					case "drag": Pointer(Numbers(rest), DRAG_FRAMES); break;
					case "swipe": Swipe(rest); break;
					case "wait": EngineLoop.RunFor(float.Parse(rest, CultureInfo.InvariantCulture)); break;
					case "show": Show(GameObject.Find("Canvas").transform, "Canvas"); break;
					case "list": List(FindObject(rest).transform, rest); break;
					case "quit": return 0;
					default: Console.WriteLine("unknown command: " + words[0]); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
		return 0;
	}

	private static Type GameType(string inName)
	{
		Type type = typeof(GameController).Assembly.GetType(inName);
		if (type == null)
		{
			throw new ArgumentException("no class " + inName);
		}
		return type;
	}

	private static GameObject FindObject(string inPath)
	{
		GameObject found = GameObject.Find(inPath);
		if (found == null)
		{
			throw new ArgumentException("no active object " + inPath);
		}
		return found;
	}

	private static void Go(string inScreenName)
	{
		GameController.Obj.screenNavigator.Push(GameType(inScreenName));
		EngineLoop.RunFor(SETTLE_SECONDS);
	}

	/// <summary>
	/// Waits out an input block, then taps the toggle or button as the UI would (nothing happens to
	/// one that is switched off).
	/// </summary>
	private static void Tap(string inPath)
	{
		GameObject target = FindObject(inPath);
		EngineLoop.RunUntil(() => GameController.Obj.InputEnabled);
		Toggle toggle = target.GetComponent<Toggle>();
		Button button = target.GetComponent<Button>();
		if (toggle != null)
		{
			toggle.Press();
		}
		else if (button != null)
		{
			button.Press();
		}
		else
		{
			Console.WriteLine("nothing to tap at " + inPath);
		}
		EngineLoop.RunFor(SETTLE_SECONDS);
	}

	private static void Type(string inArguments)
	{
		string[] words = inArguments.Split(' ', 2);
		FindObject(words[0]).GetComponent<InputField>().text = words.Length > 1 ? words[1] : string.Empty;
		EngineLoop.RunFor(SETTLE_SECONDS);
	}

	/// <summary>
	/// Calls Class.Method on the first such component under the canvas (hidden ones too), with int
	/// or string arguments; methods only, no property accessors.
	/// </summary>
	private static void Call(string inArguments)
	{
		string[] words = inArguments.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int dot = words[0].LastIndexOf('.');
		Type type = GameType(words[0].Substring(0, dot));
		Component target = Array.Find(GameObject.Find("Canvas").GetComponentsInChildren<Component>(true), type.IsInstanceOfType);
		if (target == null)
		{
			target = (Component)UnityEngine.Object.FindObjectOfType(type);
		}
		object[] arguments = new object[words.Length - 1];
		for (int i = 1; i < words.Length; i++)
		{
			int number;
			arguments[i - 1] = int.TryParse(words[i], out number) ? (object)number : words[i];
		}
		MethodInfo method = type.GetMethod(words[0].Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
		if (method == null || method.IsSpecialName)
		{
			throw new ArgumentException("no method " + words[0]);
		}
		object result = method.Invoke(target, arguments);
		if (result != null)
		{
			Console.WriteLine(result);
		}
		EngineLoop.RunFor(SETTLE_SECONDS);
	}

	/// <summary>
	/// Presses the pointer at the screen point (x1, y1), moves it to (x2, y2) over inFrames frames and
	/// releases it there.
	/// </summary>
	private static void Pointer(float[] inPoints, int inFrames)
	{
		EngineLoop.RunDrag(new Vector3(inPoints[0], inPoints[1], 0), new Vector3(inPoints[2], inPoints[3], 0), inFrames);
		EngineLoop.RunFor(SETTLE_SECONDS);
	}

	/// <summary>
	/// A drag by DX DY from the middle of the screen on the UI object at PATH.
	/// </summary>
	private static void Swipe(string inArguments)
	{
		string[] words = inArguments.Split(' ', 2);
		float[] move = Numbers(words[1]);
		Vector2 middle = RectTransform.ScreenSize / 2;
		EventSystem.current.pointerTarget = FindObject(words[0]);
		Pointer(new float[] { middle.x, middle.y, middle.x + move[0], middle.y + move[1] }, DRAG_FRAMES);
		EventSystem.current.pointerTarget = null;
	}

	private static float[] Numbers(string inWords)
	{
		return Array.ConvertAll(inWords.Split(' ', StringSplitOptions.RemoveEmptyEntries), w => float.Parse(w, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Prints each active Text, Toggle, Button, InputField and pond decoration under inTransform with its path.
	/// </summary>
	private static void Show(Transform inTransform, string inPath)
	{
		Text text = inTransform.GetComponent<Text>();
		if (text != null)
		{
			Console.WriteLine(inPath + ": \"" + text.text + "\"");
		}
		Toggle toggle = inTransform.GetComponent<Toggle>();
		if (toggle != null)
		{
			Console.WriteLine(inPath + ": [toggle " + (toggle.isOn ? "on" : "off") + "]");
		}
		Button button = inTransform.GetComponent<Button>();
		if (button != null)
		{
			Console.WriteLine(inPath + ": [button" + (button.enabled && button.interactable ? "" : ", disabled") + "]");
		}
		InputField input = inTransform.GetComponent<InputField>();
		if (input != null)
		{
			Console.WriteLine(inPath + ": [input \"" + input.text + "\"]");
		}
		ZenPondDecorationClass decoration = inTransform.GetComponent<ZenPondDecorationClass>();
		if (decoration != null)
		{
			Vector3 onScreen = Camera.main.WorldToScreenPoint(decoration.transform.position);
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: [decoration {1} at {2:0.#}, {3:0.#}, on screen {4:0}, {5:0}]",
				inPath, ZenPondDecorationManagerClass.GetDecorationName(decoration.Data.tid), decoration.x, decoration.y, onScreen.x, onScreen.y));
		}
		for (int i = 0; i < inTransform.childCount; i++)
		{
			Transform child = inTransform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				Show(child, inPath + "/" + child.gameObject.name);
			}
		}
	}

	/// <summary>
	/// Prints the path of inTransform and of each active object under it.
	/// </summary>
	private static void List(Transform inTransform, string inPath)
	{
		Console.WriteLine(inPath);
		for (int i = 0; i < inTransform.childCount; i++)
		{
			Transform child = inTransform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				List(child, inPath + "/" + child.gameObject.name);
			}
		}
	}
}
