// Stand-ins for Unity's runtime services: Time, Screen, Input (set by the host), PlayerPrefs (in memory),
// Application.LoadLevel (through the host's scene builders), Resources, Debug (to the console) and the
// attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { None, Space }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	[AttributeUsage(AttributeTargets.Method)] public class RPC : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public static class Time
	{
		public const float fixedDeltaTime = 0.02f;
		public static int frameCount;
		/// <summary>
		/// Time is counted in frames here, so deltaTime is always 0.02 s, unlike Unity, where
		/// deltaTime and time follow the real frame length.
		/// </summary>
		public static float time { get { return frameCount * fixedDeltaTime; } }
		public static float deltaTime { get { return fixedDeltaTime; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen stays 1024 by 768 unless a test sets it, unlike Unity, which reports the real
		/// display.
		/// </summary>
		public static int width = 1024, height = 768;
		public static ScreenOrientation orientation;
	}

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static DeviceOrientation deviceOrientation;
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save() { }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel;
		// As in Unity, the level changes at the end of the frame.
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		// Assets the host registered, else a text file under Resources/ beside the program.
		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out Object o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message); }
		public static void Log(object message, Object context) { Host.Print(message); }
		public static void LogWarning(object message) { Host.Print("Warning: " + message); }
		public static void LogWarning(object message, Object context) { Host.Print("Warning: " + message); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}
}
