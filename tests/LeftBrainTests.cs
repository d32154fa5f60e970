/*
 * Drives the Left Brain half through Session.Run command strings: input axes, keys and buttons,
 * frame steps, goto to move the player onto an object, and set to change a field. It then checks
 * the scene and gamelogic fields. Lines from the other half are handed in with Session.Arrive
 * before the steps that act on them. Lines this half sends are read back from Session.Lines,
 * prefixed with the sender's name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Left Brain's jobs, run from its start as the example joins them.</summary>
public class LeftBrainTests
{
	/// <summary>
	/// Looks the object up by name on every call, because the controller and scenery are removed
	/// and rebuilt when rooms change.
	/// </summary>
	static Vector3 Position(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	[Fact]
	public void WalkingIntoDoorNorthFadesAndArrivesInIcebridge()
	{
		Session s = Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		Assert.Equal(new Vector3(-45.95f, 2.05f, -27), Position("First Person Controller"));
		// Forty-five steps of forward input carry the controller into DoorNorth. It is then gone,
		// and changeroom holds -2 while the transition runs.
		s.Run("axis Vertical 1", "step 45", "axis Vertical 0");
		Assert.Null(GameObject.Find("First Person Controller"));
		Assert.Equal(-2, logic.changeroom);
		s.Run("step 4");
		// The background blends from X_ANCIENT's red to ICEBRIDGE's blue.
		Color c = GameObject.Find("Transition Camera").GetComponent<Camera>().backgroundColor;
		Assert.InRange(c.r, 0.1f, 0.9f);
		Assert.InRange(c.b, 0.1f, 0.9f);
		s.Run("step 10");
		Assert.Equal(logic.ICEBRIDGE, logic.currentroom);
		Assert.Null(GameObject.Find("Transition Camera"));
		Assert.Equal(new Vector3(13.69f, 3.05f, -5.63f), Position("First Person Controller"));
		Assert.Equal(270, GameObject.Find("First Person Controller").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void CommandsFromRightBrainResetTheGame()
	{
		Session s = Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		Session.Arrive("Right Brain", "link,0,0,4,1");
		// The reset line puts AIRPORT's NORTH door back to 12, the value the earlier link line had
		// replaced.
		Session.Arrive("Right Brain", "reset,0");
		s.Run("step 2");
		Assert.Equal(12, (int)logic.networkgrid.networkroom[logic.AIRPORT].doors[logic.NORTH]);

		// Song 1 and progression 2 are set first so that hardreset can be seen clearing both. It
		// also sends reset,0 on.
		logic.progressionmode = 2;
		logic.musiccontrol.playmusic(1);
		Session.Arrive("Right Brain", "hardreset,0");
		s.Run("step");
		Assert.Equal(-1, logic.progressionmode);
		Assert.Equal(-1, logic.musiccontrol.songplaying);
		Assert.Equal(logic.X_ANCIENT, logic.changeroom);
		Assert.Contains("Left Brain: reset,0", Session.Lines());
	}

	[Fact]
	public void AStoryStepMovesThroughTheBlackScreen()
	{
		Session s = Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		Session.Arrive("Right Brain", "prog,1");
		s.Run("step 2", "goto DoorNorth", "step");
		Assert.Equal(logic.PRISON, logic.changeroom);
		Assert.Equal("When I was young, I was ambitious.", logic.textbox);
		s.Run("step 3");
		Assert.Equal(-3, logic.changeroom);
		// The black screen shows the story's line until Jump, after a second, or five seconds.
		s.Run("step 11", "button Jump down");
		Assert.Equal(-5, logic.changeroom);
		Assert.Equal("When I was young, I was ambitious.", Session.Get<TextMesh>("progtextbox").text);
		s.Run("step 40");
		Assert.Equal(-5, logic.changeroom);
		// Jump held through 40 more steps leaves changeroom at -5; only after its release does it
		// move to -6 and empty the text.
		s.Run("step 12", "button Jump up");
		Assert.Equal(-6, logic.changeroom);
		Assert.Equal("", Session.Get<TextMesh>("progtextbox").text);
		s.Run("step 20");
		Assert.Equal(logic.PRISON, logic.currentroom);
		Assert.Equal(-1, logic.changeroom);
		Assert.Equal(2, logic.progressionplace);

		// The seventh step leads to AIRROOM and tells Right Brain.
		logic.progressionplace = 7;
		logic.usedoor(0);
		Assert.Equal(logic.AIRROOM, logic.changeroom);
		Assert.Contains("Left Brain: air,0", Session.Lines());
	}

	[Fact]
	public void TheEndTriggerResetsBothHalvesAfter45Seconds()
	{
		Session s = Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		s.Visit(logic.AIRROOM);
		s.Run("goto End", "step");
		Assert.True(logic.gamecomplete);
		Assert.Null(GameObject.Find("Noise"));
		// At the 50 steps a second shown by the R test below, 45 seconds is 2250 steps: not sent
		// after 2240, sent by 2260.
		s.Run("step 2240");
		Assert.DoesNotContain("Left Brain: reset,0", Session.Lines());
		s.Run("step 20");
		Assert.Contains("Left Brain: reset,0", Session.Lines());
		Assert.False(logic.gamecomplete);
		Assert.Equal(logic.X_ANCIENT, logic.currentroom);
	}

	[Fact]
	public void CollectingACubeGivesRightBrainItsKey()
	{
		Session s = Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		s.Visit(logic.CITY);
		// Thirty steps of sideways walking reach CITY's cube. Taking it sets cubes[0] and sends
		// givekey,0.
		s.Run("axis Horizontal 1", "step 30", "axis Horizontal 0");
		Assert.Contains("Left Brain: givekey,0", Session.Lines());
		Assert.True((bool)logic.cubes[0]);
		Assert.Null(GameObject.Find("Cube"));
		s.Visit(logic.FOREST);
		// Another room's cube still shows, but CITY's stays gone on return, since cubes[0]
		// remembers it.
		Assert.NotNull(GameObject.Find("Cube"));
		s.Visit(logic.CITY);
		Assert.Null(GameObject.Find("Cube"));
	}

	[Fact]
	public void HoldingRForThreeSecondsResetsBothHalves()
	{
		Session s = Session.LeftBrain();
		// R is still held at 149 steps and released by 151, so the hold lasts 150 steps: three
		// seconds at 50 steps a second.
		s.Run("key R down", "step 149");
		Assert.DoesNotContain("Left Brain: hardreset,0", Session.Lines());
		s.Run("step 2", "key R up");
		Assert.Equal("Left Brain: hardreset,0", Session.Lines()[0]);
		Assert.Equal("Left Brain: reset,0", Session.Lines()[1]);
	}

	[Fact]
	public void AnIdleWalkerIsReportedOnceAndAgainWhenItMoves()
	{
		Session s = Session.LeftBrain();
		// resetidletime starts a hundredth below 180, so three steps are enough to report p1idle,1
		// once. Walking then reports p1idle,0.
		s.Run("set \"First Person Controller\" FPSWalker resetidletime 179.99", "step 3");
		Assert.Equal(new[] { "Left Brain: p1idle,1" }, Session.Lines());
		s.Run("axis Vertical 1", "step 3");
		Assert.Equal(new[] { "Left Brain: p1idle,1", "Left Brain: p1idle,0" }, Session.Lines());
	}

	[Fact]
	public void SensitivityKeysChangeTheLookAndAreKept()
	{
		Session s = Session.LeftBrain();
		// Key 0 followed by a ten-step hold of - leaves 0.9. Key = then gives 0.99, matching 0.9 ×
		// 1.1. Both values are kept in PlayerPrefs.
		s.Run("key 0 down", "step", "key 0 up", "step 4", "key - down", "step 10", "key - up", "step 4");
		Assert.Equal(0.9f, gamelogic.globalsensitivity, 4);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("JoypadLookSensitivity", 1), 4);
		s.Run("key = down", "step", "key = up");
		Assert.Equal(0.99f, gamelogic.globalsensitivity, 4);
		MouseLook look = Session.Get<MouseLook>("First Person Controller");
		float before = look.rotationX;
		s.Run("axis \"Mouse X\" 1", "step", "axis \"Mouse X\" 0");
		// One step of Mouse X at 1 turns rotationX by 15 times the sensitivity: 14.85 at 0.99.
		Assert.Equal(15 * 0.99f, look.rotationX - before, 3);
	}
}
