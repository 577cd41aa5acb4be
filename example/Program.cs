/*
 * Turns each line of standard input into one action on the engine's shared state. Run takes the
 * first word as the command and the trimmed remainder as its argument. The press, axis, mouse and
 * gui commands only set Engine fields, which later frames read. Only wait advances play, and only
 * scene loads a scene at once. Call and Show reach into the loaded scene's objects, by reflection
 * and by component type.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host: plays Unity's part. It registers the scenes, starts in scene 0 and runs the
/// commands that it reads, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// The invariant culture makes printed numbers such as Vector3 and the "0.00" formats in
		// Show use a dot, whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		// Register must come first, because Load indexes the list it fills; index 0 is Splash.
		Engine.Load(0);
		string line;
		// Quit is tested before reading, so no line is consumed after the game quits.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Run(string line)
	{
		// Splitting at the first space only: "axis Mouse X 0.5" gives "axis" and "Mouse X 0.5",
		// and a blank line gives "", which does nothing.
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "":
				break;
			case "wait":
				// Engine.Run rounds to whole frames: "wait 1.5" runs 45 frames at 30 per second.
				Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "press":
				// Engine.Frame clears pressed at its end, so a press lasts a single frame.
				Engine.pressed.Add(rest);
				break;
			case "axis":
				// The last space splits the name from the value, so axis names may hold spaces:
				// "Mouse X 0.5" sets "Mouse X" to 0.5.
				int space = rest.LastIndexOf(' ');
				Engine.axes[rest.Substring(0, space)] = float.Parse(rest.Substring(space + 1), CultureInfo.InvariantCulture);
				break;
			case "mouse":
				// Any word but "down" releases the button.
				Engine.mouse = rest == "down";
				break;
			case "call":
				Call(rest);
				break;
			case "gui":
				Engine.click = rest;
				break;
			case "scene":
				if (Engine.SceneIndex(rest) < 0)
					Console.WriteLine("no scene " + rest);
				else
					Engine.Load(Engine.SceneIndex(rest));
				break;
			case "show":
				// Engine.Frame clears gui before OnGUI, so this shows the texts of the last frame
				// only.
				Console.WriteLine(rest == "gui" ? string.Join(Environment.NewLine, Engine.gui) : Show(rest));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>Calls a public method of the scene's first component of that type, as a UI button would.</summary>
	static void Call(string text)
	{
		string[] parts = text.Split(' ', 2);
		int dot = parts[0].LastIndexOf('.');
		// "GameManager.Pause 2" gives type "GameManager", method "Pause" and one argument, "2";
		// the first matching component of any object, active or not, is the target.
		Component target = dot < 0 ? null : Engine.objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == parts[0].Substring(0, dot));
		MethodInfo method = target == null ? null : target.GetType().GetMethods()
			.FirstOrDefault(m => m.Name == parts[0].Substring(dot + 1) && m.GetParameters().Length == parts.Length - 1);
		if (method == null)
		{
			Console.WriteLine("no " + text);
			return;
		}
		try
		{
			method.Invoke(target, method.GetParameters().Select(p => Convert.ChangeType(parts[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
		}
		catch (TargetInvocationException e)
		{
			// An exception thrown inside the called method is printed, and the commands go on.
			Console.WriteLine("error: " + e.InnerException.Message);
		}
	}

	static string Show(string name)
	{
		GameObject shown = Engine.Find(name);
		if (shown == null)
			return "no " + name;
		// activeInHierarchy makes a child of an inactive parent read as inactive.
		StringBuilder line = new StringBuilder(name + ": " + (shown.activeInHierarchy ? "active" : "inactive"));
		line.Append(", position " + shown.transform.position + ", euler " + shown.transform.eulerAngles);
		foreach (Component c in shown.components)
		{
			if (c is Text text)
				line.Append(", text \"" + text.text + "\"");
			if (c is Button button)
				line.Append(", interactable " + button.interactable);
			if (c is Image image)
				line.Append(", fill " + image.fillAmount.ToString("0.00"));
			if (c is HealthManager health)
				line.Append(", health " + health.health + " of " + health.Health);
			if (c is Animator animator)
				foreach (var layer in animator.layers)
					line.Append(", layer " + layer.Key + " " + layer.Value.state + " " + layer.Value.normalizedTime.ToString("0.00"));
		}
		return line.ToString();
	}
}
