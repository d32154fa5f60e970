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
		string line;
		while (!commands.Finished && (line = Console.ReadLine()) != null)
			commands.Run(line);
		Host.Reset();
	}
}
