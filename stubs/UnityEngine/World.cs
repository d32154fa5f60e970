// Stand-in of the engine's player loop: it keeps the world's objects, calls the scripts' own
// methods by name in the engine's order, and loads the host's scenes by build index.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal const float DeltaTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object, float)> destroyLater = new List<(Object, float)>();
		internal static readonly List<string> drawn = new List<string>();
		internal static string clicked;
		internal static bool loading;
		internal static int frame;
		internal static float time;
		internal static int pendingLevel = -1;
		internal static bool quitRequested;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Print(string line)
		{
			StandIn.Host.Print(line);
		}

		/// <summary>A component type by its class name, from the engine or the scripts.</summary>
		internal static Type FindType(string name)
		{
			if (!types.TryGetValue(name, out Type found))
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					foreach (Type t in assembly.GetTypes())
						if (t.Name == name && typeof(Component).IsAssignableFrom(t))
							found = t;
				types[name] = found;
			}
			return found;
		}

		/// <summary>A script's own method by name, public or not, with no parameter or one Collider.</summary>
		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && (m.GetParameters().Length == 0 || (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(Collider))))
							found = m;
				methods[(type, name)] = found;
			}
			return found;
		}

		static void Call(MonoBehaviour script, string name, Collider other = null)
		{
			MethodInfo m = Method(script.GetType(), name);
			if (m == null)
				return;
			try
			{
				m.Invoke(script, m.GetParameters().Length == 0 ? null : new object[] { other });
			}
			catch (TargetInvocationException e)
			{
				StandIn.Host.Errors.Add(e.InnerException);
				Print("error: " + script.GetType().Name + "." + name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void Awake(MonoBehaviour script)
		{
			script.awoken = true;
			// Unlike the engine, no OnEnable call follows Awake.
			Call(script, "Awake");
		}

		/// <summary>Wakes the components of an object that had none of its calls while inactive.</summary>
		internal static void AwakePending(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour script && !script.awoken && !script.destroyed && go.active)
					Awake(script);
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour script)
						scripts.Add(script);
			return scripts;
		}

		static void Send(string name)
		{
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.destroyed || !script.gameObject.active || !script.enabled || !script.awoken)
					continue;
				if (!script.started)
				{
					script.started = true;
					Call(script, "Start");
					if (script.destroyed || !script.gameObject.active)
						continue;
				}
				Call(script, name);
			}
		}

		internal static void SendTrigger(GameObject go, string name, Collider other)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour script && !script.destroyed && go.active)
					Call(script, name, other);
		}

		/// <summary>
		/// One frame: network messages in, FixedUpdate, physics, Update, LateUpdate, OnGUI, timed
		/// destroys, then a pending level load.
		/// </summary>
		internal static void Step()
		{
			// Each step is a single fixed step: FixedUpdate runs exactly once per frame and
			// deltaTime is always 0.02, whereas the engine runs FixedUpdate zero or more times a
			// frame and measures real frame time.
			frame++;
			time += DeltaTime;
			Network.Receive();
			Send("FixedUpdate");
			Physics.Simulate();
			Send("Update");
			Send("LateUpdate");
			drawn.Clear();
			// OnGUI is called once per frame here, whereas the engine may call it several times a
			// frame, once for each GUI event.
			Send("OnGUI");
			clicked = null;
			foreach ((Object, float) late in destroyLater.ToArray())
				if (late.Item2 <= time)
				{
					destroyLater.Remove(late);
					Object.Destroy(late.Item1);
				}
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
		}

		/// <summary>Destroys what DontDestroyOnLoad did not keep, builds the scene, then wakes it.</summary>
		internal static void Load(int level)
		{
			foreach (GameObject go in objects.ToArray())
			{
				GameObject root = go;
				while (root.transform.parent != null)
					root = root.transform.parent.gameObject;
				if (!root.kept)
					go.DestroyNow();
			}
			if (!StandIn.Host.Scenes.TryGetValue(level, out Action build))
			{
				Print("error: no scene " + level);
				return;
			}
			HashSet<GameObject> before = new HashSet<GameObject>(objects);
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			Print("loaded level " + level);
			foreach (GameObject go in objects.ToArray())
				if (!before.Contains(go) && go.active && !go.destroyed)
					AwakePending(go);
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				go.DestroyNow();
			objects.Clear();
			destroyLater.Clear();
			drawn.Clear();
			Input.keys.Clear();
			Input.axes.Clear();
			Input.buttons.Clear();
			Physics.Reset();
			Network.Disconnect();
			clicked = null;
			loading = false;
			frame = 0;
			time = 0;
			pendingLevel = -1;
			quitRequested = false;
			Screen.showCursor = true;
		}
	}
}
