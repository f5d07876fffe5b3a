// Fishing and treasure: a fishing place in the pond of world 0 at the fishing quest's point, the spinning rod's
// cast, hook, splashes and fish on its hand model, the blast mine's explosion on its pickup (dropped from the rig into
// the pond), and the detector's sensor, beep and LED on its hand model. The hidden prize is SpawnerHiding's buried
// "Loot Gold" (PrizeControl), which the spade ("Spade Sap") digs out.
using UnityEngine;

public static partial class Scene
{
	static FishPlaceControl fishPlace;
	// the pond: its centre half a metre over the ground (a mine lying on the bottom is under it), six metres round
	static readonly Vector2 PondAt = new Vector2(-35, 35);
	const float PondRadius = 6f;

	/// <summary>
	/// The fish place copies fields from lootFish and uses questFish, so both must exist before
	/// this runs.
	/// </summary>
	static partial void BuildFishingJobs()
	{
		BuildFishPlace();
		BuildSpining();
		BuildDetector();
	}

	// the place hands out the quest's fish (a Real pickup: it stays, and its weight counts for the fishing quest),
	// raw as the camp's fish: it stacks with them and is cooked into "Feed Fish"
	static void BuildFishPlace()
	{
		GameObject pond = Obj("Fishing Place", worlds[0].transform, OnGround(Vector3.zero, PondAt.x, PondAt.y, 0.5f));
		pond.tag = "Water";
		SphereCollider pondCol = pond.AddComponent<SphereCollider>();
		pondCol.isTrigger = true;
		pondCol.radius = PondRadius;
		fishPlace = pond.AddComponent<FishPlaceControl>();
		// Two casts in three can bring a bite.
		fishPlace.shance = new bool[] { true, true, false };
		// Only the quest fish is handed out here.
		fishPlace.fishes = new PicupControl[] { questFish };
		fishPlace.guiMng = guiMng;
		fishPlace.explosion = Obj("Water Blast", pond.transform);
		fishPlace.explosion.SetActive(false);
		fishPlace.sound = pond.AddComponent<AudioSource>();
		fishPlace.sound.clip = Clip("Water Blast", 2f);
		fishPlace.msgColor = Color.green;

		// These fields are copied from the camp's raw fish so that the quest fish takes the same
		// rig slot, looks the same and stacks with it.
		questFish.rigId = lootFish.rigId;
		questFish.prefabHud = lootFish.prefabHud;
		questFish.icon = lootFish.icon;
		questFish.hud = lootFish.icon;
		questFish.itemInfoEn = lootFish.itemInfoEn;
		questFish.itemInfoRu = lootFish.itemInfoRu;
	}

	// the rod: "Cast" throws the line, the splash lands where the view meets the water and carries the hook
	// (HookControl finds the fishing place there), "Move" waits, "Nibble" is the time to strike, "Hook" lands
	// the fish (shown by its size), "Pull" draws an empty line back
	static void BuildSpining()
	{
		Transform rod = weapSpining.transform;
		WeapControl weap = weapSpining.GetComponent<WeapControl>();
		AddClip(weap.weaponAnim, "Idle", 2f);
		AddClip(weap.weaponAnim, "Cast", 1f);
		AddClip(weap.weaponAnim, "Move", 3f);
		AddClip(weap.weaponAnim, "Nibble", 2f);
		AddClip(weap.weaponAnim, "Hook", 1f);
		// Pull is short at 0.6 s, because it only draws back an empty line.
		AddClip(weap.weaponAnim, "Pull", 0.6f);
		SpiningControl spining = weapSpining.AddComponent<SpiningControl>();
		spining.weapCtrl = weap;
		spining.msgColor = Color.green;
		spining.inSplashObject = Obj("Splash In", rod);
		spining.outSplashObject = Obj("Splash Out", rod);
		GameObject hook = Obj("Hook", spining.inSplashObject.transform);
		SphereCollider hookCol = hook.AddComponent<SphereCollider>();
		hookCol.isTrigger = true;
		hookCol.radius = 0.1f;
		// Unity raises trigger events only when one of the two bodies has a rigidbody. A kinematic
		// one lets the hook follow its splash without physics moving it.
		hook.AddComponent<Rigidbody>().isKinematic = true;
		hook.AddComponent<HookControl>().spiningCtrl = spining;
		// The sizes run from smallest to largest, and the order matches the index into
		// visualFishs.
		string[] sizes = { "Weakness", "Small", "Middle", "Big", "Large" };
		spining.visualFishs = new Renderer[sizes.Length];
		for (int i = 0; i < sizes.Length; i++)
		{
			// All five fish sit at the same spot, below and ahead of the rod.
			spining.visualFishs[i] = Obj("Fish " + sizes[i], rod, new Vector3(0, -0.3f, 0.8f)).AddComponent<Renderer>();
		}
	}

	// the detector: its sensor a metre ahead near the ground scans for the buried gold (Default layer),
	// beeps and lights the LED red over it
	static void BuildDetector()
	{
		SearchControl search = weapDetector.AddComponent<SearchControl>();
		// A mask of 1 covers layer 0 (Default) alone.
		search.prizeMask = (LayerMask)1;
		search.sensor = Obj("Sensor", weapDetector.transform, new Vector3(-0.2f, -1.3f, 0.8f)).transform;
		search.sound = Obj("Beep", weapDetector.transform).AddComponent<AudioSource>();
		search.sound.clip = Clip("Detector Beep", 0.4f);
		search.ledMat = new Material("Detector Led");
		// Index 0 (green) is the idle colour and index 1 (red) is the colour over the prize.
		search.ledColors = new Color[] { Color.green, Color.red };
	}
}
