/*
 * Runs two copies of Example.dll as separate processes and drives each through typed commands on
 * standard input. Printed lines are collected from standard output into a blocking queue. The Left
 * Brain listens on a free loopback port, and the Right Brain connects to it and places a cube. The
 * test passes once the Left Brain prints its networkgrid with the new link.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>Two runs of the example, joined by their Connect buttons over this machine.</summary>
public class NetworkTests
{
	/// <summary>One process of the example, fed typed commands, its printed lines collected.</summary>
	sealed class Half : IDisposable
	{
		readonly Process process;
		readonly BlockingCollection<string> lines = new BlockingCollection<string>();

		public Half()
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
			};
			process = Process.Start(start);
			process.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
			process.BeginOutputReadLine();
		}

		public void Run(params string[] commands)
		{
			foreach (string command in commands)
				process.StandardInput.WriteLine(command);
		}

		/// <summary>Steps and repeats the command until a printed line holds the text.</summary>
		public void WaitFor(string text, params string[] commands)
		{
			// Each round resends the commands, since a line such as "server listening" appears
			// only after steps run. It then drains output with 100 ms waits, giving up after 30
			// seconds.
			DateTime end = DateTime.Now.AddSeconds(30);
			while (DateTime.Now < end)
			{
				Run(commands);
				while (lines.TryTake(out string line, 100))
					if (line.Contains(text))
						return;
			}
			throw new TimeoutException(text);
		}

		public void Dispose()
		{
			// Asks the process to quit, and kills it if it has not exited within 10 seconds.
			Run("quit");
			if (!process.WaitForExit(10000))
				process.Kill();
		}
	}

	[Fact]
	public void ACubePlacedOnRightBrainChangesWhereLeftBrainsDoorLeads()
	{
		// Binding to port 0 makes the system pick a free port; the listener is stopped so the Left
		// Brain can bind that number itself.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using (Half left = new Half())
		using (Half right = new Half())
		{
			left.Run("click Start Left Brain", "step 3", "set Network Connect listenPort " + port);
			left.WaitFor("server listening", "click Start Server", "step");
			right.Run("click Start Right Brain", "step 3", "set Network Connect remotePort " + port);
			right.WaitFor("connected to", "click Connect", "step");
			// The same moves as the Right Brain placing test: walk to AIRPORT's cube, stand at
			// ICEBRIDGE and click its west face.
			right.Run("axis Vertical 1", "step 50", "axis Vertical 0", "set \"First Person Controller\" Transform position -6,-4.5,0.5", "step",
				"aim level_4", "button Fire1 down", "step", "button Fire1 up");
			// Waits for AIRPORT's door list as the Left Brain now holds it, with door 0 leading to
			// 4 and arriving from side 1.
			left.WaitFor("{doors: [4, -1, 12, 12, 12, 12], doorsdir: [1, 0, 0, 0, 0, 0]}", "step", "show Logic gamelogic networkgrid");
			right.WaitFor("Disconnect", "step", "screen");
		}
	}
}
