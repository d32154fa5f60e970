/*
 * Checks the room-and-door rules of both halves by calling gamelogic and p2_gamelogic methods
 * directly and reading back their public fields, rather than driving input. Each test first calls
 * Session.LeftBrain or Session.RightBrain, then fetches the logic from the object named Logic. The
 * one exception drives network lines through Session.Arrive and Run steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that both halves' grids rest on, on the grids their Awake builds.</summary>
public class GridTests
{
	[Fact]
	public void UsedoorReadsTheRoomTableAndGrid()
	{
		Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		Assert.Equal(logic.X_ANCIENT, logic.currentroom);
		logic.usedoor(logic.NORTH);
		Assert.Equal(logic.ICEBRIDGE, logic.changeroom);
		Assert.Equal(logic.NORTH, logic.changedoor);

		// Linking ICEBRIDGE's DOWN door to WELL's UP door is what lets the next usedoor reach
		// WELL. The far end's door comes back as changedoor.
		logic.networkgrid.setdoor(logic.ICEBRIDGE, logic.DOWN, logic.WELL, logic.UP);
		logic.currentroom = logic.ICEBRIDGE;
		logic.usedoor(logic.DOWN);
		Assert.Equal(logic.WELL, logic.changeroom);
		Assert.Equal(logic.UP, logic.changedoor);
		// getdoorposition fills ypos and roomdir for the arrival side, here WELL's UP door.
		logic.getdoorposition(logic.changeroom, logic.changedoor);
		Assert.Equal(-14.69871, logic.ypos, 3);
		Assert.Equal(0, logic.roomdir);

		// An unlinked door leads to CORE, and CORE leads back to X_ANCIENT.
		logic.usedoor(logic.SOUTH);
		Assert.Equal(logic.CORE, logic.changeroom);
		logic.currentroom = logic.CORE;
		// The door is passed as the bare number 6; from CORE it still yields X_ANCIENT entered by
		// NORTH.
		logic.usedoor(6);
		Assert.Equal(logic.X_ANCIENT, logic.changeroom);
		Assert.Equal(logic.NORTH, logic.changedoor);
	}

	[Fact]
	public void RightBrainChecksCellsAndDoors()
	{
		Session.RightBrain();
		p2_gamelogic logic = Session.Get<p2_gamelogic>("Logic");
		// checkgrid maps a grid position to the level index placed there, or -1 for an empty cell.
		Assert.Equal(logic.ICEBRIDGE, logic.checkgrid(new Vector3(-1, 0, 0)));
		Assert.Equal(-1, logic.checkgrid(new Vector3(0, 0, 1)));

		Assert.Equal(3, logic.finddoor(3, 0));
		Assert.Equal(1, logic.finddoor(2, 2));
		Assert.Equal(2, logic.finddoor(0, 3));

		// Side faces ask the hit cube for the door that finddoor names from both orients.
		logic.level[logic.AIRPORT].orient = 2;
		Assert.True(logic.checkvaliddoor(2, logic.ICEBRIDGE, logic.AIRPORT));
		logic.level[logic.AIRPORT].orient = 3;
		Assert.False(logic.checkvaliddoor(0, logic.ICEBRIDGE, logic.AIRPORT));
		// Vertical faces need the hit cube's door on that side and the held cube's opposite one.
		Assert.True(logic.checkvaliddoor(5, logic.ICEBRIDGE, logic.AIRPORT));
		Assert.False(logic.checkvaliddoor(5, logic.ICEBRIDGE, logic.FOREST));
		Assert.False(logic.checkvaliddoor(4, logic.ICEBRIDGE, logic.AIRPORT));
	}

	[Fact]
	public void CollectingACubeMovesItsHierarchyToTheHeldLayer()
	{
		Session.RightBrain();
		p2_gamelogic logic = Session.Get<p2_gamelogic>("Logic");
		// Taking AIRPORT puts level_0 and its one child on layer 8. Taking FOREST afterwards
		// returns level_0 to layer 0, so only one cube is held at a time.
		logic.collectcube(logic.AIRPORT);
		Assert.Equal(8, GameObject.Find("level_0").layer);
		Assert.Equal(8, GameObject.Find("level_0").transform.Cast<Transform>().Single().gameObject.layer);

		logic.collectcube(logic.FOREST);
		Assert.Equal(logic.FOREST, logic.levelholding);
		Assert.Equal(0, GameObject.Find("level_0").layer);
		Assert.Equal(8, GameObject.Find("level_2").layer);

		// A cube in the grid can't be taken.
		logic.collectcube(logic.X_ANCIENT);
		Assert.Equal(logic.FOREST, logic.levelholding);
		Assert.Equal(0, GameObject.Find("level_8").layer);
	}

	[Fact]
	public void NetworkListenActsOnlyOnTheOtherHalfsLines()
	{
		Session s = Session.LeftBrain();
		gamelogic logic = Session.Get<gamelogic>("Logic");
		// The Left Brain line is this half's own, so after two steps progressionmode is still -1.
		// Only the Right Brain link line has changed networkgrid.
		Session.Arrive("Left Brain", "prog,2");
		Session.Arrive("Right Brain", "link,0,0,4,1");
		s.Run("step 2");
		Assert.Equal(-1, logic.progressionmode);
		// Both ends of the link are written: AIRPORT's NORTH door and ICEBRIDGE's SOUTH door. The
		// casts unbox the door array elements.
		Assert.Equal(4, (int)logic.networkgrid.networkroom[logic.AIRPORT].doors[logic.NORTH]);
		Assert.Equal(logic.SOUTH, (int)logic.networkgrid.networkroom[logic.AIRPORT].doorsdir[logic.NORTH]);
		Assert.Equal(logic.AIRPORT, (int)logic.networkgrid.networkroom[logic.ICEBRIDGE].doors[logic.SOUTH]);

		Session.Arrive("Right Brain", "prog,2");
		s.Run("step");
		Assert.Equal(2, logic.progressionmode);
	}
}
