// The example host: registers the scenes, loads the one named on the command line and passes on the
// commands typed on stdin, one a line.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	const string Help = "commands: wait S | click X Y | key NAME | axis NAME V | send OBJECT MESSAGE [ARG] | set Class.field VALUE | active OBJECT true|false | move OBJECT X Y Z | load SCENE | screen | scene";

	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.Load(args.Length > 0 ? args[0] : "TitleMenu");
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Blank lines and lines starting with "#" are skipped, so a command file can hold
			// comments.
			if (line.Trim() == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			// A failing command prints its message after "!", and the loop goes on to the next
			// line.
			try { Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}
	}

	/// <summary>
	/// Numbers are read with the invariant culture, so "0.5" parses the same whatever the machine's
	/// locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name) { return Host.Find(name) ?? throw new ArgumentException("no object " + name); }

	public static void Do(string[] c)
	{
		switch (c[0])
		{
			case "wait": Host.Run(F(c[1])); break;
			// The click, key and load commands each run the host on for 0.02 s after the input.
			case "click": Host.Click(F(c[1]), F(c[2])); Host.Run(0.02f); break;
			case "key": Host.Key(c[1]); Host.Run(0.02f); break;
			case "axis": Host.Axis(c[1], F(c[2])); break;
			// An argument that parses as an int is sent as one and any other as a string; with no
			// argument, null is sent.
			case "send": Find(c[1]).SendMessage(c[2], c.Length < 4 ? null : int.TryParse(c[3], out int n) ? n : c[3]); break;
			case "active": Find(c[1]).SetActive(bool.Parse(c[2])); break;
			case "move": Find(c[1]).transform.position = new Vector3(F(c[2]), F(c[3]), F(c[4])); break;
			case "load": Application.LoadLevel(c[1]); Host.Run(0.02f); break;
			case "screen": Console.WriteLine(Host.ScreenText()); break;
			case "scene": Console.Write(Host.SceneText()); break;
			case "set":
				int dot = c[1].LastIndexOf('.');
				// The class is looked up by its full name in the game's assembly, so
				// "profile.i_seconds" names class profile and field i_seconds, which may be public
				// or private but must be static.
				var field = typeof(profile).Assembly.GetType(c[1].Substring(0, dot)).GetField(c[1].Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
				field.SetValue(null, Convert.ChangeType(c[2], field.FieldType, CultureInfo.InvariantCulture));
				break;
			default: Console.WriteLine(Help); break;
		}
	}
}
