// The start: does the engine's part. It registers the scenes, loads the title and takes typed
// commands on standard input, one a line, printing each answer.
using System;
using UnityEngine.StandIn;

public static class Program
{
	public static void Main()
	{
		Commands commands = new Commands(Console.WriteLine);
		commands.Run("load 0");
		for (string line = Console.ReadLine(); line != null && !commands.Finished; line = Console.ReadLine())
			commands.Run(line);
		Host.Reset();
	}
}
