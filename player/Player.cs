// The start: does the engine's part for the game's scripts. It builds a scene, runs its frames and
// turns the commands read from standard input into what a phone would give.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

public static class Player
{
	public static void Main(string[] args)
	{
		Open(args.Length > 0 ? args[0] : "Scene00", args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 1.78f);
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Loads the scene with every camera at that aspect and runs its first frame.</summary>
	public static void Open(string scene, float aspect)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.aspect = aspect;
		Engine.Build = Scenes.Build;
		Engine.Load(scene);
		Engine.Frame();
	}

	/// <summary>Runs one command; all but wait and show take one frame.</summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string name = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "tap": Tap(name); break;
			case "track":
				int space = name.LastIndexOf(' ');
				TrackableBehaviour target = Find(name.Substring(0, Math.Max(space, 0)))?.GetComponent<TrackableBehaviour>();
				if (target != null) Engine.Call(() => target.SetStatus(name.EndsWith(" found") ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND));
				break;
			case "press":
			case "release":
				VirtualButtonAbstractBehaviour button = Find(name)?.GetComponent<VirtualButtonAbstractBehaviour>();
				if (button != null) Engine.Call(() => button.Press(words[0] == "press"));
				break;
			case "pause":
			case "resume": Engine.Broadcast("OnApplicationPause", words[0] == "pause"); break;
			case "wait": Engine.Wait(float.Parse(name, CultureInfo.InvariantCulture)); return;
			case "show": Show(name); return;
			case "": return;
			default: Engine.Print("Unknown command: " + line); return;
		}
		Engine.Frame();
	}

	static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) Engine.Print("No object " + name);
		return g;
	}

	/// <summary>A tap reaches a button only where its collider, if any, is on.</summary>
	static void Tap(string name)
	{
		GameObject g = Find(name);
		UIEventTrigger trigger = g?.GetComponent<UIEventTrigger>();
		Collider collider = g?.GetComponent<Collider>();
		if (trigger == null || (collider != null && !collider.enabled))
		{
			Engine.Print(name + " takes no tap");
			return;
		}
		Input.mousePosition = g.transform.position;
		UIEventTrigger.current = trigger;
		foreach (Action click in trigger.onClick) Engine.Call(click);
	}

	static void Show(string name)
	{
		GameObject g = Find(name);
		if (g == null) return;
		Engine.Print($"{name}: tag {g.tag}, position {g.transform.position}");
		foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			Type type = c.GetType();
			var state = type.GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType)).Select(f => (f.Name, f.GetValue(c)))
				.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
					.Where(p => p.DeclaringType.IsSubclassOf(typeof(Behaviour))).Select(p => (p.Name, p.GetValue(c))))
				.Where(s => !(s.Item2 is IEnumerable) || s.Item2 is string)
				.Select(s => s.Name + " " + Format(s.Item2));
			Engine.Print($"  {type.Name}: {string.Join(", ", state)}");
		}
	}

	static string Format(object value) => value switch
	{
		null => "null",
		UnityEngine.Object o => o.name,
		Material m => $"color {m.color} texture {Format(m.mainTexture)}",
		_ => Convert.ToString(value, CultureInfo.InvariantCulture),
	};
}
