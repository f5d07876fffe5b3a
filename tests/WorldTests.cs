/*
 * Checks worlds and movement in the running scene: what entering a world spawns and leaving it
 * clears, teleports and their fade, the way home, touch controls, the speeds that condition and
 * water allow, the ladder, crows and copter, and how touch controls are laid out on the screen.
 * Tests needing the button controls go through NewGameWithButtons, which saves ControlId 0 before
 * the scene loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
	static GuiManager Gui { get { return Play.Get<GuiManager>(); } }
	static PlayerControl Plr { get { return Play.Get<PlayerControl>(); } }

	// a new game with control type 0 (TouchAuto's buttons) saved in the settings
	static void NewGameWithButtons()
	{
		// ControlId is set between the reset and LoadScene, so the menu starts with control type 0
		// already chosen.
		Host.Reset(1);
		PlayerPrefs.SetInt("ControlId", 0);
		Host.SetSceneBuilder(Scene.Build);
		Host.LoadScene();
		Host.RunSeconds(5);
		Play.ThroughStory();
	}

	static int Spawned(int world, string root)
	{
		return Gui.gameWorlds[world].transform.Find(root).childCount;
	}

	[Fact]
	public void EnteringAWorldSpawnsItsThingsAndClearsTheWorldLeft()
	{
		Play.NewGame();
		Assert.Equal(9, Spawned(0, "Items")); // 3 items, 3 florums, 3 alienfacts
		Assert.Equal(3, Spawned(0, "Forages"));
		Assert.Equal(3, Spawned(0, "Monsters"));
		Assert.Equal(1, Spawned(0, "Hidings"));
		// Monster positions are collected to check they are distinct and each lies within 6 of one
		// of the spawner's points.
		Transform[] monsters = Gui.gameWorlds[0].transform.Find("Monsters").Cast<Transform>().ToArray();
		Assert.Equal(3, monsters.Select(m => m.position).Distinct().Count()); // each on a free point of its own
		// each near a point of its own (they patrol from there)
		Assert.All(monsters, m => Assert.Contains(Gui.enemySpawners[0].resPoints, p => Vector3.Distance(p.position, m.position) < 6));
		Assert.Equal(9, Gui.gameWorlds[0].transform.Find("Items").Cast<Transform>().Select(t => t.position).Distinct().Count());
		SpawnerHiding hiding = Gui.hidingSpawners[0];
		PicupControl note = hiding.noteCtrls.Single(n => n.gameObject.activeSelf);
		Assert.Contains(note.notePoints, p => p.position == note.transform.position);
		Vector3 gold = Gui.gameWorlds[0].transform.Find("Hidings").GetChild(0).position;
		// The gold is buried hidingDepth below one of the note's gold points, so shifting that
		// point down by the depth must land exactly on it.
		Assert.Contains(note.goldPoints, p => p.position + new Vector3(0, -hiding.hidingDepth, 0) == gold);

		// the forage's weight: its size, and its info once it is in the backpack
		PicupControl mushroom = Play.All<PicupControl>().First(p => p.name == "Loot Mushrooms" && p.gameObject.activeInHierarchy);
		// The forage's weight doubles as its scale, and its info shows it to two decimals, e.g.
		// 0.57 as (0.57 Kg).
		Assert.InRange(mushroom.curWeight, 0.3f, 0.9f);
		Assert.Equal(mushroom.curWeight, mushroom.transform.localScale.x);
		Vector3 at = mushroom.transform.position;
		Play.Do("go " + at.x + " 0.4 " + at.z);
		Play.Do("key f");
		Play.Do("click BtnInv");
		Play.Do("click GoToBack");
		Play.Do("click Loot Slot 0");
		Assert.Equal("Loot Mushrooms: Mushrooms. (" + mushroom.curWeight.ToString("f2") + " Kg)", Play.Text("BackPackInfo"));
		Play.Do("click CloseInv");

		// Walking onto the teleport switches to world 1; all four roots of world 0 must be empty,
		// its notes and first appearing object off, and world 1 spawned in turn.
		Play.Do("go -30 0.4 -30");
		Host.RunSeconds(2);
		Assert.True(Gui.gameWorlds[1].activeSelf);
		foreach (string root in new[] { "Items", "Forages", "Monsters", "Hidings" }) Assert.Equal(0, Spawned(0, root));
		Assert.All(hiding.noteObjects, n => Assert.False(n.activeSelf));
		Assert.False(Gui.appearShancer[0].appearObjects[0].activeSelf);
		Assert.Equal(9, Spawned(1, "Items"));
		Assert.Equal(3, Spawned(1, "Monsters"));
		Play.NoErrors();
	}

	// a monster that comes back after a kill (as a dead one's removal asks) is removed with the rest
	[Fact]
	public void AMonsterBackFromItsResetLeavesWithTheWorld()
	{
		Play.NewGame();
		// Starting MonsterReset directly, as a kill would; after 1.5 times resetTime a fourth
		// monster has joined the three.
		Gui.enemySpawners[0].StartCoroutine("MonsterReset");
		Host.RunSeconds(Gui.enemySpawners[0].resetTime * 1.5f);
		Assert.Equal(4, Spawned(0, "Monsters"));
		Play.Do("go -30 0.4 -30");
		Host.RunSeconds(2);
		Assert.Equal(0, Spawned(0, "Monsters"));
		Play.NoErrors();
	}

	[Fact]
	public void TeleportFadesMovesThePlayerToTheOtherWorldAndClears()
	{
		Play.NewGame();
		Play.Do("go -52 0.4 -52"); // 17 m off: out of its range
		Host.RunSeconds(1);
		Assert.False(Gui.transHud.enabled);
		Play.Do("go -30 0.4 -30");
		Host.RunSeconds(0.3f);
		Assert.True(Gui.transHud.enabled);
		Assert.InRange(Gui.transHud.color.a, 0.1f, 0.6f);
		Host.RunSeconds(2);
		Assert.True(Gui.gameWorlds[1].activeSelf);
		Assert.False(Gui.gameWorlds[0].activeSelf);
		Assert.True(Vector3.Distance(GameObject.Find("Teleport Swamp").transform.Find("ArrivalPoint").position, Plr.transform.position) < 0.05f);
		Assert.False(Gui.transHud.enabled);

		Play.Do("go 130 0.4 -30");
		Host.RunSeconds(2.5f);
		Assert.True(Gui.gameWorlds[0].activeSelf);
		Assert.True(Vector3.Distance(new Vector3(-20, 0.4f, -20), Plr.transform.position) < 0.05f);
		Play.NoErrors();
	}

	// the world a teleport switches off gets no more Update that frame: its monsters, searching every frame, start nothing
	[Fact]
	public void TheWorldLeftGetsNoMoreUpdateThatFrame()
	{
		Play.NewGame();
		// searchTime 0 makes every monster search on each frame, up to and through the teleport
		// frame.
		foreach (EnemyControl monster in Play.All<EnemyControl>()) monster.searchTime = 0;
		Play.Do("go -30 0.4 -30");
		Host.RunSeconds(2.5f);
		Assert.True(Gui.gameWorlds[1].activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void WayHomeShowsTheDistanceAndAnArrowWhenFar()
	{
		Play.NewGame();
		Play.Do("go 20 0.4 0");
		// The text is the whole distance from the origin, 20 at (20, 0) and 45 at (0, -45); the
		// arrow shows only at the farther one, pointing along +z toward the origin.
		Assert.Equal("20", Plr.distText.text);
		Assert.False(Plr.baseArrow.gameObject.activeSelf);
		Play.Do("go 0 0.4 -45");
		Assert.Equal("45", Plr.distText.text);
		Assert.True(Plr.baseArrow.gameObject.activeSelf);
		Assert.True(Plr.baseArrow.forward.z > 0.99f);
		Play.NoErrors();
	}

	[Fact]
	public void TouchButtonsRunWalkBackJumpAndSwipeTurns()
	{
		NewGameWithButtons();
		Play.Do("touch BtnRun");
		Host.RunSeconds(2);
		Assert.InRange(Plr.transform.position.z, 9f, 12f);
		Play.Do("touch BtnRun");
		Host.RunSeconds(2);
		Assert.Equal("Idle", Plr.moveState);
		float z = Plr.transform.position.z;
		Play.Do("touch BtnBack");
		Host.RunSeconds(2);
		Assert.True(Plr.transform.position.z < z);
		Play.Do("touch BtnBack");
		Play.Do("touch BtnJump");
		Host.RunSeconds(0.2f);
		Assert.True(Plr.transform.position.y > 1);
		Host.RunSeconds(1);
		Assert.Equal(0.4f, Plr.transform.position.y, 2);
		Play.Do("swipe 120 0");
		Assert.Equal(42f, Plr.rotation.y, 1); // 120 px at rotateVer 0.35
		Play.Do("touch BtnWalk");
		Host.RunSeconds(2);
		Assert.True(Plr.transform.position.x > 2);
		Play.Do("touch BtnFire");
		Assert.Equal("Fire", Play.Get<WeapManager>().weapState);
		Play.NoErrors();
	}

	// run needs condition over 30, walk over 20 (else the failing speed), jump over 30
	[Theory]
	[InlineData(100, "BtnRun", "Run", 6f)]
	[InlineData(25, "BtnRun", "Walk", 2f)]
	[InlineData(15, "BtnWalk", "Walk", 0.5f)]
	[InlineData(25, "BtnJump", "Idle", 0f)]
	public void LowConditionSlowsThePlayer(float condition, string button, string state, float speed)
	{
		NewGameWithButtons();
		// The condition is set before the touch so the move reads it: 25 is too low to run (a walk
		// at 2) or jump, 15 too low to walk (0.5).
		Play.Get<PlayerParam>().curCondition = condition;
		Play.Do("touch " + button);
		Host.RunSeconds(2);
		Assert.Equal(state, Plr.moveState);
		Host.RunSeconds(1);
		Assert.Equal(speed, Plr.mover.velocity.magnitude, 1);
	}

	[Fact]
	public void WaterSlowsShowsTheSwampAndForbidsJumping()
	{
		NewGameWithButtons();
		Play.Do("go -30 0.4 -30");
		Host.RunSeconds(2);
		// Point (88, -8) in the swamp is water: the swamp HUD shows and a jump leaves the height
		// at 0.4.
		Play.Do("go 88 0.4 -8");
		Assert.True(Gui.swampHud.enabled);
		Play.Do("touch BtnJump");
		Host.RunSeconds(0.2f);
		Assert.Equal(0.4f, Plr.transform.position.y, 2);
		Play.Do("touch BtnRun");
		Host.RunSeconds(1);
		// Running in water moves at 0.1 to 0.7; three seconds later the player is out of it, the
		// HUD off and the speed back at 5 to 6.1.
		Assert.InRange(Plr.mover.velocity.magnitude, 0.1f, 0.7f);
		Host.RunSeconds(3);
		Assert.False(Plr.inWater);
		Assert.False(Gui.swampHud.enabled);
		Assert.InRange(Plr.mover.velocity.magnitude, 5f, 6.1f);
		Play.NoErrors();
	}

	[Fact]
	public void LadderPutsTheWeaponAway()
	{
		Play.NewGameWith(1, -3); // the knife of the stash, in hand
		WeapManager weap = Play.Get<WeapManager>();
		Assert.Equal(1, weap.curWeaponIndex);
		// Going to (12, 1, -12) puts the player on the ladder, which sets ladderState and switches
		// to weapon index 0; leaving it clears the state.
		Play.Do("go 12 1 -12");
		Host.RunSeconds(1);
		Assert.True(weap.ladderState);
		Assert.Equal(0, weap.curWeaponIndex);
		Play.Do("go 0 0.4 0");
		Host.RunSeconds(1);
		Assert.False(weap.ladderState);
		Play.NoErrors();
	}

	// the jack moves only while a finger holds it; a tap on the jump button jumps
	[Fact]
	public void TouchJackNeedsAHeldFinger()
	{
		Play.NewGame();
		Play.Do("touch MoveRun");
		// The touch starts a run only for that frame; with no finger held the next frame sets
		// Idle.
		Assert.Equal("Run", Plr.moveState);
		Host.RunFrames(1);
		Assert.Equal("Idle", Plr.moveState);
		Play.Do("touch BtnJump");
		Host.RunSeconds(0.2f);
		Assert.True(Plr.transform.position.y > 1);
		Play.NoErrors();
	}

	// the switch turns swipes into fast fire: a tap aims the view there and fires
	[Fact]
	public void FastFireAimsAndFires()
	{
		Play.NewGame();
		Play.Do("touch BtnSwitch");
		Assert.Equal("FastFire", Play.Obj("BtnSwitch").GetComponent<GUITexture>().texture.name);
		Play.Do("swipe 100 0");
		// In fast-fire mode the swipe leaves the view unturned; a tap on ZoneFast sets an aim
		// target, and after 2 s the target is cleared, the view turned 10 to 80 degrees and
		// EmptyWp's clip is Punch.
		Assert.Equal(0f, Plr.rotation.y, 1);
		Play.Do("touch ZoneFast");
		Assert.NotNull(Plr.aimTarget);
		Host.RunSeconds(2);
		Assert.Null(Plr.aimTarget);
		Assert.InRange(Plr.rotation.y, 10f, 80f);
		Assert.Equal("Punch", Play.Obj("EmptyWp").GetComponent<AudioSource>().clip.name);
		Play.NoErrors();
	}

	[Fact]
	public void CrowsCircleAndFlapAndTheCopterFliesOverAndBack()
	{
		Play.NewGame();
		GameObject copter = Play.Obj("Copter");
		Vector3 start = new Vector3(20, 60, -20);
		Assert.True(copter.activeSelf);
		Assert.True(copter.transform.position.z > start.z);
		Transform crow = Play.Obj("Crow 0").transform;
		Vector3 was = crow.position;
		bool flapped = false;
		// Runs frame by frame, at most 42 * 50 = 2100 frames, until the copter deactivates;
		// flapped notes any frame with the crow's x scale at 0.3.
		for (int i = 0; i < 42 * 50 && copter.activeSelf; i++)
		{
			Host.RunFrames(1);
			flapped |= crow.localScale.x == 0.3f;
		}
		Assert.True(flapped);
		Assert.NotEqual(was, crow.position);
		// The crow must stay between 1 and 110 of (10, 40, 10), and the copter ends inactive, back
		// at its start.
		Assert.InRange(Vector3.Distance(new Vector3(10, 40, 10), crow.position), 1f, 110f);
		Assert.False(copter.activeSelf);
		Assert.Equal(start, copter.transform.position);
		Play.NoErrors();
	}

	[Fact]
	public void TouchControlsAreScaledFromTheirDesignToTheScreen()
	{
		Play.Start();
		// Before the story the controls are shrunk: heights by 600/720, and x and width by 0.8 (60
		// to 48, 80 to 64, 1160 to 928).
		AssertRect(new Rect(48, 210 * 600f / 720, 64, 60 * 600f / 720), Play.Obj("MoveRun").GetComponent<GUITexture>().pixelInset);
		// BtnFire's width takes the height factor, 100 to 83.33, not 0.8, so it stays square.
		AssertRect(new Rect(928, 110 * 600f / 720, 100 * 600f / 720, 100 * 600f / 720), Play.Obj("BtnFire").GetComponent<GUITexture>().pixelInset);
		Play.ThroughStory();
		AssertRect(new Rect(60, 210, 80, 60), Play.Obj("MoveRun").GetComponent<GUITexture>().pixelInset);
		AssertRect(new Rect(1160, 110, 100, 100), Host.FindActive("BtnFire").GetComponent<GUITexture>().pixelInset); // square kept
		AssertRect(new Rect(0, 0, 420, 300), Play.Obj("ZoneLeft").GetComponent<GUITexture>().pixelInset);
		AssertRect(new Rect(0, 0, 1280, 720), Gui.transHud.pixelInset);
		Play.NoErrors();
	}

	static void AssertRect(Rect expected, Rect actual)
	{
		// Compares each field to two decimals, since scaled values like 210 * 600 / 720 = 175 are
		// floats.
		Assert.Equal(expected.x, actual.x, 2);
		Assert.Equal(expected.y, actual.y, 2);
		Assert.Equal(expected.width, actual.width, 2);
		Assert.Equal(expected.height, actual.height, 2);
	}
}
