using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side of the host: runs one command a line (clicks, waits, triggers, touches) on the
/// engine stand-in and prints what it asks for. See README.md for the commands.
/// </summary>
public static class Shell
{
	/// <summary>Runs one command; false once the command was quit.</summary>
	public static bool Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
				case "": break;
				case "click": Click(Find(w[1]), w[2], w.Skip(3).ToArray()); Host.Frames(1); break;
				case "wait": Host.Seconds(Number(w[1])); break;
				case "enter": Trigger(w, "OnTriggerEnter", 1); break;
				case "exit": Trigger(w, "OnTriggerExit", 1); break;
				case "stay": Trigger(w, "OnTriggerStay", (int)Math.Round(Number(w[3]) / Host.frameStep)); break;
				case "touch":
					Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(w[1]), 0) });
					Host.Frames(1);
					Input.touches.Clear();
					break;
				case "joystick":
					(UnityEngine.Object.FindObjectOfType<ETCJoystick>() ?? throw new ArgumentException("no joystick is shown")).axisY.axisValue = Number(w[1]);
					Host.Frames(1);
					break;
				case "show": Show(Find(w[1])); break;
				case "pref": Console.WriteLine(w[1] + " = " + Pref(w[1])); break;
				case "load": Application.LoadLevel(w[1]); Host.Frames(1); break;
				case "quit":
					foreach (var go in Host.Objects.ToArray()) go.SendMessage("OnApplicationQuit", null);
					return false;
				default: Console.WriteLine("error: unknown command " + w[0]); break;
			}
		}
		catch (ArgumentException e)
		{
			Console.WriteLine("error: " + e.Message);
		}
		catch (Exception)
		{
			Console.WriteLine("error: " + line + ": missing or wrong argument");
		}
		return true;
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>The named object, a shown one before a hidden one.</summary>
	public static GameObject Find(string name) =>
		Host.Objects.Where(go => go.name == name).OrderBy(go => !go.activeInHierarchy).FirstOrDefault()
		?? throw new ArgumentException("no object " + name);

	/// <summary>A button press: calls the method on the object's component that has it.</summary>
	static void Click(GameObject go, string method, string[] args)
	{
		foreach (var component in go.GetComponents<MonoBehaviour>())
		{
			var m = component.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) continue;
			var values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			try { m.Invoke(component, values); }
			catch (System.Reflection.TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + " in " + method + ": " + e.InnerException.Message); }
			return;
		}
		throw new ArgumentException("no method " + method + " with " + args.Length + " arguments on " + go.name);
	}

	/// <summary>The physics engine's trigger message to the object for the trigger's collider, each frame.</summary>
	static void Trigger(string[] w, string message, int frames)
	{
		GameObject go = Find(w[1]), trigger = Find(w[2]);
		if (!go.activeInHierarchy || !trigger.activeInHierarchy) throw new ArgumentException(w[1] + " or " + w[2] + " is not in play");
		for (int i = 0; i < frames && go.activeInHierarchy && trigger.activeInHierarchy; i++)
		{
			go.SendMessage(message, trigger.GetComponent<Collider>());
			Host.Frames(1);
		}
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + ": " + (go.activeInHierarchy ? "shown" : "hidden"));
		foreach (var text in Texts(go))
			Console.WriteLine("  " + text.gameObject.name + (text.gameObject.activeInHierarchy ? "" : " (hidden)") + ": " + text.text.Replace("\n", " "));
	}

	static IEnumerable<Text> Texts(GameObject go) =>
		go.GetComponents<Text>().Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Texts(go.transform.GetChild(i).gameObject)));

	static string Pref(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return "(none)";
		if (PlayerPrefs.GetString(key, null) is string s) return s;
		int i = PlayerPrefs.GetInt(key, int.MinValue);
		return i != int.MinValue ? i.ToString() : PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture);
	}
}
