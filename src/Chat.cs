using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The log of lines between the two halves. Each line goes to both sides' logs under this half's
/// player name; NetworkListen reads them back one a frame, oldest first.
/// </summary>
[Serializable]
[RequireComponent(typeof(NetworkView))]
public class Chat : MonoBehaviour
{
	public bool showChat = true;
	public string playerName = string.Empty;
	public List<ChatEntry> chatEntries = new List<ChatEntry>();
	public int readentry = 0;

	public void sendmessage(string t)
	{
		networkView.RPC("ApplyGlobalChatText", RPCMode.All, playerName, t);
	}

	[RPC]
	public void ApplyGlobalChatText(string name, string text)
	{
		ChatEntry entry = new ChatEntry();
		entry.name = name;
		entry.text = text;
		chatEntries.Add(entry);
	}

	/// <summary>
	/// Returns the oldest line not read yet, or one with an empty msg when none is left.
	/// </summary>
	public chatcommandclass readchatlog()
	{
		chatcommandclass command = new chatcommandclass();
		if (readentry < chatEntries.Count)
		{
			command.msg = chatEntries[readentry].text;
			command.name = chatEntries[readentry].name;
			readentry++;
		}
		return command;
	}

	public void OnGUI()
	{
		if (showChat)
		{
			foreach (ChatEntry entry in chatEntries)
				GUILayout.Label(entry.name + ": " + entry.text);
		}
	}
}
