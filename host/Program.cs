// The start: it does the engine's part. It registers the scenes in build order, builds each scene's
// objects in code, and runs the frames, taking the user's taps, holds, slider moves and the physics
// contacts as commands, one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A button's click and hold handlers, tied by the scene as a button's events are in Unity.</summary>
public class Handlers : Component
{
	public Action tap, press, release;
}

public static partial class Host
{
	public const float Step = 0.02f;

	static void Main()
	{
		Boot();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Boot()
	{
		Engine.Boot(("Splash", Splash), ("Main Menu", MainMenuScene), ("Vehicle Selection", VehicleSelectionScene),
			("Level Selection", LevelSelectionScene), ("GamePlay", GamePlay), ("Game Over", GameOverScene));
	}

	/// <summary>Runs one command, then one frame; "wait" runs the frames of that many seconds.</summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.FirstOrDefault(), rest = string.Join(" ", words.Skip(1));
		int frames = 1;
		switch (command)
		{
			case null: break;
			case "tap":
			case "press":
			case "release":
				if (Active(rest) is GameObject o) Use(o, command);
				break;
			case "slide":
				if (words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) && Active(words[1]) is GameObject s)
				{
					if (s.GetComponent<Slider>() is Slider slider)
					{
						s.GetComponent<Handlers>()?.press?.Invoke();
						slider.value = value;
					}
					else Console.WriteLine("not a slider: " + words[1]);
				}
				else Console.WriteLine("usage: slide NAME VALUE");
				break;
			case "wait":
				if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) frames = Math.Max(1, (int)Math.Round(seconds / Step));
				else Console.WriteLine("usage: wait SECONDS");
				break;
			case "touch":
			case "part":
				if (words.Length != 3) Console.WriteLine($"usage: {command} A B");
				else if (Active(words[1]) is GameObject a && Active(words[2]) is GameObject b)
				{
					if (command == "touch" ? !Engine.Touch(a, b) : !Engine.Part(a, b)) Console.WriteLine(command == "touch" ? "no collider on one of them" : "they are not touching");
				}
				break;
			case "show":
				if (rest == "")
				{
					Console.WriteLine("scene: " + Engine.sceneName);
					foreach (var root in Engine.objects.Where(r => r.transform.parent == null)) Show(root.transform, "  ");
				}
				else if (Active(rest) is GameObject shown) ShowObject(shown);
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.stored) Console.WriteLine(pref.Key + " = " + pref.Value);
				break;
			default:
				Console.WriteLine("unknown command: " + command);
				break;
		}
		bool loaded = false;
		for (int i = 0; i < frames; i++) loaded = Engine.Frame(Step);
		// A scene shows only after its first frame, so that frame runs before the next command.
		if (loaded) Engine.Frame(Step);
	}

	static GameObject Active(string name)
	{
		GameObject o = GameObject.Find(name);
		if (o == null) Console.WriteLine("no active object: " + name);
		return o;
	}

	/// <summary>A tap works only where the object has that handler and any Button on it is enabled.</summary>
	static void Use(GameObject o, string how)
	{
		Handlers h = o.GetComponent<Handlers>();
		Action handler = how == "tap" ? h?.tap : how == "press" ? h?.press : h?.release;
		if (handler == null) Console.WriteLine($"can't {how} {o.name}");
		else if (o.GetComponent<Button>() is Button b && !b.enabled) Console.WriteLine(o.name + " is disabled");
		else handler();
	}

	static void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf) return;
		string text = t.GetComponent<Text>() is Text label ? $" \"{label.text}\"" : "";
		string slider = t.GetComponent<Slider>() is Slider s ? " = " + s.value : "";
		Console.WriteLine(indent + t.name + text + slider);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}

	static void ShowObject(GameObject o)
	{
		Transform t = o.transform;
		Console.WriteLine($"{o.name}: position {t.position}, rotation {t.eulerAngles}, parent {(t.parent ? t.parent.name : "none")}");
		foreach (var c in o.GetComponents<Component>().Where(c => !(c is Transform || c is Handlers)))
			Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b ? b.enabled ? " (enabled)" : " (disabled)" : ""));
	}

	/// <summary>A new object, as a scene holds it; art is left out, so most are empty.</summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		if (parent != null)
		{
			o.transform.parent = parent.transform;
			o.transform.localPosition = Vector3.zero;
		}
		o.SetActive(active);
		return o;
	}

	static GameObject At(this GameObject o, float x, float y, float z)
	{
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static GameObject Tap(string name, Action tap, GameObject parent = null, bool active = true)
	{
		GameObject o = Obj(name, parent, active);
		o.AddComponent<Handlers>().tap = tap;
		return o;
	}

	static GameObject Hold(string name, Action press, Action release, bool active = true)
	{
		GameObject o = Obj(name, null, active);
		Handlers h = o.AddComponent<Handlers>();
		h.press = press;
		h.release = release;
		return o;
	}

	static Text Label(string name, bool active = true)
	{
		return Obj(name, null, active).AddComponent<Text>();
	}

	static GameObject Trigger(this GameObject o)
	{
		o.AddComponent<BoxCollider>().isTrigger = true;
		return o;
	}
}
