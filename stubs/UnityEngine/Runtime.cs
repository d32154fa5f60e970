// Stand-in of the engine's runtime services: input state set by the host, fixed time, screen,
// application, player prefs kept in a small file, debug output and placeholder resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		R,
		Escape,
		Minus,
		Equals,
		Alpha0,
		Alpha1,
		Alpha2,
		Alpha3,
		Alpha4,
		F5,
		F10,
		Joystick1Button4,
		Joystick1Button5,
		Joystick1Button6,
		Joystick1Button7,
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly Dictionary<string, int> buttons = new Dictionary<string, int>();

		/// <summary>A key by its KeyCode name or the engine's name for it, such as "escape" or "1".</summary>
		internal static KeyCode ParseKey(string name)
		{
			switch (name)
			{
				case "-": return KeyCode.Minus;
				case "=": return KeyCode.Equals;
			}
			if (name.Length == 1 && char.IsDigit(name[0]))
				name = "Alpha" + name;
			return Enum.TryParse(name, true, out KeyCode key) ? key : KeyCode.None;
		}

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetKey(string name)
		{
			return keys.Contains(ParseKey(name));
		}

		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float value) ? value : 0;
		}

		public static bool GetButton(string buttonName)
		{
			return buttons.ContainsKey(buttonName);
		}

		/// <summary>True only in the frame the button went down.</summary>
		public static bool GetButtonDown(string buttonName)
		{
			return buttons.TryGetValue(buttonName, out int frame) && frame == World.frame;
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return World.DeltaTime; }
		}
	}

	public static class Screen
	{
		public static bool showCursor = true;
		public static int height = 600;
	}

	public static class Application
	{
		/// <summary>Takes effect after the current frame, as in the engine.</summary>
		public static void LoadLevel(int index)
		{
			World.pendingLevel = index;
		}

		public static void Quit()
		{
			World.quitRequested = true;
		}
	}

	/// <summary>Values kept in a small text file beside the program, one "key=value" a line.</summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

		public static float GetFloat(string key, float defaultValue)
		{
			return Read().TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Dictionary<string, string> values = Read();
			values[key] = value.ToString("R", CultureInfo.InvariantCulture);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
						values[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			return values;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			World.Print("log: " + message);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		/// <summary>A blank placeholder object of that name, outside the world; Instantiate copies it.</summary>
		public static Object Load(string path)
		{
			if (!loaded.TryGetValue(path, out GameObject placeholder))
				loaded[path] = placeholder = new GameObject(path, false);
			return placeholder;
		}
	}
}
