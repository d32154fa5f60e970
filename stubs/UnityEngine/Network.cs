// Stand-in of the engine's networking over TCP on this machine: one server and its clients.
// NetworkView.RPC runs the [RPC] method of that view's object here (RPCMode.All) and sends it
// to the other side, where it runs on the main thread at the start of a frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Threading;

namespace UnityEngine
{
	public enum NetworkPeerType
	{
		Disconnected,
		Server,
		Client,
	}

	public enum RPCMode
	{
		All,
	}

	public struct NetworkPlayer
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute
	{
	}

	public class NetworkView : Behaviour
	{
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Network.Run(gameObject, name, args);
			// The message names the object rather than a view ID as in the engine, so on receipt
			// every object of that name with a NetworkView runs it.
			List<object> message = new List<object> { gameObject.name, name };
			message.AddRange(args);
			Network.Send(JsonSerializer.Serialize(message));
		}
	}

	public static class Network
	{
		static TcpListener listener;
		static readonly List<TcpClient> links = new List<TcpClient>();
		static readonly ConcurrentQueue<string> inbox = new ConcurrentQueue<string>();

		public static NetworkPeerType peerType { get; private set; }

		/// <summary>
		/// useNat is ignored and a failure is only logged, whereas the engine's InitializeServer
		/// returns a NetworkConnectionError.
		/// </summary>
		public static void InitializeServer(int connections, int listenPort, bool useNat)
		{
			try
			{
				listener = new TcpListener(IPAddress.Any, listenPort);
				listener.Start(connections);
			}
			catch (SocketException e)
			{
				Debug.Log("network: cannot listen on port " + listenPort + ": " + e.Message);
				listener = null;
				return;
			}
			peerType = NetworkPeerType.Server;
			TcpListener current = listener;
			new Thread(() =>
			{
				try
				{
					while (true)
						Attach(current.AcceptTcpClient());
				}
				catch (Exception)
				{
				}
			}) { IsBackground = true }.Start();
			Debug.Log("network: server listening on port " + listenPort);
		}

		/// <summary>
		/// The connection is made at once and no OnConnectedToServer message reaches the scripts,
		/// unlike the engine's Connect, which completes later.
		/// </summary>
		public static void Connect(string IP, int remotePort)
		{
			TcpClient client = new TcpClient();
			try
			{
				client.Connect(IP, remotePort);
			}
			catch (SocketException e)
			{
				Debug.Log("network: cannot connect to " + IP + ":" + remotePort + ": " + e.Message);
				client.Dispose();
				return;
			}
			peerType = NetworkPeerType.Client;
			Attach(client);
			Debug.Log("network: connected to " + IP + ":" + remotePort);
		}

		public static void Disconnect()
		{
			listener?.Stop();
			listener = null;
			lock (links)
			{
				foreach (TcpClient link in links)
					link.Dispose();
				links.Clear();
			}
			inbox.Clear();
			peerType = NetworkPeerType.Disconnected;
		}

		static void Attach(TcpClient link)
		{
			lock (links)
				links.Add(link);
			new Thread(() =>
			{
				try
				{
					StreamReader reader = new StreamReader(link.GetStream());
					for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
						inbox.Enqueue(line);
				}
				catch (Exception)
				{
				}
				inbox.Enqueue(null);
			}) { IsBackground = true }.Start();
		}

		internal static void Send(string line)
		{
			lock (links)
				foreach (TcpClient link in links)
				{
					try
					{
						byte[] bytes = System.Text.Encoding.UTF8.GetBytes(line + "\n");
						link.GetStream().Write(bytes, 0, bytes.Length);
					}
					catch (Exception)
					{
					}
				}
		}

		/// <summary>Runs what arrived since the last frame; a closed link ends a client's session.</summary>
		internal static void Receive()
		{
			while (inbox.TryDequeue(out string line))
			{
				if (line == null)
				{
					if (peerType == NetworkPeerType.Client)
					{
						Disconnect();
						Debug.Log("network: disconnected");
					}
					continue;
				}
				JsonElement[] message = JsonSerializer.Deserialize<JsonElement[]>(line);
				object[] args = new object[message.Length - 2];
				for (int i = 0; i < args.Length; i++)
				{
					JsonElement e = message[i + 2];
					args[i] = e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Number ? (e.TryGetInt32(out int n) ? n : (object)e.GetSingle()) : e.ValueKind == JsonValueKind.True;
				}
				foreach (GameObject go in World.objects.ToArray())
					if (go.name == message[0].GetString() && go.GetComponent<NetworkView>())
						Run(go, message[1].GetString(), args);
			}
		}

		internal static void Run(GameObject go, string name, object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null && m.IsDefined(typeof(RPC)))
					m.Invoke(c, args);
			}
		}
	}
}
