// Weapons, monsters, the keeper, the blast mine, the bullet.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CombatTests
{
	static PlayerParam Plr { get { return Play.Get<PlayerParam>(); } }
	static EnemyControl Mutant { get { return Play.All<EnemyControl>().First(e => e.name == "Mutant" && e.gameObject.activeInHierarchy); } }

	static float Cond(EnemyControl e)
	{
		// The private current condition; condition holds the full value, so condition minus this
		// is the damage taken.
		return (float)typeof(EnemyControl).GetField("curCondition", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e);
	}

	// stands dist metres south of the point, looking north at it
	static void SouthOf(Vector3 p, float dist)
	{
		Play.Do("go " + p.x + " 0.4 " + (p.z - dist));
	}

	static void Fire(float wait = 0.5f)
	{
		Play.Do("touch BtnFire");
		Host.RunSeconds(wait);
	}

	[Fact]
	public void WeaponsSwitchFireLeaveHolesAndReload()
	{
		Play.NewGame();
		Play.TakeAt(-3, -18);
		Play.TakeAt(-7, -18);
		Play.TakeAt(-23, -10);
		Play.Do("key 2");
		Host.RunSeconds(1.5f);
		Assert.Equal("8 / 16", Play.Text("TextWeap"));

		GameObject tank = Play.Obj("Tank");
		Play.Do("go 30 0.4 -20");
		Fire();
		Assert.Equal("7 / 16", Play.Text("TextWeap"));
		Assert.Contains(tank.transform.Cast<Transform>(), t => t.name.StartsWith("Hole Metall"));
		Assert.Single(Host.Objects, go => go.name == "Efx Metall" && go.activeInHierarchy);
		Assert.True(tank.GetComponent<Rigidbody>().velocity.z > 0);

		Play.Do("touch BtnReload");
		Play.Do("click BtnRig");
		Play.Do("click FastKnife"); // asked while reloading: the reload goes on and no shot comes between
		Host.RunSeconds(0.5f);
		Fire(1.0f);
		// The reload moved one round from the spare into the cage: 7 + 1 = 8 and 16 - 1 = 15.
		Assert.Equal("8 / 15", Play.Text("TextWeap"));

		Play.Do("click BtnRig");
		Play.Do("click FastKnife");
		Host.RunSeconds(1.5f);
		// The second request goes through: index 1 is the knife, which shows no ammo text.
		Assert.Equal(1, Play.Get<WeapManager>().curWeaponIndex);
		Assert.Null(Play.Text("TextWeap"));
		Play.NoErrors();
	}

	// a single shot per press; an automatic weapon fires on while the button is held
	[Theory]
	[InlineData(-7, "2", 8, 1)]
	[InlineData(-11, "3", 30, 5)]
	public void HeldFireRepeatsOnlyForAutomatic(float x, string key, int cage, int minShots)
	{
		Play.NewGame();
		Play.TakeAt(x, -18);
		Play.Do("key " + key);
		Host.RunSeconds(1.5f);
		Play.Do("mouse down");
		Fire(1.5f);
		Play.Do("mouse up");
		Host.RunSeconds(0.5f);
		// Shots fired are the full cage less the rounds left; weaponRoots is indexed by the same
		// number as the key.
		int shots = cage - Play.Get<WeapManager>().weaponRoots[int.Parse(key)].GetComponentInChildren<WeapControl>().cageBullets;
		// A single-shot weapon fires exactly once; an automatic fires at least minShots and at
		// most the cage.
		Assert.InRange(shots, minShots, minShots == 1 ? 1 : cage);
		Play.NoErrors();
	}

	// an empty cage does not fire, a reload without ammo does nothing; with ammo the cage fills up
	[Fact]
	public void EmptyCageAndReloadWithoutAmmoLeaveTheWeaponReady()
	{
		Play.NewGame();
		Play.TakeAt(-7, -18);
		Play.Do("key 2");
		Host.RunSeconds(1.5f);
		// Nine presses on a cage of eight, so the last finds it empty.
		for (int i = 0; i < 9; i++) Fire(0.3f);
		Assert.Equal("0 / 0", Play.Text("TextWeap"));
		Play.Do("touch BtnReload");
		Host.RunSeconds(1.5f);
		Assert.Equal("0 / 0", Play.Text("TextWeap"));
		Assert.Equal("Ready", Play.Get<WeapManager>().weapState);
		Play.TakeAt(-23, -10);
		Play.Do("touch BtnReload");
		Host.RunSeconds(1.5f);
		Assert.Equal("8 / 8", Play.Text("TextWeap"));
		Play.NoErrors();
	}

	// the gun (damage 45 ± 15, range 100) does full damage to a quarter of its range, then 0.75, 0.5, 0.25
	[Theory]
	[InlineData(10, 1f)]
	[InlineData(40, 0.75f)]
	[InlineData(60, 0.5f)]
	[InlineData(90, 0.25f)]
	public void GunDamageFallsWithDistance(float dist, float band)
	{
		Play.NewGame();
		Play.TakeAt(-11, -18);
		Play.Do("key 3");
		Host.RunSeconds(1.5f);
		EnemyControl m = Mutant;
		SouthOf(m.transform.position, dist);
		Fire(0.2f);
		// 45 ± 15 gives 30 to 60 at full band, scaled by the band; at 40 m that is 22.5 to 45,
		// less 0.5 for float error.
		Assert.InRange(m.condition - Cond(m), band * 30 - 0.5f, band * 60);
		Play.NoErrors();
	}

	[Fact]
	public void AMonsterComesAttacksDiesAndTheKnifeTakesItsLoot()
	{
		Play.NewGame();
		Play.TakeAt(-3, -18);
		Play.TakeAt(-11, -18);
		Play.Do("key 3");
		Host.RunSeconds(1.5f);
		EnemyControl m = Mutant;
		SouthOf(m.transform.position, 20);
		Assert.Null(m.targetObj);
		Fire();
		Assert.Equal("Player", m.targetObj.name); // the shot's noise calls it
		Assert.True(Cond(m) < m.condition);
		// Waits up to 20 s for the called monster to reach the player and wound him.
		for (int i = 0; i < 40 && Plr.curBleeding == 0; i++) Host.RunSeconds(0.5f);
		Assert.True(Plr.curBleeding > 0 && Plr.curPoison > 0);

		for (int i = 0; i < 20 && m.allive; i++)
		{
			SouthOf(m.transform.position, 12);
			Fire();
		}
		Assert.False(m.allive);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement 4"));

		Play.Do("key 1");
		Host.RunSeconds(2);
		SouthOf(m.transform.position, 1.8f);
		float y = m.transform.position.y;
		Fire(1.2f);
		Assert.Equal("Loot Mutant Gland +1", Play.Text("PlrInformer"));
		Host.RunSeconds(1);
		Assert.Equal("Loot Mutant Gland", Play.Obj("Loot Slot 0").GetComponent<SlotControl>().curItemName);
		Host.RunSeconds(8);
		Assert.True(m.transform.position.y < y - 0.05f); // the body sinks
		Play.NoErrors();
	}

	// hurt below panicLevel, a monster that came for the player turns to its panic type and runs off faster
	[Fact]
	public void ALowMonsterPanicsAndRunsOff()
	{
		Play.NewGame();
		EnemyControl m = Mutant;
		SouthOf(m.transform.position, 10);
		Host.RunSeconds(1.5f);
		Assert.Equal(EnemyType.Herbivore, m.enemyType);
		// Leaves it at a tenth of its condition, below the panic level.
		m.GetComponent<DamageManager>().ApplyDamage(m.condition * 0.9f, "Weapon");
		Host.RunSeconds(0.1f);
		Assert.Equal(EnemyType.Loot, m.enemyType);
		Assert.Equal(m.rageSpeed, m.runSpeed);
		Assert.Equal(1.5f, m.animator[m.name + "Run"].speed);
		float dist = Vector3.Distance(m.transform.position, Plr.transform.position);
		Host.RunSeconds(3);
		Assert.True(Vector3.Distance(m.transform.position, Plr.transform.position) > dist + 5);
		Play.NoErrors();
	}

	// the head takes headKoef times the damage; a kill by a weapon counts Achievement 4, but not a boar's
	// nor one by another hand; the dead body's loot collider comes on
	[Theory]
	[InlineData("Mutant", "Head", "Weapon", 1)]
	[InlineData("Mutant", "Body", "Weapon", 1)]
	[InlineData("Boar", "Head", "Weapon", 0)]
	[InlineData("Mutant", "Body", "Keeper", 0)]
	public void DamageByPartAndWhoKillCounts(string name, string part, string damageType, int counted)
	{
		Play.NewGame(2); // two mutants and a boar
		EnemyControl m = Play.All<EnemyControl>().First(e => e.name == name && e.gameObject.activeInHierarchy);
		DamageManager dmg = m.GetComponentsInChildren<DamageManager>().First(d => d.tag == part);
		dmg.ApplyDamage(10, damageType);
		// Compared to one decimal place.
		Assert.Equal(m.condition - (part == "Head" ? 10 * dmg.headKoef : 10), Cond(m), 1);
		dmg.ApplyDamage(m.condition, damageType);
		Host.RunSeconds(0.1f);
		Assert.False(m.allive);
		Assert.True(m.lootCol.enabled);
		Assert.Equal(counted, PlayerPrefs.GetInt("Achievement 4"));
		Play.NoErrors();
	}

	[Fact]
	public void KeeperShootsAMonsterInRangeAndStopsToFaceThePlayer()
	{
		Play.NewGame();
		KeeperControl k = Play.Get<KeeperControl>();
		Vector3 post = k.transform.position;
		// Waits up to 30 s for the keeper to leave his post.
		for (int i = 0; i < 30 && k.transform.position == post; i++) Host.RunSeconds(1);
		Assert.NotEqual(post, k.transform.position); // he patrols
		EnemyControl m = Play.All<EnemyControl>().Where(e => e.gameObject.activeInHierarchy).OrderBy(e => Vector3.Distance(e.transform.position, post)).First();
		Play.Do("go " + (m.transform.position.x - 10) + " 0.4 " + m.transform.position.z);
		Host.RunSeconds(2);
		Play.Do("go " + (post.x - 8) + " 0.4 " + post.z); // the monster follows the player past the keeper
		bool shot = false;
		for (int i = 0; i < 60 && Cond(m) > m.condition - 3; i++)
		{
			Host.RunSeconds(0.5f);
			shot |= k.shootSound.isPlaying;
		}
		Assert.True(shot);
		Assert.Equal(m.transform, k.targetObj);
		Assert.True(Cond(m) <= m.condition - 3); // hits of weaponDamage 1, by his hit chances

		Vector3 at = k.transform.position;
		Play.Do("go " + (at.x - 1) + " 0.4 " + at.z);
		Host.RunSeconds(2);
		// With the player about a metre off, the keeper stops; at 6 m he moves on again.
		Assert.False(k.enabled);
		Assert.True(k.transform.forward.x < -0.9f); // he faces the player
		Play.Do("go " + (at.x - 6) + " 0.4 " + at.z);
		Host.RunSeconds(0.5f);
		Assert.True(k.enabled);
		Play.NoErrors();
	}

	// a dropped blast mine goes off when a monster runs on it: the monster dies, the player 5 m off loses
	// a quarter of maxDamage, and the mine is gone after its sound
	[Fact]
	public void AMonsterSetsOffTheBlastMine()
	{
		Play.NewGame();
		Play.TakeAt(-23, -18);
		Play.Do("key 5");
		Host.RunSeconds(1.5f);
		EnemyControl m = Mutant;
		SouthOf(m.transform.position, 20);
		foreach (string c in new[] { "click BtnInv", "click 5", "click Aborting", "click CloseInv" }) Play.Do(c);
		Host.RunSeconds(3);
		// The dropped mine is the active one with no parent.
		MineControl mine = Play.All<MineControl>().Single(x => x.gameObject.activeInHierarchy && x.transform.parent == null);

		// the player lets the monster see him on the far side of the mine, then waits 5 m beyond it
		Vector3 from = m.transform.position, dir = mine.transform.position - from;
		dir.y = 0;
		dir.Normalize();
		Vector3 seen = from + dir * 10, wait = mine.transform.position + dir * 5;
		Play.Do("go " + seen.x + " 0.4 " + seen.z);
		Host.RunSeconds(1.2f);
		Play.Do("go " + wait.x + " 0.4 " + wait.z);
		for (int i = 0; i < 40 && m.allive; i++) Host.RunSeconds(0.5f);
		Assert.False(m.allive);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement 4"));
		// Rounded to whole points: the player starts at 100 and loses a quarter of maxDamage.
		Assert.Equal(100 - mine.maxDamage * 0.25f, Plr.curCondition, 0);
		Host.RunSeconds(2.5f);
		// False once the mine has been destroyed, by Unity's object comparison.
		Assert.False(mine);
		Play.NoErrors();
	}

	// a bullet flies straight for flatDist, then drops; its hit pushes the body and ends it; one that hits
	// nothing is gone after maxFlyDist
	[Fact]
	public void ABulletFliesDropsAndPushesWhatItHits()
	{
		Play.NewGame();
		Rigidbody tank = Play.Obj("Tank").GetComponent<Rigidbody>();
		BulletControl template = Play.Get<BulletControl>();
		// 40 m south of the tank and 0.2 m up, so the flat part of the flight reaches it.
		Vector3 start = tank.transform.position + new Vector3(0, 0.2f, -40);
		GameObject bullet = (GameObject)Object.Instantiate(template.gameObject, start, Quaternion.identity);
		GameObject over = (GameObject)Object.Instantiate(template.gameObject, start + Vector3.up * 10, Quaternion.identity);
		Host.RunSeconds(0.2f);
		// Still level after 0.2 s, in the flat part of its flight.
		Assert.Equal(start.y, bullet.transform.position.y, 3);
		Host.RunSeconds(0.6f);
		Assert.True(tank.velocity.z > 0);
		Assert.False(bullet);
		// The bullet that missed has dropped more than 0.2 m below its start.
		Assert.True(over.transform.position.y < start.y + 10 - 0.2f);
		Host.RunSeconds(3);
		Assert.False(over);
		Play.NoErrors();
	}
}
