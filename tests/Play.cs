// Shared steps of the tests: the scene built as the example builds it, and the player's commands.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public static class Play
{
	// the game as it starts: empty saves, seeded Random, the main menu faded in
	public static void Start(int seed = 1)
	{
		// Callers that need saved keys (ResumeWith, NewGameWithButtons) write them after Reset and
		// before LoadScene, so the scene reads them when it starts.
		Host.Reset(seed);
		Host.SetSceneBuilder(Scene.Build);
		Host.LoadScene();
		Host.RunSeconds(5);
	}

	// a new game from the menu, through the story, until the HUD is up
	public static void NewGame(int seed = 1)
	{
		Start(seed);
		ThroughStory();
	}

	// from the menu: New game, the story page by page, until the HUD is up (on the saves there are)
	public static void ThroughStory()
	{
		Do("click Newly");
		Host.RunSeconds(9);
		// The number of story pages is not fixed here. Each Next is pressed until none is active,
		// with 9 seconds for every page.
		while (Host.FindActive("Next") != null)
		{
			Do("click Next");
			Host.RunSeconds(9);
		}
		Host.RunSeconds(1);
	}

	// a new game; the player takes these from the stash (x of each in the weapon row) and draws weapon `key`
	public static void NewGameWith(int key, params int[] stashX)
	{
		NewGame();
		// The weapons lie in the stash row at z -18. Each x picks one of them up, in the order
		// given.
		foreach (int x in stashX) TakeAt(x, -18);
		Do("key " + key);
		Host.RunSeconds(1.5f);
	}

	// walks to the point and presses F
	public static void TakeAt(float x, float z)
	{
		Do("go " + x + " 0.4 " + z);
		Do("key f");
	}

	// quit to the menu is done by the game (ExitMenu); this starts again from the menu and resumes
	public static void Resume()
	{
		Host.LoadScene();
		Host.RunSeconds(5);
		Do("click Resume");
		Host.RunSeconds(10);
	}

	// a saved game after the chief's talk with 1000 EC and more saved keys (name, value, ...), resumed
	public static void ResumeWith(params object[] keys)
	{
		Host.Reset(1);
		PlayerPrefs.SetInt("PlrMoneySum", 1000);
		PlayerPrefs.SetInt("ChiefDialogPassed", 1);
		// The keys come in pairs of name and value, so an odd count throws on keys[i + 1]. A value
		// that is neither string nor float is cast to int, so a double or bool throws. The pairs
		// are written after the 1000 EC, so a pair can override them, as "PlrMoneySum", 0 does.
		for (int i = 0; i < keys.Length; i += 2)
		{
			if (keys[i + 1] is string) PlayerPrefs.SetString((string)keys[i], (string)keys[i + 1]);
			else if (keys[i + 1] is float) PlayerPrefs.SetFloat((string)keys[i], (float)keys[i + 1]);
			else PlayerPrefs.SetInt((string)keys[i], (int)keys[i + 1]);
		}
		Host.SetSceneBuilder(Scene.Build);
		Resume();
	}

	// one command of the example (wait, key, mouse, click, touch, swipe, go, show)
	public static string Do(string command) { return Program.Run(command); }

	/// <summary>
	/// Null when no such component exists.
	/// </summary>
	public static T Get<T>() where T : Component { return All<T>().FirstOrDefault(); }

	public static List<T> All<T>() where T : Component
	{
		return Host.Objects.SelectMany(go => go.GetComponents<T>()).ToList();
	}

	public static GameObject Obj(string name) { return Host.Objects.FirstOrDefault(go => go.name == name); }

	// the text a GUIText named so shows, or null while it is hidden
	public static string Text(string name)
	{
		// Both the object and its GUIText must be on, so null covers an unknown name as well as a
		// hidden text.
		GUIText text = Host.Objects.Where(go => go.name == name && go.activeInHierarchy)
			.Select(go => go.GetComponent<GUIText>()).FirstOrDefault(t => t != null && t.enabled);
		return text == null ? null : text.text;
	}

	public static void NoErrors() { Assert.Empty(Host.Errors); }
}
