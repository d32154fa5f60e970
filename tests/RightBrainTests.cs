/*
 * Drives the Right Brain half through Session.Run commands and Session.Arrive lines, then checks
 * p2_gamelogic fields, object positions and layers, and the lines sent on. Find and Effects are
 * the lookups the tests share.
 */
using UnityEngine;
using Xunit;

/// <summary>The Right Brain's jobs, run from its start as the example joins them.</summary>
public class RightBrainTests
{
	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>
	/// Counts the live Sound Effect objects playing the named clip among all host objects, so a
	/// repeated effect counts twice.
	/// </summary>
	static int Effects(string clip)
	{
		int n = 0;
		foreach (GameObject go in UnityEngine.StandIn.Host.Objects)
			if (go.name == "Sound Effect" && go.GetComponent<AudioSource>().clip.name == clip)
				n++;
		return n;
	}

	[Fact]
	public void APickedUpCubeIsPlacedWhereItsDoorFits()
	{
		Session s = Session.RightBrain();
		p2_gamelogic logic = Session.Get<p2_gamelogic>("Logic");
		// Fifty steps of forward walking reach AIRPORT's cube and pick it up.
		s.Run("axis Vertical 1", "step 50", "axis Vertical 0");
		Assert.Equal(logic.AIRPORT, logic.levelholding);
		Transform camera = Find("Main Camera").transform;
		// The held cube sits 2 forward, 0.5 down and 1 to the left of the camera.
		Vector3 held = camera.position + camera.forward * 2 - camera.up * 0.5f - camera.right;
		Assert.Equal(held, Find("level_0").transform.position);

		// X_ANCIENT's north face: the cursor shows, but AIRPORT has no door to fit there.
		s.Run("aim level_8", "button Fire1 down", "step", "button Fire1 up");
		Assert.True(logic.cursor.cursoractive);
		// The rejected drop plays effect 1 once, and the cube stays held.
		Assert.Equal(1, Effects("effect 1"));
		Assert.Equal(logic.AIRPORT, logic.levelholding);

		// ICEBRIDGE's west face takes it: the link goes to Left Brain.
		s.Run("set \"First Person Controller\" Transform position -6,-4.5,0.5", "step", "aim level_4", "button Fire1 down", "step", "button Fire1 up", "step");
		Assert.Equal(-1, logic.levelholding);
		Assert.Equal(1, Effects("effect 0"));
		// Placed at ICEBRIDGE's west side, the cube moves to (-2.5, 0, 0) and back to layer 0.
		Assert.Equal(new Vector3(-2.5f, 0, 0), Find("level_0").transform.position);
		Assert.Equal("Right Brain: link,0,0,4,1", Session.Lines()[1]);
		Assert.Equal(0, Find("level_0").layer);
	}

	[Fact]
	public void CommandsFromLeftBrainActOnTheMap()
	{
		Session s = Session.RightBrain();
		p2_gamelogic logic = Session.Get<p2_gamelogic>("Logic");
		Session.Arrive("Left Brain", "givekey,3");
		Session.Arrive("Left Brain", "p1idle,1");
		// A givekey from the Right Brain is this half's own line and is ignored, so keyclue_4
		// remains.
		Session.Arrive("Right Brain", "givekey,4");
		s.Run("step 3");
		Assert.Equal(3, logic.keyholding);
		Assert.Null(Find("keyclue_3"));
		Assert.NotNull(Find("keyclue_4"));
		Assert.Equal(1, logic.p1idlemode);

		// The air line removes the walker and starts the extinction countdown.
		Session.Arrive("Left Brain", "air,0");
		s.Run("step");
		Assert.Null(Find("First Person Controller"));
		Assert.True(logic.countdowntoextinct);

		Session.Arrive("Left Brain", "reset,0");
		// A reset reloads level 15, which builds a new p2_gamelogic.
		Assert.Contains("loaded level 15", s.Run("step"));
		Assert.NotSame(logic, Session.Get<p2_gamelogic>("Logic"));
	}

	[Fact]
	public void ACompletedChainSendsItsStoryAndEndsTheMap()
	{
		Session s = Session.RightBrain();
		p2_gamelogic logic = Session.Get<p2_gamelogic>("Logic");
		// Eight rooms linked door 3 to door 2 in turn make a complete chain.
		int[] chain = { logic.X_ANCIENT, logic.X_TRAIN, logic.AIRPORT, logic.CITY, logic.FOREST, logic.ICEBRIDGE, logic.WELL, logic.AIRROOM };
		for (int i = 0; i + 1 < chain.Length; i++)
			logic.networkgrid.setdoor(chain[i], 3, chain[i + 1], 2);
		logic.checkprogression();
		Assert.Equal("Right Brain: prog,3", Session.Lines()[Session.Lines().Length - 1]);
		Assert.Null(Find("First Person Controller"));
		Assert.Equal(1, Session.Get<lightbreathing_p2>("Point light").lightmode);
		// The end scene loads between steps 499 and 501, that is after ten seconds at 50 steps a
		// second.
		Assert.DoesNotContain("loaded level 16", s.Run("step 499"));
		Assert.Contains("loaded level 16", s.Run("step 2"));
	}

	[Fact]
	public void KeysArePickedUpDroppedAndOpenTheirDoor()
	{
		Session s = Session.RightBrain();
		p2_gamelogic logic = Session.Get<p2_gamelogic>("Logic");
		// Only one key is held: collecting key 1 drops key 0 back to layer 0 and lifts key 1 to
		// layer 8.
		logic.collectkey(0);
		logic.collectkey(1);
		Assert.Equal(0, Find("key_0").layer);
		Assert.Equal(8, Find("key_1").layer);
		s.Run("goto key_0", "step");
		Assert.Equal(0, logic.keyholding);
		// Seven keys, evenly spaced on their ring: the last doesn't land on the first.
		logic.collectkey(6);
		logic.collectkey(1);
		Assert.Equal(Vector3.Distance(Find("key_0").transform.position, Find("key_1").transform.position), Vector3.Distance(Find("key_0").transform.position, Find("key_6").transform.position), 1);
		logic.collectkey(0);

		// The door locker shows door 0 once CITY's cube is known.
		s.Run("goto CallDoorLock_0", "step");
		Assert.Null(Find("door_0"));
		s.Run("goto level_1", "step", "goto CallDoorLock_0", "step");
		Assert.NotNull(Find("door_0"));
		// Door 5 stays, since the held key is 0. Door 0 opens, using up the key, which moves to
		// local (1000, 0, 0) with effect 2.
		s.Run("goto door_5", "step");
		Assert.NotNull(Find("door_5"));
		s.Run("goto door_0", "step");
		Assert.Null(Find("door_0"));
		Assert.Equal(-1, logic.keyholding);
		Assert.Equal(1, Effects("effect 2"));
		Assert.Equal(new Vector3(1000, 0, 0), Find("key_0").transform.localPosition);
	}

	[Fact]
	public void TheResetButtonReturnsPlacedCubes()
	{
		Session s = Session.RightBrain();
		p2_gamelogic logic = Session.Get<p2_gamelogic>("Logic");
		// pos puts AIRPORT into the grid. Pressing the reset button takes it back to (0, -4.76,
		// 10) and sends reset,0, while X_ANCIENT stays in the grid.
		logic.level[logic.AIRPORT].pos(new Vector3(0, 1, 0));
		s.Run("step", "goto \"Reset Button\"", "step 2");
		Assert.False(logic.level[logic.AIRPORT].ingrid);
		Assert.Equal(new Vector3(0, -4.76f, 10), Find("level_0").transform.position);
		Assert.True(logic.level[logic.X_ANCIENT].ingrid);
		Assert.Equal("Right Brain: reset,0", Session.Lines()[1]);
		Assert.True(Find("Reset Button").transform.localPosition.y < 23.16823f);
	}

	[Fact]
	public void HoldingROrIdlingWithAnIdleLeftBrainResets()
	{
		Session s = Session.RightBrain();
		// Holding R for 152 steps reloads level 15 and sends hardreset.
		Assert.Contains("loaded level 15", s.Run("key R down", "step 152", "key R up"));
		Assert.Contains("Right Brain: hardreset,0", Session.Lines());

		// With Left Brain idle and this walker's resetidletime at 180, two steps also reload.
		s.Run("step", "set Logic p2_gamelogic p1idlemode 1", "set \"First Person Controller\" FPSWalker_PlayerTwo resetidletime 180");
		Assert.Contains("loaded level 15", s.Run("step 2"));
	}

	[Fact]
	public void TakingAirroomsCubeMovesTheGridToTheFloor()
	{
		Session s = Session.RightBrain();
		p2_gamelogic logic = Session.Get<p2_gamelogic>("Logic");
		float teleporter = Find("teleporter").transform.position.y;
		// Taking AIRROOM's cube swaps the courtyard and lowers the grid by 90. AIRPORT's home
		// moves down by the same 88 and back by 8, and the teleporter sinks 20.
		s.Run("goto level_11", "step 2");
		Assert.Equal(logic.AIRROOM, logic.levelholding);
		Assert.Null(Find("courtyard_start"));
		Assert.NotNull(Find("courtyard_final"));
		Assert.Equal(1, logic.movegrid);
		Assert.Equal(new Vector3(0, -90, 0), Find("level_8").transform.position);
		Assert.Equal(new Vector3(0, -92.76f, 18), Find("level_0").transform.position);
		Assert.Equal(teleporter - 20, Find("teleporter").transform.position.y);
	}

	[Fact]
	public void SensitivityKeysChangeRightBrainsLook()
	{
		Session s = Session.RightBrain();
		// Setting the Left Brain's static to 5 shows that this half reads and writes p2globallogic
		// instead.
		gamelogic.globalsensitivity = 5;
		s.Run("key 0 down", "step", "key 0 up", "step 4", "key - down", "step", "key - up");
		Assert.Equal(0.9f, p2globallogic.globalsensitivity, 4);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("JoypadLookSensitivity", 1), 4);
		MouseLook look = Session.Get<MouseLook>("First Person Controller");
		float before = look.rotationX;
		s.Run("axis \"Mouse X\" 1", "step", "axis \"Mouse X\" 0");
		Assert.Equal(15 * 0.9f, look.rotationX - before, 3);
	}
}
