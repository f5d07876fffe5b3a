// The camp in world 0 (south of the base): a bed, a bonfire with its fire and raw loot lying by it,
// a door, the laptop and a safe zone; the raw and cooked food templates and the cooked items
// that cooking adds (RigManager.itemCtrls).
using UnityEngine;

public static partial class Scene
{
	// raw loot (rigId "Raw", prefabHud the cooked template) and the cooked food, as PlayerParam.ApplyTherapy names it
	static PicupControl lootFish, lootPork, feedFish, feedPork;
	// the camp's objects
	static SleepControl sleepBed;
	static BonfireControl bonfire;
	static FireControl bonfireFire;
	static DoorControl campDoor;
	static LaptopControl laptop;
	static SafeZone safeZone;

	// where they stand (x, z on the ground of world 0)
	static readonly Vector2 BedAt = new Vector2(-8, -20), BonfireAt = new Vector2(0, -15), DoorAt = new Vector2(8, -20),
		LaptopAt = new Vector2(0, -26), SafeZoneAt = new Vector2(20, -30);

	static partial void BuildCampJobs()
	{
		BuildCampFood();
		Transform w = worlds[0].transform;
		Transform camp = Obj("Camp", w).transform;

		// the bed: SleepControl sets its trigger's radius to actionRadius
		GameObject bed = Obj("Bed", camp, OnGround(Vector3.zero, BedAt.x, BedAt.y, 0));
		bed.AddComponent<SphereCollider>().isTrigger = true;
		sleepBed = bed.AddComponent<SleepControl>();
		sleepBed.guiMng = guiMng;

		// the bonfire: its zone (cook, warm), the flame that rises when lit and burns on touch, smoke and light
		GameObject fireplace = Obj("Bonfire", camp, OnGround(Vector3.zero, BonfireAt.x, BonfireAt.y, 0));
		SphereCollider fireZone = fireplace.AddComponent<SphereCollider>();
		fireZone.isTrigger = true;
		fireZone.radius = 2f;
		bonfire = fireplace.AddComponent<BonfireControl>();
		bonfire.guiMng = guiMng;
		bonfire.flamePos = new float[] { -0.5f, 0f };
		GameObject flame = Obj("Flame", fireplace.transform);
		SphereCollider flameCol = flame.AddComponent<SphereCollider>();
		flameCol.isTrigger = true;
		flameCol.radius = 0.5f;
		bonfireFire = flame.AddComponent<FireControl>();
		bonfireFire.guiMng = guiMng;
		bonfireFire.bonfireCtrl = bonfire;
		bonfire.flame = flame.transform;
		bonfire.fireCtrl = bonfireFire;
		bonfire.smoke = Obj("Smoke", fireplace.transform, new Vector3(0, 1, 0)).AddComponent<ParticleSystem>();
		GameObject fireLight = Obj("FireLight", fireplace.transform, new Vector3(0, 0.5f, 0));
		fireLight.AddComponent<Light>();
		fireLight.SetActive(false);
		bonfire.fireDetails = new GameObject[] { fireLight };

		// raw loot lying by the bonfire, out of its zone and clear of the notes' points: two fish and a piece of pork
		LootAt(lootFish, camp, BonfireAt.x, BonfireAt.y + 4);
		LootAt(lootFish, camp, BonfireAt.x, BonfireAt.y + 7);
		LootAt(lootPork, camp, BonfireAt.x - 4, BonfireAt.y);

		// the door: DoorControl turns its own transform, closed at 90 degrees
		GameObject door = Obj("HouseDoor", camp, OnGround(Vector3.zero, DoorAt.x, DoorAt.y, 0));
		door.transform.localEulerAngles = new Vector3(0, 90, 0);
		door.AddComponent<SphereCollider>().isTrigger = true;
		campDoor = door.AddComponent<DoorControl>();
		campDoor.door = door.transform;
		campDoor.guiMng = guiMng;
		campDoor.sound = door.AddComponent<AudioSource>();

		// the laptop (the station is faulty)
		GameObject laptopObj = Obj("Laptop", camp, OnGround(Vector3.zero, LaptopAt.x, LaptopAt.y, 0.5f));
		laptopObj.AddComponent<SphereCollider>().isTrigger = true;
		laptop = laptopObj.AddComponent<LaptopControl>();
		laptop.guiMng = guiMng;

		// the safe zone: no weapon inside; it measures the player's distance from its centre
		GameObject zone = Obj("SafeZone", camp, OnGround(Vector3.zero, SafeZoneAt.x, SafeZoneAt.y, 0));
		SphereCollider zoneCol = zone.AddComponent<SphereCollider>();
		zoneCol.isTrigger = true;
		zoneCol.radius = 5f;
		safeZone = zone.AddComponent<SafeZone>();
		safeZone.guiMng = guiMng;
		safeZone.plrPoint = player.transform;
	}

	// raw loot and cooked food templates; the cooked items cooking adds to the backpack
	static void BuildCampFood()
	{
		feedFish = Item("Feed Fish", ItemType.Food, "Feed", "25", 30, "Fried fish.", "Жареная рыба.");
		feedPork = Item("Feed Pork", ItemType.Food, "Feed", "35", 40, "Roast pork.", "Жареная свинина.");
		lootFish = Item("Loot Fish", ItemType.Loot, "Raw", "", 20, "Raw fish, cook it on a bonfire.", "Сырая рыба, приготовьте на костре.");
		lootFish.prefabHud = feedFish.gameObject;
		lootPork = Item("Loot Pork", ItemType.Loot, "Raw", "", 25, "Raw pork, cook it on a bonfire.", "Сырая свинина, приготовьте на костре.");
		lootPork.prefabHud = feedPork.gameObject;

		// active in the game GUI, no collider; not a pick-up (Real), so Picuped keeps them; they cost nothing
		Transform cooked = Obj("CookedItems", guiGame.transform).transform;
		rigMng.itemCtrls = Append(Append(rigMng.itemCtrls, CookedItem(feedFish, cooked)), CookedItem(feedPork, cooked));
	}

	static PicupControl CookedItem(PicupControl template, Transform parent)
	{
		GameObject go = Object.Instantiate(template.gameObject);
		go.name = template.name;
		go.transform.SetParent(parent, false);
		Object.DestroyImmediate(go.GetComponent<SphereCollider>());
		PicupControl pcp = go.GetComponent<PicupControl>();
		pcp.picupType = PicupType.Real;
		pcp.itemCost = 0;
		return pcp;
	}

	static void LootAt(PicupControl template, Transform parent, float x, float z)
	{
		GameObject go = Object.Instantiate(template.gameObject);
		go.name = template.name;
		go.transform.SetParent(parent, false);
		go.transform.position = OnGround(Vector3.zero, x, z, 0.3f);
	}
}
