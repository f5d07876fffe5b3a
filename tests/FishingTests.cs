// Rod fishing and blast fishing in the pond of world 0, treasure hunting with the detector and the spade.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class FishingTests
{
	/// <summary>
	/// A fish under a kilogram, its weight shown with two decimals.
	/// </summary>
	const string Pond = "go -35 0.4 24", FishMessage = @"^\+1 Loot Fish 0\.\d\d Kg$";

	static Animation Rod { get { return Play.All<SpiningControl>().First(s => s.gameObject.activeInHierarchy).GetComponent<Animation>(); } }
	static PrizeControl Gold { get { return Play.All<PrizeControl>().First(p => p.gameObject.activeInHierarchy); } }
	static SearchControl Detector { get { return Play.All<SearchControl>().First(s => s.gameObject.activeInHierarchy); } }
	static bool GuiControl { get { return Play.Obj("GuiControl").activeSelf; } }

	// casts at the pond until the rod nibbles (true) or a cast comes back empty (false)
	static bool CastUntilNibble()
	{
		Play.Do("touch BtnFire");
		// A cast hides the controls; their return marks the end of the cast.
		Assert.False(GuiControl);
		for (int i = 0; i < 500 && !GuiControl; i++)
		{
			if (Rod.IsPlaying("Nibble")) return true;
			Host.RunFrames(1);
		}
		return false;
	}

	static void WaitForRod()
	{
		for (int i = 0; i < 500 && !GuiControl; i++) Host.RunFrames(1);
	}

	static string Loot(int i) { return Play.Get<RigManager>().lootCtrls[i].curItemName; }

	[Fact]
	public void CastAtWaterStrikeInTimeAndLandAFish()
	{
		Play.NewGameWith(5, -19);
		Play.Do("go -35 0.4 10");
		// Away from the water the fire button casts nothing and the controls stay up.
		Play.Do("touch BtnFire");
		Assert.True(GuiControl);
		Play.Do(Pond);
		// Casts again after each empty cast until one nibbles.
		while (!CastUntilNibble()) { }
		Play.Do("mouse down");
		Play.Do("mouse up");
		Assert.True(Rod.IsPlaying("Hook"));
		WaitForRod();
		Assert.Matches(FishMessage, Play.Text("PlrInformer"));
		Assert.Equal("Loot Fish", Loot(0));
		// In "+1 Loot Fish 0.xx Kg" the fourth word, index 3, is the weight.
		float kg = float.Parse(Play.Text("PlrInformer").Split(' ')[3], CultureInfo.InvariantCulture);
		// Two decimal places, as many as the message shows.
		Assert.Equal(kg, Play.Get<RigManager>().lootCtrls[0].itemWeight, 2);
		Assert.True(Play.Get<GuiManager>().inputCtrl.enabled);
		Play.NoErrors();
	}

	[Fact]
	public void BlastMineInThePondBringsUpFish()
	{
		Play.NewGameWith(0, -23);
		Play.Do("go -35 0.4 28");
		Play.Do("click BtnInv");
		Play.Do("click 5");
		Play.Do("click Aborting");
		Play.Do("click CloseInv");
		Host.RunSeconds(1.2f);
		Play.Do("go -35 0.4 20");
		Host.RunSeconds(1.5f);
		Assert.Matches(FishMessage, Play.Text("PlrInformer"));
		Host.RunSeconds(10);
		Assert.DoesNotContain(Play.All<MineControl>(), m => m.gameObject.activeInHierarchy);
		Assert.Equal("Loot Fish", Loot(0));
		Assert.Equal("100", Play.Text("CondText"));
		Play.NoErrors();
	}

	[Fact]
	public void DetectorFindsTheGoldAndTheSpadeDigsItOut()
	{
		Play.NewGameWith(6, -15, -27);
		Play.Do("key 4");
		Host.RunSeconds(1.5f);
		Play.Do("key 6");
		Host.RunSeconds(1.5f);
		Vector3 g = Gold.transform.position;
		Play.Do(string.Format(CultureInfo.InvariantCulture, "go {0} 0.4 {1}", g.x, g.z - 1.2f));
		Host.RunSeconds(0.5f);
		Assert.True(Gold.marker.enabled);
		Assert.Equal(Color.red, Detector.ledMat.GetColor("_TintColor"));
		Play.Do("key 4");
		Host.RunSeconds(1.5f);
		Play.Do("swipe 0 -200");
		Host.RunSeconds(1);
		Dig(5);
		Assert.True(Gold.render.enabled);
		Play.Do(string.Format(CultureInfo.InvariantCulture, "go {0} 0.4 {1}", g.x, g.z - 0.5f));
		Play.Do("key f");
		Assert.Equal("Loot Gold", Loot(0));
		Play.NoErrors();
	}

	static void Dig(int blows)
	{
		for (int i = 0; i < blows; i++)
		{
			Play.Do("touch BtnFire");
			Host.RunSeconds(0.6f);
		}
	}

	// a strike before the nibble is not heard (and the nibble passes); a strike after it is too late
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StrikeOutOfTheNibbleLandsNothing(bool early)
	{
		Play.NewGameWith(5, -19);
		// A single true chance makes every cast here bite.
		Play.Get<FishPlaceControl>().shance = new bool[] { true };
		Play.Do(Pond);
		Play.Do("touch BtnFire");
		while (!Play.Obj("Splash In").activeSelf) Host.RunFrames(1);
		while (!early && !Rod.IsPlaying("Nibble")) Host.RunFrames(1);
		while (!early && Rod.IsPlaying("Nibble")) Host.RunFrames(1);
		// An early strike comes as soon as the float splashes in; a late one waits for the nibble
		// to start and end.
		Play.Do("mouse down");
		Play.Do("mouse up");
		Assert.False(Rod.IsPlaying("Hook"));
		WaitForRod();
		Assert.Equal(0, Play.Get<RigManager>().lootCtrls[0].itemSum);
		Play.NoErrors();
	}

	// the place's chances: a place that never bites, and one that always does
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void NibbleByThePlaceChances(bool bite)
	{
		Play.NewGameWith(5, -19);
		Play.Get<FishPlaceControl>().shance = new bool[] { bite, bite };
		Play.Do(Pond);
		Assert.Equal(bite, CastUntilNibble());
		Play.NoErrors();
	}

	// a second mine while the place rests brings up nothing, and still explodes
	[Fact]
	public void PlaceRestsAfterABlast()
	{
		Play.NewGameWith(0);
		FishPlaceControl place = Play.Get<FishPlaceControl>();
		// Just under the place, on the pond's bottom.
		Vector3 bottom = place.transform.position + new Vector3(0, -0.35f, 0);
		Play.Do("go -35 0.4 20");
		DropMine(bottom);
		Host.RunSeconds(15);
		// Read before the second mine, so only the first blast's fish is counted.
		string fish = Loot(0);
		DropMine(bottom);
		Host.RunSeconds(4);
		Assert.Equal("Loot Fish", fish);
		// The second blast brings up nothing, so no message shows.
		Assert.Null(Play.Text("PlrInformer"));
		Assert.DoesNotContain(Play.All<MineControl>(), m => m.gameObject.activeInHierarchy);
		Assert.True(place.fishingDelay > 60);
		Play.NoErrors();
	}

	// a mine lying on the pond's bottom, as the Aborting drops it
	static void DropMine(Vector3 at)
	{
		GameObject template = Play.Get<WeapManager>().weaponItems.First(w => w.name == "Blast Mine");
		GameObject mine = (GameObject)Object.Instantiate(template, at, Quaternion.identity);
		// Instantiate appends "(Clone)" to the copy's name; the name is set back to the
		// template's.
		mine.name = template.name;
	}

	// the detector beeps, lights red and raises the marker within its scan of the gold, not further
	[Theory]
	[InlineData(1.2f, true)]
	[InlineData(3f, false)]
	public void DetectorBeepsByDistance(float back, bool beeps)
	{
		Play.NewGameWith(6, -27);
		Vector3 g = Gold.transform.position;
		Play.Do(string.Format(CultureInfo.InvariantCulture, "go {0} 0.4 {1}", g.x, g.z - back));
		bool beeped = false;
		// The frame runs in the loop's step, so fifty frames are checked, starting from the
		// current one.
		for (int i = 0; i < 50; i++, Host.RunFrames(1)) beeped |= Detector.sound.isPlaying;
		Assert.Equal(beeps, beeped);
		Assert.Equal(beeps ? Color.red : Color.green, Detector.ledMat.GetColor("_TintColor"));
		Assert.Equal(beeps, Gold.marker.enabled);
		Play.NoErrors();
	}

	// the spade digs the gold out on the peckSum-th blow after the detector raised it; without it, it hits the ground
	[Theory]
	[InlineData(true, 4, false)]
	[InlineData(true, 5, true)]
	[InlineData(false, 6, false)]
	public void SpadeBlowsToDigOut(bool detected, int blows, bool dugOut)
	{
		// Without item 6 the detector never raises the gold.
		Play.NewGameWith(detected ? 6 : 4, -15, -27);
		Vector3 g = Gold.transform.position;
		Play.Do(string.Format(CultureInfo.InvariantCulture, "go {0} 0.4 {1}", g.x, g.z - 1.2f));
		Host.RunSeconds(0.5f);
		Play.Do("key 4");
		Host.RunSeconds(1.5f);
		Play.Do("swipe 0 -200");
		Host.RunSeconds(1);
		Dig(blows);
		Assert.Equal(dugOut, Gold.render.enabled);
		Assert.Equal(dugOut ? "Loot" : "Hiding", Gold.tag);
		// Each blow on detected gold leaves one free Efx Gold; otherwise each leaves a hole on the
		// Ground.
		Assert.Equal(detected ? blows : 0, Host.Objects.Count(o => o.name == "Efx Gold" && !o.transform.parent));
		Assert.Equal(detected ? 0 : blows, Host.Objects.Count(o => o.name.StartsWith("Hole Ground") && o.transform.parent.name == "Ground"));
		Play.NoErrors();
	}
}
