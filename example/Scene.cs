// The scene as Unity would load it: the main menu, the story, the game GUI, the player and two worlds,
// built in plain code with the Unity API. Art and sounds are blank placeholders (stand-in constructors).
// Screen 1280x720: every GUI object sits at viewport (0,0,0) with scale 0, and its pixelInset (textures)
// or pixelOffset (texts) places it. Other files of this partial class add the objects of their jobs (Build*Jobs).
using UnityEngine;

public static partial class Scene
{
	// the main objects, for the other parts of the scene
	static MenuManager menuMng;
	/// <summary>
	/// Assigned in BuildStory before its HistoryBtn calls, which copy it into each button;
	/// btnFreePlay, made earlier in BuildPanels, only gets it at the end of BuildStory.
	/// </summary>
	static HistoryManager historyMng;
	/// <summary>
	/// Created first thing in BuildRoots. Item, Button, Slot, the spawners and most components copy
	/// it at the moment they are built, so nothing that reads it may run before BuildRoots.
	/// </summary>
	static GuiManager guiMng;
	/// <summary>
	/// Shares guiGame with guiMng and inputCtrl. BuildRigging fills its slot arrays, and
	/// BuildSpawns appends the cooked mushrooms to its itemCtrls.
	/// </summary>
	static RigManager rigMng;
	/// <summary>
	/// Linked to guiMng in BuildRoots, then to plrCtrl and weapMng in BuildPlayer, once those
	/// exist.
	/// </summary>
	static InputControl inputCtrl;
	/// <summary>
	/// The root of all game GUI. It is deactivated in BuildRoots, so every panel built under it
	/// later stays inactive in the hierarchy; MenuManager and HistoryManager both get a reference
	/// to it.
	/// </summary>
	static GameObject guiGame;
	static GameObject player;
	/// <summary>
	/// PlayerControl and PlayerParam are created disabled in BuildPlayer and point at each other
	/// (plrCtrl.paramScr, swamperCtrl.plrCtrl).
	/// </summary>
	static PlayerControl plrCtrl;
	static PlayerParam plrParam;
	/// <summary>
	/// Added to the player after plrParam and plrCtrl. The touch controls and BuildEmptyHands read
	/// it, so BuildPlayer must run before BuildGui.
	/// </summary>
	static WeapManager weapMng;
	/// <summary>
	/// The view camera under the head. TouchRotator and MenuManager get it, and its far clip plane
	/// starts at 150.
	/// </summary>
	static Camera plrCamera;
	/// <summary>
	/// Disabled at build; it turns the sun made next to it in BuildRoots.
	/// </summary>
	static ClockControl clockCtrl;
	/// <summary>
	/// BuildBase creates it with empty ware arrays. BuildTrader in the trade job replaces both
	/// arrays, so until then the trader has nothing to offer.
	/// </summary>
	static TraderControl traderCtrl;
	/// <summary>
	/// Starts with empty arrays in BuildBase. BuildStore replaces pcpCtrl, the slot rows and
	/// startObjs, and BuildSaveJobs then appends outfits to that replaced pcpCtrl, so the save job
	/// must come after the trade job.
	/// </summary>
	static StoreControl storeCtrl;
	/// <summary>
	/// Inactive holder for templates. Its children's components stay dormant here, while
	/// Instantiate copies of these active templates come out active at the scene root.
	/// </summary>
	static Transform prefabs;
	/// <summary>
	/// Two entries: index 0 is the base at the origin and index 1 is the swamp at x = 100.
	/// guiMng.gameWorlds holds this same array object, so entries filled later by BuildWorld are
	/// visible there too.
	/// </summary>
	static GameObject[] worlds;
	/// <summary>
	/// Indexed 0 buttons, 1 jack, 2 swipe-only. BuildControls fills it and BuildMenu and
	/// BuildGuiFit read it, so BuildGui must come before both.
	/// </summary>
	static GameObject[] controlTypes;

	// templates: items the spawners copy, the monster, what a shot leaves
	static GameObject itemWater, itemCloudberry, itemFlorum, itemAlienfact, itemGold, monster;
	/// <summary>
	/// Filled in BuildPrefabs and handed to the empty hands in BuildPlayer as the same array
	/// references, so BuildPrefabs must run first; there are four holes and seven effects.
	/// </summary>
	static GameObject[] bulletHoles, hitEffects;

	// slots and the buttons that act on a selected slot
	static SlotControl[] rigSlotCtrls;
	/// <summary>
	/// Six feed and six loot slots. Together, in that order, they make guiMng.saveDataSlots.
	/// </summary>
	static SlotControl[] feedSlotCtrls;
	static SlotControl[] lootSlotCtrls;
	/// <summary>
	/// The slot buttons are made before any Slot call, because Slot copies btnClearSlot and
	/// btnCookApply into every slot, including the trade and store slots built later.
	/// </summary>
	static GuiButton btnRigSlot, btnFeedApply, btnLootSale, btnClearSlot, btnCookApply, btnTradeBuy, btnItemGet;
	/// <summary>
	/// One cost text per panel: rig, backpack, trader and store. Each slot points at the text of
	/// its own panel through costInfo.
	/// </summary>
	static GUIText rigCost, backPackCost, traderCost, storeCost;

	// texts the menu translates
	static GUIText openTraderText, openLaptopText, openChiefText, openStoreText, openReadText, noteTitleText, questHelper;
	/// <summary>
	/// Made in BuildPanels, but its historyMng can only be set in BuildStory, which creates the
	/// HistoryManager.
	/// </summary>
	static HistoryButton btnFreePlay;

	/// <summary>
	/// The 1280x720 design screen; it is also the reference resolution given to PlayerControl as
	/// shablonRes.
	/// </summary>
	static readonly Rect FullScreen = new Rect(0, 0, 1280, 720);
	/// <summary>
	/// The ground sphere's radius. Its centre sits this far below the origin, so the sphere's top
	/// is exactly at y = 0 and OnGround measures heights from that surface.
	/// </summary>
	const float GroundRadius = 1000000f;

	/// <summary>
	/// Builds the whole scene in one pass; the order of calls matters.
	/// </summary>
	public static void Build()
	{
		// The steps depend on each other. BuildRoots makes guiMng, and BuildPrefabs makes the hit
		// arrays BuildPlayer uses. BuildPlayer makes the plrParam that BuildGui fills. BuildGui
		// makes controlTypes and texts BuildMenu needs, and BuildWorlds makes the world 0 that
		// BuildBase uses.
		BuildRoots();
		BuildPrefabs();
		BuildPlayer();
		BuildGui();
		BuildWorlds();
		BuildBase();
		BuildMenu();
		BuildStory();
		// A partial void method with no implementing declaration is removed by the C# compiler
		// along with its calls, so any job without a body costs nothing. World jobs must precede
		// trade, which looks up the forage mushrooms; trade must precede save, which appends to
		// the store array trade replaces.
		BuildItemJobs();
		BuildMenuJobs();
		BuildWorldJobs();
		BuildQuestJobs();
		BuildCampJobs();
		BuildTradeJobs();
		BuildCombatJobs();
		BuildHazardJobs();
		BuildFishingJobs();
		BuildSaveJobs();
	}

	// other files of this partial class add the objects of their jobs here
	static partial void BuildItemJobs();
	static partial void BuildMenuJobs();
	static partial void BuildWorldJobs();
	static partial void BuildTradeJobs();
	static partial void BuildQuestJobs();
	static partial void BuildCampJobs();
	static partial void BuildCombatJobs();
	static partial void BuildHazardJobs();
	static partial void BuildFishingJobs();
	static partial void BuildSaveJobs();

	// ---------- roots: game GUI manager, prefab holder, pools, ground, clock ----------

	static void BuildRoots()
	{
		// the game GUI; it comes up when the story ends or a game is resumed
		guiGame = Obj("GuiGame", null);
		// GuiManager, RigManager and InputControl share one object and get cross references both
		// ways below.
		guiMng = guiGame.AddComponent<GuiManager>();
		rigMng = guiGame.AddComponent<RigManager>();
		// Disabled, so Unity sends it no Update until some other code enables it.
		rigMng.enabled = false;
		rigMng.guiMng = guiMng;
		inputCtrl = guiGame.AddComponent<InputControl>();
		inputCtrl.guiMng = guiMng;
		guiMng.rigMng = rigMng;
		guiMng.inputCtrl = inputCtrl;
		// Deactivated after its components are wired, so their Awake and Start wait until the menu
		// or story activates the game GUI.
		guiGame.SetActive(false);

		// templates for Instantiate; the holder stays inactive, the templates themselves are active
		// so that their copies are (as Unity prefabs)
		prefabs = Obj("Prefabs", null).transform;
		// Objects made under it with Obj or Item become inactive in the hierarchy, including the
		// monster and the informer template.
		prefabs.gameObject.SetActive(false);

		// Inactive as well. The cooked mushrooms parented here by BuildSpawns stay dormant until
		// some script takes them out.
		guiMng.pools = Obj("Pools", null);
		guiMng.pools.SetActive(false);
		guiMng.questsFree = Obj("QuestsFree", null);
		guiMng.questsFree.SetActive(false);

		// the ground: one large solid sphere whose top is at y = 0
		GameObject ground = Obj("Ground", null);
		ground.tag = "Ground";
		SphereCollider groundCol = ground.AddComponent<SphereCollider>();
		groundCol.radius = GroundRadius;
		// Worked example: the centre is (0, -1000000, 0) and the radius is 1000000, so the
		// sphere's highest point is (0, 0, 0).
		groundCol.center = new Vector3(0, -GroundRadius, 0);

		// game time and the sun
		GameObject sun = Obj("Sun", null, new Vector3(0, 100, 0));
		// A light 100 above the origin; the clock below holds its transform.
		sun.AddComponent<Light>();
		GameObject clock = Obj("Clock", null);
		clockCtrl = clock.AddComponent<ClockControl>();
		// Off like the other managers; it gets the sun and is registered with guiMng.
		clockCtrl.enabled = false;
		clockCtrl.sun = sun.transform;
		guiMng.clockCtrl = clockCtrl;
	}

	// ---------- prefabs: small templates the scripts instantiate ----------

	static void BuildPrefabs()
	{
		// Food gets rigId "Feed" and a number string in its ammoType slot. The fifth argument is
		// the price, here 20.
		itemWater = Item("Feed Water", ItemType.Food, "Feed", "30", 20, "Bottle of water.", "Бутылка воды.").gameObject;
		itemCloudberry = Item("Feed Cloudberry", ItemType.Food, "Feed", "10", 15, "Cloudberry.", "Морошка.").gameObject;
		itemFlorum = Item("Loot Florum", ItemType.Loot, "", "", 150, "Florum, a strange plant.", "Флорум, странное растение.").gameObject;
		// Tags set on templates carry over to every Instantiate copy of them.
		itemFlorum.tag = "Florum";
		itemAlienfact = Item("Loot Alienfact", ItemType.Loot, "", "", 300, "Alienfact.", "Артефакт.").gameObject;
		itemAlienfact.tag = "Allienfact";

		// hidden gold: dug out with the spade (PrizeControl)
		itemGold = Item("Loot Gold", ItemType.Loot, "", "", 500, "Gold.", "Золото.").gameObject;
		// Halves the trigger radius Item gives every pickup.
		itemGold.GetComponent<SphereCollider>().radius = 0.5f;
		// The trade copy of this template loses this component again in GoldKind, so only the
		// world gold carries it.
		PrizeControl prize = itemGold.AddComponent<PrizeControl>();
		// Two empty children of the gold item, each with a Renderer, held by PrizeControl as model
		// and marker.
		prize.render = Obj("Model", itemGold.transform).AddComponent<Renderer>();
		prize.marker = Obj("Marker", itemGold.transform).AddComponent<Renderer>();

		// a monster template: left inactive (its copies too) until the monsters are wired
		monster = Obj("Monster", prefabs);
		// Inactive itself as well as under prefabs, so copies of it start inactive too.
		monster.SetActive(false);
		monster.tag = "Body";
		// Layer 9 is the one weapMng.noiseMask selects, and it is not among the layers hitMask
		// leaves out.
		monster.layer = 9;
		EnemyControl enemy = monster.AddComponent<EnemyControl>();
		// Item places the loot under prefabs; reparenting it under the monster makes every monster
		// copy carry its own loot, which the trade job also lists as a loot kind.
		enemy.lootScr = Item("Loot Meat", ItemType.Loot, "", "", 10, "Meat.", "Мясо.");
		enemy.lootScr.transform.SetParent(monster.transform, false);

		// what a shot leaves: bullet holes (wood, metal, stone, ground) and hit effects
		string[] holes = { "Hole Wood", "Hole Metall", "Hole Stone", "Hole Ground" };
		bulletHoles = new GameObject[holes.Length];
		for (int i = 0; i < holes.Length; i++)
		{
			bulletHoles[i] = Obj(holes[i], prefabs);
		}
		string[] effects = { "Efx Blood", "Efx Wood", "Efx Metall", "Efx Stone", "Efx Ground", "Efx Water", "Efx Gold" };
		hitEffects = new GameObject[effects.Length];
		for (int i = 0; i < effects.Length; i++)
		{
			hitEffects[i] = Obj(effects[i], prefabs);
		}
	}

	// an item to pick up: a trigger sphere with PicupControl (guiMng is set by the spawner)
	static PicupControl Item(string name, ItemType type, string rigId, string ammoType, int cost, string infoEn, string infoRu)
	{
		// Every item template lives under the inactive prefabs holder.
		GameObject go = Obj(name, prefabs);
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.isTrigger = true;
		// A one-unit trigger sphere, so the player is detected on contact without being blocked.
		col.radius = 1f;
		PicupControl pcp = go.AddComponent<PicupControl>();
		// The default type; the trade copies overwrite it with Real or Store.
		pcp.picupType = PicupType.Common;
		pcp.itemType = type;
		pcp.rigId = rigId;
		pcp.ammoType = ammoType;
		pcp.itemCost = cost;
		// The icon is named after the item, for example "Icon Feed Water"; the birch mushroom in
		// BuildWorld follows the same pattern.
		pcp.icon = Tex("Icon " + name);
		pcp.itemInfoEn = infoEn;
		pcp.itemInfoRu = infoRu;
		// Set here for every template, so copies that do not pass through a spawner still hold it.
		pcp.guiMng = guiMng;
		return pcp;
	}

	// ---------- the player ----------

	static void BuildPlayer()
	{
		// The start height 0.4 equals the CharacterController radius below.
		player = Obj("Player", null, new Vector3(0, 0.4f, 0));
		player.tag = "Player";
		// Layer 12 is left out of weapMng.hitMask and is the only layer a teleport's scanMask
		// selects.
		player.layer = 12;
		Transform p = player.transform;
		CharacterController mover = player.AddComponent<CharacterController>();
		mover.radius = 0.4f;

		// enabled by GuiManager.StartGame; PlayerParam starts first: it keeps the base position before a saved one is set
		plrParam = player.AddComponent<PlayerParam>();
		plrParam.enabled = false;
		plrCtrl = player.AddComponent<PlayerControl>();
		plrCtrl.enabled = false;
		weapMng = player.AddComponent<WeapManager>();
		weapMng.enabled = false;

		// the head turns up and down, the body (the player himself) left and right
		Transform head = Obj("Head", p, new Vector3(0, 1.2f, 0)).transform;
		GameObject kamera = Obj("Kamera", head);
		kamera.tag = "MainCamera";
		plrCamera = kamera.AddComponent<Camera>();
		// Matches render box 0 (150 of 150, 300, 600), which the settings marker starts on.
		plrCamera.farClipPlane = 150;
		// One unit in front of the camera, following its turns.
		Transform camTarget = Obj("CamTarget", kamera.transform, new Vector3(0, 0, 1)).transform;

		// weapons: WeaponsRoot swings on a change, MasterAnim holds a root per rig slot "0".."6"
		Transform weaponsRoot = Obj("WeaponsRoot", kamera.transform).transform;
		GameObject masterObj = Obj("MasterAnim", weaponsRoot);
		Animation masterAnim = masterObj.AddComponent<Animation>();
		AddClip(masterAnim, "Idle", 2f);
		AddClip(masterAnim, "Run", 0.8f);
		AddClip(masterAnim, "Walk", 1.2f);
		// Seven roots, "0" to "6". The rig slots have rigId 1 to 6, which lines them up with roots
		// 1 to 6; only root 0, the empty hands, starts active.
		Transform[] weaponRoots = new Transform[7];
		for (int i = 0; i < weaponRoots.Length; i++)
		{
			weaponRoots[i] = Obj(i.ToString(), masterObj.transform).transform;
			weaponRoots[i].gameObject.SetActive(i == 0);
		}
		BuildEmptyHands(weaponRoots[0]);

		// distance and arrow to the world's base
		Transform distRoot = Obj("DistRoot", p, new Vector3(0, 1.2f, 0)).transform;
		TextMesh distText = Obj("DistText", distRoot, new Vector3(0, 0.3f, 1)).AddComponent<TextMesh>();
		GameObject baseArrow = Obj("BaseArrow", distRoot, new Vector3(0, 0.2f, 1));
		baseArrow.SetActive(false);

		// the swamp overlay control, on while the player is in water
		GameObject swamper = Obj("Swamper", p);
		SwamperControl swamperCtrl = swamper.AddComponent<SwamperControl>();
		swamperCtrl.plrCtrl = plrCtrl;
		swamperCtrl.guiMng = guiMng;
		swamper.SetActive(false);

		// the map camera above the player and the bio scanner's marker
		GameObject mapObj = Obj("MapCamera", p, new Vector3(0, 60, 0));
		// Turned 90 degrees about x to look straight down from 60 above the player. With a far
		// plane of 100 it sees 40 below the player's feet, which covers the ground.
		mapObj.transform.localEulerAngles = new Vector3(90, 0, 0);
		Camera mapCamera = mapObj.AddComponent<Camera>();
		mapCamera.farClipPlane = 100;
		mapCamera.enabled = false;
		// Halfway between the map camera and the player; it starts hidden.
		GameObject mapMarker = Obj("MapMarker", p, new Vector3(0, 30, 0));
		mapMarker.SetActive(false);

		// Each source gets a clip of the same name and length from Sound.
		AudioSource steepSound = Sound("StepSound", p, 0.5f);
		AudioSource damageSound = Sound("DamageSound", p, 1f);
		AudioSource weapSound = Sound("WeapSound", p, 0.5f);

		plrCtrl.guiMng = guiMng;
		plrCtrl.mover = mover;
		plrCtrl.body = p;
		plrCtrl.head = head;
		plrCtrl.camTarget = camTarget;
		plrCtrl.distRoot = distRoot;
		plrCtrl.distText = distText;
		plrCtrl.baseArrow = baseArrow.transform;
		plrCtrl.shablonRes = new Vector2(FullScreen.width, FullScreen.height);
		// These equal swipe box 0 (0.5, 0.35), the box the swipe marker starts on.
		plrCtrl.rotateHor = 0.5f;
		plrCtrl.rotateVer = 0.35f;
		plrCtrl.swamper = swamper;
		plrCtrl.swamperCtrl = swamperCtrl;
		plrCtrl.steepSound = steepSound;
		plrCtrl.steeps = new AudioClip[] { Clip("Step 0", 0.4f), Clip("Step 1", 0.4f) };
		plrCtrl.weapMng = weapMng;
		plrCtrl.paramScr = plrParam;

		plrParam.guiMng = guiMng;
		plrParam.kamera = kamera.transform;
		plrParam.weapon = weaponsRoot;
		plrParam.damageSound = damageSound;
		// Two reds, one twice as opaque as the other.
		plrParam.stateColors = new Color[] { new Color(1, 0, 0, 0.15f), new Color(1, 0, 0, 0.3f) };
		// Three condition colours, green, yellow and red, in that order.
		plrParam.condColors = new Color[] { Color.green, Color.yellow, Color.red };
		// 0 clear, 1 hit, 2 death, 3 therapy
		plrParam.hudColors = new Color[] { new Color(0, 0, 0, 0), new Color(1, 0, 0, 0.5f), new Color(0, 0, 0, 0.6f), new Color(0, 1, 0, 0.3f) };
		plrParam.damageClips = new AudioClip[] { Clip("Death", 2f), Clip("Damage 1", 0.5f), Clip("Damage 2", 0.5f), Clip("Heart", 1f) };
		plrParam.feedClips = new AudioClip[] { Clip("Drink", 1f), Clip("Eat", 1f), Clip("Bandage", 1f), Clip("Inject", 1f) };

		// hits all but the player (12) and Ignore Raycast (2); noise calls the monsters (9)
		weapMng.hitMask = (LayerMask)(~((1 << 12) | (1 << 2)));
		weapMng.noiseMask = (LayerMask)(1 << 9);
		weapMng.guiMng = guiMng;
		weapMng.plrCtrl = plrCtrl;
		weapMng.worldCam = kamera.transform;
		weapMng.weaponsRoot = weaponsRoot;
		weapMng.masterAnim = masterAnim;
		weapMng.weapSound = weapSound;
		weapSound.clip = Clip("Weapon Change", 0.5f);
		weapMng.weaponRoots = weaponRoots;
		// Two ammo names. ammoSum and slotCtrl are sized from this array, so index i of each
		// refers to the same ammo.
		weapMng.ammoStock = new string[] { "Ammo Pistol", "Ammo Gun" };
		weapMng.ammoSum = new int[weapMng.ammoStock.Length];
		weapMng.slotCtrl = new SlotControl[weapMng.ammoStock.Length];
		// Empty to begin with; the hands are built into root 0 rather than listed here.
		weapMng.weaponItems = new GameObject[0];

		guiMng.player = player;
		guiMng.plrCtrl = plrCtrl;
		guiMng.plrParam = plrParam;
		guiMng.weapMng = weapMng;
		// guiMng.weaponsRoot is the MasterAnim object, while weapMng.weaponsRoot is its parent
		// WeaponsRoot: same field name, different transforms.
		guiMng.plrCam = kamera.transform;
		guiMng.weaponsRoot = masterObj.transform;
		guiMng.weaponRoots = weaponRoots;
		guiMng.mapCamera = mapCamera;
		guiMng.mapMarker = mapMarker;
		inputCtrl.plrCtrl = plrCtrl;
		inputCtrl.weapMng = weapMng;
	}

	// the empty hands in weapon root 0
	static void BuildEmptyHands(Transform root)
	{
		GameObject hands = Obj("EmptyWp", root);
		WeapControl weap = hands.AddComponent<WeapControl>();
		weap.weaponType = WeaponType.Empty;
		// Set to string.Empty, so the hands use no ammo name from weapMng.ammoStock.
		weap.ammoType = string.Empty;
		weap.weapMng = weapMng;
		weap.flash = Obj("Flash", hands.transform).AddComponent<Renderer>();
		// The flash is a Renderer child that starts switched off.
		weap.flash.enabled = false;
		weap.sound = hands.AddComponent<AudioSource>();
		// Index 0 is the punch and index 1 the reload; the animation clips Fire0 and Reload
		// follow.
		weap.sounds = new AudioClip[] { Clip("Punch", 0.3f), Clip("Reload", 1f) };
		weap.weaponAnim = hands.AddComponent<Animation>();
		AddClip(weap.weaponAnim, "Fire0", 0.3f);
		AddClip(weap.weaponAnim, "Reload", 1f);
		// The same arrays BuildPrefabs made, not copies.
		weap.bulletHoles = bulletHoles;
		weap.hitEffects = hitEffects;
	}

	// ---------- the game GUI ----------

	static void BuildGui()
	{
		Transform g = guiGame.transform;

		guiMng.click = Sound("Click", g, 0.2f);
		// The clip lengths in seconds: 120 for music, 60 for ambient sound.
		guiMng.Music = Sound("Music", g, 120f);
		guiMng.ambient = Sound("Ambient", g, 60f);
		guiMng.rigSound = Sound("RigSound", g, 0.5f);
		guiMng.chiefSound = Sound("ChiefSound", g, 1f);
		guiMng.laptopSound = Sound("LaptopSound", g, 1f);
		guiMng.traderSound = Sound("TraderSound", g, 1f);
		guiMng.storageSound = Sound("StorageSound", g, 1f);
		// Each pair is in open or hello order first, then close or bye.
		guiMng.doorClips = new AudioClip[] { Clip("Door Open", 1f), Clip("Door Close", 1f) };
		guiMng.chiefClips = new AudioClip[] { Clip("Chief Hello", 1f), Clip("Chief Bye", 1f) };
		guiMng.laptopClips = new AudioClip[] { Clip("Laptop On", 1f), Clip("Laptop Off", 1f) };
		guiMng.traderClips = new AudioClip[] { Clip("Trader Hello", 1f), Clip("Trader Bye", 1f) };
		guiMng.storageClips = new AudioClip[] { Clip("Storage Open", 1f), Clip("Storage Close", 1f) };

		guiMng.chiefIcon = Tex("Chief Icon");
		guiMng.laptopIcon = Tex("Laptop Icon");
		guiMng.selectorRed = Tex("Selector Red");
		guiMng.selectorYelow = Tex("Selector Yellow");
		// 0 aborting, 1 item set, 2 pick up, 3 sleep, 4 door, 5 set fire, 6 cook
		guiMng.rigTextures = new Texture[] { Tex("Btn Aborting"), Tex("Btn ItemSet"), Tex("Btn Picup"), Tex("Btn Sleep"), Tex("Btn Door"), Tex("Btn SetFire"), Tex("Btn Cook") };
		// 0 action, 1 warning, 2 the chief
		guiMng.textColors = new Color[] { Color.white, Color.red, Color.yellow };

		// full-screen overlays
		guiMng.sleepHud = Hud("SleepHud", g);
		guiMng.transHud = Hud("TransHud", g);
		guiMng.deathHud = Hud("DeathHud", g);
		guiMng.swampHud = Hud("SwampHud", g);
		plrParam.damageHud = Hud("DamageHud", g);
		plrParam.therapyHud = Hud("TherapyHud", g);
		// Built with Gui rather than Hud, so it stays visible and opaque.
		guiMng.startHud = Gui("StartHud", g, FullScreen).gameObject;

		// the end of the trial
		guiMng.demoFon = Gui("DemoFon", g, FullScreen).gameObject;
		guiMng.demoText = Text("DemoText", guiMng.demoFon.transform, 340, 450, "");
		// MenuBtn copies menuMng, which is still null here because BuildMenu runs later; BuildMenu
		// sets it on this button afterwards.
		MenuButton close = MenuBtn("Close", guiMng.demoFon.transform, new Rect(565, 100, 150, 60));
		guiMng.closeButton = close.gameObject;
		guiMng.closeButton.SetActive(false);
		guiMng.demoFon.SetActive(false);

		// BuildRigging uses rigTextures from above, and BuildPanels must create btnFreePlay before
		// BuildStory wires it.
		BuildHud(g);
		BuildControls(g);
		BuildFastRig(g);
		BuildRigging(g);
		BuildPanels(g);
		BuildInformer();
	}

	// the player's HUD: condition, weapon text, action texts, state icons and bars
	static void BuildHud(Transform g)
	{
		GameObject guiPlayer = Obj("GuiPlayer", g);
		Transform h = guiPlayer.transform;
		guiMng.guiPlayer = guiPlayer;

		GameObject healthInfo = Obj("HealthInfo", h);
		guiMng.healthInfo = healthInfo;
		// Background, frame and bar share one rectangle and are drawn on top of each other.
		plrParam.condFon = Gui("CondFon", healthInfo.transform, new Rect(20, 670, 300, 30));
		plrParam.condRam = Gui("CondRam", healthInfo.transform, new Rect(20, 670, 300, 30));
		plrParam.condBar = Gui("CondBar", healthInfo.transform, new Rect(20, 670, 300, 30));
		// The 300-wide bar starts at x 20 and ends at 320, so the value text starts 10 px to its
		// right.
		plrParam.condText = Text("CondText", healthInfo.transform, 330, 695, "100");

		GameObject bulletInfo = Obj("BulletInfo", h);
		guiMng.bulletInfo = bulletInfo;
		weapMng.textWeap = Text("TextWeap", bulletInfo.transform, 1120, 700, "");
		weapMng.textWeap.enabled = false;
		// Worked example: a 20 px square at (630, 350) is centred at (640, 360), the middle of the
		// 1280x720 screen.
		weapMng.croshair = Gui("Croshair", h, new Rect(630, 350, 20, 20)).gameObject;
		weapMng.croshair.SetActive(false);

		guiMng.itemType = Text("ItemType", h, 900, 470, "");
		guiMng.questerType = Text("QuesterType", h, 640, 700, "");
		// Kept in a static field so BuildMenu can hand it to the menu for translation.
		questHelper = Text("QuestHelper", h, 20, 640, "");

		// state icons, shown by PlayerParam while a state is high
		GameObject stateIcons = Obj("StateIcons", h);
		guiMng.stateIcons = stateIcons;
		// StateIcon places icon i at x = 20 + i * 45, so the seventh, index 6, runs from 290 to
		// 330.
		plrParam.drying = StateIcon("Drying", stateIcons.transform, 0);
		plrParam.hunger = StateIcon("Hunger", stateIcons.transform, 1);
		plrParam.freeze = StateIcon("Freeze", stateIcons.transform, 2);
		plrParam.bleeding = StateIcon("Bleeding", stateIcons.transform, 3);
		plrParam.poison = StateIcon("Poison", stateIcons.transform, 4);
		plrParam.anomaly = StateIcon("Anomaly", stateIcons.transform, 5);
		plrParam.mental = StateIcon("Mental", stateIcons.transform, 6);

		// the med scanner's states panel: health line and five state columns
		GameObject statesPanel = Obj("StatesPanel", h);
		guiMng.statesPanel = statesPanel;
		Transform s = statesPanel.transform;
		// Each frame and its bar share a rectangle. The five columns stand 40 px apart, from x 560
		// to 720.
		plrParam.healthRam = Gui("HealthRam", s, new Rect(340, 680, 200, 14));
		plrParam.healthBar = Gui("HealthBar", s, new Rect(340, 680, 200, 14));
		plrParam.dryingRam = Gui("DryingRam", s, new Rect(560, 560, 20, 100));
		plrParam.dryingBar = Gui("DryingBar", s, new Rect(560, 560, 20, 100));
		plrParam.hungerRam = Gui("HungerRam", s, new Rect(600, 560, 20, 100));
		plrParam.hungerBar = Gui("HungerBar", s, new Rect(600, 560, 20, 100));
		plrParam.freezeRam = Gui("FreezeRam", s, new Rect(640, 560, 20, 100));
		plrParam.freezeBar = Gui("FreezeBar", s, new Rect(640, 560, 20, 100));
		plrParam.bleedingRam = Gui("BleedingRam", s, new Rect(680, 560, 20, 100));
		plrParam.bleedingBar = Gui("BleedingBar", s, new Rect(680, 560, 20, 100));
		plrParam.poisonRam = Gui("PoisonRam", s, new Rect(720, 560, 20, 100));
		plrParam.poisonBar = Gui("PoisonBar", s, new Rect(720, 560, 20, 100));
		// Hidden until something turns it on.
		statesPanel.SetActive(false);
	}

	static GUITexture StateIcon(string name, Transform parent, int index)
	{
		GUITexture icon = Gui(name, parent, new Rect(20 + index * 45, 610, 40, 40));
		// Icons start inactive.
		icon.gameObject.SetActive(false);
		return icon;
	}

	// the controls: touch zones and control types, the menu and action buttons
	static void BuildControls(Transform g)
	{
		GameObject guiControl = Obj("GuiControl", g);
		Transform c = guiControl.transform;
		guiMng.guiControl = guiControl;

		// swipe turns the view outside the zones (the screen centre stays free)
		GameObject rotatorObj = Obj("TouchRotator", c);
		TouchRotator rotator = rotatorObj.AddComponent<TouchRotator>();
		rotator.plrCtrl = plrCtrl;
		rotator.worldCam = plrCamera;
		// Created with no parent, at the scene root, not under the GUI.
		rotator.aimTarget = Obj("AimTarget", null).transform;
		rotator.swype = Tex("Swype");
		rotator.fastFire = Tex("FastFire");
		// Two 420x300 zones in the lower corners leave x 420 to 860 between them free.
		rotator.zoneLeft = Gui("ZoneLeft", rotatorObj.transform, new Rect(0, 0, 420, 300));
		rotator.zoneRight = Gui("ZoneRight", rotatorObj.transform, new Rect(860, 0, 420, 300));
		rotator.zoneFast = Gui("ZoneFast", rotatorObj.transform, new Rect(1080, 520, 200, 200));
		rotator.btnSwitch = Gui("BtnSwitch", rotatorObj.transform, new Rect(1180, 320, 80, 80));
		// The switch starts showing the swipe texture; fastFire is the other one the rotator
		// holds.
		rotator.btnSwitch.texture = rotator.swype;

		// control type 0: buttons
		GameObject autoObj = Obj("TouchAuto", c);
		TouchAuto touchAuto = autoObj.AddComponent<TouchAuto>();
		touchAuto.plrCtrl = plrCtrl;
		touchAuto.weapMng = weapMng;
		touchAuto.btnRun = Gui("BtnRun", autoObj.transform, new Rect(40, 200, 80, 80));
		touchAuto.btnWalk = Gui("BtnWalk", autoObj.transform, new Rect(40, 110, 80, 80));
		touchAuto.btnBack = Gui("BtnBack", autoObj.transform, new Rect(40, 20, 80, 80));
		touchAuto.btnJump = Gui("BtnJump", autoObj.transform, new Rect(1000, 110, 80, 80));
		touchAuto.btnFire = Gui("BtnFire", autoObj.transform, new Rect(1160, 110, 100, 100));
		touchAuto.btnReload = Gui("BtnReload", autoObj.transform, new Rect(1000, 20, 80, 80));

		// control type 1 (the default): a jack
		GameObject jackObj = Obj("TouchJack", c);
		Transform j = jackObj.transform;
		TouchJack touchJack = jackObj.AddComponent<TouchJack>();
		touchJack.plrCtrl = plrCtrl;
		touchJack.weapMng = weapMng;
		touchJack.fonJack = Gui("FonJack", j, new Rect(40, 20, 120, 260));
		// The move rows stand 60 px apart (210, 150, 90, 30). The main and visual jack start on
		// the "none" row at 90.
		touchJack.moveRun = Gui("MoveRun", j, new Rect(60, 210, 80, 60));
		touchJack.moveWalk = Gui("MoveWalk", j, new Rect(60, 150, 80, 60));
		touchJack.moveNone = Gui("MoveNone", j, new Rect(60, 90, 80, 60));
		touchJack.moveBack = Gui("MoveBack", j, new Rect(60, 30, 80, 60));
		touchJack.markRun = Gui("MarkRun", j, new Rect(60, 210, 80, 60));
		touchJack.markWalk = Gui("MarkWalk", j, new Rect(60, 150, 80, 60));
		touchJack.markNone = Gui("MarkNone", j, new Rect(60, 90, 80, 60));
		touchJack.markBack = Gui("MarkBack", j, new Rect(60, 30, 80, 60));
		touchJack.mainJack = Gui("MainJack", j, new Rect(60, 90, 80, 60));
		touchJack.visualJack = Gui("VisualJack", j, new Rect(60, 90, 80, 60));
		touchJack.btnJump = Gui("BtnJump", j, new Rect(1000, 110, 80, 80));
		touchJack.btnFire = Gui("BtnFire", j, new Rect(1160, 110, 100, 100));
		touchJack.btnReload = Gui("BtnReload", j, new Rect(1000, 20, 80, 80));

		// control type 2: no move buttons, the view by swipe only
		GameObject freeObj = Obj("TouchFree", c);
		controlTypes = new GameObject[] { autoObj, jackObj, freeObj };

		// menu buttons; the zone buttons replace BtnInv at its place
		guiMng.openRigging = Button("BtnInv", c, new Rect(20, 560, 80, 80)).gameObject;
		guiMng.openTrader = Button("OpenTrader", c, new Rect(20, 560, 80, 80)).gameObject;
		// Each label sits 10 px to the right of its 80-wide button and is its child, so hiding the
		// button hides the label.
		openTraderText = Text("OpenTraderText", guiMng.openTrader.transform, 110, 600, "");
		guiMng.openTrader.SetActive(false);
		guiMng.openLaptop = Button("OpenLaptop", c, new Rect(20, 560, 80, 80)).gameObject;
		openLaptopText = Text("OpenLaptopText", guiMng.openLaptop.transform, 110, 600, "");
		guiMng.openLaptop.SetActive(false);
		guiMng.openStore = Button("OpenStore", c, new Rect(20, 560, 80, 80)).gameObject;
		openStoreText = Text("OpenStoreText", guiMng.openStore.transform, 110, 600, "");
		guiMng.openStore.SetActive(false);
		guiMng.openQuester = Button("OpenQuester", c, new Rect(20, 560, 80, 80)).gameObject;
		openChiefText = Text("OpenChiefText", guiMng.openQuester.transform, 110, 600, "");
		guiMng.openQuester.SetActive(false);
		// Neither button is kept in a field; only their names tell them apart.
		Button("BtnRig", c, new Rect(120, 560, 80, 80));
		Button("BtnPause", c, new Rect(220, 560, 80, 80));

		// action buttons, shown near things
		guiMng.actionPicup = Button("ActionPicup", c, new Rect(1000, 340, 100, 100)).gameObject;
		// Shows the "pick up" texture, entry 2 of rigTextures.
		guiMng.actionPicup.GetComponent<GUITexture>().texture = guiMng.rigTextures[2];
		guiMng.actionPicup.SetActive(false);
		// Its 100 px box ends at x 980, just left of the pick-up button at 1000.
		guiMng.openRead = Button("OpenRead", c, new Rect(880, 340, 100, 100)).gameObject;
		openReadText = Text("OpenReadText", guiMng.openRead.transform, 880, 450, "");
		guiMng.openRead.SetActive(false);
	}

	// the fast weapon menu
	static void BuildFastRig(Transform g)
	{
		GameObject guiFastRig = Obj("GuiFastRig", g);
		guiMng.guiFastRig = guiFastRig;
		string[] names = { "FastKnife", "FastPistol", "FastGun", "FastSpade", "FastDevice", "FastDetector" };
		for (int i = 0; i < names.Length; i++)
		{
			// Six buttons 100 px apart, from x 300 to 800.
			Button(names[i], guiFastRig.transform, new Rect(300 + i * 100, 560, 80, 80));
		}
		guiFastRig.SetActive(false);
	}

	// the inventory: rig slots, backpack (feed and loot slots) and their buttons
	static void BuildRigging(Transform g)
	{
		GameObject guiRigging = Obj("GuiRigging", g);
		Transform r = guiRigging.transform;
		guiMng.guiRigging = guiRigging;

		guiMng.selectorRigging = Gui("SelectorRigging", r, new Rect(100, 480, 80, 80));
		// The rig selector starts hidden with the yellow texture; Slot makes it every slot's
		// default selector.
		guiMng.selectorRigging.texture = guiMng.selectorYelow;
		guiMng.selectorRigging.enabled = false;
		guiMng.closeRigging = Button("CloseInv", r, new Rect(1150, 650, 110, 50)).gameObject;
		// Same name as the inventory close button, 60 px lower and hidden.
		guiMng.closeCook = Button("CloseInv", r, new Rect(1150, 590, 110, 50)).gameObject;
		guiMng.closeCook.SetActive(false);
		// save and back to the menu
		GuiButton exitMenu = Button("ExitMenu", r, new Rect(-70, 20, 140, 50));
		// Unlike the other GUI objects this one is moved to viewport x 0.5. With the inset from
		// -70 to 70, the 140 px button is centred at screen x 640.
		exitMenu.transform.localPosition = new Vector3(0.5f, 0, 0);
		guiMng.exitGame = exitMenu.gameObject;
		guiMng.saveButton = exitMenu.transform;

		// rigging: the rig slots "1".."6", named as the items' rigId
		GameObject rigging = Obj("Rigging", r);
		Transform rg = rigging.transform;
		guiMng.rigging = rigging;
		guiMng.riggingInfo = Text("RiggingInfo", rg, 100, 440, "");
		rigCost = Text("RigCost", rg, 720, 600, "");
		rigCost.enabled = false;
		guiMng.goToBack = Button("GoToBack", rg, new Rect(100, 330, 140, 50)).gameObject;
		// Starts showing entry 0 of rigTextures.
		btnRigSlot = Button("Aborting", rg, new Rect(260, 330, 140, 50));
		btnRigSlot.GetComponent<GUITexture>().texture = guiMng.rigTextures[0];
		guiMng.rigButton = btnRigSlot.gameObject;
		guiMng.scanerBio = Gui("ScanerBio", rg, new Rect(720, 480, 60, 60));
		guiMng.scanerBio.enabled = false;
		guiMng.scanerMed = Gui("ScanerMed", rg, new Rect(790, 480, 60, 60));
		guiMng.scanerMed.enabled = false;
		// Covers the rig row: the six slots run from x 100 to 680 at y 480, and the fader spans 90
		// to 690 and 470 to 570.
		guiMng.rigFader = Gui("RigFader", rg, new Rect(90, 470, 600, 100)).gameObject;
		guiMng.rigFader.SetActive(false);

		// backpack: feed and loot slots, money and slot limit
		GameObject backPack = Obj("BackPack", r);
		Transform bp = backPack.transform;
		guiMng.backPack = backPack;
		guiMng.backPackInfo = Text("BackPackInfo", bp, 100, 370, "");
		backPackCost = Text("BackPackCost", bp, 720, 600, "");
		backPackCost.enabled = false;
		guiMng.goToRigg = Button("GoToRigg", bp, new Rect(100, 280, 140, 50)).gameObject;
		btnFeedApply = Button("FeedApply", bp, new Rect(260, 280, 140, 50));
		guiMng.feedApply = btnFeedApply.gameObject;
		btnLootSale = Button("LootSale", bp, new Rect(420, 280, 140, 50));
		guiMng.lootSale = btnLootSale.gameObject;
		guiMng.lootSale.SetActive(false);
		btnClearSlot = Button("ClearSlot", bp, new Rect(580, 280, 140, 50));
		guiMng.clearSlot = btnClearSlot.gameObject;
		guiMng.clearSlot.SetActive(false);
		btnCookApply = Button("CookApply", bp, new Rect(740, 280, 140, 50));
		guiMng.cookApply = btnCookApply.gameObject;
		guiMng.cookApply.SetActive(false);
		rigMng.plrMoney = Text("PlrMoney", bp, 720, 680, "0");
		// Starts at "1", matching the sumLimit of 1 that Slot gives every slot; the trade
		// backpacks use 3 and 5.
		rigMng.slotLimit = Text("SlotLimit", bp, 900, 680, "1");
		// Covers the feed row (y 520, x 100 to 630); the loot fader below covers the loot row at y
		// 400.
		guiMng.feedFader = Gui("FeedFader", bp, new Rect(90, 510, 550, 100)).gameObject;
		guiMng.feedFader.SetActive(false);
		guiMng.lootFader = Gui("LootFader", bp, new Rect(90, 390, 550, 100)).gameObject;
		guiMng.lootFader.SetActive(false);

		rigSlotCtrls = new SlotControl[6];
		for (int i = 0; i < rigSlotCtrls.Length; i++)
		{
			// Each rig slot is named "1" to "6" and gets rigId 1 to 6, 100 px apart.
			SlotControl slot = Slot((i + 1).ToString(), rg, new Rect(100 + i * 100, 480, 80, 80), SlotType.Rigging, false);
			slot.rigId = i + 1;
			slot.informer = guiMng.riggingInfo;
			slot.costInfo = rigCost;
			slot.button = btnRigSlot;
			rigSlotCtrls[i] = slot;
		}
		feedSlotCtrls = new SlotControl[6];
		for (int i = 0; i < feedSlotCtrls.Length; i++)
		{
			// Feed and loot slots are 90 px apart and, unlike rig slots, show a count.
			SlotControl slot = Slot("Feed Slot " + i, bp, new Rect(100 + i * 90, 520, 80, 80), SlotType.Feed, true);
			slot.informer = guiMng.backPackInfo;
			slot.costInfo = backPackCost;
			slot.button = btnFeedApply;
			feedSlotCtrls[i] = slot;
		}
		lootSlotCtrls = new SlotControl[6];
		for (int i = 0; i < lootSlotCtrls.Length; i++)
		{
			SlotControl slot = Slot("Loot Slot " + i, bp, new Rect(100 + i * 90, 400, 80, 80), SlotType.Loot, true);
			slot.informer = guiMng.backPackInfo;
			slot.costInfo = backPackCost;
			slot.button = btnLootSale;
			lootSlotCtrls[i] = slot;
		}

		// Parallel to the slot arrays: index i of each icon array belongs to slot i.
		rigMng.rigSlots = Icons(rigSlotCtrls);
		rigMng.feedSlots = Icons(feedSlotCtrls);
		rigMng.lootSlots = Icons(lootSlotCtrls);
		// The ship slots start with no icons.
		rigMng.shipSlots = new GUITexture[0];
		rigMng.feedCtrls = feedSlotCtrls;
		rigMng.lootCtrls = lootSlotCtrls;
		// Starts empty; BuildSpawns appends the cooked mushrooms.
		rigMng.itemCtrls = new PicupControl[0];
		// saved and cleared on death: the backpack
		guiMng.saveDataSlots = new SlotControl[feedSlotCtrls.Length + lootSlotCtrls.Length];
		feedSlotCtrls.CopyTo(guiMng.saveDataSlots, 0);
		lootSlotCtrls.CopyTo(guiMng.saveDataSlots, feedSlotCtrls.Length);

		// The backpack page and the inventory both start hidden.
		backPack.SetActive(false);
		guiRigging.SetActive(false);
	}

	// a slot: its GUITexture is the item icon (empty at start), an optional count text
	static SlotControl Slot(string name, Transform parent, Rect inset, SlotType type, bool withSum)
	{
		GUITexture icon = Gui(name, parent, inset);
		// Gui gives the object a texture named after it; clearing it makes the slot start empty.
		icon.texture = null;
		SlotControl slot = icon.gameObject.AddComponent<SlotControl>();
		slot.slotType = type;
		// Every slot starts holding one item at most; Ware overrides this for the backpacks.
		slot.sumLimit = 1;
		slot.itemIcon = icon;
		// The trade and store slots replace these defaults with their own panels' selector and
		// texts.
		slot.selector = guiMng.selectorRigging;
		slot.clearButton = btnClearSlot;
		slot.cookButton = btnCookApply;
		slot.guiMng = guiMng;
		if (withSum)
		{
			// Worked example: feed slot 0 at (100, 520, 80, 80) puts its count at (160, 540), near
			// the icon's top right.
			slot.sumText = Text("Sum", icon.transform, inset.x + inset.width - 20, inset.y + 20, "0");
			slot.sumText.enabled = false;
		}
		return slot;
	}

	static GUITexture[] Icons(SlotControl[] slots)
	{
		// The icon array's length always equals the slot array's.
		GUITexture[] icons = new GUITexture[slots.Length];
		for (int i = 0; i < slots.Length; i++)
		{
			icons[i] = slots[i].itemIcon;
		}
		return icons;
	}

	// trader, store, chief's dialog, note, final menu
	static void BuildPanels(Transform g)
	{
		GameObject guiTrader = Obj("GuiTrader", g);
		guiMng.guiTrader = guiTrader;
		guiMng.traderInfo = Text("TraderInfo", guiTrader.transform, 700, 440, "");
		// Cost texts start hidden, like those of the rig and backpack panels.
		traderCost = Text("TraderCost", guiTrader.transform, 1100, 600, "");
		traderCost.enabled = false;
		// The trader and store selectors also use the yellow texture and start hidden.
		guiMng.selectorTrader = Gui("SelectorTrader", guiTrader.transform, new Rect(760, 480, 80, 80));
		guiMng.selectorTrader.texture = guiMng.selectorYelow;
		guiMng.selectorTrader.enabled = false;
		btnTradeBuy = Button("TradeBuy", guiTrader.transform, new Rect(760, 280, 140, 50));
		// The close buttons of the trader, store and note panels are not kept in fields.
		Button("CloseTrader", guiTrader.transform, new Rect(1150, 650, 110, 50));
		guiTrader.SetActive(false);

		GameObject guiStore = Obj("GuiStore", g);
		guiMng.guiStore = guiStore;
		guiMng.storeInfo = Text("StoreInfo", guiStore.transform, 700, 440, "");
		storeCost = Text("StoreCost", guiStore.transform, 1100, 600, "");
		storeCost.enabled = false;
		guiMng.selectorStore = Gui("SelectorStore", guiStore.transform, new Rect(760, 480, 80, 80));
		guiMng.selectorStore.texture = guiMng.selectorYelow;
		guiMng.selectorStore.enabled = false;
		btnItemGet = Button("ItemGet", guiStore.transform, new Rect(760, 280, 140, 50));
		Button("CloseStore", guiStore.transform, new Rect(1150, 650, 110, 50));
		guiStore.SetActive(false);

		GameObject guiQuester = Obj("GuiQuester", g);
		guiMng.guiQuester = guiQuester;
		guiMng.chiefInfo = Text("ChiefInfo", guiQuester.transform, 100, 500, "");
		// Next and close stand side by side, 160 px apart.
		guiMng.chiefNext = Button("QuesterNext", guiQuester.transform, new Rect(900, 100, 140, 50)).gameObject;
		guiMng.closeChief = Button("CloseQuester", guiQuester.transform, new Rect(1060, 100, 140, 50)).gameObject;
		guiQuester.SetActive(false);

		GameObject guiReadNote = Obj("GuiReadNote", g);
		guiMng.guiReadNote = guiReadNote;
		// Static so the menu can translate it.
		noteTitleText = Text("NoteTitle", guiReadNote.transform, 100, 600, "");
		guiMng.noteInfo = Text("NoteInfo", guiReadNote.transform, 100, 560, "");
		Button("CloseNote", guiReadNote.transform, new Rect(1060, 100, 140, 50));
		guiReadNote.SetActive(false);

		// after the last quest; FreePlay is wired to the story's HistoryManager
		GameObject guiFinal = Obj("GuiFinal", g);
		guiMng.guiFinal = guiFinal;
		Gui("FinalFon", guiFinal.transform, FullScreen);
		// Added by hand rather than through HistoryBtn, because historyMng does not exist yet;
		// BuildStory wires it.
		btnFreePlay = Gui("FreePlay", guiFinal.transform, new Rect(565, 100, 150, 60)).gameObject.AddComponent<HistoryButton>();
		guiFinal.SetActive(false);
	}

	// the floating message template: GuiManager copies it at (0,0,0), moves the text 50 px down
	static void BuildInformer()
	{
		GameObject informer = Obj("PlrInformer", prefabs);
		// Scale zero like the other GUI objects, but it stays a template under the inactive
		// prefabs holder.
		informer.transform.localScale = Vector3.zero;
		GUIText text = informer.AddComponent<GUIText>();
		// The text is centred horizontally at x 640. The 40 px icon at (580, 460) sits below it
		// and to the left.
		text.pixelOffset = new Vector2(640, 520);
		// 24 rather than the size 20 that Text gives.
		text.fontSize = 24;
		GUITexture icon = informer.AddComponent<GUITexture>();
		icon.pixelInset = new Rect(580, 460, 40, 40);
		InfoControl info = informer.AddComponent<InfoControl>();
		info.infoText = text;
		info.infoIcon = icon;
		guiMng.plrInformer = informer;
	}

	// ---------- the worlds ----------

	static void BuildWorlds()
	{
		GameObject worldsRoot = Obj("Worlds", null);
		guiMng.worlds = worldsRoot;
		worlds = new GameObject[2];
		// The same array object as the static worlds field, so BuildWorld fills both.
		guiMng.gameWorlds = worlds;
		// Every per-world array has two entries, filled by index in BuildWorld.
		guiMng.basePoints = new Transform[2];
		guiMng.itemSpawners = new SpawnerItem[2];
		guiMng.hidingSpawners = new SpawnerHiding[2];
		guiMng.forageSpawners = new SpawnerForage[2];
		guiMng.florumSpawners = new SpawnerFlorum[2];
		guiMng.alienfactSpawners = new SpawnerAlienfact[2];
		guiMng.enemySpawners = new SpawnerEnemy[2];
		guiMng.appearShancer = new AppearShancer[2];

		// world 0, the base, around the origin; world 1 further on
		BuildWorld(0, "World Base", new Vector3(0, 0, 0), "Note Hunter");
		// Worked example: with the swamp's origin at (100, 0, 0), OnGround places its base point
		// about 0.005 below y = 0, where the ground sphere curves away.
		BuildWorld(1, "World Swamp", new Vector3(100, 0, 0), "Note Stalker");
	}

	static void BuildWorld(int index, string name, Vector3 origin, string noteName)
	{
		GameObject world = Obj(name, guiMng.worlds.transform);
		Transform w = world.transform;
		worlds[index] = world;

		guiMng.basePoints[index] = Obj("BasePoint", w, OnGround(origin, 0, 0, 0)).transform;
		// Shared by the item, florum and alienfact spawners.
		Transform items = Obj("Items", w).transform;

		SpawnerItem itemSpawner = Obj("SpawnerItem", w).AddComponent<SpawnerItem>();
		itemSpawner.guiMng = guiMng;
		itemSpawner.itemsRoot = items;
		// Water only at first; BuildSpawns appends the cloudberry.
		itemSpawner.itemPrefabs = new GameObject[] { itemWater };
		// Points uses the distances 30 for items, 20 for forage, 45 for florum, 60 for alienfacts
		// and 80 for monsters.
		itemSpawner.resPoints = Points("Item Point", itemSpawner.transform, origin, 30, 0.5f);
		guiMng.itemSpawners[index] = itemSpawner;

		// a note lies at one of its points; its gold is hidden at one of the gold points
		GameObject note = Obj(noteName, w);
		SphereCollider noteCol = note.AddComponent<SphereCollider>();
		noteCol.isTrigger = true;
		noteCol.radius = 1f;
		PicupControl notePcp = note.AddComponent<PicupControl>();
		notePcp.picupType = PicupType.Common;
		notePcp.itemType = ItemType.Note;
		notePcp.guiMng = guiMng;
		notePcp.itemInfoEn = "I hid my gold near the old tree. Dig there with a spade.";
		notePcp.itemInfoRu = "Я спрятал золото у старого дерева. Копай там лопатой.";
		// Two note points on opposite sides of the origin, 15 and 5 away, each 0.2 above the
		// ground.
		notePcp.notePoints = new Transform[] { Obj("Note Point 0", w, OnGround(origin, 15, -5, 0.2f)).transform, Obj("Note Point 1", w, OnGround(origin, -15, 5, 0.2f)).transform };
		notePcp.goldPoints = new Transform[] { Obj("Gold Point 0", w, OnGround(origin, 25, 10, 0)).transform, Obj("Gold Point 1", w, OnGround(origin, -25, -10, 0)).transform };
		// Inactive; the hiding spawner holds both the note's control and its object.
		note.SetActive(false);
		SpawnerHiding hidingSpawner = Obj("SpawnerHiding", w).AddComponent<SpawnerHiding>();
		hidingSpawner.guiMng = guiMng;
		hidingSpawner.hidingRoot = Obj("Hidings", w).transform;
		hidingSpawner.noteCtrls = new PicupControl[] { notePcp };
		hidingSpawner.noteObjects = new GameObject[] { note };
		// The template with PrizeControl, unlike the trade copy.
		hidingSpawner.goldPrefabs = new GameObject[] { itemGold };
		guiMng.hidingSpawners[index] = hidingSpawner;

		// forage, and by chance a birch mushroom
		GameObject birchSup = Obj("Feed BirchSup", w, OnGround(origin, 10, 25, 0.3f));
		SphereCollider birchCol = birchSup.AddComponent<SphereCollider>();
		birchCol.isTrigger = true;
		birchCol.radius = 1f;
		PicupControl birchPcp = birchSup.AddComponent<PicupControl>();
		birchPcp.itemType = ItemType.Food;
		birchPcp.rigId = "Feed";
		// Like the Item food, the number goes in ammoType as a string.
		birchPcp.ammoType = "20";
		birchPcp.icon = Tex("Icon Feed BirchSup");
		birchPcp.itemInfoEn = "Birch mushroom.";
		birchPcp.itemInfoRu = "Чага.";
		birchPcp.guiMng = guiMng;
		birchSup.SetActive(false);
		SpawnerForage forageSpawner = Obj("SpawnerForage", w).AddComponent<SpawnerForage>();
		forageSpawner.guiMng = guiMng;
		forageSpawner.foragesRoot = Obj("Forages", w).transform;
		// Three flags, one of them true.
		forageSpawner.shance = new bool[] { true, false, false };
		forageSpawner.birchSups = new GameObject[] { birchSup };
		// Cloudberry to begin with; BuildSpawns appends the mushrooms, and BuildTrader finds "Loot
		// Mushrooms" in world 0's list.
		forageSpawner.foragePrefabs = new GameObject[] { itemCloudberry };
		forageSpawner.resPoints = Points("Forage Point", forageSpawner.transform, origin, 20, 0.3f);
		guiMng.forageSpawners[index] = forageSpawner;

		SpawnerFlorum florumSpawner = Obj("SpawnerFlorum", w).AddComponent<SpawnerFlorum>();
		florumSpawner.guiMng = guiMng;
		florumSpawner.itemsRoot = items;
		florumSpawner.florumPrefabs = new GameObject[] { itemFlorum };
		florumSpawner.resPoints = Points("Florum Point", florumSpawner.transform, origin, 45, 0.5f);
		guiMng.florumSpawners[index] = florumSpawner;

		SpawnerAlienfact alienfactSpawner = Obj("SpawnerAlienfact", w).AddComponent<SpawnerAlienfact>();
		alienfactSpawner.guiMng = guiMng;
		alienfactSpawner.itemsRoot = items;
		alienfactSpawner.alienfactPrefabs = new GameObject[] { itemAlienfact };
		alienfactSpawner.resPoints = Points("Alienfact Point", alienfactSpawner.transform, origin, 60, 0.5f);
		guiMng.alienfactSpawners[index] = alienfactSpawner;

		SpawnerEnemy enemySpawner = Obj("SpawnerEnemy", w).AddComponent<SpawnerEnemy>();
		enemySpawner.guiMng = guiMng;
		enemySpawner.enemyRoot = Obj("Monsters", w).transform;
		// The inactive monster template from BuildPrefabs.
		enemySpawner.npcPrefabs = new GameObject[] { monster };
		enemySpawner.resPoints = Points("Monster Point", enemySpawner.transform, origin, 80, 0.5f);
		guiMng.enemySpawners[index] = enemySpawner;

		// the UFO shows by chance
		GameObject ufo = Obj("Ufo", w, OnGround(origin, -40, 40, 20));
		ufo.SetActive(false);
		AppearShancer shancer = Obj("AppearShancer", w).AddComponent<AppearShancer>();
		shancer.appearObjects = new GameObject[] { ufo };
		// Four flags, one of them true.
		shancer.appearShance = new bool[] { false, false, false, true };
		guiMng.appearShancer[index] = shancer;

		// Each world starts inactive, spawners included.
		world.SetActive(false);
	}

	// the base in world 0: the trader's and the store's zones (their goods and slots come with their jobs)
	static void BuildBase()
	{
		Transform w = worlds[0].transform;

		GameObject trader = Obj("Trader", w, OnGround(Vector3.zero, 8, 8, 0));
		SphereCollider traderCol = trader.AddComponent<SphereCollider>();
		traderCol.isTrigger = true;
		// A two-metre trigger; with no solid collider the trader cannot be walked into.
		traderCol.radius = 2f;
		traderCtrl = trader.AddComponent<TraderControl>();
		traderCtrl.guiMng = guiMng;
		// Empty here; BuildTrader replaces both arrays.
		traderCtrl.feedPcpCtrl = new PicupControl[0];
		traderCtrl.lootPcpCtrl = new PicupControl[0];
		guiMng.traderCtrl = traderCtrl;

		GameObject store = Obj("Store", w, OnGround(Vector3.zero, -8, 8, 0));
		store.AddComponent<SphereCollider>().isTrigger = true;
		storeCtrl = store.AddComponent<StoreControl>();
		storeCtrl.guiMng = guiMng;
		// One metre up and one metre forward, relative to the store.
		storeCtrl.door = Obj("Door", store.transform, new Vector3(0, 1, 1)).transform;
		storeCtrl.pcpCtrl = new PicupControl[0];
		storeCtrl.SlotsKnife = new SlotControl[0];
		storeCtrl.SlotsPistol = new SlotControl[0];
		storeCtrl.SlotsGun = new SlotControl[0];
		storeCtrl.startObjs = new GameObject[0];
		guiMng.storeCtrl = storeCtrl;
	}

	// four spawn points around the origin at the distance, the height over the ground
	static Transform[] Points(string name, Transform parent, Vector3 origin, float dist, float height)
	{
		// The four directions are +x, +z, -x and -z. Worked example: from (100, 0, 0) at distance
		// 30 they give x 130, z 30, x 70 and z -30.
		Vector2[] dirs = { new Vector2(1, 0), new Vector2(0, 1), new Vector2(-1, 0), new Vector2(0, -1) };
		Transform[] points = new Transform[dirs.Length];
		for (int i = 0; i < dirs.Length; i++)
		{
			points[i] = Obj(name + " " + i, parent, OnGround(origin, dirs[i].x * dist, dirs[i].y * dist, height)).transform;
		}
		return points;
	}

	// a point over the ground sphere's surface
	static Vector3 OnGround(Vector3 origin, float x, float z, float height)
	{
		// The offsets add to the origin's x and z; the origin's y is ignored.
		float px = origin.x + x;
		float pz = origin.z + z;
		// The difference is computed in double because a float near one million has a step of
		// 0.0625, which would wipe out drops of a few thousandths. Worked example: px = pz = -40
		// gives a drop of about 0.0016.
		float y = (float)(System.Math.Sqrt((double)GroundRadius * GroundRadius - px * px - pz * pz) - GroundRadius);
		return new Vector3(px, y + height, pz);
	}

	// ---------- the main menu ----------

	static void BuildMenu()
	{
		GameObject menu = Obj("Menu", null);
		Transform m = menu.transform;
		// MenuManager is added before any MenuBtn call, so every button made from here on gets it.
		menuMng = menu.AddComponent<MenuManager>();
		menuMng.click = Sound("Click", m, 0.2f);
		menuMng.player = player;
		menuMng.guiGame = guiGame;
		menuMng.guiMng = guiMng;
		menuMng.plrCtrl = plrCtrl;
		menuMng.plrCamera = plrCamera;
		menuMng.controlTypes = controlTypes;
		menuMng.openTraderText = openTraderText;
		menuMng.openLaptopText = openLaptopText;
		menuMng.openChiefText = openChiefText;
		menuMng.openStoreText = openStoreText;
		menuMng.openReadText = openReadText;
		menuMng.noteTitleText = noteTitleText;
		menuMng.questHelper = questHelper;
		// Gives the demo Close button the menuMng that was still null when BuildGui made it.
		guiMng.closeButton.GetComponent<MenuButton>().menuMng = menuMng;
		// titles indices: 0 the save informer, 1 settings, 2 render, 3 swipe, 4 statistic, 5 help,
		// 6 control type.
		menuMng.titles = new GUIText[7];
		menuMng.staticticTitles = new GUIText[6];
		menuMng.achievements = new GUIText[6];

		// master: the main buttons (their textures change with the language) and the links
		GameObject master = Obj("Master", m);
		menuMng.master = master;
		string[] mainNames = { "Newly", "Resume", "Settings", "Statistic", "Helping", "Close" };
		menuMng.mainButtons = new GUITexture[mainNames.Length];
		menuMng.texturesEn = new Texture[mainNames.Length];
		menuMng.texturesRu = new Texture[mainNames.Length];
		for (int i = 0; i < mainNames.Length; i++)
		{
			// Six buttons 70 px apart, from y 450 down to 100. The En and Ru texture arrays are
			// parallel to them.
			menuMng.mainButtons[i] = MenuBtn(mainNames[i], master.transform, new Rect(490, 450 - i * 70, 300, 60)).thisGui;
			menuMng.texturesEn[i] = Tex(mainNames[i] + " En");
			menuMng.texturesRu[i] = Tex(mainNames[i] + " Ru");
		}
		// Three small link buttons at the bottom right, 65 px apart.
		MenuBtn("Twitter", master.transform, new Rect(1080, 20, 50, 50));
		MenuBtn("FaceBook", master.transform, new Rect(1145, 20, 50, 50));
		MenuBtn("VKontakt", master.transform, new Rect(1210, 20, 50, 50));

		BuildSettings(m);
		BuildStatistic(m);
		BuildHelp(m);

		// "Save files not found..."
		GameObject informer = Obj("Informer", m);
		menuMng.informer = informer;
		menuMng.titles[0] = Text("InfoText", informer.transform, 540, 50, "");
		informer.SetActive(false);

		menuMng.fader = Gui("Fader", m, FullScreen);
		menuMng.fader.texture = Tex("Black");
		// Black at half opacity over the full screen.
		menuMng.fader.color = new Color(0, 0, 0, 0.5f);
	}

	// settings: control type, render distance, swipe sensitivity, language, each a row of boxes and a marker
	static void BuildSettings(Transform m)
	{
		GameObject settings = Obj("Settings", m);
		Transform s = settings.transform;
		menuMng.settings = settings;
		menuMng.titles[1] = Text("Title", s, 560, 690, "");

		menuMng.titles[6] = Text("ControlTitle", s, 100, 610, "");
		// Three boxes, one for each entry of controlTypes.
		menuMng.controlBoxes = new MenuButton[3];
		for (int i = 0; i < menuMng.controlBoxes.Length; i++)
		{
			menuMng.controlBoxes[i] = Box("ControlBox", s, i, 580);
		}
		// Starts on box 1, the jack, the control type the comments mark as default.
		menuMng.controlMarker = Gui("ControlMarker", s, menuMng.controlBoxes[1].thisGui.pixelInset);

		menuMng.titles[2] = Text("RenderTitle", s, 100, 510, "");
		// Box i gets distance i; box 0's 150 matches the camera's far plane.
		int[] distances = { 150, 300, 600 };
		menuMng.renderBoxes = new MenuButton[distances.Length];
		for (int i = 0; i < distances.Length; i++)
		{
			menuMng.renderBoxes[i] = Box("RenderBox", s, i, 480);
			menuMng.renderBoxes[i].rendDist = distances[i];
		}
		// the camera's far clip plane is box 0's at start: a new game saves an unchosen row as box 0
		menuMng.renderMarker = Gui("RenderMarker", s, menuMng.renderBoxes[0].thisGui.pixelInset);

		menuMng.titles[3] = Text("SwypeTitle", s, 100, 410, "");
		// Box 0's pair matches plrCtrl.rotateHor and rotateVer.
		Vector2[] sensitivities = { new Vector2(0.5f, 0.35f), new Vector2(0.75f, 0.5f), new Vector2(1f, 0.7f) };
		menuMng.swypeBoxes = new MenuButton[sensitivities.Length];
		for (int i = 0; i < sensitivities.Length; i++)
		{
			menuMng.swypeBoxes[i] = Box("SwypeBox", s, i, 380);
			menuMng.swypeBoxes[i].swypeSens = sensitivities[i];
		}
		// so are the player's rotate speeds
		menuMng.swypeMarker = Gui("SwypeMarker", s, menuMng.swypeBoxes[0].thisGui.pixelInset);

		string[] languages = { "En", "Ru" };
		menuMng.langBoxes = new MenuButton[languages.Length];
		for (int i = 0; i < languages.Length; i++)
		{
			menuMng.langBoxes[i] = Box("LangBox", s, i, 280);
			menuMng.langBoxes[i].language = languages[i];
		}
		// Starts on box 0, "En".
		menuMng.langMarker = Gui("LangMarker", s, menuMng.langBoxes[0].thisGui.pixelInset);

		MenuBtn("Return", s, new Rect(1100, 40, 150, 50));
		settings.SetActive(false);
	}

	static MenuButton Box(string name, Transform parent, int index, float y)
	{
		// Boxes are 120 wide and stand 130 apart, leaving a 10 px gap, starting at x 400.
		MenuButton box = MenuBtn(name, parent, new Rect(400 + index * 130, y, 120, 50));
		box.boxId = index;
		return box;
	}

	static void BuildStatistic(Transform m)
	{
		GameObject statistic = Obj("Statistic", m);
		Transform s = statistic.transform;
		menuMng.statistic = statistic;
		menuMng.titles[4] = Text("Title", s, 560, 690, "");
		for (int i = 0; i < 6; i++)
		{
			// Six label and value rows 70 px apart, from y 600 to 250; each value starts as "0".
			menuMng.staticticTitles[i] = Text("StatTitle " + i, s, 200, 600 - i * 70, "");
			menuMng.achievements[i] = Text("Achievement " + i, s, 900, 600 - i * 70, "0");
		}
		MenuBtn("Return", s, new Rect(1100, 40, 150, 50));
		statistic.SetActive(false);
	}

	static void BuildHelp(Transform m)
	{
		GameObject helping = Obj("Helping", m);
		Transform h = helping.transform;
		menuMng.helping = helping;
		menuMng.titles[5] = Text("Title", h, 560, 690, "");
		string[] pagesEn =
		{
			"Move with the jack or the buttons on the left, swipe to look around.",
			"Pick up food, ammo and loot; open the backpack to eat, heal and sell.",
			"Talk to Mihalych at the base for quests; sleep and cook by the bonfire."
		};
		string[] pagesRu =
		{
			"Двигайтесь джойстиком или кнопками слева, свайп - обзор.",
			"Собирайте еду, патроны и добычу; в рюкзаке - еда, лечение и продажа.",
			"Поговорите с Михалычем на базе; спите и готовьте у костра."
		};
		menuMng.helpSitesEn = new GUIText[pagesEn.Length];
		menuMng.helpSitesRu = new GUIText[pagesRu.Length];
		// The English and Russian page lists are walked with one index, so they must be the same
		// length. Each pair shares a place and starts hidden.
		for (int i = 0; i < pagesEn.Length; i++)
		{
			menuMng.helpSitesEn[i] = Text("Help En " + i, h, 200, 500, pagesEn[i]);
			menuMng.helpSitesEn[i].enabled = false;
			menuMng.helpSitesRu[i] = Text("Help Ru " + i, h, 200, 500, pagesRu[i]);
			menuMng.helpSitesRu[i].enabled = false;
		}
		MenuBtn("HelpBack", h, new Rect(400, 40, 150, 50));
		MenuBtn("HelpNext", h, new Rect(730, 40, 150, 50));
		MenuBtn("Return", h, new Rect(1100, 40, 150, 50));
		helping.SetActive(false);
	}

	// ---------- the story ----------

	static void BuildStory()
	{
		GameObject history = Obj("History", null);
		Transform t = history.transform;
		historyMng = history.AddComponent<HistoryManager>();
		historyMng.click = Sound("Click", t, 0.2f);
		historyMng.guiMng = guiMng;
		historyMng.guiGame = guiGame;
		historyMng.guiFinal = guiMng.guiFinal;
		// A full-screen picture for the story pages; skrins holds one texture per page.
		historyMng.skrin = Gui("Skrin", t, FullScreen);

		string[] storyEn =
		{
			"The Zone took the old village twenty years ago.",
			"Now stalkers live at the base and hunt for alienfacts.",
			"You came to the base with nothing but your hands.",
			"Mihalych, the chief, waits for you. Survive."
		};
		string[] storyRu =
		{
			"Зона забрала старую деревню двадцать лет назад.",
			"Теперь на базе живут сталкеры и ищут артефакты.",
			"Ты пришел на базу с пустыми руками.",
			"Михалыч, старший, ждет тебя. Выживай."
		};
		GameObject historyEn = Obj("HistoryEn", t);
		GameObject historyRu = Obj("HistoryRu", t);
		GameObject numbers = Obj("Numbers", t);
		historyMng.historyEn = historyEn;
		historyMng.historyRu = historyRu;
		// Every story array is sized from the English text. storyRu is read at the same index, so
		// a shorter Russian list would throw.
		historyMng.skrins = new Texture[storyEn.Length];
		historyMng.sitesEn = new GameObject[storyEn.Length];
		historyMng.sitesRu = new GameObject[storyEn.Length];
		historyMng.numbers = new GameObject[storyEn.Length];
		for (int i = 0; i < storyEn.Length; i++)
		{
			historyMng.skrins[i] = Tex("Story " + i);
			historyMng.sitesEn[i] = Text("Site " + i, historyEn.transform, 100, 200, storyEn[i]).gameObject;
			historyMng.sitesRu[i] = Text("Site " + i, historyRu.transform, 100, 200, storyRu[i]).gameObject;
			// Worked example: page i = 0 of four reads "1 / 4".
			historyMng.numbers[i] = Text("Number " + i, numbers.transform, 620, 60, (i + 1) + " / " + storyEn.Length).gameObject;
		}

		HistoryBtn("Next", t, new Rect(1100, 30, 150, 60));
		historyMng.backNorm = Tex("Back Norm");
		historyMng.backHide = Tex("Back Hide");
		historyMng.btnBack = HistoryBtn("Back", t, new Rect(30, 30, 150, 60)).GetComponent<GUITexture>();
		// The back button starts with its hidden texture.
		historyMng.btnBack.texture = historyMng.backHide;

		historyMng.fader = Gui("Fader", t, FullScreen);
		historyMng.fader.texture = Tex("Black");
		historyMng.fader.color = new Color(0, 0, 0, 0.5f);

		btnFreePlay.historyMng = historyMng;
		menuMng.guiHistory = history;
		// Inactive until the menu activates it through guiHistory.
		history.SetActive(false);
	}

	// ---------- helpers ----------

	static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// With false as the second argument, the new object keeps its local values, so it
			// starts at its parent's origin.
			go.transform.SetParent(parent, false);
		}
		return go;
	}

	static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		// The position is relative to the parent, or in world space when there is no parent.
		go.transform.localPosition = localPosition;
		return go;
	}

	// a GUI texture at viewport (0,0,0) with scale 0: the pixel inset is its screen rectangle
	static GUITexture Gui(string name, Transform parent, Rect inset)
	{
		GameObject go = Obj(name, parent);
		// Scale zero, as for all GUI objects; the inset alone sets the on-screen rectangle.
		go.transform.localScale = Vector3.zero;
		GUITexture gui = go.AddComponent<GUITexture>();
		// Each texture is named after its object; Slot clears it again for the item icons.
		gui.texture = Tex(name);
		gui.pixelInset = inset;
		return gui;
	}

	// a full-screen overlay, off and clear
	static GUITexture Hud(string name, Transform parent)
	{
		GUITexture hud = Gui(name, parent, FullScreen);
		// Zero alpha and disabled, so the overlay draws nothing until a script changes both.
		hud.color = new Color(0, 0, 0, 0);
		hud.enabled = false;
		return hud;
	}

	static GUIText Text(string name, Transform parent, float x, float y, string text)
	{
		GameObject go = Obj(name, parent);
		go.transform.localScale = Vector3.zero;
		GUIText gui = go.AddComponent<GUIText>();
		gui.text = text;
		gui.pixelOffset = new Vector2(x, y);
		// All texts use size 20 unless changed afterwards, as the informer template is.
		gui.fontSize = 20;
		return gui;
	}

	static GuiButton Button(string name, Transform parent, Rect inset)
	{
		GuiButton button = Gui(name, parent, inset).gameObject.AddComponent<GuiButton>();
		// Copies guiMng at call time, so buttons depend on BuildRoots having run.
		button.guiMng = guiMng;
		return button;
	}

	static MenuButton MenuBtn(string name, Transform parent, Rect inset)
	{
		GUITexture gui = Gui(name, parent, inset);
		MenuButton button = gui.gameObject.AddComponent<MenuButton>();
		button.thisGui = gui;
		// Copies menuMng at call time; it is null before BuildMenu, which is why the demo Close
		// button is fixed afterwards.
		button.menuMng = menuMng;
		return button;
	}

	static HistoryButton HistoryBtn(string name, Transform parent, Rect inset)
	{
		HistoryButton button = Gui(name, parent, inset).gameObject.AddComponent<HistoryButton>();
		button.historyMng = historyMng;
		return button;
	}

	static AudioSource Sound(string name, Transform parent, float length)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		// The clip takes the object's name, with the given length in seconds.
		source.clip = Clip(name, length);
		return source;
	}

	static void AddClip(Animation anim, string name, float length)
	{
		AnimationClip clip = new AnimationClip(name, length);
		// Registers the clip under its own name, the name the animation plays it by.
		anim.AddClip(clip, clip.name);
	}

	static Texture Tex(string name)
	{
		// Each call creates a new texture, so two calls with the same name give two separate
		// objects.
		return new Texture(name);
	}

	static AudioClip Clip(string name, float length)
	{
		return new AudioClip(name, length);
	}
}
