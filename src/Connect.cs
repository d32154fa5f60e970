using System;
using UnityEngine;

/// <summary>
/// Joins the two halves. While showgui and disconnected it offers "Start Server", which listens
/// on listenPort, and "Connect", which joins remoteIP at remotePort; while connected it offers
/// "Disconnect".
/// </summary>
[Serializable]
public class Connect : MonoBehaviour
{
	public string remoteIP = "127.0.0.1";
	public int remotePort = 25000;
	public int listenPort = 25000;
	public bool useNAT = false;
	public bool showgui = true;

	public void OnGUI()
	{
		if (!showgui)
			return;
		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			if (GUILayout.Button("Start Server"))
				Network.InitializeServer(32, listenPort, useNAT);
			if (GUILayout.Button("Connect"))
				Network.Connect(remoteIP, remotePort);
		}
		else if (GUILayout.Button("Disconnect"))
		{
			Network.Disconnect();
		}
	}
}
