// The stand-in's own seam for a host program; not engine API. The host registers its scenes by
// build index, runs frames, sets input, clicks GUI buttons and reads what was printed and drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
	public static class Host
	{
		/// <summary>Builds each scene's objects, by build index.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

		/// <summary>Exceptions that scripts threw; the frame goes on, as in the engine.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Receives Debug.Log, level loads, Application.Quit and script errors.</summary>
		public static Action<string> Output;

		public static int Frame
		{
			get { return World.frame; }
		}

		public static bool QuitRequested
		{
			get { return World.quitRequested; }
		}

		public static IEnumerable<GameObject> Objects
		{
			get { return World.objects.ToArray(); }
		}

		public static IEnumerable<Component> Components(GameObject go)
		{
			return go.components.ToArray();
		}

		/// <summary>The labels and buttons that the last frame's OnGUI drew.</summary>
		public static IReadOnlyList<string> Screen
		{
			get { return World.drawn.ToArray(); }
		}

		public static void Print(string line)
		{
			Output?.Invoke(line);
		}

		/// <summary>A clean world: no objects, no input, frame 0, network closed.</summary>
		public static void Reset()
		{
			World.Reset();
			Errors.Clear();
		}

		public static void Step()
		{
			bool quit = World.quitRequested;
			World.Step();
			if (World.quitRequested && !quit)
				Print("Application.Quit");
		}

		public static void LoadLevel(int level)
		{
			World.Load(level);
		}

		/// <summary>Makes a Button with this text return true in the next frame.</summary>
		public static void Click(string text)
		{
			World.clicked = text;
		}

		/// <summary>A key by KeyCode name or engine name; false when there is no such key.</summary>
		public static bool SetKey(string name, bool down)
		{
			KeyCode key = Input.ParseKey(name);
			if (key == KeyCode.None)
				return false;
			if (down)
				Input.keys.Add(key);
			else
				Input.keys.Remove(key);
			return true;
		}

		public static void SetAxis(string name, float value)
		{
			Input.axes[name] = value;
		}

		/// <summary>A button counts as gone down in the next frame.</summary>
		public static void SetButton(string name, bool down)
		{
			if (!down)
				Input.buttons.Remove(name);
			else if (!Input.buttons.ContainsKey(name))
				Input.buttons[name] = World.frame + 1;
		}

		/// <summary>Blank art: a clip of that name and length.</summary>
		public static AudioClip Clip(string name, float length)
		{
			return new AudioClip { name = name, length = length };
		}
	}
}
