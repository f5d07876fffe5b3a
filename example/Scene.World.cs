// The scene, part of the exploring jobs: what the spawners make in each world, a teleport each way,
// water in the swamp, a ladder at the base, crows and the helicopter, and GuiCorrector on the touch controls.
using UnityEngine;

public static partial class Scene
{
	static partial void BuildWorldJobs()
	{
		BuildSpawns();
		BuildTeleports();
		BuildWaterAndLadder();
		BuildSky();
		BuildGuiFit();
	}

	// ---------- more to spawn in each world ----------

	static void BuildSpawns()
	{
		// forage with weight: raw mushrooms (rigId "Raw"), cooked into "Feed Mushrooms" (its copy waits in the pools)
		PicupControl mushrooms = Item("Loot Mushrooms", ItemType.Loot, "Raw", "", 40, "Mushrooms.", "Грибы.");
		// For food, rigId is "Feed" and ammoType holds a number as text, as with water and
		// cloudberry.
		PicupControl cooked = Item("Feed Mushrooms", ItemType.Food, "Feed", "25", 30, "Fried mushrooms.", "Жареные грибы.");
		// The trigger is off; under the inactive pools it stays a template.
		cooked.GetComponent<SphereCollider>().enabled = false;
		cooked.transform.SetParent(guiMng.pools.transform, false);
		mushrooms.prefabHud = cooked.gameObject;
		// Append returns a new array, so the result is assigned back here and below.
		rigMng.itemCtrls = Append(rigMng.itemCtrls, cooked);

		string[] notes = { "Note Fisher", "Note Digger" };
		// notes needs one name per world, at least worlds.Length entries.
		for (int i = 0; i < worlds.Length; i++)
		{
			Transform w = worlds[i].transform;
			Vector3 origin = guiMng.basePoints[i].position;
			guiMng.itemSpawners[i].itemPrefabs = Append(guiMng.itemSpawners[i].itemPrefabs, itemCloudberry);
			guiMng.forageSpawners[i].foragePrefabs = Append(guiMng.forageSpawners[i].foragePrefabs, mushrooms.gameObject);

			// a second note, its own points and gold points
			GameObject note = Obj(notes[i], w);
			SphereCollider noteCol = note.AddComponent<SphereCollider>();
			noteCol.isTrigger = true;
			noteCol.radius = 1f;
			PicupControl notePcp = note.AddComponent<PicupControl>();
			notePcp.itemType = ItemType.Note;
			notePcp.guiMng = guiMng;
			notePcp.itemInfoEn = "My stash is by the big stone. Take a spade.";
			notePcp.itemInfoRu = "Мой тайник у большого камня. Возьми лопату.";
			// Offsets are from the world's base point. In world 1 (origin x 100), Point 0 lies at
			// x 105, z -15.
			notePcp.notePoints = new Transform[] { Obj(notes[i] + " Point 0", w, OnGround(origin, 5, -15, 0.2f)).transform, Obj(notes[i] + " Point 1", w, OnGround(origin, -5, 15, 0.2f)).transform };
			notePcp.goldPoints = new Transform[] { Obj(notes[i] + " Gold 0", w, OnGround(origin, 10, -25, 0)).transform, Obj(notes[i] + " Gold 1", w, OnGround(origin, -10, 25, 0)).transform };
			note.SetActive(false);
			SpawnerHiding hiding = guiMng.hidingSpawners[i];
			hiding.noteCtrls = Append(hiding.noteCtrls, notePcp);
			hiding.noteObjects = Append(hiding.noteObjects, note);
		}
	}

	/// <summary>
	/// Returns a copy one longer and leaves the input unchanged, so callers must keep the result.
	/// An empty array gives a one-item array.
	/// </summary>
	static T[] Append<T>(T[] array, T item)
	{
		T[] longer = new T[array.Length + 1];
		array.CopyTo(longer, 0);
		longer[array.Length] = item;
		return longer;
	}

	// ---------- a teleport each way, outside the worlds (the fade goes on after the world is left) ----------

	static void BuildTeleports()
	{
		Transform root = Obj("Teleports", null).transform;
		// The swamp teleport stands at (-40, -40) in base coordinates and arrives at (120, -20)
		// near world 1's origin. The base teleport at (140, -40) arrives at (-20, -20). Arrivals
		// are 0.4 up, the player's start height.
		Teleport("Teleport Swamp", root, OnGround(Vector3.zero, -40, -40, 0), 1, OnGround(new Vector3(100, 0, 0), 20, -20, 0.4f));
		Teleport("Teleport Base", root, OnGround(new Vector3(100, 0, 0), 40, -40, 0), 0, OnGround(Vector3.zero, -20, -20, 0.4f));
	}

	static void Teleport(string name, Transform root, Vector3 position, int worldIndex, Vector3 arrival)
	{
		TeleportControl teleport = Obj(name, root, position).AddComponent<TeleportControl>();
		teleport.worldIndex = worldIndex;
		teleport.arrivalPoint = Obj("ArrivalPoint", teleport.transform).transform;
		// Set after parenting, since position is in world space.
		teleport.arrivalPoint.position = arrival;
		// Layer 12 is the player's layer (BuildPlayer), so only the player is scanned.
		teleport.scanMask = (LayerMask)(1 << 12);
		teleport.guiMng = guiMng;
	}

	// ---------- water in the swamp (world 1), a ladder at the base (world 0) ----------

	static void BuildWaterAndLadder()
	{
		GameObject water = Obj("Water", worlds[1].transform, OnGround(new Vector3(100, 0, 0), -12, -12, 0));
		water.tag = "Water";
		SphereCollider waterCol = water.AddComponent<SphereCollider>();
		waterCol.isTrigger = true;
		waterCol.radius = 5f;

		// the swamp overlay: the water's green
		guiMng.swampHud.texture = Tex("Swamp");
		guiMng.swampHud.color = new Color(0.2f, 0.35f, 0.1f, 0.5f);

		// a solid ladder landing, its top half a metre over the ground, three metres round
		GameObject ladder = Obj("Ladder", worlds[0].transform, OnGround(Vector3.zero, 12, -12, -9.5f));
		ladder.tag = "Ladder";
		// The centre is 9.5 m down and the radius 10, so at ground level the circle's radius is
		// sqrt(100 - 90.25) ≈ 3.1 m.
		ladder.AddComponent<SphereCollider>().radius = 10f;
	}

	// ---------- crows over both worlds, the helicopter over the base ----------

	static void BuildSky()
	{
		// Under no world, so the crows stay whichever world is active. The third, at x 110, is
		// over the swamp.
		Transform sky = Obj("Sky", null).transform;
		Vector3[] crows = { new Vector3(10, 40, 10), new Vector3(-20, 45, 30), new Vector3(110, 40, -10) };
		for (int i = 0; i < crows.Length; i++)
		{
			GameObject crow = Obj("Crow " + i, sky, crows[i]);
			crow.AddComponent<CrowControl>().crow = crow.transform;
		}

		// A child of world 0, so it is seen only while the base world is active.
		GameObject copter = Obj("Copter", worlds[0].transform, new Vector3(20, 60, -20));
		CopterControl copterCtrl = copter.AddComponent<CopterControl>();
		copterCtrl.playerPoint = player.transform;
		copterCtrl.vintMain = Obj("VintMain", copter.transform, new Vector3(0, 2, 0)).transform;
		copterCtrl.vintRull = Obj("VintRull", copter.transform, new Vector3(0, 1, -8)).transform;
		copterCtrl.sound = copter.AddComponent<AudioSource>();
		copterCtrl.sound.clip = Clip("Copter", 5f);
		copterCtrl.sound.loop = true;
		copterCtrl.sound.Play();
	}

	// ---------- the touch controls and the overlays are drawn for GuiCorrector's design size ----------

	static void BuildGuiFit()
	{
		foreach (GameObject control in controlTypes)
		{
			foreach (GUITexture gui in control.GetComponentsInChildren<GUITexture>(true))
			{
				// Square elements keep their ratio; the rest stretch with the screen.
				Fit(gui, gui.pixelInset.width == gui.pixelInset.height);
			}
		}
		// TouchRotator is not among controlTypes, so its textures are fitted separately.
		foreach (GUITexture gui in guiMng.guiControl.transform.Find("TouchRotator").GetComponentsInChildren<GUITexture>(true))
		{
			Fit(gui, gui.pixelInset.width == gui.pixelInset.height);
		}
		Fit(guiMng.transHud, false);
		Fit(guiMng.swampHud, false);
	}

	// the element's place on the 1280x720 screen, given in the 1024x600 design that GuiCorrector scales up at its start
	static void Fit(GUITexture gui, bool keepRatio)
	{
		// AddComponent runs Awake at once but Start later, so the fields set below are in place
		// when GuiCorrector starts.
		GuiCorrector corrector = gui.gameObject.AddComponent<GuiCorrector>();
		float w = corrector.curWidth / Screen.width;
		float h = corrector.curHeight / Screen.height;
		Rect r = gui.pixelInset;
		// With keepRatio, the width scales by h, so squares stay square. If curWidth and curHeight
		// are 1024 and 600 on a 1280x720 screen, then w = 0.8 and h ≈ 0.833. The 80x80 BtnSwitch
		// at (1180, 320) then becomes (944, 266.7, 66.7, 66.7).
		gui.pixelInset = new Rect(r.x * w, r.y * h, r.width * (keepRatio ? h : w), r.height * h);
		corrector.texture = gui;
		corrector.keepRatio = keepRatio;
	}
}
