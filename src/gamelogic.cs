/*
 * Runs the game's room-to-room flow for a Unity scene. Awake builds a table of thirteen rooms,
 * each with spawn positions per door direction and door flags in the shared network grid, and then
 * queues the first room. usedoor chooses the next room and arrival door, either from the grid or,
 * in a story mode, from getprogroom's fixed seven-step sequences, and writes them to changeroom.
 * FixedUpdate treats changeroom as a state code: a non-negative value either loads the scene at
 * once or waits on a light, then transitionto moves to a transition scene, and the negative codes
 * fade its camera, show a story line and finally call loadnewroom. The same step also handles
 * held-key resets, the end-game countdown, network GUI toggles and look sensitivity.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

[Serializable]
public class gamelogic : MonoBehaviour
{
	/// <summary>
	/// Room index -1. The room constants below run 0 to 12 and index both room and
	/// networkgrid.networkroom, and the scene loaded for a room is its index plus one.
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
	/// Door directions 0 to 5. They index a room's pos slots, the six setdoors values and the
	/// doors/doorsdir lookups in usedoor.
	/// </summary>
	public int NORTH;

	public int SOUTH;

	public int WEST;

	public int EAST;

	public int UP;

	public int DOWN;

	/// <summary>
	/// Debounce counter for the sensitivity keys, lowered once per FixedUpdate; a key press only
	/// acts when it is 0.
	/// </summary>
	public int senskeyheld;

	/// <summary>
	/// Door graph: usedoor reads doors and doorsdir from networkgrid.networkroom[currentroom] to
	/// find the target room and the arrival door for a given door.
	/// </summary>
	public networkgridclass networkgrid;

	public GameObject networkgui;

	public musiccontrol musiccontrol;

	public int currentsong;

	/// <summary>
	/// roomclass entries indexed by the room constants; Awake pushes 30 but sets up only indices 0
	/// to 12.
	/// </summary>
	public Array room;

	/// <summary>
	/// Track number passed to musiccontrol.playmusic on ordinary door use; it advances through 0,
	/// 1, 2 each time a door returns the player to X_ANCIENT.
	/// </summary>
	public int ambientsong;

	/// <summary>
	/// Null until initlightcontrol finds "Point light"; while it is null, a pending room change
	/// loads the scene at once instead of waiting for the light.
	/// </summary>
	public GameObject lightcontrol;

	/// <summary>
	/// One bool per index, 30 in all, set by getcube; resetgame clears only indices 0 to 6.
	/// </summary>
	public Array cubes;

	public int currentroom;

	/// <summary>
	/// Set only by transitionto, so the fades in FixedUpdate blend from oldroom's background color
	/// toward currentroom's.
	/// </summary>
	public int oldroom;

	public int currentlight;

	public bool gamecomplete;

	public float gamecompletecountdown;

	/// <summary>
	/// Scene index loaded between rooms; rooms 0 to 12 take scenes 1 to 13, so 14 is the first one
	/// after them.
	/// </summary>
	public int transitionroom;

	public GameObject transitioncameraobj;

	public Camera transitioncamera;

	/// <summary>
	/// Fade progress from 0 to 1, raised by 0.1 per FixedUpdate and clamped at 1, so each fade
	/// takes ten steps.
	/// </summary>
	public double transitiondelay;

	/// <summary>
	/// State code: 0 or more is a room waiting to be entered, -1 is idle, and -2 to -6 are the
	/// transition phases handled in FixedUpdate.
	/// </summary>
	public int changeroom;

	/// <summary>
	/// Direction whose pos slot in the target room gives the spawn point; grid moves take it from
	/// doorsdir.
	/// </summary>
	public int changedoor;

	/// <summary>
	/// Working background color in 0 to 255 units, divided by 255 when written to the transition
	/// camera.
	/// </summary>
	public double tempr;

	public double tempg;

	public double tempb;

	/// <summary>
	/// Spawn point and facing, filled from a room's pos entry by getdoorposition.
	/// </summary>
	public double xpos;

	public double ypos;

	public double zpos;

	public int roomdir;

	/// <summary>
	/// Story line for the next room; a non-empty value makes transitionto take the fade-to-black
	/// path that shows it.
	/// </summary>
	public string textbox;

	/// <summary>
	/// Seconds the story line has been on screen in state -5.
	/// </summary>
	public float timer;

	/// <summary>
	/// -1 means free movement over the network grid; 1 to 3 select a story sequence in getprogroom,
	/// with progressionplace as its step (0 before the sequence starts).
	/// </summary>
	public int progressionmode;

	public int progressionplace;

	/// <summary>
	/// Guards hide and show so each acts only once per change, even while F5 or F10 stays held.
	/// </summary>
	public bool guivisable;

	/// <summary>
	/// Seconds the reset input has been held without a break; any step without it sets this back to
	/// 0.
	/// </summary>
	public float resetpresstime;

	/// <summary>
	/// Sets defaults. These are public fields of a serialized MonoBehaviour, so values saved on the
	/// component in a scene replace them when it loads.
	/// </summary>
	public gamelogic()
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
		senskeyheld = 0;
		networkgrid = new networkgridclass();
		currentsong = 0;
		room = new Array();
		ambientsong = 0;
		cubes = new Array();
		gamecomplete = false;
		gamecompletecountdown = 0f;
		transitionroom = 14;
		transitiondelay = 0.0;
		changeroom = -1;
		changedoor = 0;
		tempr = 0.0;
		tempg = 0.0;
		tempb = 0.0;
		timer = 0f;
		progressionmode = -1;
		progressionplace = 0;
		resetpresstime = 0f;
	}

	/// <summary>
	/// Static, so one value is shared by every instance and kept across scene loads; Awake reads
	/// it from PlayerPrefs with 1 as the default.
	/// </summary>
	public static float globalsensitivity = 1f;

	/// <summary>
	/// Turns off the Connect and Chat GUIs through properties looked up by name and hides the
	/// cursor.
	/// </summary>
	public void hidenetworkgui()
	{
		if (guivisable)
		{
			RuntimeServices.SetProperty(networkgui.GetComponent("Connect"), "showgui", false);
			RuntimeServices.SetProperty(networkgui.GetComponent("Chat"), "showChat", false);
			guivisable = false;
			Screen.showCursor = false;
		}
	}

	/// <summary>
	/// Mirror of hidenetworkgui: turns both GUIs and the cursor back on, once per change.
	/// </summary>
	public void shownetworkgui()
	{
		if (!guivisable)
		{
			RuntimeServices.SetProperty(networkgui.GetComponent("Connect"), "showgui", true);
			RuntimeServices.SetProperty(networkgui.GetComponent("Chat"), "showChat", true);
			guivisable = true;
			Screen.showCursor = true;
		}
	}

	public void Awake()
	{
		// Same PlayerPrefs key that FixedUpdate writes when the sensitivity keys change it.
		globalsensitivity = PlayerPrefs.GetFloat("JoypadLookSensitivity", 1f);
		textbox = string.Empty;
		guivisable = true;
		musiccontrol = (musiccontrol)GameObject.Find("Music").GetComponent("musiccontrol");
		networkgui = GameObject.Find("Network");
		// 30 slots are created but only 13 rooms are set up; room and cubes keep the same length.
		for (int i = 0; i < 30; i++)
		{
			room.push(new roomclass());
			cubes.push(false);
		}
		// Each pos value packs a spawn x, y, z and, in w, the facing that setroomposition turns
		// into roomdir, for example 265 for this room's WEST door.
		UnityRuntimeServices.Invoke(room[AIRPORT], "init", new object[8] { "airport", 2, 106, 214, 0, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[AIRPORT], "pos", new object[2]
		{
			NORTH,
			new Vector4(-30f, 24f, -100f, 0f)
		});
		RuntimeServices.SetSlice(room[AIRPORT], "pos", new object[2]
		{
			WEST,
			new Vector4(40.29f, 13.57f, -32.05f, 265f)
		});
		RuntimeServices.SetSlice(room[AIRPORT], "pos", new object[2]
		{
			EAST,
			new Vector4(-100.64f, 2.838f, -40.73f, 90f)
		});
		RuntimeServices.SetSlice(room[AIRPORT], "pos", new object[2]
		{
			UP,
			new Vector4(-21.03f, 35.44f, -29.97f, 275f)
		});
		RuntimeServices.SetSlice(room[AIRPORT], "pos", new object[2]
		{
			DOWN,
			new Vector4(-17.14f, 6.74f, -15.94f, 195f)
		});
		// The six setdoors values follow NORTH to DOWN order and match the pos entries set above:
		// this room has no SOUTH pos, and its value at index 1 is 0.
		UnityRuntimeServices.Invoke(networkgrid.networkroom[AIRPORT], "setdoors", new object[6] { 1, 0, 1, 1, 1, 1 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[CITY], "init", new object[8] { "city", 2, 133, 13, 13, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[CITY], "pos", new object[2]
		{
			NORTH,
			new Vector4(-27f, 3.8f, -2.132f, 180f)
		});
		RuntimeServices.SetSlice(room[CITY], "pos", new object[2]
		{
			SOUTH,
			new Vector4(-27f, 3.8f, -50.29f, 0f)
		});
		RuntimeServices.SetSlice(room[CITY], "pos", new object[2]
		{
			WEST,
			new Vector4(-72.5f, 13.14f, -27.33f, 90f)
		});
		RuntimeServices.SetSlice(room[CITY], "pos", new object[2]
		{
			EAST,
			new Vector4(17.23f, 13.14f, -27.33f, 270f)
		});
		RuntimeServices.SetSlice(room[CITY], "pos", new object[2]
		{
			UP,
			new Vector4(-27.015f, 26.24f, -27.65f, 0f)
		});
		RuntimeServices.SetSlice(room[CITY], "pos", new object[2]
		{
			DOWN,
			new Vector4(-27.015f, -29.25f, -27.65f, 0f)
		});
		UnityRuntimeServices.Invoke(networkgrid.networkroom[CITY], "setdoors", new object[6] { 1, 1, 1, 1, 1, 1 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[FOREST], "init", new object[8] { "forest", 0, 0, 214, 0, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[FOREST], "pos", new object[2]
		{
			NORTH,
			new Vector4(-0.958f, -0.853f, 0.946f, 180f)
		});
		RuntimeServices.SetSlice(room[FOREST], "pos", new object[2]
		{
			WEST,
			new Vector4(-34.96f, -9.733f, -39.02f, 90f)
		});
		RuntimeServices.SetSlice(room[FOREST], "pos", new object[2]
		{
			EAST,
			new Vector4(32.428f, -9.733f, -39.02f, 270f)
		});
		UnityRuntimeServices.Invoke(networkgrid.networkroom[FOREST], "setdoors", new object[6] { 1, 0, 1, 1, 0, 0 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[GRAVEYARD], "init", new object[8] { "graveyard", 1, 214, 5, 0, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[GRAVEYARD], "pos", new object[2]
		{
			NORTH,
			new Vector4(-12.39f, 1.9f, 41.41f, 180f)
		});
		RuntimeServices.SetSlice(room[GRAVEYARD], "pos", new object[2]
		{
			DOWN,
			new Vector4(-12.36f, 6.15f, -18.795f, 0f)
		});
		RuntimeServices.SetSlice(room[GRAVEYARD], "pos", new object[2]
		{
			EAST,
			new Vector4(6.3318f, 6.15f, -16.10832f, 270f)
		});
		RuntimeServices.SetProperty(room[GRAVEYARD], "jumpenter", true);
		UnityRuntimeServices.Invoke(networkgrid.networkroom[GRAVEYARD], "setdoors", new object[6] { 1, 0, 0, 1, 0, 1 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[ICEBRIDGE], "init", new object[8] { "icebridge", 2, 0, 10, 214, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[ICEBRIDGE], "pos", new object[2]
		{
			NORTH,
			new Vector4(13.69f, 3.05f, -5.63f, 270f)
		});
		RuntimeServices.SetSlice(room[ICEBRIDGE], "pos", new object[2]
		{
			SOUTH,
			new Vector4(-105.36f, 3.05f, -4.93f, 90f)
		});
		RuntimeServices.SetSlice(room[ICEBRIDGE], "pos", new object[2]
		{
			DOWN,
			new Vector4(-55.73f, 4.05f, -8.9f, 0f)
		});
		RuntimeServices.SetProperty(room[ICEBRIDGE], "jumpenter", true);
		UnityRuntimeServices.Invoke(networkgrid.networkroom[ICEBRIDGE], "setdoors", new object[6] { 1, 1, 0, 0, 0, 1 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[PRISON], "init", new object[8] { "prison", 2, 176, 29, 0, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[PRISON], "pos", new object[2]
		{
			NORTH,
			new Vector4(-40f, 23.05f, 23.32f, 180f)
		});
		RuntimeServices.SetSlice(room[PRISON], "pos", new object[2]
		{
			SOUTH,
			new Vector4(-40f, 23.05f, -77.7f, 0f)
		});
		RuntimeServices.SetSlice(room[PRISON], "pos", new object[2]
		{
			WEST,
			new Vector4(-76.36f, 3.05f, -40f, 90f)
		});
		RuntimeServices.SetSlice(room[PRISON], "pos", new object[2]
		{
			EAST,
			new Vector4(-3.21f, 3.05f, -40f, 270f)
		});
		UnityRuntimeServices.Invoke(networkgrid.networkroom[PRISON], "setdoors", new object[6] { 1, 1, 1, 1, 0, 0 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[RUINS], "init", new object[8] { "ruins", 2, 99, 24, 142, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[RUINS], "pos", new object[2]
		{
			NORTH,
			new Vector4(-16.26f, 2.1f, -60.68f, 0f)
		});
		RuntimeServices.SetSlice(room[RUINS], "pos", new object[2]
		{
			SOUTH,
			new Vector4(-16.26f, 2.1f, 24.92f, 180f)
		});
		RuntimeServices.SetSlice(room[RUINS], "pos", new object[2]
		{
			WEST,
			new Vector4(16.94f, 2.1f, -14.09f, 270f)
		});
		RuntimeServices.SetSlice(room[RUINS], "pos", new object[2]
		{
			EAST,
			new Vector4(-44.49f, 2.1f, -18.5f, 90f)
		});
		UnityRuntimeServices.Invoke(networkgrid.networkroom[RUINS], "setdoors", new object[6] { 1, 1, 1, 1, 0, 0 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[WELL], "init", new object[8] { "well", 2, 20, 214, 0, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[WELL], "pos", new object[2]
		{
			NORTH,
			new Vector4(3.867629f, -18.29106f, 26.71621f, 180f)
		});
		RuntimeServices.SetSlice(room[WELL], "pos", new object[2]
		{
			SOUTH,
			new Vector4(-0.3334972f, -18.29106f, -21.32732f, 0f)
		});
		RuntimeServices.SetSlice(room[WELL], "pos", new object[2]
		{
			UP,
			new Vector4(-2.234168f, -14.69871f, -7.895303f, 0f)
		});
		UnityRuntimeServices.Invoke(networkgrid.networkroom[WELL], "setdoors", new object[6] { 1, 1, 0, 0, 1, 0 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[X_ANCIENT], "init", new object[8] { "x_ancient", 1, 255, 0, 0, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[X_ANCIENT], "pos", new object[2]
		{
			NORTH,
			new Vector4(-45.95f, 2.05f, -27f, 180f)
		});
		UnityRuntimeServices.Invoke(networkgrid.networkroom[X_ANCIENT], "setdoors", new object[6] { 1, 0, 0, 0, 0, 0 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[X_APARTMENT], "init", new object[8] { "x_apartment", 0, 5, 0, 214, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[X_APARTMENT], "pos", new object[2]
		{
			NORTH,
			new Vector4(-10.45f, 1.5f, 1.45f, 180f)
		});
		RuntimeServices.SetSlice(room[X_APARTMENT], "pos", new object[2]
		{
			EAST,
			new Vector4(4.97f, 1.5f, -29.38f, 270f)
		});
		UnityRuntimeServices.Invoke(networkgrid.networkroom[X_APARTMENT], "setdoors", new object[6] { 1, 0, 0, 1, 0, 0 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[X_TRAIN], "init", new object[8] { "x_train", 1, 122, 93, 14, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[X_TRAIN], "pos", new object[2]
		{
			NORTH,
			new Vector4(-25.74f, 1.3f, -3.55f, 270f)
		});
		RuntimeServices.SetSlice(room[X_TRAIN], "pos", new object[2]
		{
			SOUTH,
			new Vector4(-76.5f, 1.3f, -3.52f, 90f)
		});
		UnityRuntimeServices.Invoke(networkgrid.networkroom[X_TRAIN], "setdoors", new object[6] { 1, 1, 0, 0, 0, 0 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[AIRROOM], "init", new object[8] { "airroom", 3, 255, 255, 0, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[AIRROOM], "pos", new object[2]
		{
			NORTH,
			new Vector4(-3.091982f, -42.16359f, 295.8552f, 180f)
		});
		// AIRROOM and CORE get a NORTH spawn but all-zero door values; usedoor sends CORE back to
		// X_ANCIENT without reading the grid.
		UnityRuntimeServices.Invoke(networkgrid.networkroom[AIRROOM], "setdoors", new object[6] { 0, 0, 0, 0, 0, 0 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(room[CORE], "init", new object[8] { "core", 4, 128, 128, 128, 255, 255, 255 }, typeof(MonoBehaviour));
		RuntimeServices.SetSlice(room[CORE], "pos", new object[2]
		{
			NORTH,
			new Vector4(60.07f, 57.81f, 137.13f, 90f)
		});
		UnityRuntimeServices.Invoke(networkgrid.networkroom[CORE], "setdoors", new object[6] { 0, 0, 0, 0, 0, 0 }, typeof(MonoBehaviour));
		networkgrid.clear();
		networkgrid.setdoor(X_ANCIENT, NORTH, ICEBRIDGE, NORTH);
		// With lightcontrol still null, the first FixedUpdate loads X_ANCIENT (8) directly as
		// scene 9 and spawns at its NORTH pos.
		changeroom = X_ANCIENT;
		changedoor = NORTH;
		currentsong = 1;
	}

	public void clearnetworkgrid()
	{
		networkgrid.clear();
	}

	/// <summary>
	/// Marks cube t as collected and plays the AudioSource on this object; t must lie in 0 to 29.
	/// </summary>
	public void getcube(int t)
	{
		cubes[t] = true;
		audio.Play();
	}

	/// <summary>
	/// Must run after a room scene has loaded: it reads that room's lightlevel and finds the
	/// scene's "Point light", which FixedUpdate then uses to hold the next room change until the
	/// light's range reaches 0.
	/// </summary>
	public void initlightcontrol()
	{
		currentlight = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(room[currentroom], "lightlevel"));
		lightcontrol = GameObject.Find("Point light");
	}

	/// <summary>
	/// Starts a fade through the transition scene, and ignores negative t. The new camera takes the
	/// current room's background color and becomes what the fade states recolor. currentroom
	/// switches to t here, but the scene loaded is transitionroom, not t's own scene.
	/// </summary>
	public void transitionto(int t)
	{
		if (t > -1)
		{
			// -2 blends straight between the two rooms' colors; -3 goes through black and shows
			// textbox first.
			changeroom = -2;
			if (!(textbox == string.Empty))
			{
				changeroom = -3;
			}
			Object.Destroy(GameObject.Find("Graphics"));
			transitioncameraobj = new GameObject("Transition Camera");
			transitioncamera = (Camera)transitioncameraobj.AddComponent(typeof(Camera));
			tempr = RuntimeServices.UnboxDouble(RuntimeServices.GetProperty(room[currentroom], "back_red"));
			tempg = RuntimeServices.UnboxDouble(RuntimeServices.GetProperty(room[currentroom], "back_green"));
			tempb = RuntimeServices.UnboxDouble(RuntimeServices.GetProperty(room[currentroom], "back_blue"));
			transitioncamera.backgroundColor = new Color((float)(tempr / 255.0), (float)(tempg / 255.0), (float)(tempb / 255.0), 1f);
			transitiondelay = 0.0;
			oldroom = currentroom;
			currentroom = t;
			// Without this, LoadLevel would destroy the camera that the fade states in FixedUpdate
			// still write to.
			Object.DontDestroyOnLoad(transitioncameraobj);
			Application.LoadLevel(transitionroom);
		}
	}

	/// <summary>
	/// w is cast under checked, so a fractional facing is truncated toward zero and a value outside
	/// the int range throws OverflowException.
	/// </summary>
	public void setroomposition(Vector4 v)
	{
		xpos = v.x;
		ypos = v.y;
		zpos = v.z;
		roomdir = checked((int)v.w);
	}

	public void setroomposition_sep(double x, double y, double z, int dir)
	{
		xpos = x;
		ypos = y;
		zpos = z;
		roomdir = dir;
	}

	/// <summary>
	/// Reads room[t1].pos[t2] through a runtime slice call and unboxes it as a Vector4; the cast
	/// fails if that slot holds anything else.
	/// </summary>
	public void getdoorposition(int t1, int t2)
	{
		setroomposition((Vector4)RuntimeServices.GetSlice(room[t1], "pos", new object[1] { t2 }));
	}

	public int getprogroom(int pmode, int pplace)
	{
		if (pmode == 1)
		{
			if (pplace == 1)
			{
				textbox = "When I was young, I was ambitious.";
				return PRISON;
			}
			if (pplace == 2)
			{
				textbox = "I left, to make my fortune.";
				return X_APARTMENT;
			}
			if (pplace == 3)
			{
				textbox = "Years later, I returned. Successful.";
				return CITY;
			}
			if (pplace == 4)
			{
				textbox = "Everyone was gone.";
				return X_TRAIN;
			}
			if (pplace == 5)
			{
				textbox = "I looked everywhere. I recognised nothing.";
				return RUINS;
			}
			if (pplace == 6)
			{
				textbox = "All I've ever known is gone.";
				return GRAVEYARD;
			}
			if (pplace == 7)
			{
				textbox = string.Empty;
				return AIRROOM;
			}
		}
		else if (pmode == 2)
		{
			if (pplace == 1)
			{
				textbox = "Before, I never felt like I belonged.";
				return RUINS;
			}
			if (pplace == 2)
			{
				textbox = "That changed when we met.";
				return ICEBRIDGE;
			}
			if (pplace == 3)
			{
				textbox = "Now, I'm in love.";
				return FOREST;
			}
			if (pplace == 4)
			{
				textbox = "Alone, my life has no meaning.";
				return X_APARTMENT;
			}
			if (pplace == 5)
			{
				textbox = "When you're happy, I'm happy too.";
				return PRISON;
			}
			if (pplace == 6)
			{
				textbox = "How terrible it must be to be alone.";
				return GRAVEYARD;
			}
			if (pplace == 7)
			{
				textbox = string.Empty;
				return AIRROOM;
			}
		}
		else if (pmode == 3)
		{
			if (pplace == 1)
			{
				textbox = "I no longer feel in control.";
				return X_TRAIN;
			}
			if (pplace == 2)
			{
				textbox = "I can't hear myself over the noise.";
				return AIRPORT;
			}
			if (pplace == 3)
			{
				textbox = "So, I withdraw. First, from society.";
				return CITY;
			}
			if (pplace == 4)
			{
				textbox = "Then, within myself.";
				return FOREST;
			}
			if (pplace == 5)
			{
				textbox = "The immenseness of silence,";
				return ICEBRIDGE;
			}
			if (pplace == 6)
			{
				textbox = "it's overwealming.";
				return WELL;
			}
			if (pplace == 7)
			{
				textbox = string.Empty;
				return AIRROOM;
			}
		}
		return X_ANCIENT;
	}

	/// <summary>
	/// Sets changeroom and changedoor for leaving currentroom by door t1, and FixedUpdate acts on
	/// them on the next step. Story mode ignores t1 and follows getprogroom. CORE always returns to
	/// X_ANCIENT. Otherwise the grid's doors and doorsdir entries for t1 give the target room and
	/// the arrival door.
	/// </summary>
	public void usedoor(int t1)
	{
		if (progressionmode > -1)
		{
			// Starting a story in X_ANCIENT skips the step-0 branch, so the first door used there
			// goes straight to getprogroom step 1.
			if (currentroom == X_ANCIENT && progressionplace == 0)
			{
				progressionplace = 1;
			}
			// Step 0, a story started in another room, sends the player to X_ANCIENT with the
			// music stopped and moves on to step 1.
			if (progressionplace == 0)
			{
				musiccontrol.playmusic(-1);
				// ambientsong cycles 0, 1, 2, 0, and so on.
				ambientsong = (ambientsong + 1) % 3;
				changeroom = X_ANCIENT;
				changedoor = NORTH;
				progressionplace++;
			}
			else if (progressionplace > 0)
			{
				musiccontrol.playmusic(3);
				changeroom = getprogroom(progressionmode, progressionplace);
				changedoor = NORTH;
				progressionplace++;
				if (changeroom == AIRROOM)
				{
					// The NetworkListen component gets the command "air,0" whenever the target is
					// AIRROOM, on both the story path and the grid path.
					UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[1] { "air,0" }, typeof(MonoBehaviour));
					musiccontrol.playmusic(3);
				}
				else
				{
					musiccontrol.playmusic(3);
				}
			}
		}
		else if (currentroom == CORE)
		{
			ambientsong = (ambientsong + 1) % 3;
			changeroom = X_ANCIENT;
			changedoor = NORTH;
		}
		else
		{
			// Only a value of 0 or more here makes FixedUpdate start a room change.
			changeroom = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(networkgrid.networkroom[currentroom], "doors", new object[1] { t1 }));
			if (changeroom == CORE)
			{
				musiccontrol.playmusic(-1);
				changedoor = NORTH;
			}
			else
			{
				if (changeroom == AIRROOM)
				{
					UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[1] { "air,0" }, typeof(MonoBehaviour));
					musiccontrol.playmusic(ambientsong);
				}
				else
				{
					musiccontrol.playmusic(ambientsong);
				}
				// The arrival door comes from doorsdir for the same t1; the CORE case above skips
				// it and uses NORTH.
				changedoor = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(networkgrid.networkroom[currentroom], "doorsdir", new object[1] { t1 }));
			}
		}
	}

	/// <summary>
	/// Starts a 45-second countdown; FixedUpdate lowers it each step and, once it reaches 0 or
	/// below, stops the music and calls resetgame.
	/// </summary>
	public void triggerendgame()
	{
		gamecomplete = true;
		gamecompletecountdown = 45f;
	}

	/// <summary>
	/// Tells NetworkListen to reset, queues a return to X_ANCIENT's NORTH door, clears the grid,
	/// and leaves story mode with the step, timer and first seven cubes cleared. The room load
	/// itself happens in FixedUpdate.
	/// </summary>
	public void resetgame()
	{
		UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[1] { "reset,0" }, typeof(MonoBehaviour));
		changeroom = X_ANCIENT;
		changedoor = NORTH;
		networkgrid.clear();
		textbox = string.Empty;
		timer = 0f;
		progressionmode = -1;
		progressionplace = 0;
		cubes[0] = false;
		cubes[1] = false;
		cubes[2] = false;
		cubes[3] = false;
		cubes[4] = false;
		cubes[5] = false;
		cubes[6] = false;
	}

	/// <summary>
	/// Runs once per physics step, so Time.deltaTime here is the fixed step length. Order: reset
	/// hold, end-game countdown, GUI keys, sensitivity keys, then one branch of the changeroom
	/// state machine.
	/// </summary>
	public void FixedUpdate()
	{
		// Either R alone, or joystick buttons 4 to 7 all held together, counts toward the
		// three-second hold.
		if (Input.GetKey(KeyCode.R) || (Input.GetKey(KeyCode.Joystick1Button4) && Input.GetKey(KeyCode.Joystick1Button5) && Input.GetKey(KeyCode.Joystick1Button6) && Input.GetKey(KeyCode.Joystick1Button7)))
		{
			resetpresstime += Time.deltaTime;
		}
		else
		{
			resetpresstime = 0f;
		}
		// resetpresstime is not cleared here, so while the input stays held the hard reset and
		// resetgame run again on every later step.
		if (resetpresstime >= 3f)
		{
			UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[1] { "hardreset,0" }, typeof(MonoBehaviour));
			musiccontrol.playmusic(-1);
			resetgame();
		}
		if (gamecomplete)
		{
			gamecompletecountdown -= Time.deltaTime;
			if (!(gamecompletecountdown > 0f))
			{
				musiccontrol.playmusic(-1);
				gamecomplete = false;
				resetgame();
			}
		}
		if (Input.GetKey(KeyCode.F5))
		{
			hidenetworkgui();
		}
		if (Input.GetKey(KeyCode.F10))
		{
			shownetworkgui();
		}
		// A press acts only at 0 and sets the counter to 4. Each later step lowers it by one, but
		// any held key sets it back to 2, so a held key changes the value once. After release it
		// drops to 1 and then 0 over two steps, and a press on the third step counts. Example:
		// 1.0, then Minus gives 0.9, and a second press gives 0.81.
		if (!(senskeyheld > 0))
		{
			if (Input.GetKey(KeyCode.Alpha0))
			{
				senskeyheld = 4;
				globalsensitivity = 1f;
				PlayerPrefs.SetFloat("JoypadLookSensitivity", globalsensitivity);
			}
			if (Input.GetKey(KeyCode.Minus))
			{
				senskeyheld = 4;
				globalsensitivity *= 0.9f;
				PlayerPrefs.SetFloat("JoypadLookSensitivity", globalsensitivity);
			}
			if (Input.GetKey(KeyCode.Equals))
			{
				senskeyheld = 4;
				globalsensitivity *= 1.1f;
				PlayerPrefs.SetFloat("JoypadLookSensitivity", globalsensitivity);
			}
		}
		else
		{
			senskeyheld--;
			if (Input.GetKey(KeyCode.Alpha0))
			{
				senskeyheld = 2;
			}
			if (Input.GetKey(KeyCode.Minus))
			{
				senskeyheld = 2;
			}
			if (Input.GetKey(KeyCode.Equals))
			{
				senskeyheld = 2;
			}
		}
		if (changeroom >= 0)
		{
			// With no light found, the target scene (room index plus one) loads at once, and
			// currentroom is updated after the spawn point is read. oldroom is not touched on this
			// path.
			if (lightcontrol == null)
			{
				getdoorposition(changeroom, changedoor);
				Application.LoadLevel(changeroom + 1);
				currentroom = changeroom;
				changeroom = -1;
			}
			else
			{
				// With a light present, lightmode 1 is set on every step, and the change waits
				// until the Light's range is 0 or below. transitionto then replaces changeroom
				// with -2 or -3.
				RuntimeServices.SetProperty(lightcontrol.GetComponent("lightbreathing_normal"), "lightmode", 1);
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetProperty(lightcontrol.GetComponent(typeof(Light)), "range"), 0)))
				{
					transitionto(changeroom);
				}
			}
		}
		else if (changeroom == -2)
		{
			// State -2 blends the camera from oldroom's background color to currentroom's over ten
			// steps.
			transitiondelay += 0.1f;
			if (!(transitiondelay < 1.0))
			{
				transitiondelay = 1.0;
			}
			// Both branches give the same linear blend, old + (new - old) × d. Example: old red
			// 214, new red 0, d = 0.3: the else branch gives 0 + 214 × 0.7 = 149.8, and the first
			// form gives the same.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetProperty(room[oldroom], "back_red"), RuntimeServices.GetProperty(room[currentroom], "back_red"))))
			{
				tempr = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(room[oldroom], "back_red"), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(room[currentroom], "back_red"), RuntimeServices.GetProperty(room[oldroom], "back_red")), transitiondelay)));
			}
			else
			{
				tempr = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(room[currentroom], "back_red"), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(room[oldroom], "back_red"), RuntimeServices.GetProperty(room[currentroom], "back_red")), 1 - transitiondelay)));
			}
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetProperty(room[oldroom], "back_green"), RuntimeServices.GetProperty(room[currentroom], "back_green"))))
			{
				tempg = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(room[oldroom], "back_green"), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(room[currentroom], "back_green"), RuntimeServices.GetProperty(room[oldroom], "back_green")), transitiondelay)));
			}
			else
			{
				tempg = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(room[currentroom], "back_green"), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(room[oldroom], "back_green"), RuntimeServices.GetProperty(room[currentroom], "back_green")), 1 - transitiondelay)));
			}
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetProperty(room[oldroom], "back_blue"), RuntimeServices.GetProperty(room[currentroom], "back_blue"))))
			{
				tempb = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(room[oldroom], "back_blue"), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(room[currentroom], "back_blue"), RuntimeServices.GetProperty(room[oldroom], "back_blue")), transitiondelay)));
			}
			else
			{
				tempb = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(room[currentroom], "back_blue"), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(room[oldroom], "back_blue"), RuntimeServices.GetProperty(room[currentroom], "back_blue")), 1 - transitiondelay)));
			}
			transitioncamera.backgroundColor = new Color((float)(tempr / 255.0), (float)(tempg / 255.0), (float)(tempb / 255.0), 1f);
			if (!(transitiondelay < 1.0))
			{
				// After the tenth step the room's scene loads at its arrival door and the state
				// returns to -1.
				loadnewroom();
			}
		}
		else if (changeroom == -3)
		{
			// State -3 fades oldroom's color to black: c - c × d reaches 0 at d = 1. Example: red
			// 176 drops to 158.4 after the first step.
			transitiondelay += 0.1f;
			if (!(transitiondelay < 1.0))
			{
				transitiondelay = 1.0;
			}
			tempr = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(room[oldroom], "back_red"), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(room[oldroom], "back_red"), transitiondelay)));
			tempg = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(room[oldroom], "back_green"), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(room[oldroom], "back_green"), transitiondelay)));
			tempb = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(room[oldroom], "back_blue"), RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(room[oldroom], "back_blue"), transitiondelay)));
			transitioncamera.backgroundColor = new Color((float)(tempr / 255.0), (float)(tempg / 255.0), (float)(tempb / 255.0), 1f);
			if (!(transitiondelay < 1.0))
			{
				transitiondelay = 0.0;
				// The delay goes back to 0 so that state -6 can fade in from black.
				changeroom = -4;
			}
		}
		else if (changeroom == -4)
		{
			// State -4 runs once: it writes textbox into the TextMesh on "progtextbox", which must
			// exist in the transition scene, and starts the timer.
			changeroom = -5;
			RuntimeServices.SetProperty(GameObject.Find("progtextbox").GetComponent(typeof(TextMesh)), "text", textbox);
			timer = 0f;
		}
		else if (changeroom == -5)
		{
			timer += Time.deltaTime;
			// After a second Jump ends the wait; without it the line stays for five seconds.
			if ((Input.GetButton("Jump") && timer > 1f) || timer > 5f)
			{
				// Clearing the delay and the shown text lets state -6 start its fade-in from
				// black.
				transitiondelay = 0.0;
				changeroom = -6;
				RuntimeServices.SetProperty(GameObject.Find("progtextbox").GetComponent(typeof(TextMesh)), "text", string.Empty);
			}
		}
		else if (changeroom == -6)
		{
			// State -6 raises the color from black to currentroom's, c × d, and then loads the
			// room the same way state -2 does.
			transitiondelay += 0.1f;
			if (!(transitiondelay < 1.0))
			{
				transitiondelay = 1.0;
			}
			tempr = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(room[currentroom], "back_red"), transitiondelay));
			tempg = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(room[currentroom], "back_green"), transitiondelay));
			tempb = RuntimeServices.UnboxDouble(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(room[currentroom], "back_blue"), transitiondelay));
			transitioncamera.backgroundColor = new Color((float)(tempr / 255.0), (float)(tempg / 255.0), (float)(tempb / 255.0), 1f);
			if (!(transitiondelay < 1.0))
			{
				loadnewroom();
			}
		}
	}

	/// <summary>
	/// Ends a transition: reads the spawn for currentroom's changedoor, loads scene currentroom + 1
	/// and sets the idle code -1. Example: ICEBRIDGE (4) loads scene 5.
	/// </summary>
	public void loadnewroom()
	{
		getdoorposition(currentroom, changedoor);
		Application.LoadLevel(currentroom + 1);
		changeroom = -1;
	}
}
