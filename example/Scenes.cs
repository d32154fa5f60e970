// The game's scenes by build index, as the engine would build them: only the objects, components
// and inspector values that the scripts look up or are attached to. Art is blank: clips have a
// length and nothing else, models are plain objects, floors and triggers are boxes.
using System;
using UnityEngine;
using UnityEngine.StandIn;

public static class Scenes
{
	/// <summary>
	/// Indexed by the direction number d that Room also uses into Logic's pos and doors tables, so
	/// both arrays must stay in that order. Directions[d] names the floor and the trigger, and
	/// DoorScripts[d] is the script put on that trigger.
	/// </summary>
	static readonly string[] Directions = { "North", "South", "West", "East", "Up", "Down" };
	static readonly Type[] DoorScripts = { typeof(DoorNorth), typeof(DoorSouth), typeof(DoorWest), typeof(DoorEast), typeof(DoorUp), typeof(DoorDown) };

	public static void Register()
	{
		Host.Scenes[0] = Title;
		// Build indexes 1 to 13 load rooms 0 to 12.
		for (int i = 1; i <= 13; i++)
		{
			// The copy is needed because the lambda captures a variable. Capturing i would make
			// every entry load Room(13), since i ends at 14.
			int room = i - 1;
			Host.Scenes[i] = () => Room(room);
		}
		// Scene 14 holds only a TextMesh on an object named progtextbox.
		Host.Scenes[14] = () => Obj("progtextbox").AddComponent<TextMesh>();
		Host.Scenes[15] = RightBrainMap;
		Host.Scenes[16] = RightBrainEnd;
		Host.Scenes[17] = LeftBrainStart;
		Host.Scenes[18] = RightBrainStart;
		Host.Scenes[19] = LayerCheck;
	}

	static GameObject Obj(string name, Vector3 position = default(Vector3), GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger, GameObject parent = null)
	{
		GameObject go = Obj(name, position, parent);
		go.transform.localScale = size;
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	static AudioClip[] Clips(string name, int count, float length)
	{
		// For example, Clips("song", 6, 60) gives clips named song 0 to song 5, each 60 seconds
		// long; only the names differ.
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = Host.Clip(name + " " + i, length);
		return clips;
	}

	static AudioSource Audio(GameObject go, float length = 1)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Host.Clip(go.name, length);
		return source;
	}

	static void Keep(GameObject go)
	{
		go.AddComponent<makestatic>();
	}

	static GameObject Network(string playerName)
	{
		GameObject network = Obj("Network");
		// Chat declares that it requires a NetworkView, and adding the NetworkView first meets
		// that.
		network.AddComponent<NetworkView>();
		network.AddComponent<Connect>();
		// This is the name under which Chat sends this half's lines.
		network.AddComponent<Chat>().playerName = playerName;
		Keep(network);
		return network;
	}

	/// <summary>
	/// Left Brain listens as player 0 and Right Brain as player 1.
	/// </summary>
	static void Listen(int playernum)
	{
		GameObject listen = Obj("NetworkListen");
		listen.AddComponent<NetworkListen>().playernum = playernum;
		Keep(listen);
	}

	static void Title()
	{
		Obj("Title").AddComponent<titlescreenscript>().customGuiStyle = new GUIStyle();
		Obj("Title Level").AddComponent<Initleveltitle>();
	}

	static void LeftBrainStart()
	{
		// Room scenes later look this object up with GameObject.Find, so this scene must load
		// before any room scene and its Logic must still be present then.
		GameObject logic = Obj("Logic");
		logic.AddComponent<gamelogic>();
		Audio(logic);
		Keep(logic);
		GameObject music = Obj("Music");
		music.AddComponent<musiccontrol>().clip = Clips("song", 6, 60);
		Keep(music);
		Keep(Obj("GlobalGameLogic"));
		Network("Left Brain");
		Listen(0);
	}

	static void RightBrainStart()
	{
		GameObject global = Obj("GlobalLogic");
		global.AddComponent<p2globallogic>();
		Keep(global);
		Network("Right Brain");
		Listen(1);
	}

	/// <summary>
	/// The player: a character with its walker and mouse look, and a camera looking out at eye
	/// height.
	/// </summary>
	static GameObject Player(Type walker, Vector3 position)
	{
		// Commands and RightBrainMap look the body and camera up by these exact names.
		GameObject player = Obj("First Person Controller", position);
		player.AddComponent(walker);
		Audio(player, 0.5f);
		// Only walkers that declare a public field named clip get the two half-second step clips.
		// For other walkers GetField gives null and ?. skips the assignment.
		walker.GetField("clip")?.SetValue(player.GetComponent(walker), Clips("step", 2, 0.5f));
		// The body follows the mouse's X axis and the camera its Y axis; Commands.Aim depends on
		// this split.
		player.AddComponent<MouseLook>().axes = RotationAxes.MouseX;
		GameObject camera = Obj("Main Camera", position + new Vector3(0, 0.9f, 0), player);
		camera.AddComponent<Camera>();
		camera.AddComponent<MouseLook>().axes = RotationAxes.MouseY;
		return player;
	}

	/// <summary>
	/// Unit vector on the ground plane for a heading in degrees: 0 gives (0,0,1), 90 gives (1,0,0)
	/// and 180 gives (0,0,-1).
	/// </summary>
	static Vector3 Flat(float degrees)
	{
		double r = degrees * Math.PI / 180;
		return new Vector3((float)Math.Sin(r), 0, (float)Math.Cos(r));
	}

	/// <summary>
	/// Room r, built from Logic's own tables: a floor under each arrival point, and in front of
	/// each door's arrival point the trigger of that door.
	/// </summary>
	static void Room(int r)
	{
		// Without an active Logic object, Find returns null and this line throws.
		gamelogic logic = GameObject.Find("Logic").GetComponent<gamelogic>();
		int[] rooms = { logic.AIRPORT, logic.AIRROOM, logic.CORE, logic.X_APARTMENT, logic.X_TRAIN, logic.X_ANCIENT };
		Type[] walkers = { typeof(FPSWalker_airport), typeof(FPSWalker_Air), typeof(FPSWalker_Core), typeof(FPSWalker_Interior), typeof(FPSWalker_Clockwork), typeof(FPSWalker) };
		Type[] noises = { null, typeof(noisevolcontrol_air), typeof(noisevolcontrol_core), null, typeof(noisevolcontrol_clockwork), null };
		// w is r's place among the six special rooms, or -1. Rooms, walkers and noises are
		// parallel, so w picks this room's walker and noise script.
		int w = Array.IndexOf(rooms, r);
		Vector4 north = logic.room[r].pos[logic.NORTH];
		// Each pos entry packs a position in x, y and z and a heading in degrees in w; the North
		// entry is where the player arrives. At heading 90, ahead is (1,0,0) and right is
		// (0,0,-1).
		Vector3 arrival = new Vector3(north.x, north.y, north.z), ahead = Flat(north.w), right = Flat(north.w + 90);

		GameObject light = Obj("Point light");
		light.AddComponent<Light>();
		light.AddComponent<lightbreathing_normal>();
		GameObject player = Player(w < 0 ? typeof(FPSWalker_template) : walkers[w], arrival);
		GameObject graphics = Obj("Graphics");
		for (int d = 0; d < 6; d++)
		{
			// A doors entry of 0 or more means a door. North always gets a floor, even without a
			// door, so the player's arrival point has ground under it.
			bool door = logic.networkgrid.networkroom[r].doors[d] > -1;
			if (!door && d != logic.NORTH)
				continue;
			Vector4 p = logic.room[r].pos[d];
			Vector3 at = new Vector3(p.x, p.y, p.z), forward = Flat(p.w);
			// Each floor is 24 by 24, centred 4 units ahead of its arrival point and 1.5 units
			// below it.
			Box("Floor " + Directions[d], at + forward * 4 + new Vector3(0, -1.5f, 0), new Vector3(24, 1, 24), false, graphics);
			if (door)
			{
				// The trigger sits 8 ahead and 2.5 up, outside Graphics, and carries the door
				// script for its direction.
				GameObject trigger = Box("Door" + Directions[d], at + forward * 8 + new Vector3(0, 2.5f, 0), new Vector3(5.5f, 5.5f, 5.5f), true);
				trigger.AddComponent(DoorScripts[d]);
				trigger.AddComponent<doorbreathing>();
			}
		}
		Audio(Obj("Ambience"), 30).Play();
		GameObject noise = Obj("Noise");
		Audio(noise, 30).Play();
		// Airport, apartment and ancient rooms get no noise script, the other special rooms get
		// their own, and ordinary rooms get the normal one.
		Type noisescript = w < 0 ? typeof(noisevolcontrol_normal) : noises[w];
		if (noisescript != null)
			noise.AddComponent(noisescript);

		GameObject ghost = Obj("Ghost", arrival + ahead * 4 - right * 4);
		ghost.AddComponent<SkinnedMeshRenderer>().enabled = false;
		// Cycles 1, 2, 3 by room: room 0 gives 1, room 4 gives 2 and room 5 gives 3.
		ghost.AddComponent<ghost>().ghostprog = 1 + r % 3;
		GameObject story = Obj("Progression");
		progcontrol prog = story.AddComponent<progcontrol>();
		prog.progression1 = Obj("Story 1", arrival, story);
		prog.progression2 = Obj("Story 2", arrival, story);
		prog.progression3 = Obj("Story 3", arrival, story);
		// Switching the whole tree off and then only the root back on leaves the three Story
		// children inactive. The reverse order would leave everything off.
		story.SetActiveRecursively(false);
		story.active = true;

		int[] cubeRooms = { logic.CITY, logic.FOREST, logic.GRAVEYARD, logic.ICEBRIDGE, logic.PRISON, logic.RUINS, logic.WELL };
		// A room's cube number is its position in cubeRooms, 0 to 6. Rooms not in the list get no
		// cube.
		int cube = Array.IndexOf(cubeRooms, r);
		if (cube >= 0)
		{
			GameObject c = Box("Cube", arrival + right * 4, new Vector3(1, 1, 1), true);
			c.AddComponent<collectcube>().thiscube = cube;
			c.AddComponent<smallcubebreathing>();
		}
		if (r == logic.WELL)
			Obj("Falling Leaves", arrival + new Vector3(0, 60, 0)).AddComponent<wraparound>();
		if (r == logic.X_ANCIENT)
			Obj("Statue", arrival - right * 6).AddComponent<rotatemodel>();
		if (r == logic.CORE)
			Obj("Core Model", arrival + ahead * 20).AddComponent<rotatemodel2>();
		if (r == logic.X_APARTMENT)
			Obj("Interior", arrival).AddComponent<InteriorRotator>();
		if (r == logic.AIRROOM)
		{
			// Parented to the player and given a Rigidbody, the sensor moves with the player.
			GameObject sensor = Box("BoxCollider", arrival, new Vector3(1.2f, 2.2f, 1.2f), true, player);
			sensor.AddComponent<Rigidbody>();
			sensor.AddComponent<aircollider>();
			Box("Wall", arrival + ahead * 12, new Vector3(20, 20, 1), false).tag = "AirLevelWalls";
			Box("End", arrival - right * 8, new Vector3(3, 3, 3), true).AddComponent<gamecompete>();
		}
	}

	static GameObject Trigger<T>(string name, Vector3 position, Vector3 size) where T : MonoBehaviour
	{
		GameObject go = Box(name, position, size, true);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>
	/// Places slot number slot of slots evenly around the y axis at this radius and height. For
	/// example, Ring(22, 0, 13, -4.76) is (0, -4.76, 22), and each later slot turns 360/13 degrees.
	/// </summary>
	static Vector3 Ring(float radius, int slot, int slots, float y)
	{
		return Flat(360f * slot / slots) * radius + new Vector3(0, y, 0);
	}

	/// <summary>
	/// The Right Brain's map: the grid of room cubes over the upper floor, spare cubes on a ring
	/// around it, and the keys, doors and springboards around that.
	/// </summary>
	static void RightBrainMap()
	{
		Obj("Logic").AddComponent<p2_gamelogic>();
		// This builds the Main Camera that the next line finds.
		Player(typeof(FPSWalker_PlayerTwo), new Vector3(0, -4.5f, 4));
		GameObject camera = GameObject.Find("Main Camera");
		camera.AddComponent<p2raycasting>();
		Obj("InventoryCamera", camera.transform.position, camera).AddComponent<Camera>();
		GameObject cursor = Obj("cursor");
		cursor.AddComponent<cursorlogic>();
		Obj("cursor_mesh", Vector3.zero, cursor).AddComponent<MeshRenderer>();
		Obj("crosshair").AddComponent<GUITexture>();
		// The upper floor at y -6 lies under the player's start at -4.5; the lower floor is 88
		// units further down.
		Box("upper floor", new Vector3(0, -6, 0), new Vector3(60, 1, 60), false, Obj("courtyard_start"));
		Box("lower floor", new Vector3(0, -94, 0), new Vector3(80, 1, 80), false, Obj("courtyard_final"));
		Obj("SoundEffects").AddComponent<playsounds>().clip = Clips("effect", 3, 1);
		GameObject light = Obj("Point light");
		light.AddComponent<Light>();
		light.AddComponent<lightbreathing_p2>();
		GameObject noise = Obj("Noise");
		Audio(noise, 30).Play();
		noise.AddComponent<noisevolcontrol_p2>();

		// Thirteen level cubes, level_0 to level_12, sit on a ring of radius 22, each with a model
		// child and its own audio. HierachySwitcher lets each cube's whole subtree change layer
		// together.
		for (int i = 0; i <= 12; i++)
		{
			GameObject level = Trigger<collectlevel>("level_" + i, Ring(22, i, 13, -4.76f), new Vector3(1, 1, 1));
			level.AddComponent<HierachySwitcher>();
			Obj("model", level.transform.position, level);
			Audio(level);
		}
		GameObject keyring = Obj("keyring", new Vector3(0, -3.56f, 0));
		for (int i = 0; i < 7; i++)
		{
			// Keys are built at world height 60, 3 apart along x from -9 to 9, and only then put
			// under keyring.
			GameObject key = Trigger<collectkey>("key_" + i, new Vector3(i * 3 - 9, 60, 0), new Vector3(0.5f, 0.5f, 0.5f));
			key.transform.parent = keyring.transform;
			key.AddComponent<HierachySwitcher>();
			Audio(key);
			Obj("keyclue_" + i, Ring(27, i, 7, -3)).AddComponent<tinycubebreathing>();
			Trigger<opendoor>("door_" + i, Ring(29, i, 7, -4), new Vector3(3, 4, 0.5f));
		}
		GameObject locker = Obj("door locker");
		doorlockerscript doors = locker.AddComponent<doorlockerscript>();
		// Doors 0 to 4 are found while still active, which GameObject.Find needs in the engine;
		// the loop below switches them off afterwards. Doors 5 and 6 stay on and have no locker
		// reference.
		doors.door0 = GameObject.Find("door_0");
		doors.door1 = GameObject.Find("door_1");
		doors.door2 = GameObject.Find("door_2");
		doors.door3 = GameObject.Find("door_3");
		doors.door4 = GameObject.Find("door_4");
		// CallDoorLock i gets doornum i and cbe locks[i], so the one for door 2 gets 5.
		int[] locks = { 1, 3, 5, 6, 9 };
		for (int i = 0; i < 5; i++)
		{
			GameObject.Find("door_" + i).active = false;
			// These sit in slots 0 to 4 of 7 on a ring of radius 25, at the same angles as doors 0
			// to 4 on their ring of radius 29.
			CallDoorLock call = Trigger<CallDoorLock>("CallDoorLock_" + i, Ring(25, i, 7, -4.5f), new Vector3(2, 2, 2)).GetComponent<CallDoorLock>();
			call.doornum = i;
			call.cbe = locks[i];
		}

		// The casing and the Reset Button share one point.
		Obj("Reset cube casing", new Vector3(12, 23.16823f, 12)).AddComponent<resetcube>();
		Audio(Trigger<resetgrid>("Reset Button", new Vector3(12, 23.16823f, 12), new Vector3(1, 0.3f, 1)));
		Trigger<teleporter>("teleporter", new Vector3(-15, -4.5f, -15), new Vector3(2, 2, 2));
		Audio(Trigger<springboard>("springboard", new Vector3(-15, -4.5f, 15), new Vector3(2, 1, 2)));
		Audio(Trigger<superspringboard>("superspringboard", new Vector3(15, -4.5f, -15), new Vector3(2, 1, 2)));
		// A 400 by 20 by 400 trigger centred at y -140, below the lower floor at -94.
		Trigger<floorwrapper>("floorwrapper", new Vector3(0, -140, 0), new Vector3(400, 20, 400));
	}

	static void RightBrainEnd()
	{
		GameObject camera = Obj("acamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<transcontrol>();
		Obj("End Level").AddComponent<Initlevel>();
	}

	static void LayerCheck()
	{
		GameObject root = Obj("RootCube");
		root.AddComponent<HierachySwitcher>();
		// Makes the chain RootCube, Middle Cube, Child Cube, which gives SetLayer on the root a
		// grandchild to reach through its recursion.
		Obj("Child Cube", Vector3.zero, Obj("Middle Cube", Vector3.zero, root));
		Obj("GUI").AddComponent<JSGUIControl>();
	}
}
