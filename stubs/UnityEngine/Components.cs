// Stand-in of the engine's built-in components: lights, cameras, audio (blank clips with a
// length), text, GUI textures and renderers. They hold state; nothing is drawn or heard.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float range = 10;
		public float intensity = 1;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	/// <summary>Plays from Play until Stop or the end of its clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float playStart = -1;

		public bool isPlaying
		{
			get { return playStart >= 0 && (clip == null || loop || World.time - playStart < clip.length); }
		}

		public void Play()
		{
			playStart = World.time;
		}

		public void Stop()
		{
			playStart = -1;
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUITexture : Behaviour
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class GUIStyle
	{
	}

	/// <summary>Draws nothing; it records each label and button of the frame for the host.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
			World.drawn.Add("label: " + text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		/// <summary>True in the frame after the host clicked a button with this text.</summary>
		public static bool Button(Rect position, string text)
		{
			World.drawn.Add("button: " + text);
			return World.clicked == text;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
			GUI.Label(new Rect(), text);
		}

		public static bool Button(string text)
		{
			return GUI.Button(new Rect(), text);
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}
