// Combat: the weapons' tag, the monsters the spawners copy (a mutant and a boar), the keeper
// with his gun at the east of the base, the Blast Mine's MineControl on its pickup (Aborting drops it into
// the world), a shooting range with wood, metal and stone to leave holes in, and a bullet template.
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// These are templates under prefabs; the spawners copy them.
	/// </summary>
	static GameObject monsterMutant, monsterBoar, bullet;
	static KeeperControl keeperCtrl;
	static MineControl mineCtrl;

	// the keeper's post, and the range: the player stands at RangeAt and looks north (+z) at the targets
	static readonly Vector2 KeeperAt = new Vector2(55, -12), RangeAt = new Vector2(30, -20);

	/// <summary>
	/// This uses the hand models, weaponRoots[0] and pickupBlastMine, so the weapons must already
	/// be built when it runs.
	/// </summary>
	static partial void BuildCombatJobs()
	{
		// a hit counts as the player's (Achievement 4) when the weapon is tagged "Weapon"
		foreach (GameObject weap in new GameObject[] { weapKnife, weapPistol, weapGun, weapSpade, weapMng.weaponRoots[0].GetChild(0).gameObject })
		{
			weap.tag = "Weapon";
		}

		// The mutant is size 1 with condition 130. The boar is half that size, with condition 80.
		// Each carries its own loot pickup.
		monsterMutant = Monster("Mutant", EnemyType.Herbivore, EnemyType.Loot, 1f, 130, Item("Loot Mutant Gland", ItemType.Loot, "", "", 120, "Mutant gland, a biomaterial.", "Железа мутанта, биоматериал."));
		monsterBoar = Monster("Boar", EnemyType.Loot, EnemyType.Loot, 0.5f, 80, Item("Loot Boar Tusk", ItemType.Loot, "", "", 60, "Boar tusk.", "Клык кабана."));
		foreach (SpawnerEnemy spawner in guiMng.enemySpawners)
		{
			// Every spawner gets the same two templates, and this replaces whatever list it had
			// before.
			spawner.npcPrefabs = new GameObject[] { monsterMutant, monsterBoar };
		}

		BuildKeeper();
		BuildMine();
		BuildRange();

		// a bullet: nothing in the scripts fires one; the template flies where it is put
		bullet = Obj("Bullet", prefabs);
		// The mask clears only bits 12 and 2 (Ignore Raycast), so every other layer is hit,
		// including layer 9, where the monsters' bodies and heads are.
		bullet.AddComponent<BulletControl>().hitMask = (LayerMask)(~((1 << 12) | (1 << 2)));
	}

	// a monster: the mover is its body (tag Body, layer 9, on the ground when its centre is its radius up),
	// the head a sphere on top, each with a DamageManager; the loot collider (solid, the body's size, on
	// once it is dead) lets the knife reach the dead body
	static GameObject Monster(string name, EnemyType type, EnemyType panic, float size, float condition, PicupControl loot)
	{
		GameObject go = Obj(name, prefabs);
		go.tag = "Body";
		// Layer 9 is the layer the keeper's enemyMask looks for, so he hunts these monsters.
		go.layer = 9;
		EnemyControl enemy = go.AddComponent<EnemyControl>();
		enemy.enemyType = type;
		enemy.panicType = panic;
		enemy.condition = condition;
		enemy.enemyMask = (LayerMask)(1 << 12);
		enemy.barrierMask = (LayerMask)(1 << 0);
		enemy.guiMng = guiMng;
		enemy.mover = go.AddComponent<CharacterController>();
		enemy.mover.radius = size;
		// The mover's centre is one radius up: y 1 for the mutant and y 0.5 for the boar.
		enemy.mover.center = new Vector3(0, size, 0);
		go.AddComponent<DamageManager>().enemyScr = enemy;

		// The head sits 2.3 sizes up and 0.3 forward: 2.3 m for the mutant, 1.15 m for the boar.
		// Its radius is 0.35 sizes.
		GameObject head = Obj("Head", go.transform, new Vector3(0, size * 2.3f, size * 0.3f));
		head.tag = "Head";
		head.layer = 9;
		head.AddComponent<SphereCollider>().radius = size * 0.35f;
		head.AddComponent<DamageManager>().enemyScr = enemy;

		enemy.lootCol = go.AddComponent<CapsuleCollider>();
		enemy.lootCol.radius = size;
		// The loot collider shares the mover's centre and radius, so it covers the same body.
		enemy.lootCol.center = enemy.mover.center;
		enemy.lootScr = loot;
		// With false, the loot keeps its local pose and now moves with the monster.
		loot.transform.SetParent(go.transform, false);
		// The loot's own sphere is switched off, and the body-sized lootCol stands in for it.
		loot.GetComponent<SphereCollider>().enabled = false;

		enemy.animator = go.AddComponent<Animation>();
		foreach (string clip in new string[] { "Idle", "Walk", "Run", "Attack0", "Hit0", "Die" })
		{
			// Clip names carry the monster's name, such as "MutantDie". Die runs 1.5 s, Hit0 0.4
			// s, and the rest 1 s.
			AddClip(enemy.animator, name + clip, clip == "Die" ? 1.5f : clip == "Hit0" ? 0.4f : 1f);
		}
		enemy.marker = Obj("Marker", go.transform, new Vector3(0, size * 3, 0)).AddComponent<Renderer>();
		enemy.actionSound = Sound("ActionSound", go.transform, 1f);
		enemy.steepSound = Sound("StepSound", go.transform, 0.4f);
		enemy.steepClips = new AudioClip[] { Clip(name + " Step 0", 0.4f), Clip(name + " Step 1", 0.4f) };
		enemy.attackClips = new AudioClip[] { Clip(name + " Roar", 1f), Clip(name + " Bite", 0.5f), Clip(name + " Claw", 0.5f) };
		enemy.damageClips = new AudioClip[] { Clip(name + " Death", 1.5f), Clip(name + " Hurt 0", 0.4f), Clip(name + " Hurt 1", 0.4f) };
		enemy.msgColor = Color.green;
		return go;
	}

	// the keeper: patrols his post, runs at monsters in range and shoots them; KeeperTrigger (his own
	// sphere, radius actionRadius) stops him to face the player who comes near
	static void BuildKeeper()
	{
		GameObject keeper = Obj("Keeper", worlds[0].transform, OnGround(Vector3.zero, KeeperAt.x, KeeperAt.y, 0));
		Transform k = keeper.transform;
		keeperCtrl = keeper.AddComponent<KeeperControl>();
		keeperCtrl.guiMng = guiMng;
		keeperCtrl.enemyMask = (LayerMask)(1 << 9);
		keeperCtrl.barrierMask = (LayerMask)(1 << 0);
		// Three shots in four are marked as hits.
		keeperCtrl.hitChance = new bool[] { true, true, false, true };
		keeperCtrl.mover = keeper.AddComponent<CharacterController>();
		keeperCtrl.mover.radius = 0.4f;
		keeperCtrl.mover.center = new Vector3(0, 0.4f, 0);
		keeperCtrl.animator = keeper.AddComponent<Animation>();
		foreach (string clip in new string[] { "Idle", "Walk", "Run", "Fire", "Death 0" })
		{
			// Unlike the monsters' clips, the keeper's clip names have no prefix. Fire runs 0.3 s.
			AddClip(keeperCtrl.animator, clip, clip == "Fire" ? 0.3f : 1f);
		}
		keeperCtrl.actionSound = Sound("ActionSound", k, 1f);
		keeperCtrl.shootSound = Sound("ShootSound", k, 0.4f);
		keeperCtrl.shootSound.clip = Clip("Keeper Shot", 0.4f);
		keeperCtrl.steepSound = Sound("StepSound", k, 0.4f);
		keeperCtrl.actionClips = new AudioClip[] { Clip("Keeper Hello", 1.5f) };
		keeperCtrl.steepClips = new AudioClip[] { Clip("Keeper Step 0", 0.4f), Clip("Keeper Step 1", 0.4f) };
		keeperCtrl.damageClips = new AudioClip[] { Clip("Keeper Death", 1.5f), Clip("Keeper Hurt", 0.4f) };
		keeperCtrl.pointR = Obj("HandR", k, new Vector3(0.25f, 1.3f, 0.3f)).transform;
		keeperCtrl.pointL = Obj("HandL", k, new Vector3(0.25f, 1.35f, 0.8f)).transform;
		keeperCtrl.keeperGun = Obj("KeeperGun", k).transform;
		keeperCtrl.flashFire = Obj("Flash", keeperCtrl.keeperGun, new Vector3(0, 0, 0.6f)).AddComponent<Renderer>();
		// The muzzle flash stays hidden until he fires.
		keeperCtrl.flashFire.enabled = false;

		keeper.AddComponent<SphereCollider>().isTrigger = true;
		KeeperTrigger trigger = keeper.AddComponent<KeeperTrigger>();
		trigger.guiMng = guiMng;
		trigger.keeperCtrl = keeperCtrl;
	}

	// the placed mine is the Blast Mine's pickup that Aborting drops in front of the player
	static void BuildMine()
	{
		// The mine's pickup gets the same "Weapon" tag as the hand models.
		pickupBlastMine.tag = "Weapon";
		mineCtrl = pickupBlastMine.AddComponent<MineControl>();
		mineCtrl.pcpCtrl = pickupBlastMine.GetComponent<PicupControl>();
		mineCtrl.render = Obj("Model", pickupBlastMine.transform).AddComponent<Renderer>();
		mineCtrl.sound = pickupBlastMine.AddComponent<AudioSource>();
		mineCtrl.sound.clip = Clip("Explosion", 2f);
		mineCtrl.explosion = Obj("Explosion", pickupBlastMine.transform);
		mineCtrl.explosion.AddComponent<ParticleSystem>();
		// The explosion stays inactive until the mine goes off.
		mineCtrl.explosion.SetActive(false);
	}

	// targets to shoot at, north of RangeAt: a crate (wood), a tank on a rigidbody (metal), a rock (stone)
	static void BuildRange()
	{
		Transform range = Obj("Range", worlds[0].transform).transform;
		RangeTarget("Crate", "Wood", range, -3, 1f);
		// The tag "Metall" is spelled as the other code expects it. The tank gets a rigidbody with
		// drag 2, so hits can push it.
		RangeTarget("Tank", "Metall", range, 0, 1f).AddComponent<Rigidbody>().drag = 2;
		RangeTarget("Rock", "Stone", range, 3, 1.2f);
	}

	static GameObject RangeTarget(string name, string tag, Transform parent, float x, float radius)
	{
		// The targets stand 10 m north of RangeAt at x offsets -3, 0 and 3, that is (27,-10),
		// (30,-10) and (33,-10), each raised by its radius.
		GameObject go = Obj(name, parent, OnGround(Vector3.zero, RangeAt.x + x, RangeAt.y + 10, radius));
		go.tag = tag;
		go.AddComponent<SphereCollider>().radius = radius;
		return go;
	}
}
