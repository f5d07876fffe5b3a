// Sleep and the clock, bonfire and cooking, doors, laptop, safe zone (the camp south of the base).
using UnityEngine;
using Xunit;

public class CampTests
{
	static PlayerParam Plr { get { return Play.Get<PlayerParam>(); } }

	/// <summary>
	/// Maps the time of day onto the sun's pitch. A whole day of 1440 minutes makes 360 degrees,
	/// and 90 is taken off. At 4:00 that is 240 / 1440 * 360 - 90 = -30 degrees.
	/// </summary>
	static float SunAngle(ClockControl clock) { return (clock.hours * 60 + clock.minutes) / 1440f * 360f - 90f; }

	[Fact]
	public void SleepRestoresConditionAndMovesTheClock()
	{
		Play.NewGame();
		ClockControl clock = Play.Get<ClockControl>();
		Play.Do("go -8 0.4 -20");
		Play.Do("key f");
		Assert.NotEqual("Get sleep", Play.Text("ItemType"));
		Assert.False(Play.Get<GuiManager>().sleepHud.enabled);

		// The offer to sleep appears only after the player has stayed put on the bed spot for
		// delaySleep seconds.
		Host.RunSeconds(Plr.delaySleep);
		Assert.Equal("Get sleep", Play.Text("ItemType"));
		// Sets the clock to 20:00 and gives the player bleeding, poison, freeze and a lowered
		// condition, so that waking can be checked against them.
		clock.hours = 20;
		clock.minutes = 0;
		Plr.curBleeding = 30;
		Plr.curPoison = 20;
		Plr.curFreeze = 10;
		Plr.ApplyCondition(40);
		Play.Do("click GetSleep");
		Host.RunSeconds(1);
		Assert.True(Play.Get<GuiManager>().sleepHud.enabled);
		// While the sleep HUD is up, the condition text is not shown.
		Assert.Null(Play.Text("CondText"));
		Host.RunSeconds(5);
		Assert.False(Play.Get<GuiManager>().sleepHud.enabled);
		Assert.Equal("100", Play.Text("CondText"));
		Assert.Equal(0, Plr.curBleeding + Plr.curPoison + Plr.curFreeze);
		// Sleeping from 20:00 moves the clock on to 4:00, eight hours later.
		Assert.Equal(4, clock.hours);
		// The sun has to follow the moved clock to within 2 degrees.
		Assert.True(Quaternion.Angle(clock.sun.localRotation, Quaternion.Euler(SunAngle(clock), 0, 0)) < 2);
		Assert.False(Plr.sleepOrder);
		// After waking, pressing f again does not bring the sleep HUD back.
		Play.Do("key f");
		Assert.False(Play.Get<GuiManager>().sleepHud.enabled);
		Play.NoErrors();
	}

	[Fact]
	public void ClockRunsAMinuteASecondAndTurnsTheDay()
	{
		Play.NewGame();
		ClockControl clock = Play.Get<ClockControl>();
		// The time is counted in minutes of the day, so the difference works across the hour.
		int minutes = clock.hours * 60 + clock.minutes;
		Host.RunSeconds(30);
		// Thirty real seconds should add about thirty minutes. The range of 29 to 31 allows for
		// frame timing.
		Assert.InRange(clock.hours * 60 + clock.minutes - minutes, 29, 31);
		clock.hours = 23;
		clock.minutes = 59;
		// At 23:59, a little over one second wraps the clock to 0:00.
		Host.RunSeconds(1.1f);
		Assert.Equal(0, clock.hours);
		Assert.Equal(0, clock.minutes);
		Play.NoErrors();
	}

	[Fact]
	public void BonfireCooksRawLoot()
	{
		Play.NewGame();
		// The two f presses pick up what lies at those spots. The later asserts find Loot Fish and
		// Loot Pork in the loot slots.
		Play.Do("go 0 0.4 -11");
		Play.Do("key f");
		Play.Do("go -4 0.4 -15");
		Play.Do("key f");
		Play.Do("go 0 0.4 -13.5");
		Assert.Equal("Set fire", Play.Text("ItemType"));
		Play.Do("click SetFire");
		Host.RunSeconds(1);
		Assert.Equal("Cook", Play.Text("ItemType"));
		Play.Do("click Cook");
		// Applying the cook with no loot chosen leaves the feed slot empty.
		Play.Do("click CookApply");
		Assert.Null(Play.Obj("Feed Slot 0").GetComponent<GUITexture>().texture);
		Play.Do("click Loot Slot 1");
		Play.Do("click CookApply");
		Assert.Equal("Crafting Feed Pork in Loot Pork", Play.Text("BackPackInfo"));
		Play.Do("click Loot Slot 0");
		Play.Do("click CookApply");
		Assert.Equal("Crafting Feed Fish in Loot Fish", Play.Text("BackPackInfo"));
		SlotControl[] feed = { Play.Obj("Feed Slot 0").GetComponent<SlotControl>(), Play.Obj("Feed Slot 1").GetComponent<SlotControl>() };
		Assert.Equal("Feed Pork", feed[0].curItemName);
		Assert.Equal("Feed Fish", feed[1].curItemName);
		// The raw fish is used up, and the money stays at 0.
		Assert.Equal(0, Play.Obj("Loot Slot 0").GetComponent<SlotControl>().itemSum);
		Assert.Equal("0", Play.Text("PlrMoney"));
		Play.Do("click CloseInv");
		Assert.True(Play.Get<GuiManager>().guiControl.activeSelf);
		Plr.curHunger = 50;
		Play.Do("click BtnInv");
		Play.Do("click GoToBack");
		Play.Do("click Feed Slot 1");
		Play.Do("click FeedApply");
		// Eating the cooked fish takes hunger from 50 down to about 25.
		Assert.InRange(Plr.curHunger, 24.9f, 25.1f);
		Assert.Null(feed[1].itemIcon.texture);
		Play.NoErrors();
	}

	[Fact]
	public void BonfireBurnsWarmsAndGoesOutAfterBurningTime()
	{
		Play.NewGame();
		BonfireControl bonfire = Play.Get<BonfireControl>();
		// While the fire is unlit, standing right next to it causes no bleeding.
		Play.Do("go 0 0.4 -15.3");
		Host.RunSeconds(1);
		Assert.Equal(0, Plr.curBleeding);
		Plr.curFreeze = 50;
		Play.Do("go 0 0.4 -13.5");
		Play.Do("key f");
		Host.RunSeconds(2);
		Assert.True(bonfire.burningFire);
		Assert.True(Play.Obj("FireLight").activeSelf);
		// A lit fire lowers freeze by more than 0.5 in two seconds.
		Assert.True(Plr.curFreeze < 49.5f);
		Play.Do("go 0 0.4 -15.3");
		Host.RunSeconds(1);
		// Standing in the burning fire makes the player bleed.
		Assert.True(Plr.curBleeding > 0);
		Play.Do("go 0 0.4 -13.5");
		// After burningTime the fire goes out, the light goes off, and "Set fire" is offered
		// again.
		Host.RunSeconds(bonfire.burningTime);
		Assert.False(bonfire.burningFire);
		Assert.False(Play.Obj("FireLight").activeSelf);
		Assert.Equal("Set fire", Play.Text("ItemType"));
		Play.NoErrors();
	}

	[Fact]
	public void DoorOpensAwayFromThePlayerAndClosesWhenHeLeaves()
	{
		Play.NewGame();
		Transform door = Play.Get<DoorControl>().door;
		// The door button is not active until the player is near the door.
		Assert.Equal("> nothing active named OpenDoor", Play.Do("click OpenDoor"));
		Play.Do("go 9 0.4 -20");
		Assert.Equal("Open door", Play.Text("ItemType"));
		Play.Do("key f");
		Host.RunSeconds(1);
		Assert.True(Quaternion.Angle(door.localRotation, Quaternion.Euler(0, 0, 0)) < 1);
		Play.Do("go 14 0.4 -20");
		Host.RunSeconds(1);
		// Once the player has walked through to x 14, the door stands at 90 degrees.
		Assert.True(Quaternion.Angle(door.localRotation, Quaternion.Euler(0, 90, 0)) < 1);
		Play.Do("go 7 0.4 -20");
		Play.Do("click OpenDoor");
		Host.RunSeconds(1);
		// Opened from the west side at x 7, the door swings the other way, to 180 degrees.
		Assert.True(Quaternion.Angle(door.localRotation, Quaternion.Euler(0, 180, 0)) < 1);
		Play.NoErrors();
	}

	[Fact]
	public void LaptopSaysTheStationIsFaulty()
	{
		Play.NewGame();
		Assert.Equal("> nothing active named OpenLaptop", Play.Do("click OpenLaptop"));
		Play.Do("go 0 0.4 -25");
		// Next to the laptop the inventory button is hidden. At z -22 it shows again.
		Assert.Null(Host.FindActive("BtnInv"));
		Assert.Equal("Enable", Play.Text("OpenLaptopText"));
		Play.Do("click OpenLaptop");
		Assert.Equal("Station is faulty...", Host.FindActive("PlrInformer").GetComponent<GUIText>().text);
		Play.Do("go 0 0.4 -22");
		Assert.NotNull(Host.FindActive("BtnInv"));
		Play.NoErrors();
	}

	[Fact]
	public void SafeZonePutsTheWeaponAway()
	{
		Play.NewGameWith(1, -3); // the knife of the stash, in hand
		WeapManager weap = Play.Get<WeapManager>();
		Assert.Equal(1, weap.curWeaponIndex);
		Play.Do("go 20 0.4 -30");
		Host.RunSeconds(1);
		// Inside the safe zone the knife is put away, and the weapon index drops to 0.
		Assert.Equal(0, weap.curWeaponIndex);
		Play.Do("key 1");
		Host.RunSeconds(1);
		// Key 1 cannot draw the knife while the player is in the zone.
		Assert.Equal(0, weap.curWeaponIndex);
		Play.Do("go 30 0.4 -30");
		Play.Do("key 1");
		Host.RunSeconds(1);
		// Outside the zone, at x 30, the same key draws the knife again.
		Assert.Equal(1, weap.curWeaponIndex);
		Play.NoErrors();
	}
}
