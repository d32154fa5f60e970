// The typed commands of the start, one a line, each answered through the output it is given:
// step [N], key NAME down|up, axis NAME VALUE, button NAME down|up, click LABEL, screen,
// show OBJECT [COMPONENT [MEMBER]], set OBJECT COMPONENT MEMBER VALUE, goto OBJECT, aim OBJECT,
// load N, quit. Names with spaces go in double quotes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

public class Commands
{
	/// <summary>
	/// Receives every answer and every error line that Run writes.
	/// </summary>
	readonly Action<string> output;

	public bool Finished { get; private set; }

	/// <summary>
	/// Resets the shared Host world before scenes are registered and output is routed here, so a
	/// new Commands starts at frame 0 with no objects; Register must run before any load can find a
	/// scene.
	/// </summary>
	public Commands(Action<string> output)
	{
		this.output = output;
		Host.Reset();
		Host.Output = output;
		Scenes.Register();
	}

	/// <summary>
	/// The first word picks the command and the later words become args. Rest keeps the raw text
	/// after the command word, so click can take a label with spaces unquoted. A blank line writes
	/// nothing.
	/// </summary>
	public void Run(string line)
	{
		List<string> words = Split(line);
		if (words.Count == 0)
			return;
		try
		{
			output(Answer(words[0], words.Skip(1).ToList(), line.Trim().Substring(words[0].Length).Trim()));
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException || e is InvalidCastException)
		{
			// Only these four exception types become an error line. A missing argument also lands
			// here, because indexing args past its end throws ArgumentOutOfRangeException, which
			// is an ArgumentException; other exceptions leave Run.
			output("error: " + e.Message);
		}
	}

	string Answer(string command, List<string> args, string rest)
	{
		switch (command)
		{
			case "step":
				// Defaults to one frame. A zero or negative count steps none and only reports the
				// frame.
				int frames = args.Count > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 1;
				// The check comes before each frame, so "step 100" with a quit requested during
				// the third frame runs three frames and sets Finished.
				for (int i = 0; i < frames && !Host.QuitRequested; i++)
					Host.Step();
				Finished = Host.QuitRequested;
				return "frame " + Host.Frame;
			case "key":
				// SetKey reports an unknown key name by returning false, so it becomes an answer
				// rather than an exception.
				return Host.SetKey(args[0], Down(args)) ? "ok" : "error: no key " + args[0];
			case "axis":
				Host.SetAxis(args[0], float.Parse(args[1], CultureInfo.InvariantCulture));
				return "ok";
			case "button":
				Host.SetButton(args[0], Down(args));
				return "ok";
			case "click":
				// Uses the raw rest, so "click Start Server" clicks the label Start Server;
				// surrounding quotes are trimmed.
				Host.Click(rest.Trim('"'));
				return "ok";
			case "screen":
				return string.Join("\n", Host.Screen);
			case "show":
				return Show(args);
			case "set":
				// The member is read back after the set, so the answer shows what it holds
				// afterwards.
				Member member = Find(args[0], args[1], args[2]);
				member.Set(Parse(args[3], member.Type));
				return args[2] + " = " + Format(member.Get(), 0);
			case "goto":
				Player().transform.position = Object(args[0]).transform.position;
				return "ok";
			case "aim":
				Aim(Object(args[0]).transform.position);
				return "ok";
			case "load":
				Host.LoadLevel(int.Parse(args[0], CultureInfo.InvariantCulture));
				return "ok";
			case "quit":
				Finished = true;
				return "bye";
		}
		throw new ArgumentException("unknown command " + command);
	}

	/// <summary>
	/// Anything but exactly down or up as the second word, including a missing word, is rejected
	/// before the key or button is touched.
	/// </summary>
	static bool Down(List<string> args)
	{
		if (args.Count < 2 || (args[1] != "down" && args[1] != "up"))
			throw new ArgumentException("say down or up");
		return args[1] == "down";
	}

	/// <summary>
	/// A double quote starts a word that runs to the next quote, or to the end of the line when
	/// none closes it, and the quotes are dropped. For example, show "Main Camera" Camera gives
	/// show, Main Camera and Camera.
	/// </summary>
	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		for (int i = 0; i < line.Length; i++)
		{
			if (char.IsWhiteSpace(line[i]))
				continue;
			int end;
			if (line[i] == '"')
			{
				end = line.IndexOf('"', i + 1);
				if (end < 0)
					end = line.Length;
				words.Add(line.Substring(i + 1, end - i - 1));
			}
			else
			{
				end = i;
				while (end < line.Length && !char.IsWhiteSpace(line[end]))
					end++;
				words.Add(line.Substring(i, end - i));
			}
			// For a quoted word, end sits on the closing quote, so the loop's increment steps past
			// it.
			i = end;
		}
		return words;
	}

	static GameObject Object(string name)
	{
		// Prefers an active object with that name and falls back to an inactive one, so show and
		// set can still reach objects a scene has switched off.
		GameObject found = Host.Objects.FirstOrDefault(o => o.name == name && o.active) ?? Host.Objects.FirstOrDefault(o => o.name == name);
		if (found == null)
			throw new ArgumentException("no object " + name);
		return found;
	}

	static GameObject Player()
	{
		// GameObject.Find skips inactive objects in the engine, so a deactivated player counts as
		// missing.
		GameObject player = GameObject.Find("First Person Controller");
		if (player == null)
			throw new InvalidOperationException("no active First Person Controller");
		return player;
	}

	/// <summary>
	/// Turns the player to face the point and the camera to look up or down at it, and moves the
	/// mouse looks' totals by as much, so that their next update keeps the aim.
	/// </summary>
	static void Aim(Vector3 target)
	{
		// Expects Main Camera to be a child of the body, as Scenes.Player builds it. Yaw and pitch
		// are measured from the camera's position.
		Transform camera = GameObject.Find("Main Camera").transform;
		Transform body = camera.parent;
		Vector3 d = target - camera.position;
		// Heading in degrees from +z toward +x: a target along +z gives 0 and one along +x gives
		// 90, the same convention as Scenes.Flat.
		float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
		float pitch = (float)(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
		// The present pitch comes from the height of the camera's forward vector, so rotationY
		// moves only by the difference.
		float currentPitch = (float)(Math.Asin((camera.localRotation * Vector3.forward).y) * 180 / Math.PI);
		MouseLook look = camera.GetComponent<MouseLook>();
		if (look)
			look.rotationY += pitch - currentPitch;
		float turn = yaw - body.eulerAngles.y;
		// Wraps the turn into -180..180. A yaw of 350 against a body at 10 gives 340, which
		// becomes -20.
		turn -= 360 * (float)Math.Round(turn / 360);
		look = body.GetComponent<MouseLook>();
		if (look)
			look.rotationX += turn;
		body.rotation = Quaternion.Euler(0, yaw, 0);
		// A negative x rotation tilts forward upward in the engine's frame, so a target above the
		// camera gives a positive pitch and the camera looks up.
		camera.localRotation = Quaternion.Euler(-pitch, 0, 0);
	}

	string Show(List<string> args)
	{
		GameObject go = Object(args[0]);
		// One word describes the object, three words read one member, and two words list every
		// member of that component.
		if (args.Count == 1)
			return string.Format("{0}: position {1} active {2} layer {3} components {4}", go.name, go.transform.position, go.active, go.layer,
				string.Join(", ", Host.Components(go).Select(c => c.GetType().Name)));
		if (args.Count > 2)
			return args[2] + " = " + Format(Find(args[0], args[1], args[2]).Get(), 0);
		Component component = Component(go, args[1]);
		return string.Join("\n", Members(component.GetType()).Select(m => m.Name + " = " + Format(new Member(component, m).Get(), 0)));
	}

	static Component Component(GameObject go, string type)
	{
		Component component = go.GetComponent(type);
		if (component == null)
			throw new ArgumentException(go.name + " has no " + type);
		return component;
	}

	/// <summary>What the inspector shows: public fields, and the public properties of engine types.</summary>
	static IEnumerable<MemberInfo> Members(Type type)
	{
		List<MemberInfo> members = new List<MemberInfo>();
		// Walks from the component's type up through its bases and stops before Component, or at
		// null for other types. DeclaredOnly keeps each level from repeating inherited members, so
		// the most derived members come first.
		for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
		{
			members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));
			// Skips write-only properties and indexers, which Get could not read without
			// arguments.
			members.AddRange(t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(p => p.CanRead && p.GetIndexParameters().Length == 0));
		}
		return members;
	}

	Member Find(string obj, string component, string name)
	{
		Component c = Component(Object(obj), component);
		// Takes the first member with this exact, case-sensitive name.
		MemberInfo m = Members(c.GetType()).FirstOrDefault(x => x.Name == name);
		if (m == null)
			throw new ArgumentException(component + " has no " + name);
		return new Member(c, m);
	}

	/// <summary>
	/// Lets a field and a property be read, written and typed alike, on the component instance
	/// where the member was found.
	/// </summary>
	class Member
	{
		readonly object target;
		readonly MemberInfo info;

		public Member(object target, MemberInfo info)
		{
			this.target = target;
			this.info = info;
		}

		public Type Type
		{
			get { return info is FieldInfo f ? f.FieldType : ((PropertyInfo)info).PropertyType; }
		}

		public object Get()
		{
			return info is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)info).GetValue(target);
		}

		public void Set(object value)
		{
			if (info is FieldInfo f)
				f.SetValue(target, value);
			else
				((PropertyInfo)info).SetValue(target, value);
		}
	}

	/// <summary>
	/// Enum names match case-insensitively. A Vector3 is written x,y,z with invariant decimals,
	/// such as 0,1.5,-2. Other types go through Convert.ChangeType, whose FormatException or
	/// InvalidCastException becomes an error line.
	/// </summary>
	static object Parse(string text, Type type)
	{
		if (type == typeof(string))
			return text;
		if (type.IsEnum)
			return Enum.Parse(type, text, true);
		if (type == typeof(Vector3))
		{
			float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>A value as the inspector shows it: objects by name, lists and plain classes unfolded.</summary>
	static string Format(object value, int depth)
	{
		// Runs before the null check, so a non-null reference whose bool test fails, as a
		// destroyed object's does in the engine, still prints null.
		if (value is UnityEngine.Object o)
			return o ? o.name : "null";
		if (value == null)
			return "null";
		if (value is IFormattable f)
			return f.ToString(null, CultureInfo.InvariantCulture);
		// Strings stop here before the IEnumerable case would unfold them into characters. Past
		// depth 3, nesting ends and the value's own ToString is used.
		if (value is string || value is bool || value.GetType().IsValueType || depth > 3)
			return value.ToString();
		if (value is IEnumerable list)
			return "[" + string.Join(", ", list.Cast<object>().Select(x => Format(x, depth + 1))) + "]";
		// A plain class unfolds its public instance fields as name: value pairs, one level deeper
		// each time.
		return "{" + string.Join(", ", value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(x => x.Name + ": " + Format(x.GetValue(value), depth + 1))) + "}";
	}
}
