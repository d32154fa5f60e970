/*
 * Drives each player walker through a fresh Left Brain or Right Brain session by sending input
 * lines and stepping frames, then checks position, jump height, audio clip and flying state. Visit
 * moves the player into the room under test before any input is sent, and Player looks the
 * controller up again on every call rather than keeping it.
 */
using UnityEngine;
using Xunit;

/// <summary>Each walker as its room uses it.</summary>
public class WalkerTests
{
	static Transform Player()
	{
		return GameObject.Find("First Person Controller").transform;
	}

	[Fact]
	public void WalkersMoveJumpAndLandWithTheirSounds()
	{
		Session s = Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		foreach (int room in new[] { logic.CITY, logic.X_APARTMENT, logic.X_TRAIN })
		{
			s.Visit(room);
			s.Run("step 2");
			Vector3 start = Player().position;
			AudioSource audio = Player().GetComponent<AudioSource>();
			s.Run("axis Vertical 1", "step 10");
			// Ten steps of forward input must cover about 1.2 units, compared to one decimal
			// place.
			Assert.Equal(1.2f, Vector3.Distance(start, Player().position), 1);
			Assert.True(audio.isPlaying);
			Assert.Equal("step 0", audio.clip.name);
			// The first landing is silent; the next plays the landing clip.
			s.Run("axis Vertical 0", "button Jump down", "step 2", "button Jump up", "step 5");
			// Jumping must lift the player at least half a unit above where it stood.
			Assert.True(Player().position.y > start.y + 0.5f);
			s.Run("step 40");
			Assert.Equal(start.y, Player().position.y, 3);
			Assert.Equal("step 0", audio.clip.name);
			s.Run("button Jump down", "step 2", "button Jump up", "step 45");
			Assert.Equal("step 1", audio.clip.name);
			Assert.True(audio.isPlaying);
		}
		// Escape is expected to print Application.Quit during that step.
		Assert.Contains("Application.Quit", s.Run("key escape down", "step"));
	}

	[Fact]
	public void CoreWrapsAroundAndReturnsAfterALongFall()
	{
		Session s = Session.LeftBrain();
		s.Visit(Session.Get<gamelogic>("Logic").CORE);
		s.Run("step 70", "set \"First Person Controller\" Transform position 39.5,57.81,137", "step");
		// One step after x is set to 39.5, it reads 139.5, a shift of exactly 100.
		Assert.Equal(139.5f, Player().position.x, 3);
		s.Run("set \"First Person Controller\" Transform position 60,-300,100", "step");
		// A fall far below the room puts the player back at (60, 57, 137).
		Assert.Equal(new Vector3(60, 57, 137), Player().position);
	}

	[Fact]
	public void AirWalkerGlidesUntilItMeetsAWall()
	{
		Session s = Session.LeftBrain();
		s.Visit(Session.Get<gamelogic>("Logic").AIRROOM);
		float floor = Player().position.y;
		s.Run("step 2", "button Jump down", "step", "button Jump up", "step 60");
		FPSWalker_Air walker = Player().GetComponent<FPSWalker_Air>();
		Assert.Equal(1, walker.flying);
		Assert.True(Player().position.y > floor + 1);
		Assert.Equal(1, Session.Get<AudioSource>("Noise").volume);
		s.Run("axis Vertical 1", "step 100", "axis Vertical 0");
		// A hundred steps of forward glide must end flying.
		Assert.Equal(0, walker.flying);
		s.Run("step 60");
		Assert.Equal(floor, Player().position.y, 3);
	}

	[Fact]
	public void AirportWalkerSnapsToTheFloorAndLoadsScenesByKey()
	{
		Session s = Session.LeftBrain();
		s.Visit(Session.Get<gamelogic>("Logic").AIRPORT);
		s.Run("step 2", "set \"First Person Controller\" Transform position -30,25,-100", "step");
		Assert.Equal(24, Player().position.y, 3);
		Assert.Contains("loaded level 2", s.Run("key 3 down", "step"));
	}

	[Fact]
	public void PlayerTwoSpringsTeleportsAndWraps()
	{
		Session s = Session.RightBrain();
		s.Run("goto springboard", "step");
		// Launch speed 12 less 20 × 0.02 for the one step taken: 12 − 0.4 = 11.6.
		Assert.Equal(12 - 20 * 0.02f, Player().GetComponent<FPSWalker_PlayerTwo>().moveDirection.y, 3);
		s.Run("step 100", "goto superspringboard", "step");
		// The superspringboard starts at 24, so the same step gives 23.6.
		Assert.Equal(24 - 20 * 0.02f, Player().GetComponent<FPSWalker_PlayerTwo>().moveDirection.y, 3);
		s.Run("goto teleporter", "step");
		Assert.Equal(-7.544734f, Player().position.x, 3);
		s.Run("goto floorwrapper", "step");
		Assert.True(Player().position.y > -61);
	}
}
