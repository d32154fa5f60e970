/*
 * Polls the Chat component on the Network object each frame and turns comma-separated messages
 * into calls on game logic components found by name. Messages from "Left Brain" are handled only
 * when playernum is 1, and messages from "Right Brain" only when it is 0. The first field names
 * the command, and the later fields are parsed as integers. Awake must run before Update so that
 * networkobj and chatobj are set. sendcommand sends text out through the same Chat component.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Holds one result of readchatlog. An empty msg means no command this frame, so Update does
/// nothing with it.
/// </summary>
[Serializable]
public class chatcommandclass
{
    
    public string msg = string.Empty;
    
    public string name = string.Empty;
    
    public chatcommandclass()
    {
        this.msg = string.Empty;
        this.name = string.Empty;
    }
}


[Serializable]
public class PlayerNode
{
    
    public string playerName = null;
    
    public NetworkPlayer networkPlayer;
}


[Serializable]
public class ChatEntry
{
    
    public string name = string.Empty;
    
    public string text = string.Empty;
    
    public ChatEntry()
    {
        this.name = string.Empty;
        this.text = string.Empty;
    }
}


[Serializable]
public class NetworkListen : MonoBehaviour
{
    
    public GameObject networkobj = null;
    
    public GameObject logic = null;
    
    public Chat chatobj = null;
    
    /// <summary>
    /// With this initial -1, neither sender branch in Update matches, so every command is ignored
    /// until the value changes.
    /// </summary>
    public int playernum = -1;
    
    public chatcommandclass chatcommand = new chatcommandclass();
    
    public Array temparray = null;
    
    public void Awake()
    {
        this.networkobj = GameObject.Find("Network");
        this.logic = GameObject.Find("Logic");
        this.chatobj = (Chat)this.networkobj.GetComponent("Chat");
    }
    
    public void sendcommand(string t)
    {
        this.chatobj.sendmessage(t);
    }
    
    public void Update()
    {
        // readchatlog is called by name every frame, and its result is cast here, so it must
        // return a chatcommandclass.
        this.chatcommand = (chatcommandclass)UnityRuntimeServices.Invoke(this.networkobj.GetComponent("Chat"), "readchatlog", new object[0], typeof(MonoBehaviour));
        if (this.chatcommand.msg != string.Empty)
        {
            // Splits on commas, so "link,1,2,3,4" gives five parts: part 0 is the command and
            // parts 1 to 4 are parsed as needed.
            this.temparray = this.chatcommand.msg.Split(',');
            if (this.chatcommand.name == "Left Brain" && this.playernum == 1)
            {
                if (object.Equals(this.temparray[0], "givekey"))
                {
                    // For "givekey,3", this sets lightmode to 180, passes 3 to collectkey and
                    // destroys the object named keyclue_3.
                    RuntimeServices.SetProperty(GameObject.Find("Point light").GetComponent("lightbreathing_p2"), "lightmode", 180);
                    UnityRuntimeServices.Invoke(GameObject.Find("Logic").GetComponent("p2_gamelogic"), "collectkey", new object[] { UnityBuiltins.parseInt((string)this.temparray[1]) }, typeof(MonoBehaviour));
                    Destroy(GameObject.Find("keyclue_" + UnityBuiltins.parseInt((string)this.temparray[1])));
                }
                else if (object.Equals(this.temparray[0], "air"))
                {
                    UnityRuntimeServices.Invoke(GameObject.Find("Logic").GetComponent("p2_gamelogic"), "endgame", new object[0], typeof(MonoBehaviour));
                }
                else if (object.Equals(this.temparray[0], "reset"))
                {
                    UnityRuntimeServices.Invoke(GameObject.Find("GlobalLogic").GetComponent("p2globallogic"), "resetgame", new object[0], typeof(MonoBehaviour));
                }
                else if (object.Equals(this.temparray[0], "hardreset"))
                {
                    // On this side, hardreset calls the same resetgame as reset.
                    UnityRuntimeServices.Invoke(GameObject.Find("GlobalLogic").GetComponent("p2globallogic"), "resetgame", new object[0], typeof(MonoBehaviour));
                }
                else if (object.Equals(this.temparray[0], "p1idle"))
                {
                    // For "p1idle,1", p1idlemode on p2_gamelogic is set to 1.
                    RuntimeServices.SetProperty(GameObject.Find("Logic").GetComponent("p2_gamelogic"), "p1idlemode", UnityBuiltins.parseInt((string)this.temparray[1]));
                }
            }
            else
            {
                if (this.chatcommand.name == "Right Brain" && this.playernum == 0)
                {
                    if (object.Equals(this.temparray[0], "link"))
                    {
                        // For "link,a,b,c,d", the four parsed integers go in that order to setdoor
                        // on gamelogic's networkgrid property. A message with fewer than five
                        // parts leaves this index out of range.
                        UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(logic.GetComponent("gamelogic"), "networkgrid"), "setdoor", new object[] { UnityBuiltins.parseInt((string)this.temparray[1]), UnityBuiltins.parseInt((string)this.temparray[2]), UnityBuiltins.parseInt((string)this.temparray[3]), UnityBuiltins.parseInt((string)this.temparray[4]) }, typeof(MonoBehaviour));
                    }
                    else
                    {
                        if (object.Equals(this.temparray[0], "prog"))
                        {
                            // For "prog,2", progressionmode on gamelogic is set to 2.
                            RuntimeServices.SetProperty(logic.GetComponent("gamelogic"), "progressionmode", UnityBuiltins.parseInt((string)this.temparray[1]));
                        }
                        else
                        {
                            if (object.Equals(this.temparray[0], "reset"))
                            {
                                // Here reset only clears the network grid, while hardreset below
                                // also restarts music and the game.
                                UnityRuntimeServices.Invoke(logic.GetComponent("gamelogic"), "clearnetworkgrid", new object[0], typeof(MonoBehaviour));
                            }
                            else
                            {
                                if (object.Equals(this.temparray[0], "hardreset"))
                                {
                                    // Passes -1 to playmusic before resetgame runs.
                                    UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(logic.GetComponent("gamelogic"), "musiccontrol"), "playmusic", new object[] { -1 }, typeof(MonoBehaviour));
                                    UnityRuntimeServices.Invoke(logic.GetComponent("gamelogic"), "resetgame", new object[0], typeof(MonoBehaviour));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
