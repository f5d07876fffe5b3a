// Condition, death and respawn, the anomalies and the mozgolom in the swamp (world 1): lightning at
// (40, 50), poison fog (70, 50), plasmoid (130, 50), pulsator (160, 50), the mozgolom at (100, -75).
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>
	/// Fetched anew on each read, so after NewGame or ResumeWith it follows the PlayerParam of the
	/// scene now running.
	/// </summary>
	static PlayerParam Plr { get { return Play.Get<PlayerParam>(); } }

	// a new game, then through the teleport into the swamp
	static PlayerParam InSwamp()
	{
		Play.NewGame();
		Play.Do("go -40 0.4 -40");
		Host.RunSeconds(3);
		return Plr;
	}

	static string[] Icons(PlayerParam plr)
	{
		// The order here is fixed (drying, hunger, freeze, bleeding, poison, anomaly, mental), and
		// Assert.Equal on arrays compares in order, so expected lists must keep it.
		// activeInHierarchy counts an icon only when its parents are active too.
		return new[] { plr.drying, plr.hunger, plr.freeze, plr.bleeding, plr.poison, plr.anomaly, plr.mental }
			.Where(i => i.gameObject.activeInHierarchy).Select(i => i.name).ToArray();
	}

	// a saved game with high states: their icons show, they hurt, the low condition beats the heart and turns the view;
	// the bar is red and as long as the condition
	[Fact]
	public void SavedStatesShowIconsAndHurt()
	{
		Play.ResumeWith("PlrMoneySum", 100, "Condition", 30f, "Drying", 95f, "Hunger", 65f, "Bleeding", 20f);
		PlayerParam plr = Plr;
		Assert.Equal(new[] { "Drying", "Hunger", "Bleeding" }, Icons(plr));
		// The saved 30, less what bleeding 20 and the other high states took while the game
		// resumed.
		Assert.InRange(plr.curCondition, 27, 29.5f);
		// The text is the condition rounded to a whole number: 28.4 shows "28".
		Assert.Equal(plr.curCondition.ToString("f0"), Play.Text("CondText"));
		Assert.Equal("Heart", plr.damageSound.clip.name);
		Assert.True(plr.damageSound.isPlaying);
		Assert.NotEqual(Vector3.zero, plr.kamera.localEulerAngles);
		// Below 50 the bar is in the red band (see ConditionColourBands).
		Assert.True(plr.condBar.color.r > 0.9f && plr.condBar.color.g < 0.3f);
		// The bar is 3 px a point, within 2 px: condition 28 gives 82 to 86 px.
		Assert.InRange(plr.condBar.pixelInset.width, 3 * plr.curCondition - 2, 3 * plr.curCondition + 2);
		Play.NoErrors();
	}

	// thirst and hunger: the icon over 60, a loss of condition over 90
	[Theory]
	[InlineData(59, 0, false, false)]
	[InlineData(61, 0, true, false)]
	[InlineData(91, 0, true, true)]
	[InlineData(0, 61, true, false)]
	[InlineData(0, 91, true, true)]
	public void ThirstAndHungerShowOver60AndHurtOver90(float drying, float hunger, bool icon, bool hurts)
	{
		Play.NewGame();
		PlayerParam plr = Plr;
		plr.curDrying = drying;
		plr.curHunger = hunger;
		plr.curCondition = 50;
		Host.RunSeconds(1);
		// Each row sets only one of the two states, so this picks that state's icon.
		Assert.Equal(icon, (drying > 0 ? plr.drying : plr.hunger).gameObject.activeSelf);
		// Regeneration alone ends at 50.01, so a value below 50 means a state hurt.
		Assert.Equal(hurts, plr.curCondition < 50);
		Play.NoErrors();
	}

	// bleeding, poison and freeze over 5 take their level times their damage a second; condition regenerates 0.01 a second
	[Theory]
	[InlineData("Bleeding", 20, -0.19f)]
	[InlineData("Poison", 20, -0.19f)]
	[InlineData("Freeze", 20, -0.01f)]
	[InlineData("Bleeding", 5, 0.01f)]
	[InlineData("", 0, 0.01f)]
	public void StatesHurtByTheirLevelAndConditionRegenerates(string state, float level, float change)
	{
		Play.NewGame();
		PlayerParam plr = Plr;
		plr.curBleeding = state == "Bleeding" ? level : 0;
		plr.curPoison = state == "Poison" ? level : 0;
		plr.curFreeze = state == "Freeze" ? level : 0;
		plr.curCondition = 50;
		Host.RunSeconds(1);
		// Bleeding 20 takes 0.20 and regeneration gives 0.01, so 50 ends at 49.81. Freeze 20 takes
		// only 0.02. Level 5 is not over 5 and takes nothing. The check uses 2 decimals.
		Assert.Equal(50 + change, plr.curCondition, 2);
		// With state "" the icons never contain "", which matches level 0 not being over 5.
		Assert.Equal(level > 5, Icons(plr).Contains(state));
		Play.NoErrors();
	}

	// the condition bar's colour: green from 75, yellow over 50, red below
	[Theory]
	[InlineData(90, 0)]
	[InlineData(74, 1)]
	[InlineData(51, 1)]
	[InlineData(49, 2)]
	public void ConditionColourBands(float condition, int band)
	{
		Play.NewGame();
		PlayerParam plr = Plr;
		plr.curCondition = condition;
		Host.RunSeconds(1);
		// condColors runs 0 green, 1 yellow, 2 red; the rows stay off the edges 50 and 75.
		Assert.Equal(plr.condColors[band], plr.condColor);
		Play.NoErrors();
	}

	// with food, ammo, a pistol and a raincoat the player dies in the pulsator: the death screen, then the base,
	// full condition, all of it gone, the guards back to 1
	[Fact]
	public void DeathRespawnsAtBaseWithoutMunition()
	{
		Play.NewGame();
		// The stash's water, 16 pistol ammo (column 5 of -10), the pistol and the raincoat.
		foreach (string point in new[] { "-3 0.4 -6", "-23 0.4 -10", "-7 0.4 -18", "-3 0.4 -22" })
		{
			Play.Do("go " + point);
			Play.Do("key f");
		}
		Play.Do("go -40 0.4 -40");
		Host.RunSeconds(3);
		PlayerParam plr = Plr;
		GuiManager gui = Play.Get<GuiManager>();
		// The raincoat lifts freezeGuard to 7; the respawn must bring it back to 1.
		Assert.Equal(7, plr.freezeGuard);
		Play.Do("go 160 0.4 50");
		// At most 15 s in the pulsator, stopping as soon as the player dies.
		for (int i = 0; i < 30 && plr.allive; i++) Host.RunSeconds(0.5f);
		Assert.False(plr.allive);
		Assert.True(gui.deathHud.enabled);
		// While dead, the inventory button is not active.
		Assert.Equal("> nothing active named BtnInv", Play.Do("click BtnInv"));
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement 5"));
		// Covers the death screen and the respawn.
		Host.RunSeconds(8);
		Assert.True(plr.allive);
		Assert.False(gui.deathHud.enabled);
		Assert.Equal("100", Play.Text("CondText"));
		Assert.Equal(new Vector3(0, 0.4f, 0), plr.transform.position);
		Assert.True(gui.gameWorlds[0].activeSelf && !gui.gameWorlds[1].activeSelf);
		RigManager rig = Play.Get<RigManager>();
		Assert.All(rig.rigSlots.Concat(rig.feedSlots).Concat(rig.lootSlots), slot => Assert.Null(slot.texture));
		Assert.Equal(0, gui.weapMng.ammoSum[0]);
		Assert.Equal(0, gui.weaponRoots[2].childCount);
		Assert.Equal(1, plr.freezeGuard);
		Assert.Empty(Icons(plr));
		Assert.Equal("> clicked BtnInv", Play.Do("click BtnInv"));
		Play.NoErrors();
	}

	// a game saved in the swamp and resumed: death still brings the player back to the base of world 0
	[Fact]
	public void DeathAfterResumeInTheSwampRespawnsAtTheBase()
	{
		// Bleeding 50 takes 0.50 a second against 0.01 regenerated, so condition 2 lasts about 4
		// s.
		Play.ResumeWith("PlrMoneySum", 0, "CurWorldIndex", 1, "Pos X", 120f, "Pos Y", 0.4f, "Pos Z", -20f, "Condition", 2f, "Bleeding", 50f);
		Host.RunSeconds(5);
		PlayerParam plr = Plr;
		Assert.True(plr.allive);
		Assert.Equal(new Vector3(0, 0.4f, 0), plr.transform.position);
		Assert.True(Play.Get<GuiManager>().gameWorlds[0].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement 5"));
		Play.NoErrors();
	}

	// each anomaly in its zone: the damage (the fog poisons), the icon (not the fog's), the view turns, the run slows
	[Theory]
	[InlineData(40, true, "Walk")]
	[InlineData(70, false, "Run")]
	[InlineData(130, true, "Run")]
	[InlineData(160, true, "Idle")]
	public void AnomaliesHurtThePlayerInTheirZone(float x, bool anomalyIcon, string moveState)
	{
		PlayerParam plr = InSwamp();
		Play.Obj("TouchJack").SetActive(false); // control type 0: the run button keeps the player running
		Play.Obj("TouchAuto").SetActive(true);
		Play.Do("go " + x + " 0.4 50");
		Play.Do("touch BtnRun");
		Host.RunSeconds(0.5f);
		// Each zone slows the run its own way: lightning to Walk, the pulsator to Idle.
		Assert.Equal(moveState, Play.Get<PlayerControl>().moveState);
		// Stops the run so the player stays in the zone while the damage builds.
		Play.Get<PlayerControl>().moveState = "Idle";
		Host.RunSeconds(1.5f);
		// The fog shows no anomaly icon, so its effect is checked as poison.
		Assert.True(anomalyIcon ? plr.curCondition < 95 : plr.curPoison > 0.2f);
		Assert.Equal(anomalyIcon, plr.anomaly.gameObject.activeSelf);
		Assert.NotEqual(Vector3.zero, plr.kamera.localEulerAngles);
		// (100, 20) lies outside every zone and away from the mozgolom.
		Play.Do("go 100 0.4 20");
		Host.RunSeconds(0.5f);
		Assert.Empty(Icons(plr));
		Play.NoErrors();
	}

	// guards divide what hits the player: bleeding (the monsters') and poison (the fog's)
	[Theory]
	[InlineData(1, 1, 10, 10)]
	[InlineData(2, 5, 5, 2)]
	public void GuardsDivideDamage(float bleedingGuard, float poisonGuard, float bleeding, float poison)
	{
		Play.NewGame();
		PlayerParam plr = Plr;
		plr.bleedingGuard = bleedingGuard;
		plr.poisonGuard = poisonGuard;
		// Each hit is divided by its guard: 10 / 2 = 5 bleeding, 10 / 5 = 2 poison.
		plr.ApplyDamage(10, 10, 0);
		Assert.Equal(bleeding, plr.curBleeding, 1);
		Assert.Equal(poison, plr.curPoison, 1);
		Play.NoErrors();
	}

	// near the living mozgolom the mind hurts and the mental icon shows; away, the icon goes
	[Fact]
	public void MozgolomDrainsConditionNearby()
	{
		PlayerParam plr = InSwamp();
		Play.Do("go 100 0.4 -40");
		// 35 m from the mozgolom for 4 s costs 1 to 3 points of condition.
		Host.RunSeconds(4);
		Assert.Equal(new[] { "Mental" }, Icons(plr));
		Assert.InRange(plr.curCondition, 97, 99);
		Assert.True(Play.Get<MozgolomControl>().enemyCtrl.marker.enabled);
		Play.Do("go 100 0.4 20");
		Host.RunSeconds(2);
		Assert.Empty(Icons(plr));
		// Once the icon is gone, regeneration must raise the condition again.
		float condition = plr.curCondition;
		Host.RunSeconds(1);
		Assert.True(plr.curCondition > condition);
		Play.NoErrors();
	}

	// the mozgolom carried near the player, then into an anomaly 25 m off: lightning and pulsator kill monsters
	// in their zone (its mental hold goes with it), fog and plasmoid leave them be
	[Theory]
	[InlineData("Lightning", false)]
	[InlineData("Pulsator", false)]
	[InlineData("PoisonFog", true)]
	[InlineData("Plasmoid", true)]
	public void MonstersInAnomalies(string anomaly, bool alive)
	{
		PlayerParam plr = InSwamp();
		MozgolomControl mozgolom = Play.Get<MozgolomControl>();
		Vector3 place = Play.Obj(anomaly).transform.position;
		// The player stands 25 m from the anomaly, which lies at z 50.
		Play.Do("go " + place.x + " 0.4 25");
		// The mozgolom is placed 20 m from the player, near enough for its mental hold.
		mozgolom.transform.position = new Vector3(place.x, 0, 5);
		Host.RunSeconds(1.5f);
		Assert.True(plr.mental.gameObject.activeSelf);
		mozgolom.transform.position = new Vector3(place.x, 0, place.z);
		Host.RunSeconds(0.5f);
		Assert.Equal(alive, mozgolom.enemyCtrl.allive);
		Assert.Equal(alive, plr.mental.gameObject.activeSelf);
		// Here stateOrder follows the mental icon: 1 while it shows, 0 once it is gone.
		Assert.Equal(alive ? 1 : 0, plr.stateOrder);
		Play.NoErrors();
	}
}
