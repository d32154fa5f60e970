/*
 * Runs a puzzle in which the player carries room cubes and keys and places each cube onto a grid,
 * in the cell next to a cube already placed. Awake finds the scene objects and builds the level
 * and keys arrays of levelgridclass entries. It also sets each room's doors in networkgrid and
 * places two starting cubes. Update takes a Fire1 click on the cursor's face, checks that the
 * target cell is empty and that the doors line up, then places the held cube, links the two rooms
 * through networkgrid.setdoor and calls checkprogression. When one of three room chains is
 * connected, checkprogression starts a ten-second countdown to a scene load. The levelchange flag
 * is shared state: methods that move cubes set it, and the next Update repositions every in-grid
 * cube from its gridpos and orient, while LateUpdate keeps the held cube and key in front of the
 * cameras.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class p2_gamelogic : MonoBehaviour
{
	/// <summary>
	/// Room ids from 0 to 12, used as indices into both level and networkgrid.networkroom; INACTIVE
	/// (-1) marks an empty hand in levelholding and keyholding.
	/// </summary>
	public int INACTIVE;

	public int AIRPORT;

	public int CITY;

	public int FOREST;

	public int GRAVEYARD;

	public int ICEBRIDGE;

	public int PRISON;

	public int RUINS;

	public int WELL;

	public int X_ANCIENT;

	public int X_APARTMENT;

	public int X_TRAIN;

	public int AIRROOM;

	public int CORE;

	/// <summary>
	/// Direction ids 0 to 5, used as door indices into a room's doors and as the face value from
	/// the raycaster; dirvector turns each one into a unit grid step.
	/// </summary>
	private int NORTH;

	private int SOUTH;

	private int WEST;

	private int EAST;

	private int UP;

	private int DOWN;

	/// <summary>
	/// Set by checkprogression or endgame; Update then counts countdowntoextinction down from 10
	/// seconds and loads another scene when it reaches zero.
	/// </summary>
	public bool countdowntoextinct;

	public float countdowntoextinction;

	/// <summary>
	/// Room connectivity; Awake assigns its networkobj, and resetgrid, checkprogression and Update
	/// send commands through it.
	/// </summary>
	public networkgridclassp2 networkgrid;

	public p2raycasting raycaster;

	public cursorlogic cursor;

	public GameObject playerobj;

	public GameObject inventorycameraobj;

	public GameObject crosshair;

	public playsounds soundeffects;

	/// <summary>
	/// Index into level of the cube being carried, or INACTIVE; LateUpdate moves that cube each
	/// frame, and Update places it on Fire1.
	/// </summary>
	public int levelholding;

	/// <summary>
	/// Index into keys of the key being carried, or INACTIVE; collectkey sets it and opendoor
	/// clears it.
	/// </summary>
	public int keyholding;

	/// <summary>
	/// 0 puts in-grid cubes at gridpos * 1.25; 1 (set by movegridtofloor) also drops them 90 units
	/// in Update.
	/// </summary>
	public int movegrid;

	/// <summary>
	/// Each array holds 50 levelgridclass entries built in Awake, and slot i matches the scene
	/// object named level_i or key_i.
	/// </summary>
	public Array level;

	public Array keys;

	/// <summary>
	/// Starts true so the first Update lays out the grid; any method that moves cubes sets it
	/// again.
	/// </summary>
	public bool levelchange;

	public GameObject courtyard_start;

	public GameObject courtyard_final;

	public float courtyardmode;

	/// <summary>
	/// Seconds the reset input has been held without a break; Update sets it back to zero on any
	/// frame the input is released.
	/// </summary>
	public float resetpresstime;

	public float p1idlemode;

	public p2_gamelogic()
	{
		INACTIVE = -1;
		AIRPORT = 0;
		CITY = 1;
		FOREST = 2;
		GRAVEYARD = 3;
		ICEBRIDGE = 4;
		PRISON = 5;
		RUINS = 6;
		WELL = 7;
		X_ANCIENT = 8;
		X_APARTMENT = 9;
		X_TRAIN = 10;
		AIRROOM = 11;
		CORE = 12;
		NORTH = 0;
		SOUTH = 1;
		WEST = 2;
		EAST = 3;
		UP = 4;
		DOWN = 5;
		this.countdowntoextinct = false;
		this.countdowntoextinction = 0f;
		this.networkgrid = new networkgridclassp2();
		this.level = new Array();
		this.keys = new Array();
		this.levelchange = true;
		this.courtyardmode = 0f;
		this.resetpresstime = 0f;
		this.p1idlemode = 0f;
	}

	/// <summary>
	/// Maps a direction id to a unit grid step: NORTH is +z, SOUTH is -z, WEST is -x, EAST is +x,
	/// UP is +y and DOWN is -y. Any other value gives the zero vector, so adding it to a gridpos
	/// leaves that gridpos unchanged.
	/// </summary>
	public Vector3 dirvector(int t)
	{
		return (t != this.NORTH) 
			? ((t != this.SOUTH) 
				? ((t != this.WEST) 
					? ((t != this.EAST) 
						? ((t != this.UP) 
							? ((t != this.DOWN) 
								? new Vector3(0f, 0f, 0f) 
								: new Vector3(0f, -1f, 0f)) 
							: new Vector3(0f, 1f, 0f)) 
						: new Vector3(1f, 0f, 0f)) 
					: new Vector3(-1f, 0f, 0f)) 
				: new Vector3(0f, 0f, -1f)) 
			: new Vector3(0f, 0f, 1f);
	}

	/// <summary>
	/// Sets movegrid to 1 and moves the off-grid ring of level cubes, the teleporter and the reset
	/// casing and button down. Its resetgrid call then clears the grid, and the next Update places
	/// in-grid cubes 90 units lower.
	/// </summary>
	public void movegridtofloor()
	{
		this.movegrid = 1;
		// Twelve slots 30 degrees apart on a ring of radius 18; for example, slot 3 has angle π/2
		// and gets outsidepos (18, -92.76, 0).
		float slotangle = 2 * Mathf.PI / 12f;
		for (int i = 0; i < 12; i++)
		{
			UnityRuntimeServices.Invoke(this.level[i], "setoutsidepos", new object[]
			{
				new Vector3(Mathf.Sin(slotangle * i) * 18f, -4.76f - 88f, Mathf.Cos(slotangle * i) * 18f)
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(this.level[i], "outofplay", new object[0], typeof(MonoBehaviour));
		}
		// GameObject.Find returns null when no active object has the name, so each of these scene
		// objects must exist.
		GameObject dropobj = GameObject.Find("teleporter");
		Vector3 position = dropobj.transform.position;
		position.y = dropobj.transform.position.y - 20f;
		dropobj.transform.position = position;
		dropobj = GameObject.Find("Reset cube casing");
		position = dropobj.transform.position;
		position.y = dropobj.transform.position.y - 86.3f;
		dropobj.transform.position = position;
		dropobj = GameObject.Find("Reset Button");
		// buttonpos is lowered by the same 86.3 as the casing, so the button's stored position
		// stays in step with the moved casing.
		RuntimeServices.SetProperty(dropobj.GetComponent("resetgrid"), "buttonpos", 
			RuntimeServices.InvokeBinaryOperator("op_Subtraction", 
				RuntimeServices.GetProperty(dropobj.GetComponent("resetgrid"), "buttonpos"), 
				86.3f));
		// movegrid is already 1 by the time resetgrid runs, so the X_ANCIENT cube it re-places is
		// laid out with the floor offset.
		this.levelchange = true;
		this.resetgrid();
	}

	/// <summary>
	/// Unity calls Awake before any Update, so the fields, the arrays and networkgrid.networkobj
	/// are ready before the per-frame code indexes them.
	/// </summary>
	public void Awake()
	{
		int i = 0;
		float slotangle = 0f;
		this.playerobj = GameObject.Find("Main Camera");
		this.inventorycameraobj = GameObject.Find("InventoryCamera");
		this.raycaster = (p2raycasting)GameObject.Find("Main Camera").GetComponent("p2raycasting");
		this.cursor = (cursorlogic)GameObject.Find("cursor").GetComponent("cursorlogic");
		this.crosshair = GameObject.Find("crosshair");
		this.courtyard_start = GameObject.Find("courtyard_start");
		this.courtyard_final = GameObject.Find("courtyard_final");
		// The crosshair stays hidden until collectcube picks up a cube, and it is hidden again
		// when the cube is placed.
		RuntimeServices.SetProperty(this.crosshair.GetComponent("GUITexture"), "active", false);
		this.courtyard_final.SetActiveRecursively(false);
		this.courtyard_start.SetActiveRecursively(true);
		this.courtyardmode = 0f;
		this.soundeffects = (playsounds)GameObject.Find("SoundEffects").GetComponent("playsounds");
		// Builds 50 key entries and 50 level entries, finding each casing by name (key_0, level_0
		// and so on). When no object has that name the casing is null, and layercontrol is left
		// unset.
		while (i < 50)
		{
			this.keys.push(new levelgridclass());
			RuntimeServices.SetProperty(this.keys[i], "casing", GameObject.Find(RuntimeServices.op_Addition("key_", i.ToString())));
			if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.keys[i], "casing"), null))
			{
				RuntimeServices.SetProperty(this.keys[i], "layercontrol", UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.keys[i], "casing"), "GetComponent", new object[]
				{
					"HierachySwitcher"
				}, typeof(MonoBehaviour)));
			}
			this.level.push(new levelgridclass());
			RuntimeServices.SetProperty(this.level[i], "casing", GameObject.Find(RuntimeServices.op_Addition("level_", i.ToString())));
			if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.level[i], "casing"), null))
			{
				RuntimeServices.SetProperty(this.level[i], "layercontrol", UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.level[i], "casing"), "GetComponent", new object[]
				{
					"HierachySwitcher"
				}, typeof(MonoBehaviour)));
			}
			i++;
		}
		// Only these five rooms start as discovered; collectcube marks the others as discovered
		// when they are picked up.
		RuntimeServices.SetProperty(this.level[this.AIRPORT], "discovered", true);
		RuntimeServices.SetProperty(this.level[this.FOREST], "discovered", true);
		RuntimeServices.SetProperty(this.level[this.ICEBRIDGE], "discovered", true);
		RuntimeServices.SetProperty(this.level[this.WELL], "discovered", true);
		RuntimeServices.SetProperty(this.level[this.X_ANCIENT], "discovered", true);
		// Level slots 0 to 11 sit on a ring of radius 10 at y = -4.76; for example, slot 6 has
		// angle π, giving outsidepos of about (0, -4.76, -10).
		slotangle = 2 * Mathf.PI / 12f;
		for (i = 0; i < 12; i++)
		{
			UnityRuntimeServices.Invoke(this.level[i], "setoutsidepos", new object[]
			{
				new Vector3(Mathf.Sin(slotangle * i) * 10f, -4.76f, Mathf.Cos(slotangle * i) * 10f)
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(this.level[i], "outofplay", new object[0], typeof(MonoBehaviour));
		}
		// Keys 0..6 are spaced evenly on their ring, 2π/7 apart.
		slotangle = 2 * Mathf.PI / 7f;
		// The radii differ (8 on x, 10 on z), so the keys lie on an ellipse; key 0 gets (0, 0,
		// 10).
		for (i = 0; i < 7; i++)
		{
			UnityRuntimeServices.Invoke(this.keys[i], "setoutsidepos", new object[]
			{
				new Vector3(Mathf.Sin(slotangle * i) * 8f, 0f, Mathf.Cos(slotangle * i) * 10f)
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(this.keys[i], "outofplay", new object[0], typeof(MonoBehaviour));
		}
		// The grid starts in its upper position, so Update places cubes at gridpos * 1.25 with no
		// drop.
		this.movegrid = 0;
		// The starting layout puts X_ANCIENT at the origin and ICEBRIDGE one step west with orient
		// 2, to match the setdoor link made below.
		UnityRuntimeServices.Invoke(this.level[this.X_ANCIENT], "pos", new object[]
		{
			new Vector3(0f, 0f, 0f)
		}, typeof(MonoBehaviour));
		RuntimeServices.SetProperty(this.level[this.ICEBRIDGE], "orient", 2);
		UnityRuntimeServices.Invoke(this.level[this.ICEBRIDGE], "pos", new object[]
		{
			new Vector3(-1f, 0f, 0f)
		}, typeof(MonoBehaviour));
		// The rotation is set to identity before Rotate, so the cube ends at orient * 90 degrees
		// (180 here for orient 2) about this.transform.up and does not add to its earlier
		// rotation.
		Quaternion identity = Quaternion.identity;
		object rotentry = this.level[this.ICEBRIDGE];
		object rotcasing = RuntimeServices.GetProperty(rotentry, "casing");
		object rottransform = RuntimeServices.GetProperty(rotcasing, "transform");
		RuntimeServices.SetProperty(rottransform, "rotation", identity);
		// Writes the changed transform back through the casing and entry members, as the
		// UnityScript runtime does for assignments made through dynamic members.
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]
		{
			new UnityRuntimeServices.MemberValueTypeChange(rotcasing, "transform", rottransform),
			new UnityRuntimeServices.MemberValueTypeChange(rotentry, "casing", rotcasing)
		});
		UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.level[this.ICEBRIDGE], "casing"), "transform"), "Rotate", new object[]
		{
			this.transform.up,
			RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(this.level[this.ICEBRIDGE], "orient"), 90)
		}, typeof(MonoBehaviour));
		// Each room gets six door values, passed to setdoors in argument order; AIRROOM and CORE
		// get all zeros.
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.AIRPORT], "setdoors", new object[]
		{
			1,
			0,
			1,
			1,
			1,
			1
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.CITY], "setdoors", new object[]
		{
			1,
			1,
			1,
			1,
			1,
			1
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.FOREST], "setdoors", new object[]
		{
			1,
			0,
			1,
			1,
			0,
			0
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.GRAVEYARD], "setdoors", new object[]
		{
			1,
			0,
			0,
			1,
			0,
			1
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.ICEBRIDGE], "setdoors", new object[]
		{
			1,
			1,
			0,
			0,
			0,
			1
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.PRISON], "setdoors", new object[]
		{
			1,
			1,
			1,
			1,
			0,
			0
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.RUINS], "setdoors", new object[]
		{
			1,
			1,
			1,
			1,
			0,
			0
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.WELL], "setdoors", new object[]
		{
			1,
			1,
			0,
			0,
			1,
			0
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.X_ANCIENT], "setdoors", new object[]
		{
			1,
			0,
			0,
			0,
			0,
			0
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.X_APARTMENT], "setdoors", new object[]
		{
			1,
			0,
			0,
			1,
			0,
			0
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.X_TRAIN], "setdoors", new object[]
		{
			1,
			1,
			0,
			0,
			0,
			0
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.AIRROOM], "setdoors", new object[]
		{
			0,
			0,
			0,
			0,
			0,
			0
		}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.networkgrid.networkroom[this.CORE], "setdoors", new object[]
		{
			0,
			0,
			0,
			0,
			0,
			0
		}, typeof(MonoBehaviour));
		// networkobj is assigned after clear and before setdoor, and later calls send through it.
		this.networkgrid.clear();
		this.networkgrid.networkobj = (NetworkListen)GameObject.Find("NetworkListen").GetComponent("NetworkListen");
		// Links the north door of X_ANCIENT to the north door of ICEBRIDGE, the two cubes placed
		// above.
		this.networkgrid.setdoor(this.X_ANCIENT, this.NORTH, this.ICEBRIDGE, this.NORTH);
		// INACTIVE means nothing is held. LateUpdate, Update and the collect methods all test for
		// > INACTIVE.
		this.levelholding = this.INACTIVE;
		this.keyholding = this.INACTIVE;
	}

	/// <summary>
	/// Sends every in-grid cube among the first 30 entries back to its outsidepos and takes keys 0
	/// to 29 out of play. It then clears networkgrid, sends "reset,0" and puts X_ANCIENT back at
	/// the origin, and levelchange makes the next Update lay the grid out again.
	/// </summary>
	public void resetgrid()
	{
		for (int i = 0; i < 30; i++)
		{
			// ingrid is read before outofplay, so the test uses the state the cube had before the
			// reset.
			if (RuntimeServices.ToBool(RuntimeServices.GetProperty(this.level[i], "ingrid")))
			{
				UnityRuntimeServices.Invoke(this.level[i], "outofplay", new object[0], typeof(MonoBehaviour));
				object outsidepos = RuntimeServices.GetProperty(this.level[i], "outsidepos");
				object posentry = this.level[i];
				object poscasing = RuntimeServices.GetProperty(posentry, "casing");
				object postransform = RuntimeServices.GetProperty(poscasing, "transform");
				// localPosition takes outsidepos as it is, so the cube returns to its slot on the
				// ring set by Awake or movegridtofloor.
				RuntimeServices.SetProperty(postransform, "localPosition", outsidepos);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(poscasing, "transform", postransform), new UnityRuntimeServices.MemberValueTypeChange(posentry, "casing", poscasing)});
			}
			UnityRuntimeServices.Invoke(this.keys[i], "outofplay", new object[0], typeof(MonoBehaviour));
		}
		this.networkgrid.clear();
		this.networkgrid.networkobj.sendcommand("reset,0");
		// X_ANCIENT is put back at the origin after the clear, so the grid always keeps one cube
		// that other cubes can be placed against.
		UnityRuntimeServices.Invoke(this.level[this.X_ANCIENT], "pos", new object[]
		{
			new Vector3(0f, 0f, 0f)
		}, typeof(MonoBehaviour));
		this.levelchange = true;
	}

	/// <summary>
	/// The argument t is not read; the method acts on keyholding, so a key must be held, because
	/// keys[INACTIVE] would index slot -1.
	/// </summary>
	public void opendoor(int t)
	{
		RuntimeServices.SetProperty(this.keys[this.keyholding], "discovered", false);
		// The used key is marked undiscovered and parked at x = 1000, out of view, before it is
		// taken out of play and set to layer 0.
		RuntimeServices.SetProperty(this.keys[this.keyholding], "outsidepos", new Vector3(1000f, 0f, 0f));
		object outsidepos = RuntimeServices.GetProperty(this.keys[this.keyholding], "outsidepos");
		object posentry = this.keys[this.keyholding];
		object poscasing = RuntimeServices.GetProperty(posentry, "casing");
		object postransform = RuntimeServices.GetProperty(poscasing, "transform");
		RuntimeServices.SetProperty(postransform, "localPosition", outsidepos);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(poscasing, "transform", postransform), new UnityRuntimeServices.MemberValueTypeChange(posentry, "casing", poscasing)});
		UnityRuntimeServices.Invoke(this.keys[this.keyholding], "outofplay", new object[0], typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.keys[this.keyholding], "layercontrol"), "SetLayer", new object[]
		{
			0
		}, typeof(MonoBehaviour));
		this.keyholding = this.INACTIVE;
		// Effect 2 plays when a door is opened; Update uses 0 for a placement and 1 for a rejected
		// one.
		this.soundeffects.playeffect(2);
	}

	/// <summary>
	/// Picks up key t and moves it to layer 8 while it is held; a key already held is first marked
	/// discovered, taken out of play and set back to layer 0.
	/// </summary>
	public void collectkey(int t)
	{
		if (this.keyholding > this.INACTIVE)
		{
			RuntimeServices.SetProperty(this.keys[this.keyholding], "discovered", true);
			UnityRuntimeServices.Invoke(this.keys[this.keyholding], "outofplay", new object[0], typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.keys[this.keyholding], "layercontrol"), "SetLayer", new object[]
			{
				0
			}, typeof(MonoBehaviour));
			// Only t is set to layer 8 in this branch; LateUpdate then carries whichever key
			// keyholding names.
			this.keyholding = t;
			UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.keys[this.keyholding], "layercontrol"), "SetLayer", new object[]
			{
				8
			}, typeof(MonoBehaviour));
		}
		else
		{
			this.keyholding = t;
			RuntimeServices.SetProperty(this.keys[this.keyholding], "discovered", true);
			UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.keys[this.keyholding], "layercontrol"), "SetLayer", new object[]
			{
				8
			}, typeof(MonoBehaviour));
		}
	}

	/// <summary>
	/// Picks up level cube t only if it is not in the grid; a cube already held is swapped out, set
	/// back to layer 0 and taken out of play.
	/// </summary>
	public void collectcube(int t)
	{
		if (this.levelholding > this.INACTIVE)
		{
			int previous = this.levelholding;
			// Pointing at an in-grid cube leaves the held cube and all state unchanged.
			if (!RuntimeServices.ToBool(RuntimeServices.GetProperty(this.level[t], "ingrid")))
			{
				this.levelholding = t;
				RuntimeServices.SetProperty(this.level[t], "discovered", true);
				UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.level[t], "layercontrol"), "SetLayer", new object[]
				{
					8
				}, typeof(MonoBehaviour));
				// The crosshair is shown while a cube is held; Update hides it again after a
				// placement.
				RuntimeServices.SetProperty(this.crosshair.GetComponent("GUITexture"), "active", true);
				UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.level[previous], "layercontrol"), "SetLayer", new object[]
				{
					0
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(this.level[previous], "outofplay", new object[0], typeof(MonoBehaviour));
			}
		}
		else if (!RuntimeServices.ToBool(RuntimeServices.GetProperty(this.level[t], "ingrid")))
		{
			this.levelholding = t;
			RuntimeServices.SetProperty(this.level[t], "discovered", true);
			UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.level[t], "layercontrol"), "SetLayer", new object[]
			{
				8
			}, typeof(MonoBehaviour));
			RuntimeServices.SetProperty(this.crosshair.GetComponent("GUITexture"), "active", true);
		}
	}

	/// <summary>
	/// Returns the first of entries 0 to 29 whose gridpos equals v, or -1 when the cell is empty.
	/// The equality is exact, and it holds because grid positions are built by adding whole unit
	/// steps from dirvector.
	/// </summary>
	public int checkgrid(Vector3 v)
	{
		for (int i = 0; i < 30; i++)
		{
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.level[i], "gridpos"), v))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Gives the side of a cube at orient o2 that faces a cube at orient o1: (o1 - o2 + 8) % 4 maps
	/// 0 to SOUTH, 1 to WEST, 2 to NORTH and 3 to EAST. For example, finddoor(0, 2) is 6 % 4 = 2,
	/// which is NORTH. The +8 keeps the sum positive for differences down to -8.
	/// </summary>
	public int finddoor(int o1, int o2)
	{
		o1 = (o1 - o2 + 8) % 4;
		return (o1 != 0) 
			? ((o1 != 1) 
				? ((o1 != 2) 
					? ((o1 != 3) 
						? this.NORTH 
						: this.EAST) 
					: this.NORTH) 
				: this.WEST) 
			: this.SOUTH;
	}

	/// <summary>
	/// Says whether the held cube d2 can be placed against target d1 on face facedir. For UP and
	/// DOWN both facing doors must be greater than -1. For a side face only d1's door is tested, at
	/// the side finddoor gives from the two orients, because Update always joins the held cube by
	/// its NORTH door.
	/// </summary>
	public bool checkvaliddoor(int facedir, int d1, int d2)
	{
		if (facedir == this.UP)
		{
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(this.networkgrid.networkroom[d1], "doors", new object[]
			{
				this.UP
			}), -1)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(this.networkgrid.networkroom[d2], "doors", new object[]
			{
				this.DOWN
			}), -1)))
			{
				return true;
			}
		}
		else if (facedir == this.DOWN)
		{
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(this.networkgrid.networkroom[d1], "doors", new object[]
			{
				this.DOWN
			}), -1)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(this.networkgrid.networkroom[d2], "doors", new object[]
			{
				this.UP
			}), -1)))
			{
				return true;
			}
		}
		else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(this.networkgrid.networkroom[d1], "doors", new object[]
		{
			this.finddoor(RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.level[d2], "orient")), RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.level[d1], "orient")))
		}), -1)))
		{
			// Reached only for side faces; the caller has already set d2's orient from the face,
			// so finddoor sees the final orientation.
			return true;
		}
		// Up and down placements where either door is -1 or below fall through to here.
		return false;
	}

	/// <summary>
	/// Tests three fixed chains of rooms through connectedto, each starting at X_ANCIENT and ending
	/// at AIRROOM. Each chain that holds sends its own "prog" number and starts the end sequence,
	/// so more than one can fire in the same call.
	/// </summary>
	public void checkprogression()
	{
		if (RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.X_ANCIENT], "connectedto", new object[]
		{
			this.PRISON
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.PRISON], "connectedto", new object[]
		{
			this.X_APARTMENT
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.X_APARTMENT], "connectedto", new object[]
		{
			this.CITY
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.CITY], "connectedto", new object[]
		{
			this.X_TRAIN
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.X_TRAIN], "connectedto", new object[]
		{
			this.RUINS
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.RUINS], "connectedto", new object[]
		{
			this.GRAVEYARD
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.GRAVEYARD], "connectedto", new object[]
		{
			this.AIRROOM
		})))
		{
			// The end sequence sends the chain's number, disables the First Person Controller,
			// sets the light's lightmode to 1 and starts the ten-second countdown that Update
			// runs.
			this.networkgrid.networkobj.sendcommand("prog,1");
			GameObject.Find("First Person Controller").active = false;
			RuntimeServices.SetProperty(GameObject.Find("Point light").GetComponent("lightbreathing_p2"), "lightmode", 1);
			this.countdowntoextinct = true;
			this.countdowntoextinction = 10f;
		}
		// Second chain, reported as "prog,2"; it runs through RUINS, ICEBRIDGE, FOREST,
		// X_APARTMENT, PRISON and GRAVEYARD.
		if (RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.X_ANCIENT], "connectedto", new object[]
		{
			this.RUINS
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.RUINS], "connectedto", new object[]
		{
			this.ICEBRIDGE
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.ICEBRIDGE], "connectedto", new object[]
		{
			this.FOREST
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.FOREST], "connectedto", new object[]
		{
			this.X_APARTMENT
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.X_APARTMENT], "connectedto", new object[]
		{
			this.PRISON
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.PRISON], "connectedto", new object[]
		{
			this.GRAVEYARD
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.GRAVEYARD], "connectedto", new object[]
		{
			this.AIRROOM
		})))
		{
			this.networkgrid.networkobj.sendcommand("prog,2");
			GameObject.Find("First Person Controller").active = false;
			RuntimeServices.SetProperty(GameObject.Find("Point light").GetComponent("lightbreathing_p2"), "lightmode", 1);
			this.countdowntoextinct = true;
			this.countdowntoextinction = 10f;
		}
		// Third chain, reported as "prog,3"; it runs through X_TRAIN, AIRPORT, CITY, FOREST,
		// ICEBRIDGE and WELL.
		if (RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.X_ANCIENT], "connectedto", new object[]
		{
			this.X_TRAIN
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.X_TRAIN], "connectedto", new object[]
		{
			this.AIRPORT
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.AIRPORT], "connectedto", new object[]
		{
			this.CITY
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.CITY], "connectedto", new object[]
		{
			this.FOREST
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.FOREST], "connectedto", new object[]
		{
			this.ICEBRIDGE
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.ICEBRIDGE], "connectedto", new object[]
		{
			this.WELL
		})) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.networkgrid.networkroom[this.WELL], "connectedto", new object[]
		{
			this.AIRROOM
		})))
		{
			this.networkgrid.networkobj.sendcommand("prog,3");
			GameObject.Find("First Person Controller").active = false;
			RuntimeServices.SetProperty(GameObject.Find("Point light").GetComponent("lightbreathing_p2"), "lightmode", 1);
			this.countdowntoextinct = true;
			this.countdowntoextinction = 10f;
		}
	}

	/// <summary>
	/// Runs the same end sequence as checkprogression without sending a progression command.
	/// </summary>
	public void endgame()
	{
		GameObject.Find("First Person Controller").active = false;
		RuntimeServices.SetProperty(GameObject.Find("Point light").GetComponent("lightbreathing_p2"), "lightmode", 1);
		this.countdowntoextinct = true;
		this.countdowntoextinction = 10f;
	}

	/// <summary>
	/// Unity runs LateUpdate after every Update in the frame, so the held items follow the camera
	/// positions of this frame.
	/// </summary>
	public void LateUpdate()
	{
		if (this.levelholding > this.INACTIVE)
		{
			// The held cube sits 2 units ahead of the inventory camera, 0.5 below it and 1 to the
			// left, with directions taken from the player camera.
			Vector3 heldpos = this.inventorycameraobj.transform.position + this.playerobj.transform.forward * 2f - this.playerobj.transform.up * 0.5f - this.playerobj.transform.right * 1f;
			object posentry = this.level[this.levelholding];
			object poscasing = RuntimeServices.GetProperty(posentry, "casing");
			object postransform = RuntimeServices.GetProperty(poscasing, "transform");
			RuntimeServices.SetProperty(postransform, "position", heldpos);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(poscasing, "transform", postransform), new UnityRuntimeServices.MemberValueTypeChange(posentry, "casing", poscasing)});
			Quaternion rotation = this.inventorycameraobj.transform.rotation;
			object rotentry = this.level[this.levelholding];
			object rotcasing = RuntimeServices.GetProperty(rotentry, "casing");
			object rottransform = RuntimeServices.GetProperty(rotcasing, "transform");
			RuntimeServices.SetProperty(rottransform, "rotation", rotation);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(rotcasing, "transform", rottransform), new UnityRuntimeServices.MemberValueTypeChange(rotentry, "casing", rotcasing)});
			// After copying the inventory camera's rotation, the cube is turned a further 90
			// degrees about this.transform.up.
			UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.level[this.levelholding], "casing"), "transform"), "Rotate", new object[]
			{
				this.transform.up,
				90
			}, typeof(MonoBehaviour));
		}
		if (this.keyholding > this.INACTIVE)
		{
			// The held key sits on the opposite side of the cube, 1 unit to the right, and is
			// measured from the player camera rather than the inventory camera.
			Vector3 heldpos = this.playerobj.transform.position + this.playerobj.transform.forward * 2f - this.playerobj.transform.up * 0.5f + this.playerobj.transform.right * 1f;
			object posentry = this.keys[this.keyholding];
			object poscasing = RuntimeServices.GetProperty(posentry, "casing");
			object postransform = RuntimeServices.GetProperty(poscasing, "transform");
			RuntimeServices.SetProperty(postransform, "position", heldpos);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(poscasing, "transform", postransform), new UnityRuntimeServices.MemberValueTypeChange(posentry, "casing", poscasing)});
			Quaternion rotation = this.playerobj.transform.rotation;
			object rotentry = this.keys[this.keyholding];
			object rotcasing = RuntimeServices.GetProperty(rotentry, "casing");
			object rottransform = RuntimeServices.GetProperty(rotcasing, "transform");
			RuntimeServices.SetProperty(rottransform, "rotation", rotation);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]
			{
				new UnityRuntimeServices.MemberValueTypeChange(rotcasing, "transform", rottransform),
				new UnityRuntimeServices.MemberValueTypeChange(rotentry, "casing", rotcasing)
			});
		}
	}

	/// <summary>
	/// Each frame this handles the hold-to-reset input, lays the grid out again when levelchange is
	/// set, shows or hides the placement cursor, places the held cube on Fire1 and runs the end
	/// countdown.
	/// </summary>
	public void Update()
	{
		// The reset input is the R key, or joystick buttons 4 to 7 held together; letting go of it
		// starts the count again from zero.
		if (Input.GetKey(KeyCode.R) || (Input.GetKey(KeyCode.Joystick1Button4) && Input.GetKey(KeyCode.Joystick1Button5) && Input.GetKey(KeyCode.Joystick1Button6) && Input.GetKey(KeyCode.Joystick1Button7)))
		{
			this.resetpresstime += Time.deltaTime;
		}
		else
		{
			this.resetpresstime = 0f;
		}
		// After 3 seconds of holding, this sends "hardreset,0" and asks p2globallogic to reset the
		// game.
		if (this.resetpresstime >= 3f)
		{
			this.networkgrid.networkobj.sendcommand("hardreset,0");
			UnityRuntimeServices.Invoke(GameObject.Find("GlobalLogic").GetComponent("p2globallogic"), "resetgame", new object[0], typeof(MonoBehaviour));
		}
		if (this.levelchange)
		{
			// The flag is cleared before the loop, so a move made later in this frame sets it
			// again and is laid out next frame.
			this.levelchange = false;
			for (int i = 0; i < 30; i++)
			{
				if (RuntimeServices.ToBool(RuntimeServices.GetProperty(this.level[i], "ingrid")))
				{
					if (this.movegrid == 1)
					{
						// On the floor a cube at gridpos (-1, 0, 0) is placed at (-1.25, -90, 0);
						// otherwise the branch below places it at (-1.25, 0, 0).
						object newpos = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(this.level[i], "gridpos"), 1.25f), new Vector3(0f, -90f, 0f));
						object posentry = this.level[i];
						object poscasing = RuntimeServices.GetProperty(posentry, "casing");
						object postransform = RuntimeServices.GetProperty(poscasing, "transform");
						RuntimeServices.SetProperty(postransform, "position", newpos);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(poscasing, "transform", postransform), new UnityRuntimeServices.MemberValueTypeChange(posentry, "casing", poscasing)});
					}
					else
					{
						object newpos = RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(this.level[i], "gridpos"), 1.25f);
						object posentry = this.level[i];
						object poscasing = RuntimeServices.GetProperty(posentry, "casing");
						object postransform = RuntimeServices.GetProperty(poscasing, "transform");
						RuntimeServices.SetProperty(postransform, "position", newpos);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(poscasing, "transform", postransform), new UnityRuntimeServices.MemberValueTypeChange(posentry, "casing", poscasing)});
					}
					// The rotation is set to identity first, so each layout pass sets the angle to
					// exactly orient * 90 degrees.
					Quaternion identity = Quaternion.identity;
					object rotentry = this.level[i];
					object rotcasing = RuntimeServices.GetProperty(rotentry, "casing");
					object rottransform = RuntimeServices.GetProperty(rotcasing, "transform");
					RuntimeServices.SetProperty(rottransform, "rotation", identity);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(rotcasing, "transform", rottransform), new UnityRuntimeServices.MemberValueTypeChange(rotentry, "casing", rotcasing)});
					UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.level[i], "casing"), "transform"), "Rotate", new object[]
					{
						this.transform.up,
						RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(this.level[i], "orient"), 90)
					}, typeof(MonoBehaviour));
				}
			}
		}
		// The cursor is shown only when the ray hits a level cube, that cube is in the grid and a
		// cube is held; in every other case it is hidden.
		if (this.raycaster.attached)
		{
			if (RuntimeServices.ToBool(RuntimeServices.GetProperty(this.level[this.raycaster.level], "ingrid")) && this.levelholding > this.INACTIVE)
			{
				this.cursor.show();
				this.cursor.movecursor((Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.level[this.raycaster.level], "casing"), "transform"), "position"), this.raycaster.face);
			}
			else
			{
				this.cursor.hide();
			}
		}
		else
		{
			this.cursor.hide();
		}
		// cursor.cursoractive stands in for the three conditions above, so levelholding and
		// raycaster.level are valid indices inside this block.
		if (this.cursor.cursoractive && Input.GetButtonDown("Fire1"))
		{
			// The target cell is the cube that was hit plus one step toward the face that was hit;
			// if a cube already sits there, the click is rejected with effect 1.
			if (this.checkgrid((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(this.level[this.raycaster.level], "gridpos"), this.dirvector(this.raycaster.face))) == -1)
			{
				// The held cube is turned so that its NORTH door faces the cube that was hit:
				// NORTH gives orient 3, SOUTH 1, WEST 2 and EAST 0. UP and DOWN keep orient 0.
				RuntimeServices.SetProperty(this.level[this.levelholding], "orient", 0);
				if (this.raycaster.face == this.NORTH)
				{
					RuntimeServices.SetProperty(this.level[this.levelholding], "orient", 3);
				}
				else if (this.raycaster.face == this.SOUTH)
				{
					RuntimeServices.SetProperty(this.level[this.levelholding], "orient", 1);
				}
				else if (this.raycaster.face == this.WEST)
				{
					RuntimeServices.SetProperty(this.level[this.levelholding], "orient", 2);
				}
				else if (this.raycaster.face == this.EAST)
				{
					RuntimeServices.SetProperty(this.level[this.levelholding], "orient", 0);
				}
				// orient must be set before this call, because checkvaliddoor reads it through
				// finddoor.
				if (this.checkvaliddoor(this.raycaster.face, this.raycaster.level, this.levelholding))
				{
					this.soundeffects.playeffect(0);
					UnityRuntimeServices.Invoke(this.level[this.levelholding], "pos", new object[]
					{
						RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(this.level[this.raycaster.level], "gridpos"), this.dirvector(this.raycaster.face))
					}, typeof(MonoBehaviour));
					Quaternion identity = Quaternion.identity;
					object rotentry = this.level[this.levelholding];
					object rotcasing = RuntimeServices.GetProperty(rotentry, "casing");
					object rottransform = RuntimeServices.GetProperty(rotcasing, "transform");
					RuntimeServices.SetProperty(rottransform, "rotation", identity);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(rotcasing, "transform", rottransform), new UnityRuntimeServices.MemberValueTypeChange(rotentry, "casing", rotcasing)});
					UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.level[this.levelholding], "casing"), "transform"), "Rotate", new object[]
					{
						this.transform.up,
						RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(this.level[this.levelholding], "orient"), 90)
					}, typeof(MonoBehaviour));
					// A stacked cube joins its DOWN door to the UP door of the cube below it; DOWN
					// is the mirror case.
					if (this.raycaster.face == this.UP)
					{
						this.networkgrid.setdoor(this.levelholding, this.DOWN, this.raycaster.level, this.UP);
					}
					else if (this.raycaster.face == this.DOWN)
					{
						this.networkgrid.setdoor(this.levelholding, this.UP, this.raycaster.level, this.DOWN);
					}
					else
					{
						// Side placement joins the held cube's NORTH door to the target's side.
						// For example, face EAST gives orient 0, and a target at orient 2 gives
						// finddoor(0, 2), which is NORTH.
						this.networkgrid.setdoor(this.levelholding, this.NORTH, this.raycaster.level, this.finddoor(RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.level[this.levelholding], "orient")), RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.level[this.raycaster.level], "orient"))));
					}
					this.levelchange = true;
					UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.level[this.levelholding], "layercontrol"), "SetLayer", new object[]
					{
						0
					}, typeof(MonoBehaviour));
					// The cube is released, its layer set back to 0 and the crosshair hidden, so
					// the next click needs a new pickup.
					this.levelholding = this.INACTIVE;
					RuntimeServices.SetProperty(this.crosshair.GetComponent("GUITexture"), "active", false);
					// Progression is checked only after a successful placement, because only a
					// placement adds links to networkgrid.
					this.checkprogression();
				}
				else
				{
					// Effect 1 means the placement was rejected: the doors do not line up, or, in
					// the else branch below, the cell is already taken.
					this.soundeffects.playeffect(1);
				}
			}
			else
			{
				this.soundeffects.playeffect(1);
			}
		}
		// Counts down from the 10 seconds set by checkprogression or endgame; the level is loaded
		// on the first frame at or below zero.
		if (this.countdowntoextinct)
		{
			this.countdowntoextinction -= Time.deltaTime;
			if (this.countdowntoextinction <= 0f)
			{
				Application.LoadLevel(16);
			}
		}
	}
}
