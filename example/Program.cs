// The start: does Unity's part for the game's scripts. It builds the scene, runs the player loop
// and reads one command a line, as a player would act (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Read by LoadPrefs before the scene loads and written back by SavePrefs once the command loop
	/// ends.
	/// </summary>
	const string PrefsFile = "PlayerPrefs.txt";

	public static void Main()
	{
		Host.OnLog = Console.WriteLine;
		Host.SetSceneBuilder(Scene.Build);
		Host.LoadPrefs(PrefsFile);
		Host.LoadScene();
		string line;
		// QuitRequested is tested before ReadLine, so a quit raised by the last command stops the
		// loop without reading another line; end of input (null) also stops it.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped, so a command script can hold
			// comments.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (line == "quit") break;
			// Only a missing argument (IndexOutOfRangeException, e.g. "wait" alone reading p[1])
			// or a bad number (FormatException, e.g. "wait x") is answered with "cannot read";
			// other exceptions leave Main.
			try { Console.WriteLine(Run(line)); }
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { Console.WriteLine("> cannot read: " + line); }
		}
		Host.SavePrefs(PrefsFile);
	}

	// one command of the player; what it answers
	public static string Run(string line)
	{
		string[] p = line.Split(' ');
		// arg is the rest of the line after the first space, so names with spaces survive: "click
		// Start Button" gives arg "Start Button"; a one-word line gives an empty arg.
		string arg = line.Length > p[0].Length ? line.Substring(p[0].Length + 1) : string.Empty;
		switch (p[0])
		{
			case "wait": Host.RunSeconds(Float(p[1])); return "> waited " + p[1] + " s";
			case "key": Host.PressKey(p[1]); return "> key " + p[1];
			// Any word other than "down" counts as up, so "mouse up" passes false.
			case "mouse": Host.Mouse(p[1] == "down"); return "> mouse " + p[1];
			case "click": return Host.Click(arg) ? "> clicked " + arg : "> nothing active named " + arg;
			case "touch": return Host.Touch(arg) ? "> touched " + arg : "> nothing active named " + arg;
			case "swipe": Host.Swipe(Float(p[1]), Float(p[2])); return "> swiped";
			// Needs three numbers, x y z, e.g. "go 0 0 -15".
			case "go": return Go(new Vector3(Float(p[1]), Float(p[2]), Float(p[3])));
			case "show": return Show();
			default: return "> unknown command: " + p[0];
		}
	}

	/// <summary>
	/// The invariant culture reads "0.5" the same on every machine; "0,5" throws FormatException,
	/// which Main reports.
	/// </summary>
	static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// stands in for walking there: the player is set down at the point and a moment passes
	static string Go(Vector3 point)
	{
		GameObject player = GameObject.FindWithTag("Player");
		if (player == null) return "> no player in the scene";
		player.transform.position = point;
		// The position is read after the frames have run, so the answer shows where the player
		// ended up rather than the point that was set.
		Host.RunFrames(5);
		return "> at " + player.transform.position;
	}

	// the screen as the player sees it
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		// Each object in Host.Objects is checked in turn; a GUIText is listed only if it is
		// enabled, its object is active in the hierarchy and it has text, with newlines flattened
		// so each entry stays on one line.
		foreach (GameObject go in Host.Objects)
		{
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled && go.activeInHierarchy && !string.IsNullOrEmpty(text.text))
				sb.AppendLine("  [" + go.name + "] " + text.text.Replace("\n", " "));
			TextMesh mesh = go.GetComponent<TextMesh>();
			// Unlike GUIText, the TextMesh line does not check whether the component is enabled.
			if (mesh != null && go.activeInHierarchy && mesh.text != string.Empty)
				sb.AppendLine("  [" + go.name + "] " + mesh.text);
			if (go.name == "BaseArrow" && go.activeInHierarchy) sb.AppendLine("  [BaseArrow] points home");
		}
		// Find returns the first match in Host.Objects order, so with several PlayerParams only
		// the first is reported.
		PlayerParam plr = Find<PlayerParam>();
		if (plr != null)
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture,
				"  condition {0:f0}  thirst {1:f0}  hunger {2:f0}  bleeding {3:f0}  poison {4:f0}  freeze {5:f0}  anomaly {6:f0}  mental {7:f0}{8}",
				plr.curCondition, plr.curDrying, plr.curHunger, plr.curBleeding, plr.curPoison, plr.curFreeze, plr.curAnomaly, plr.curMental,
				plr.allive ? "" : "  DEAD"));
		if (plr != null && plr.drying != null && plr.drying.transform.parent.gameObject.activeInHierarchy)
			foreach (GUITexture icon in new[] { plr.drying, plr.hunger, plr.freeze, plr.bleeding, plr.poison, plr.anomaly, plr.mental })
				if (icon.gameObject.activeSelf) sb.AppendLine("  state icon " + icon.name);
		RigManager rig = Find<RigManager>();
		if (rig != null) sb.AppendLine("  money " + rig.plrMoneySum + " EC  slot limit " + rig.rigSlotLimit);
		// the player's slots and the store's (not the trader's wares, slot types Ship*)
		foreach (SlotControl slot in FindAll<SlotControl>())
			if (slot.itemIcon != null && slot.itemIcon.texture && !slot.slotType.ToString().StartsWith("Ship"))
				sb.AppendLine("  slot " + slot.name + ": " + slot.curItemName + (slot.itemSum > 0 ? " x" + slot.itemSum : ""));
		GuiManager gui = Find<GuiManager>();
		if (gui != null && gui.gameWorlds != null)
			for (int i = 0; i < gui.gameWorlds.Length; i++)
				if (gui.gameWorlds[i] && gui.gameWorlds[i].activeSelf) sb.AppendLine("  world " + i + " (" + gui.gameWorlds[i].name + ")");
		if (gui != null && gui.deathHud != null && gui.deathHud.enabled) sb.AppendLine("  death screen");
		if (gui != null && gui.weapMng != null) sb.AppendLine("  weapon " + gui.weapMng.curWeaponIndex + " (" + gui.weapMng.weapState + ")");
		// Only the first child of the current weapon's root is searched, and every enabled
		// animation state under it is listed.
		if (gui != null && gui.weapMng != null && gui.weapMng.weaponRoots[gui.weapMng.curWeaponIndex].childCount > 0)
			foreach (Animation anim in gui.weapMng.weaponRoots[gui.weapMng.curWeaponIndex].GetChild(0).GetComponentsInChildren<Animation>())
				foreach (AnimationState state in anim)
					if (state.enabled) sb.AppendLine("  in hand: " + state.name);
		foreach (EnemyControl enemy in FindAll<EnemyControl>())
			if (enemy.gameObject.activeInHierarchy) sb.AppendLine("  monster " + enemy.name + " at " + enemy.transform.position + (enemy.allive ? "" : " dead"));
		foreach (KeeperControl keeper in FindAll<KeeperControl>())
			if (keeper.gameObject.activeInHierarchy) sb.AppendLine("  keeper at " + keeper.transform.position + (!keeper.enabled ? " facing you" : keeper.targetObj ? " shooting at " + keeper.targetObj.name : ""));
		ClockControl clock = Find<ClockControl>();
		// Two digits each: hours 7 and minutes 5 give "07:05".
		if (clock != null) sb.AppendLine(string.Format("  clock {0:00}:{1:00}", clock.hours, clock.minutes));
		QuestManager quest = Find<QuestManager>();
		if (quest != null) sb.AppendLine("  quest " + quest.curQuestIndex + " " + quest.questStatus);
		GameObject player = GameObject.FindWithTag("Player");
		if (player != null) sb.AppendLine("  player at " + player.transform.position);
		// TrimEnd drops the newline left by the last AppendLine.
		return sb.ToString().TrimEnd();
	}

	static T Find<T>() where T : Component
	{
		List<T> all = FindAll<T>();
		// Null when no object carries a T.
		return all.Count > 0 ? all[0] : null;
	}

	static List<T> FindAll<T>() where T : Component
	{
		List<T> list = new List<T>();
		// The order follows Host.Objects, then each object's own component order.
		foreach (GameObject go in Host.Objects) list.AddRange(go.GetComponents<T>());
		return list;
	}
}
