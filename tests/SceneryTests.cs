/*
 * Runs the title scene, the network GUI, scenery scripts and two standalone scenes. Each is
 * reached through Session.Run commands such as load, click and screen, which returns the drawn GUI
 * as lines of text. Count tallies host objects by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>The title, the network GUI and the scenery scripts.</summary>
public class SceneryTests
{
	static int Count(string name)
	{
		return Host.Objects.Count(o => o.name == name);
	}

	[Fact]
	public void TitleShowsCreditsAndStartsEitherHalf()
	{
		Session s = new Session();
		string screen = s.Run("step", "screen");
		Assert.Contains("label: At a Distance", screen);
		Assert.Contains("label: Version 1.0, 7th December 2011", screen);
		Assert.Contains("button: Start Left Brain\nbutton: Start Right Brain\nbutton: Quit", screen);
		// The title spawns 125 connection clones.
		Assert.Equal(125, Count("titleconnection(Clone)"));
		// Start Right Brain loads scene 18 first, then 15 on the next step.
		Assert.Contains("loaded level 18", s.Run("click Start Right Brain", "step"));
		Assert.Contains("loaded level 15", s.Run("step"));
		Assert.Contains("Application.Quit", new Session().Run("click Quit", "step"));
	}

	[Fact]
	public void NetworkButtonsAndTheF5AndF10Keys()
	{
		Session s = Session.LeftBrain();
		// Port 0 lets the server start without a fixed port.
		s.Run("set Network Connect listenPort 0", "click Start Server", "step 2");
		Assert.Equal(NetworkPeerType.Server, Network.peerType);
		Session.Arrive("Right Brain", "link,0,0,4,1");
		Assert.Contains("button: Disconnect\nlabel: Right Brain: link,0,0,4,1", s.Run("step", "screen"));

		// Holding F5 hides the GUI and the cursor.
		s.Run("key F5 down", "step 3", "key F5 up", "step");
		Assert.Equal("", s.Run("screen"));
		Assert.False(Screen.showCursor);
		s.Run("key F10 down", "step", "key F10 up", "click Disconnect", "step 2");
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		Assert.StartsWith("button: Start Server\nbutton: Connect", s.Run("screen"));
	}

	[Fact]
	public void ScenerySwaysTurnsAndWraps()
	{
		Session s = Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		float statue = GameObject.Find("Statue").transform.eulerAngles.y;
		float door = GameObject.Find("DoorNorth").transform.localScale.x;
		s.Run("step 50");
		// The statue turns 30 degrees in 50 steps, while DoorNorth's scale moves within 5 to 6.
		Assert.Equal(statue + 30, GameObject.Find("Statue").transform.eulerAngles.y, 1);
		Assert.InRange(door, 5, 6);
		Assert.NotEqual(door, GameObject.Find("DoorNorth").transform.localScale.x);

		s.Visit(logic.WELL);
		// Falling Leaves above the room wrap from y 80 to -70 in one step.
		s.Run("set \"Falling Leaves\" Transform position 0,80,0", "step");
		Assert.Equal(-70, GameObject.Find("Falling Leaves").transform.position.y, 3);
		Assert.InRange(GameObject.Find("Cube").transform.localScale.x, 1, 1.5f);
		// Only a ghost of the running sequence shows; away from the player it stays in view.
		s.Run("step 10");
		Assert.False(Session.Get<SkinnedMeshRenderer>("Ghost").enabled);
		// Progression mode 3 shows the FOREST ghost, which stays hidden at -1.
		logic.progressionmode = 3;
		s.Visit(logic.FOREST);
		s.Run("step 10");
		Assert.True(Session.Get<SkinnedMeshRenderer>("Ghost").enabled);
		logic.progressionmode = -1;
		// Story 2 is shown in the rooms once its sequence runs.
		Assert.Null(GameObject.Find("Story 2"));
		logic.progressionmode = 2;
		s.Visit(logic.FOREST);
		Assert.NotNull(GameObject.Find("Story 2"));
		Assert.Null(GameObject.Find("Story 1"));
		// Visiting rooms keeps the same gamelogic.
		Assert.Same(logic, Session.Get<gamelogic>("Logic"));
	}

	[Fact]
	public void TheEndSceneReddensAndTheLayerCheckSwitchesLayers()
	{
		Session s = new Session();
		s.Run("load 16", "step 50");
		Assert.Equal(125, Count("connection(Clone)"));
		// The end scene spawns 125 connection clones and turns the background red to 20/255.
		Assert.Equal(20f / 255, GameObject.Find("acamera").GetComponent<Camera>().backgroundColor.r, 2);

		// In scene 19, the Set Layer 1 button moves both the root and its child to layer 1.
		s.Run("load 19", "step", "click Set Layer 1", "step");
		Assert.Equal(1, GameObject.Find("Child Cube").layer);
		Assert.Equal(1, GameObject.Find("RootCube").layer);
		Assert.Contains("label: the camera only draws layer 0. :)", s.Run("screen"));
	}
}
