// The level scenes, Level1 and Level2, built in code with the objects, components and inspector values
// the level's scripts look up: a cabin of 12 by 12 around the origin with a door in each wall, the
// zombies' spawn points and entry routes outside, the navigation ring inside, the player, the HUD and
// the level's screens. Missing art is a blank placeholder.
using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds the whole level in a fixed order from Build. Each helper creates its objects and fills
/// their inspector fields, and some hand results on: Cabin's doors go to Navigation, Hud's loader
/// goes to Controls and Screens, and the guiCamera field set by Hud is read by Screens. Positions
/// given to At are world coordinates, so most objects land where the numbers say, wherever their
/// parent is.
/// </summary>
public static class LevelScenes
{
	private const int WallLayer = 8;	// walls, doors and the player: what the zombies' sight rays meet
	private const int NodeLayer = 16;	// the navigation nodes
	
	/// <summary>
	/// Both arrays share one index per side: 0 north (+z), 1 east (+x), 2 south (-z), 3 west (-x).
	/// Doors, door parts, spawn points and entry routes all use this index, and
	/// DoorScript.direction receives it.
	/// </summary>
	private static readonly string[] Sides = { "North", "East", "South", "West" };
	private static readonly Vector3[] Outward = { Vector3.forward, Vector3.right, Vector3.back, Vector3.left };
	
	// The camera of the HUD and the screens, while a scene is built
	private static Camera guiCamera;
	
	/// <summary>
	/// Both scene names map to the same Build, so Level1 and Level2 come out identical here.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Level1", Build);
		Engine.RegisterScene("Level2", Build);
	}
	
	/// <summary>
	/// The order of the calls matters. Cabin must run before Navigation, which takes its four doors
	/// by side index. Hud must run before Controls, which reads its reload, pause and crosshair
	/// buttons. Hud must also run before Screens, which parents to the HUD's transform and reads
	/// guiCamera.
	/// </summary>
	public static void Build()
	{
		Object<LevelSpawnController>("LevelSpawnController", null);
		Object<SceneManager>("SceneManager", null);
		// Kept across scenes; the copy of a scene loaded later goes away on its own
		Object<OpenFeint_Android_Wrapper>("OpenFeintAndroid", null);
		Audio();
		
		// Cabin's doors array, indexed by side, becomes Navigation's EntryRouteDoor entries.
		Navigation(Cabin());
		Items();
		
		PlayerInformation player = Player();
		EZGuiContentLoader hud = Hud();
		Controls(hud);
		// The screens go under the HUD's transform, so they live below the GUI root at (0, 100,
		// 0).
		Screens(hud.transform);
		
		Object<BulletManager>("BulletManager", null);
		Object<AddSpawnController>("AddSpawnController", null);
		EnemyManager enemies = Object<EnemyManager>("EnemyManager", null);
		// After the prefab name, the arguments are unit name, health, score, speed and damage. For
		// example, FatZombie has four times Zombie1's health (400 against 100), 0.7 of its speed,
		// and 25 damage against 10.
		enemies.enemyPrefabs = new UnityEngine.Object[]
		{
			Zombie("Zombie1", "Zombie", 100, 50, 1.0f, 10),
			Zombie("Zombie2", "Zombie", 120, 60, 1.1f, 10),
			Zombie("BurnedZombie", "BurnedZombie", 150, 80, 1.2f, 15),
			Zombie("Ghoul", "Ghoul", 200, 100, 1.4f, 15),
			Zombie("FatZombie", "FatZombie", 400, 150, 0.7f, 25)
		};
		// The boss prefab built by Boss goes to WaveController rather than into enemyPrefabs.
		Object<WaveController>("WaveController", null).boss = Boss();
	}
	
	// Geometry
	
	/// <summary>
	/// Walls with a gap in the middle of each side, the doors in the gaps, the two rooms and the furniture
	/// </summary>
	private static DoorScript[] Cabin()
	{
		// Each side gets two wall segments with a two-unit gap between them, and that side's door
		// fills the gap. The doors array is filled in side order, so its index matches Sides and
		// Outward.
		Transform cabin = Object("Cabin", null).transform;
		DoorScript[] doors = new DoorScript[4];
		for(int i = 0; i < doors.Length; ++i)
		{
			Vector3 normal = Outward[i];
			// along is normal turned a quarter turn about the vertical, so it runs along the wall.
			// North (0, 0, 1) gives (1, 0, 0), and east (1, 0, 0) gives (0, 0, -1).
			Vector3 along = new Vector3(normal.z, 0f, -normal.x);
			// half takes -1 and then +1, giving the A and B segments on either side of the gap.
			for(int half = -1; half <= 1; half += 2)
			{
				BoxCollider wall = Object<BoxCollider>("Wall" + Sides[i] + (half < 0 ? "A" : "B"), cabin);
				// Six out puts the wall on the cabin's edge, and 3.5 along centres a 5-long
				// segment between 1 and 6 from the middle. This leaves the gap from -1 to 1 for
				// the door. For north A the result is (-3.5, 1.5, 6), a wall from the floor up to
				// 3.
				wall.transform.position = normal * 6f + along * (3.5f * half) + Vector3.up * 1.5f;
				// along and normal can have negative parts (east's along is (0, 0, -1)), so Abs
				// keeps the size positive. North comes out as (5, 3, 0.3): 5 long, 3 high and 0.3
				// thick.
				wall.size = Abs(along * 5f + normal * 0.3f + Vector3.up * 3f);
				wall.gameObject.layer = WallLayer;
			}
			// Door is called for each side after its walls, so doors[i] is the door in side i's
			// gap.
			doors[i] = Door(i, cabin);
		}
		
		// The kitchen is the north half (z = 3) and the living room the south half (z = -3). Each
		// mini-boss point is a world position in the opposite corner: (-3, 0, 3) for the kitchen
		// and (3, 0, -3) for the living room.
		Room("Kitchen", cabin, 3f, new Vector3(-3f, 0f, 3f));
		Room("LivingRoom", cabin, -3f, new Vector3(3f, 0f, -3f));
		
		// Volumes the zombies are pushed out of
		Volume("Table", "CB", cabin, new Vector3(-1.5f, 0.5f, 1.5f), new Vector3(1.2f, 1f, 0.8f));
		// At (4.8, 4.8) the stove stands in the kitchen's north-east corner, just inside the
		// walls.
		Volume("Stove", "ECollE", cabin, new Vector3(4.8f, 0.5f, 4.8f), new Vector3(1f, 1f, 1f));
		
		// The safe with the rifle and the nailgun on the west wall: the player faces west to take them
		BoxCollider safe = Volume("Safe", "Safe", cabin, new Vector3(-5.2f, 1f, 3f), new Vector3(1.6f, 2f, 1.6f));
		// SafeOpenYourself sits on the safe's own trigger object. Its SafeDoor is a child placed
		// at x = -4.5, which is 0.7 from the safe's centre toward the room.
		SafeOpenYourself safeOpen = safe.gameObject.AddComponent<SafeOpenYourself>();
		safeOpen.SafeDoor = At("SafeDoor", safe.transform, new Vector3(-4.5f, 1f, 3f)).transform;
		At("Plane01", safe.transform, new Vector3(-5.2f, 1f, 3f)).AddComponent<MeshRenderer>();
		// The nailgun is a trigger of radius 1, tagged Nailgun, against the west wall in the
		// living room half (z = -3.5). The safe stands in the kitchen half.
		SphereCollider nailgun = At("Nailgun", cabin, new Vector3(-5f, 1f, -3.5f)).AddComponent<SphereCollider>();
		nailgun.isTrigger = true;
		nailgun.radius = 1f;
		nailgun.tag = "Nailgun";
		nailgun.gameObject.AddComponent<MeshRenderer>();
		return doors;
	}
	
	/// <summary>
	/// The door object sits in the middle of its gap, six from the centre. DoorScript points back
	/// at it, takes the side index as direction, and gets two stacked collision parts. The bottom
	/// part is centred at 0.75 and the top at 2.25, each 1.5 high, so together they fill 0 to 3
	/// like the walls.
	/// </summary>
	private static DoorScript Door(int side, Transform cabin)
	{
		GameObject door = At("Door" + Sides[side], cabin, Outward[side] * 6f);
		// Two break clips, fall1 and fall2, each 0.6 long and played once as Clips sets them.
		Clips(door, "fall1", 0.6f, "fall2", 0.6f);
		DoorScript script = door.AddComponent<DoorScript>();
		script.door = door;
		script.direction = side;
		script.DoorActive = true;
		script.doorCollisionTop = DoorPart("Door" + Sides[side] + "Top", door.transform, side, 2.25f);
		script.doorCollisionBottom = DoorPart("Door" + Sides[side] + "Bottom", door.transform, side, 0.75f);
		// Both break sounds are children of the door with 1-second blank clips.
		script.BreakDoor1 = Sound("BreakDoor1", door.transform, 1f);
		script.BreakDoor2 = Sound("BreakDoor2", door.transform, 1f);
		return script;
	}
	
	private static GameObject DoorPart(string name, Transform door, int side, float height)
	{
		Vector3 normal = Outward[side];
		// At sets the world position, so the part lands in the gap (normal * 6) at the given
		// height even though it is a child of the door.
		BoxCollider part = At(name, door, normal * 6f + Vector3.up * height).AddComponent<BoxCollider>();
		// A length of 2 along the wall fills the gap between the segments at -1 and 1. The part is
		// 0.2 thick and 1.5 high, and Abs again removes the negative parts of along and normal.
		part.size = Abs(new Vector3(normal.z, 0f, -normal.x) * 2f + normal * 0.2f + Vector3.up * 1.5f);
		// The door parts share WallLayer with the walls, so the zombies' sight rays meet them the
		// same way.
		part.gameObject.layer = WallLayer;
		part.gameObject.AddComponent<DoorCrashing>();
		part.gameObject.AddComponent<MeshRenderer>();
		return part.gameObject;
	}
	
	/// <summary>
	/// A half of the cabin, with the point where a mini-boss comes in while the player is elsewhere
	/// </summary>
	private static void Room(string name, Transform cabin, float z, Vector3 miniBossSpawn)
	{
		// The trigger is centred 1.5 up with a height of 3, so it fills the space from floor to
		// ceiling. At 11.6 by 5.8 it spans the cabin's width and half its depth; the kitchen, for
		// example, reaches from z = 0.1 to 5.9.
		BoxCollider room = Volume(name, "Untagged", cabin, new Vector3(0f, 1.5f, z), new Vector3(11.6f, 3f, 5.8f));
		room.gameObject.AddComponent<RoomTrigger>();
		// The tagged point is a child of the room, but At places it in world coordinates.
		At("MiniBossSpawn" + name, room.transform, miniBossSpawn).tag = "MiniBossSpawn";
	}
	
	/// <summary>
	/// Every volume is a trigger, so it reports overlaps without blocking anything. The position is
	/// in world coordinates, and the size is in the collider's own units.
	/// </summary>
	private static BoxCollider Volume(string name, string tag, Transform parent, Vector3 position, Vector3 size)
	{
		BoxCollider volume = At(name, parent, position).AddComponent<BoxCollider>();
		volume.size = size;
		volume.isTrigger = true;
		volume.tag = tag;
		return volume;
	}
	
	/// <summary>
	/// Spawn points and entry routes outside each door, and a ring of eight nodes inside
	/// </summary>
	private static void Navigation(DoorScript[] doors)
	{
		// spawnPositions and EntryRouteDoor are written by index but not created here, so
		// NavigationScript must already hold arrays with at least four entries.
		NavigationScript navigation = Object<NavigationScript>("Navigation", null);
		for(int i = 0; i < doors.Length; ++i)
		{
			Vector3 normal = Outward[i];
			Vector3 along = new Vector3(normal.z, 0f, -normal.x);
			// Spawn points stand 14 from the centre and are numbered from 1, so side i gives
			// SpawnPoint(i + 1).
			navigation.spawnPositions[i] = At("SpawnPoint" + (i + 1), navigation.transform, normal * 14f).transform;
			navigation.EntryRouteDoor[i] = doors[i];
			
			// Four waypoints each, the last before the door
			Transform route = Object("EntryRoute" + (i + 1), null).transform;
			At("Waypoint1", route, normal * 12f);
			// The waypoints run inward from 12 to 7 from the centre, bending 0.8 and then 0.4
			// sideways before returning to the door's axis. The walls stand at 6, so Waypoint4 is
			// one unit outside the door. For north the points are (0, 0, 12), (0.8, 0, 10), (0.4,
			// 0, 8.5) and (0, 0, 7).
			At("Waypoint2", route, normal * 10f + along * 0.8f);
			At("Waypoint3", route, normal * 8.5f + along * 0.4f);
			At("Waypoint4", route, normal * 7f);
		}
		
		NavigationNode[] nodes = new NavigationNode[8];
		for(int i = 0; i < nodes.Length; ++i)
		{
			// The nodes are 45 degrees apart on a circle of radius 4, inside the walls. i = 0
			// gives (0, 0, 4), north; i = 1 gives about (2.83, 0, 2.83); i = 2 gives (4, 0, 0),
			// east.
			float angle = i * Mathf.PI / 4f;
			GameObject node = At("Node" + (i + 1), navigation.transform, new Vector3(Mathf.Sin(angle), 0f, Mathf.Cos(angle)) * 4f);
			// The nodes sit on their own layer, apart from WallLayer, each with a small trigger
			// sphere of radius 0.3.
			node.layer = NodeLayer;
			SphereCollider sphere = node.AddComponent<SphereCollider>();
			sphere.radius = 0.3f;
			sphere.isTrigger = true;
			nodes[i] = node.AddComponent<NavigationNode>();
		}
		// Clockwise seen from above: north, north-east, east...
		for(int i = 0; i < nodes.Length; ++i)
		{
			// Each node has one clockwise neighbour, the next index, and Node8 wraps round to
			// Node1.
			nodes[i].neighborsCW = new NavigationNode[] { nodes[(i + 1) % nodes.Length] };
			// Adding Length before the modulo keeps the index from going negative. For i = 0, (0 +
			// 8 - 1) % 8 = 7, so Node1's counter-clockwise neighbour is Node8.
			nodes[i].neighborsCCW = new NavigationNode[] { nodes[(i + nodes.Length - 1) % nodes.Length] };
		}
	}
	
	private static void Items()
	{
		DropManager drops = Object<DropManager>("DropManager", null);
		Transform t = drops.transform;
		// Every drop position is a world point inside the cabin, 0.5 above the floor.
		drops.DropPosLargeHealth = At("DropPosLargeHealth", t, new Vector3(0f, 0.5f, -4f)).transform;
		drops.DropPosGlock = At("DropPosGlock", t, new Vector3(2f, 0.5f, -1f)).transform;
		drops.DropPosRifle = At("DropPosRifle", t, new Vector3(-2f, 0.5f, -1f)).transform;
		drops.DropPosNailgun = At("DropPosNailgun", t, new Vector3(2f, 0.5f, 1f)).transform;
		drops.DropPosKey = At("DropPosKey", t, new Vector3(0f, 0.5f, 1f)).transform;
		drops.DropRateStart = 40f;
		drops.dropRateWave = 2f;
		// This array has ten entries, each a value from 0 to 3, the same range as the four indices
		// of drops.
		drops.DropTypesInWaves = new int[] { 0, 3, 0, 3, 1, 3, 2, 3, 1, 2 };
		
		// In the order of DropTypes
		drops.drops = new GameObject[] { Item("AmmoGlock", false), Item("AmmoRifle", false), Item("AmmoNailgun", false), Item("MedKit", true) };
		// LargeHealth and the key are kept apart from drops. Only LargeHealth and MedKit are built
		// with turns set.
		drops.dropLargeHealth = Item("LargeHealth", true);
		drops.key = Item("Key", false);
	}
	
	private static GameObject Item(string name, bool turns)
	{
		// Each item is a prefab with the Item tag, a trigger sphere, a renderer and FallingItem.
		// RotatingItem is added only when turns is true.
		GameObject item = Engine.CreatePrefab(name);
		item.tag = "Item";
		item.AddComponent<ListObject>();
		item.AddComponent<SphereCollider>().isTrigger = true;
		item.AddComponent<MeshRenderer>();
		item.AddComponent<FallingItem>();
		if(turns)
		{
			item.AddComponent<RotatingItem>();
		}
		return item;
	}
	
	// Player
	
	/// <summary>
	/// The player stands in the living room facing west; the view pitches under him, the guns under the view
	/// </summary>
	private static PlayerInformation Player()
	{
		// The body stands at (0, 1, -2), in the living room half. With a capsule height of 2
		// centred on it, the player spans from the floor up to 2.
		GameObject body = At("Player", null, new Vector3(0f, 1f, -2f));
		body.tag = "Player";
		body.layer = WallLayer;
		CapsuleCollider capsule = body.AddComponent<CapsuleCollider>();
		capsule.radius = 0.4f;
		capsule.height = 2f;
		body.AddComponent<AudioSource>();
		PlayerInformation player = body.AddComponent<PlayerInformation>();
		player.pickupSound = Sound("PickupSound", body.transform, 0.5f);
		
		GameObject fpc = Object("FPC", body.transform);
		// The view pivot sits 0.6 above the body's centre, which puts the eyes 1.6 above the
		// floor.
		fpc.transform.localPosition = new Vector3(0f, 0.6f, 0f);
		fpc.AddComponent<ZombieCabinFPC>();
		
		GameObject view = Object("Main Camera", fpc.transform);
		view.tag = "MainCamera";
		view.AddComponent<Camera>();
		
		// The box in front where enemies are aimed at
		player.HitBox = Object("HitBox", view.transform).transform;
		// With its centre 12 ahead and a depth of 24, the box reaches from the camera out to 24
		// ahead. It is 10 wide and 6 high.
		player.HitBox.localPosition = new Vector3(0f, 0f, 12f);
		player.HitBox.localScale = new Vector3(10f, 6f, 24f);
		
		player.WeaponDummy = Object("WeaponDummy", view.transform).transform;
		// The guns hang 0.3 right, 0.3 down and 0.5 ahead of the camera. These are local
		// positions, so they turn with the body further down.
		player.WeaponDummy.localPosition = new Vector3(0.3f, -0.3f, 0.5f);
		// The guns come in the same order as the HUD's weapon names: Glock, Rifle, Nailgun. Their
		// fire waits are 0.3, 1 and 0.1. Only the rifle penetrates, and only the nailgun spreads
		// (1.5).
		Gun("Gun01", PlayerInformation.Weapon.Glock, player.WeaponDummy, 0.3f, false, 0f);
		Gun("Gun02", PlayerInformation.Weapon.Rifle, player.WeaponDummy, 1f, true, 0f);
		Gun("Gun03", PlayerInformation.Weapon.Nailgun, player.WeaponDummy, 0.1f, false, 1.5f);
		
		// Turned once whole, so that the view and the guns turn with him
		body.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		return player;
	}
	
	private static void Gun(string name, PlayerInformation.Weapon type, Transform dummy, float fireWait, bool penetration, float spread)
	{
		// Each gun is a child of the dummy. It gets six clips played once, three sounds with blank
		// clips (fire and empty 0.3, reload 1), a spark emitter, and a muzzle flash object with a
		// renderer.
		GameObject gun = Object(name, dummy);
		gun.tag = "Weapon";
		gun.AddComponent<MeshRenderer>();
		Clips(gun, "idle", 2f, "shoot", 0.2f, "reload", 1.2f, "show", 0.4f, "hide", 0.4f, "death", 1f);
		WeaponScript weapon = gun.AddComponent<WeaponScript>();
		weapon.type = type;
		weapon.DummyTransform = dummy;
		weapon.fireWaitTimer = fireWait;
		weapon.Penetration = penetration;
		weapon.Spread = spread;
		weapon.fireSound = Sound(name + "Fire", gun.transform, 0.3f);
		weapon.reloadSound = Sound(name + "Reload", gun.transform, 1f);
		weapon.emptySound = Sound(name + "Empty", gun.transform, 0.3f);
		weapon.fireEmitter = Object<ParticleEmitter>(name + "Sparks", gun.transform);
		weapon.MuzzleFlash = Object(name + "MuzzleFlash", gun.transform);
		weapon.MuzzleFlash.AddComponent<MeshRenderer>();
	}
	
	// HUD and controls
	
	/// <summary>
	/// The HUD, seen by the GUI camera far above the level; the crosshair camera looks at the crosshair
	/// </summary>
	private static EZGuiContentLoader Hud()
	{
		// The static field keeps this camera for Screens, which runs later. Both cameras sit at
		// (0, 100, -10), 10 behind the GUI root at (0, 100, 0) on z and far above the level.
		guiCamera = At("GuiCamera", null, new Vector3(0f, 100f, -10f)).AddComponent<Camera>();
		guiCamera.orthographic = true;
		guiCamera.gameObject.AddComponent<CameraResizeScript>();
		Camera crosshairCamera = At("CrosshairCamera", null, new Vector3(0f, 100f, -10f)).AddComponent<Camera>();
		crosshairCamera.orthographic = true;
		// With a half-height of 9, the crosshair camera sees 9 above and below its centre, which
		// takes in the containers at 8 and -8.
		crosshairCamera.orthographicSize = 9f;
		
		GameObject gui = At("GUI", null, new Vector3(0f, 100f, 0f));
		EZGuiContentLoader hud = gui.AddComponent<EZGuiContentLoader>();
		// The chained assignment sets the loader's field and the local in one step. The containers
		// are then moved 8 up and 8 down.
		Transform top = hud.TopContainer = Object("TopContainer", gui.transform).transform;
		Transform bottom = hud.BottomContainer = Object("BottomContainer", gui.transform).transform;
		top.localPosition = new Vector3(0f, 8f, 0f);
		bottom.localPosition = new Vector3(0f, -8f, 0f);
		
		hud.ScoreText = Text("ScoreText", string.Empty, top);
		hud.PlayerFraseText = Text("PlayerFraseText", string.Empty, top);
		hud.WaveText = Text("WaveText", string.Empty, top);
		hud.WaveTotalKilled = Text("WaveKills", string.Empty, top);
		hud.ProgressBarPanel = Panel("HealthPanel", top);
		hud.ProgressBar = Object<UIProgressBar>("HealthBar", hud.ProgressBarPanel.transform);
		hud.PauseButton = Button("PauseButton", "PAUSE", top);
		Button("CheatButton", null, top);
		
		hud.ReloadText = Text("ReloadText", string.Empty, bottom);
		hud.ReloadText.transform.localPosition = new Vector3(12f, 0f, 0f);
		hud.ReloadButton = Button("ReloadButton", null, bottom);
		// Each pass fills index i of WeaponIcons, WeaponAmmo and WeaponCrosshair. These arrays are
		// written but not created here, so the loader must hold at least three entries in each.
		string[] weapons = { "Glock", "Rifle", "Nailgun" };
		for(int i = 0; i < weapons.Length; ++i)
		{
			hud.WeaponIcons[i] = Button(weapons[i] + "Icon", null, bottom);
			Button("Image", null, hud.WeaponIcons[i].transform);
			hud.WeaponAmmo[i] = Button(weapons[i] + "Ammo", null, bottom);
			// The first crosshair is named Crosshair and the others carry their number: i = 1
			// gives Crosshair2, and i = 2 gives Crosshair3. Crosshairs hang from the GUI root, not
			// from the bottom container.
			hud.WeaponCrosshair[i] = Button(i == 0 ? "Crosshair" : "Crosshair" + (i + 1), null, gui.transform);
		}
		
		hud.ButtonClick = Sound("ButtonClick", gui.transform, 0.2f);
		hud.PauseMenuPanel = Panel("PauseMenu", gui.transform);
		hud.PauseContainer = Button("PauseContainer", "PAUSED", hud.PauseMenuPanel.transform);
		hud.ResumeButton = Button("ResumeButton", "RESUME", hud.PauseMenuPanel.transform);
		hud.RestartButton = Button("RestartButton", "RESTART", hud.PauseMenuPanel.transform);
		hud.QuitToMainButton = Button("QuitToMainButton", "QUIT TO MAIN MENU", hud.PauseMenuPanel.transform);
		// The panel is filled first and then switched off together with all its children. The
		// loader's fields still point at the inactive buttons.
		hud.PauseMenuPanel.gameObject.SetActiveRecursively(false);
		
		hud.GameOverPanel = Panel("GameOverPanel", gui.transform);
		Transform results = Object("ContainerTop", hud.GameOverPanel.transform).transform;
		hud.GameOverButton = Button("GameOverButton", "GAME OVER", results);
		hud.PlayerName = Text("PlayerName", string.Empty, results);
		hud.PointText = Text("PointText", string.Empty, results);
		hud.KillsText = Text("KillsText", string.Empty, results);
		hud.RoundText = Text("RoundText", string.Empty, results);
		hud.RestartGameOver = Button("RestartGameOver", "RESTART", hud.GameOverPanel.transform);
		hud.QuitToMainGameOver = Button("QuitToMainGameOver", "MAIN MENU", hud.GameOverPanel.transform);
		// This follows the same order as the pause menu: fields set first, then the whole panel
		// switched off.
		hud.GameOverPanel.gameObject.SetActiveRecursively(false);
		
		// The message lines EZGuiMessageHandler copies, and the blood on the screen's sides
		// (clear: a message fades in by full white)
		hud.PickupShow = Engine.CreatePrefab("HitMessage");
		hud.PickupShow.AddComponent<SpriteText>().color = new Color(1f, 1f, 1f, 0f);
		hud.PickupShow2 = Engine.CreatePrefab("PickupMessage");
		hud.PickupShow2.AddComponent<SpriteText>().color = new Color(1f, 1f, 1f, 0f);
		// The blood sprites come in the order front, right, back, left, so BloodMarkers must hold
		// at least four entries.
		string[] sides = { "BloodFront", "BloodRight", "BloodBack", "BloodLeft" };
		for(int i = 0; i < sides.Length; ++i)
		{
			hud.BloodMarkers[i] = Sprite(sides[i], gui.transform).gameObject;
			hud.BloodMarkers[i].AddComponent<MeshRenderer>();
		}
		return hud;
	}
	
	/// <summary>
	/// The two sticks and the fast turn swipe, the steering schemes, and ControlManager, made after them
	/// </summary>
	private static void Controls(EZGuiContentLoader hud)
	{
		// The sticks sit at x = -10 (move, left) and x = 10 (rotate, right), both 6 below the
		// HUD's centre. Stick marks each of them for pausing itself.
		EZJoystick move = Stick("MoveStick", hud.transform, -10f);
		EZJoystick rotate = Stick("RotateStick", hud.transform, 10f);
		UIButton fastTurn = Button("FastTurnButton", null, hud.transform);
		// This gives PauseComponent to the fast turn button, reload, pause and all three
		// crosshairs. It reads the HUD's buttons, so Hud must have run first.
		Pausing(fastTurn.gameObject, hud.ReloadButton.gameObject, hud.PauseButton.gameObject, hud.WeaponCrosshair[0].gameObject,
			hud.WeaponCrosshair[1].gameObject, hud.WeaponCrosshair[2].gameObject);
		
		EZGuiController controller = hud.gameObject.AddComponent<EZGuiController>();
		// The controller holds both sticks, with move first.
		controller.joysticks = new EZJoystick[] { move, rotate };
		
		ControlFirst first = Object<ControlFirst>("ControlFirst", null);
		first.moveStick = move;
		first.rotateStick = rotate;
		first.fastTurnSwipeButton = fastTurn;
		// ControlGameloft gets only the move stick. ControlFirst gets both sticks and the fast
		// turn swipe.
		ControlGameloft gameloft = Object<ControlGameloft>("ControlGameloft", null);
		gameloft.moveStick = move;
		
		// ControlFirst is at index 0 and ControlGameloft at index 1.
		Object<ControlManager>("ControlManager", null).Controls = new ControllerBase[] { first, gameloft };
	}
	
	private static EZJoystick Stick(string name, Transform hud, float x)
	{
		// The joystick, its mesh and its image all hang from one button object, whose position is
		// local to the HUD.
		UIButton button = Button(name, null, hud);
		button.transform.localPosition = new Vector3(x, -6f, 0f);
		EZJoystick stick = button.gameObject.AddComponent<EZJoystick>();
		stick.joystick = button;
		stick.joyMeshTransform = Object(name + "Mesh", button.transform).transform;
		stick.joystickImage = Sprite(name + "Image", button.transform).transform;
		Pausing(button.gameObject);
		return stick;
	}
	
	/// <summary>
	/// Objects hidden while the game is paused
	/// </summary>
	private static void Pausing(params GameObject[] objects)
	{
		// Each object passed gets its own PauseComponent; an empty call adds nothing.
		foreach(GameObject go in objects)
		{
			go.AddComponent<PauseComponent>();
		}
	}
	
	// Screens
	
	private static void Screens(Transform gui)
	{
		// Every screen is a child of the given GUI transform. LoadingScreen.cameraScale takes the
		// guiCamera that Hud stored, so this must run after Hud.
		LevelGlobalSettings settings = Object<LevelGlobalSettings>("LevelGlobalSettings", null);
		
		settings.LoadingScreen = Object<EZLoadingScreen>("LoadingScreen", gui);
		settings.LoadingScreen.backgroundFade = Button("LoadingBackground", null, settings.LoadingScreen.transform);
		// The loading background is set to black.
		settings.LoadingScreen.backgroundFade.SetColor(Color.black);
		settings.LoadingScreen.loadFade = Button("LoadingFade", "LOADING", settings.LoadingScreen.transform);
		settings.LoadingScreen.cameraScale = guiCamera;
		
		settings.Story = Story(gui);
		
		EZNotification notification = settings.Notification = Object<EZNotification>("Notification", gui);
		notification.gameObject.AddComponent<ScaleToFitScript>();
		notification.background = Button("NotificationBackground", null, notification.transform);
		notification.caption = Button("NotificationCaption", null, notification.transform);
		notification.text = Text("NotificationText", string.Empty, notification.transform);
		notification.notificationSound = Sound("NotificationSound", notification.transform, 1f);
		
		EZNotificationsWindow window = settings.NotificationsWindow = Object<EZNotificationsWindow>("NotificationsWindow", gui);
		window.gameObject.AddComponent<ScaleToFitScript>();
		window.background = Button("NotificationsBackground", null, window.transform);
		window.text = Text("NotificationsText", string.Empty, window.transform);
		// The notifications window has a single NEXT button.
		window.buttons = new UIButton[] { Button("NextButton", "NEXT", window.transform) };
		// In the order of LevelGlobalSettings' notification titles
		string[] kinds = { "ChallengeUnlocked", "ChallengeCompleted", "AchievementEarned", "AchievementUnlocked" };
		// Both arrays are sized from kinds, so notification i and sound i always belong to the
		// same kind.
		window.notifications = new UIButton[kinds.Length];
		window.notificationSounds = new AudioSource[kinds.Length];
		for(int i = 0; i < kinds.Length; ++i)
		{
			window.notifications[i] = Button(kinds[i], null, window.transform);
			window.notificationSounds[i] = Sound(kinds[i] + "Sound", window.transform, 1f);
		}
		
		// This is the same prefab builder the main menu uses, called again for the level.
		settings.ConfirmationWindow = MenuScenes.ConfirmationWindow();
		
		// The in-game options, with the main menu's page tree; nothing in the level opens them
		EZOptionsInGame options = settings.OptionsInGame = Object<EZOptionsInGame>("OptionsInGame", gui);
		options.backButton = Button("OptionsBack", "BACK", options.transform);
		options.background = Sprite("OptionsBackground", options.transform);
		options.PlacementContainers = None();
		// The main menu's page tree is built again here, under the in-game options object.
		options.PageNode = MenuScenes.OptionsPages(options.transform);
	}
	
	/// <summary>
	/// The intro: five slides, each a picture with its typed text and a plane behind the text
	/// </summary>
	private static EZGuiStory Story(Transform gui)
	{
		EZGuiStory story = Object<EZGuiStory>("Story", gui);
		story.skipButton = Button("SkipButton", "SKIP", Object("SkipPanel", story.transform).transform);
		story.TypeWriter = Sound("TypeWriter", story.transform, 0.1f);
		story.TextBackground = Object("TextBackground", story.transform);
		story.TextBackground.AddComponent<MeshRenderer>();
		// The loop runs for the length of slideContainer, which EZGuiStory supplies. Each slide
		// gets a picture button, an AudioPlayQueue with two 2-second blank clips on the picture's
		// own AudioSource, and a text plane.
		for(int i = 0; i < story.slideContainer.Length; ++i)
		{
			Transform slide = story.slideContainer[i] = Object("Slide" + (i + 1), story.transform).transform;
			UIButton picture = Button("Background", string.Empty, slide);
			picture.gameObject.AddComponent<AudioSource>();
			picture.gameObject.AddComponent<AudioPlayQueue>().Clips = new AudioClip[] { Clip(2f), Clip(2f) };
			MeshRenderer plane = Object<MeshRenderer>("TextPlane", Object("Container", slide).transform);
			// The text plane is black at 60 percent opacity.
			plane.material.color = new Color(0f, 0f, 0f, 0.6f);
		}
		// Out of sight until LevelGlobalSettings plays it
		story.gameObject.SetActiveRecursively(false);
		return story;
	}
	
	private static void Audio()
	{
		// Music and AmbientFire get 0-length clips and loop. The other four are 1-second sounds.
		AudioController controller = Object<AudioController>("AudioController", null);
		Transform t = controller.transform;
		controller.Music = Sound("Music", t, 0f);
		controller.Music.loop = true;
		controller.AmbientFire = Sound("AmbientFire", t, 0f);
		controller.AmbientFire.loop = true;
		controller.SafeOpen = Sound("SafeOpen", t, 1f);
		controller.SafeLocked = Sound("SafeLocked", t, 1f);
		controller.CriticalHitBodyYell = Sound("CriticalHitBodyYell", t, 1f);
		controller.CriticalHitHeadYell = Sound("CriticalHitHeadYell", t, 1f);
		
		// Each of the eight package names gets its own AudioPackage, in this order, holding two
		// blank clips of 1 and 1.2 seconds.
		string[] packages = { "PlayerPain", "PlayerDeath", "ZombieHit", "ZombieDeath", "LarvaHit", "LarvaDeath", "BossHit", "BossDeath" };
		AudioManager manager = Object<AudioManager>("AudioManager", null);
		manager.Packages = new AudioManager.AudioPackage[packages.Length];
		for(int i = 0; i < packages.Length; ++i)
		{
			manager.Packages[i] = new AudioManager.AudioPackage();
			manager.Packages[i].Name = packages[i];
			manager.Packages[i].Clips = new AudioClip[] { Clip(1f), Clip(1.2f) };
		}
	}
	
	// Enemies
	
	/// <summary>
	/// A zombie prefab: the body's capsule on the root, the head above it, its clips and sounds
	/// </summary>
	private static GameObject Zombie(string name, string unit, int health, int score, float speed, int damage)
	{
		// Every zombie shares a radius of 0.35 and a height of 1.8. The movement state machine
		// holds each zombie's speed and damage.
		GameObject zombie = Enemy(name, unit, health, score, 0.35f, 1.8f);
		Clips(zombie, "walk", 1f, "attack", 0.8f, "hit", 0.4f, "death", 1.5f);
		zombie.AddComponent<EnemyHit>();
		EnemyMovementFsm movement = zombie.AddComponent<EnemyMovementFsm>();
		movement.EnemySpeed = speed;
		movement.EnemyDamage = damage;
		return zombie;
	}
	
	private static GameObject Enemy(string name, string unit, int health, int score, float radius, float height)
	{
		// The root holds the status, the mesh, the hit emitter, a body capsule with EnemyHitBody,
		// and a Head child with EnemyHitHead. Both hit components point at the same EnemyStatus.
		GameObject enemy = Engine.CreatePrefab(name);
		EnemyStatus status = enemy.AddComponent<EnemyStatus>();
		status.UnitName = unit;
		status.Health = health;
		status.Score = score;
		// Each enemy gets one diffuse and one transparent material.
		status.DiffuseMat = new Material[] { new Material() };
		status.TransMat = new Material[] { new Material() };
		status.HitEmitter = Object<ParticleEmitter>("HitEmitter", enemy.transform);
		Object<SkinnedMeshRenderer>("Mesh", enemy.transform);
		enemy.AddComponent<ListObject>();
		enemy.AddComponent<AudioSource>();
		
		CapsuleCollider body = enemy.AddComponent<CapsuleCollider>();
		body.radius = radius;
		body.height = height;
		// Centring the capsule at half its height puts its bottom on the root, so a zombie's body
		// spans 0 to 1.8.
		body.center = new Vector3(0f, height * 0.5f, 0f);
		enemy.AddComponent<EnemyHitBody>().enemyStatus = status;
		
		SphereCollider head = Object<SphereCollider>("Head", enemy.transform);
		head.radius = radius * 0.6f;
		// The head's radius is 0.6 of the body's, and its centre is one head radius above the
		// capsule's top, so it rests there. For a zombie that gives a radius of 0.21 and a centre
		// at 2.01, reaching from 1.8 to 2.22.
		head.center = new Vector3(0f, height + head.radius, 0f);
		head.gameObject.AddComponent<EnemyHitHead>().enemyStatus = status;
		return enemy;
	}
	
	/// <summary>
	/// The boss of wave 10 with its spit and its larvae, standing in the kitchen
	/// </summary>
	private static GameObject Boss()
	{
		// The boss has radius 1, height 3, 3000 health and 2000 score, and stands at (0, 0, 2).
		GameObject boss = Enemy("LarvaKing", "LarvaKing", 3000, 2000, 1f, 3f);
		boss.transform.position = new Vector3(0f, 0f, 2f);
		Clips(boss, "idle", 2f, "spit", 1f, "larvspy", 2.5f, "hit", 0.4f, "death", 3f);
		Boss script = boss.AddComponent<Boss>();
		
		// The larva is its own prefab (radius 0.25, height 0.6), and the Boss script holds on to
		// it.
		GameObject larva = Enemy("Larva", "Larva", 60, 40, 0.25f, 0.6f);
		Clips(larva, "mouthfall", 1f, "walk", 1f, "attack", 0.6f, "hit", 0.3f, "death", 1f);
		// LarvaeController shows and hides the renderers on the larva itself
		larva.AddComponent<SkinnedMeshRenderer>();
		larva.AddComponent<Larva>();
		// Dummy01 sits 0.8 ahead of the larva's root, in the larva's own space.
		Object("Dummy01", larva.transform).transform.localPosition = new Vector3(0f, 0f, 0.8f);
		script.Larva = larva;
		
		// The spit prefab gets a Rigidbody, a trigger sphere of radius 0.3, a model, and separate
		// particle systems for travel and hit.
		GameObject spit = Engine.CreatePrefab("BossSpit");
		BossSpitProjectile projectile = spit.AddComponent<BossSpitProjectile>();
		spit.AddComponent<Rigidbody>();
		SphereCollider spitCollider = spit.AddComponent<SphereCollider>();
		spitCollider.radius = 0.3f;
		spitCollider.isTrigger = true;
		projectile.Model = Object<MeshRenderer>("Model", spit.transform).gameObject;
		projectile.TravelParticleSystem = Particles("TravelParticles", spit.transform);
		projectile.HitParticleSystem = Particles("HitParticles", spit.transform);
		script.ProjectileSystem = spit;
		return boss;
	}
	
	private static GameObject Particles(string name, Transform parent)
	{
		GameObject particles = Object(name, parent);
		particles.AddComponent<ParticleEmitter>();
		particles.AddComponent<MeshRenderer>();
		return particles;
	}
	
	// Small helpers
	
	private static GameObject At(string name, Transform parent, Vector3 position)
	{
		// The world position is set after parenting, so the given coordinates are world ones and
		// the parent's position does not shift the child.
		GameObject go = Object(name, parent);
		go.transform.position = position;
		return go;
	}
	
	/// <summary>
	/// Named clips that play once, given as name, length, name, length...
	/// </summary>
	private static void Clips(GameObject go, params object[] clips)
	{
		// Arguments come in name, length pairs. Each length is unboxed with (float), so it must be
		// a float such as 2f; an int would throw InvalidCastException. An odd count throws at
		// clips[i + 1].
		Animation animation = go.AddComponent<Animation>();
		for(int i = 0; i < clips.Length; i += 2)
		{
			animation.AddClip(new AnimationClip { length = (float)clips[i + 1], wrapMode = WrapMode.Once }, (string)clips[i]);
		}
	}
	
	private static AudioClip Clip(float length)
	{
		return new AudioClip { length = length };
	}
	
	/// <summary>
	/// An audio source with a blank clip of that length (0: it plays until stopped)
	/// </summary>
	private static AudioSource Sound(string name, Transform parent, float length)
	{
		// Each sound is its own child object, named after it, carrying the AudioSource.
		AudioSource source = Object<AudioSource>(name, parent);
		source.clip = Clip(length);
		return source;
	}
	
	private static Vector3 Abs(Vector3 v)
	{
		return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
	}
}
