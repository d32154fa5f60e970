using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each from a clean world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One run of the example, driven by its typed commands, from a clean world.</summary>
public class Session
{
	public readonly List<string> Output = new List<string>();
	readonly Commands commands;

	public Session()
	{
		commands = new Commands(Output.Add);
		Run("load 0");
	}

	public static Session LeftBrain()
	{
		Session s = new Session();
		s.Run("click Start Left Brain", "step 3");
		return s;
	}

	public static Session RightBrain()
	{
		Session s = new Session();
		s.Run("click Start Right Brain", "step 3");
		return s;
	}

	/// <summary>Runs the lines and returns what they printed.</summary>
	public string Run(params string[] lines)
	{
		int from = Output.Count;
		foreach (string line in lines)
			commands.Run(line);
		// A script that throws is logged and passed over, as in the engine; here it fails the test.
		Assert.Empty(UnityEngine.StandIn.Host.Errors);
		return string.Join("\n", Output.Skip(from));
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>Left Brain goes to the room through gamelogic's own fade and load.</summary>
	public void Visit(int room)
	{
		gamelogic logic = Get<gamelogic>("Logic");
		logic.changeroom = room;
		logic.changedoor = logic.NORTH;
		for (int i = 0; i < 100 && !(logic.currentroom == room && logic.changeroom == -1 && GameObject.Find("First Person Controller")); i++)
			Run("step");
		Assert.Equal(room, logic.currentroom);
	}

	/// <summary>The lines in this half's chat log, as "name: text".</summary>
	public static string[] Lines()
	{
		return Get<Chat>("Network").chatEntries.Select(e => e.name + ": " + e.text).ToArray();
	}

	/// <summary>A line arriving in this half's chat log from the given half.</summary>
	public static void Arrive(string half, string line)
	{
		Get<Chat>("Network").ApplyGlobalChatText(half, line);
	}
}
