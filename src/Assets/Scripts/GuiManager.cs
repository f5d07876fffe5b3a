/*
 * Drives the game's screen-space interface and session flow from one component. It boots a session
 * by loading the saved or first world and fading in from black, then opens and closes the rigging,
 * cooking, trader, store, note, quest, laptop and final panels by toggling many GameObjects and
 * the cursor lock. The rigging, note, trader, store, quester and final Open methods each disable
 * player input and free the cursor. Their Close counterparts lock and hide the cursor again and
 * restore the HUD and map camera, so these calls are meant to come in Open/Close pairs. Several
 * prompts keep their mode in a GameObject name (actionPicup, rigButton). PlayerPrefs holds the
 * shared progress: dialog flags, scanner flags and the save that SaveGameData writes and
 * RemovePlayerMunition wipes.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class GuiManager : MonoBehaviour 
{
	[HideInInspector] public GameObject demoFon;
	[HideInInspector] public GUIText demoText;
	[HideInInspector] public Transform saveButton;
	[HideInInspector] public GameObject closeButton;
	//Root prefabs
	[HideInInspector] public GameObject pools, worlds, quests, player;
	//Player params
	[HideInInspector] public Transform plrCam, weaponsRoot;
	[HideInInspector] public GameObject mapMarker, statesPanel;
	//Gui panels
	[HideInInspector] public GameObject guiMenu, guiCraft, guiPlayer, guiRigging, guiTrader, guiLaptop, guiFinal, guiQuester, guiStore, guiReadNote, GuiInform, guiControl, guiFastRig;
	//Open rigging
	[HideInInspector] public GameObject rigging, backPack;
	//Gui slot faders-lockers
	[HideInInspector] public GameObject rigFader, feedFader, lootFader, clearSlot, feedApply, cookApply, lootSale, rigButton, goToBack, goToRigg, openRigging, closeRigging, closeCook, exitGame;
	//Controll action buttons
	[HideInInspector] public GameObject openQuester, chiefNext, closeChief, openTrader, openLaptop, openStore, openRead, actionPicup;
	//Action informers
	[HideInInspector] public GameObject bulletInfo, healthInfo, stateIcons, startHud, plrInformer, questsFree;
	//GuiHuds
	[HideInInspector] public GUITexture sleepHud, transHud, deathHud, swampHud;
	//Gui selectors
	[HideInInspector] public GUITexture selectorRigging, selectorTrader, selectorStore;
	//Gui scaners
	[HideInInspector] public GUITexture scanerBio, scanerMed;
	//Action texts
	[HideInInspector] public GUIText questerType, itemType, riggingInfo, backPackInfo, chiefInfo, traderInfo, storeInfo, noteInfo;
	//Icons
	[HideInInspector] public Texture chiefIcon, laptopIcon, selectorRed, selectorYelow;
	[HideInInspector] public AudioSource rigSound, chiefSound, laptopSound, traderSound, storageSound;

	/// <summary>
	/// Selects trial behaviour: with Demo, StartGame arms a countdown of demoTime seconds, and
	/// Update turns it into the trial-over screen when it runs out.
	/// </summary>
	public GameType gameType = GameType.Demo;
	/// <summary>
	/// Picks the text set; every language branch here tests only En or Ru, so any other value
	/// leaves prompt texts as they were.
	/// </summary>
	public CurLanguage curLanguage = CurLanguage.Ru;
	[HideInInspector] public InputControl inputCtrl;
	[HideInInspector] public StoreControl storeCtrl;
	[HideInInspector] public TraderControl traderCtrl;
	[HideInInspector] public QuestManager questMng;
	[HideInInspector] public WeapManager weapMng;
	[HideInInspector] public RigManager rigMng;
	[HideInInspector] public PlayerControl plrCtrl;
	[HideInInspector] public PlayerParam plrParam;
	[HideInInspector] public PicupControl pcpCtrl;
	[HideInInspector] public DoorControl doorCtrl;
	[HideInInspector] public BonfireControl bonfireCtrl;
	[HideInInspector] public SleepControl sleepCtrl;
	[HideInInspector] public ClockControl clockCtrl;
	[HideInInspector] public Camera mapCamera;

	////More then 10 classes not to search classes
	[HideInInspector] public Transform[] basePoints;
	[HideInInspector] public GameObject[] gameWorlds;

	//WORLD Spawners
	[HideInInspector] public SpawnerEnemy[] enemySpawners;
	/// <summary>
	/// The spawner arrays, appearShancer and basePoints are all indexed by world number alongside
	/// gameWorlds, so each needs at least as many entries as gameWorlds has.
	/// </summary>
	[HideInInspector] public SpawnerItem[] itemSpawners;
	[HideInInspector] public SpawnerForage[] forageSpawners;
	[HideInInspector] public SpawnerHiding[] hidingSpawners;
	[HideInInspector] public SpawnerFlorum[] florumSpawners;
	[HideInInspector] public SpawnerAlienfact[] alienfactSpawners;
	//UFO Controll
	[HideInInspector] public AppearShancer[] appearShancer;

	/// <summary>
	/// Slots whose contents SaveGameData writes to PlayerPrefs under the slot's object name and
	/// RemovePlayerMunition empties; a slot counts as filled only while its icon has a texture.
	/// </summary>
	[HideInInspector] public SlotControl[] saveDataSlots;
	[HideInInspector] public Transform[] weaponRoots;
	/// <summary>
	/// Icons indexed by role: 0 and 1 for rigButton's Aborting and ItemSet modes, 2 for the plain
	/// pickup prompt, 3 sleep, 4 door, 5 set fire and 6 cook, so at least seven entries are needed.
	/// </summary>
	[HideInInspector] public Texture[] rigTextures;
	/// <summary>
	/// Index 0 colours action prompts, 1 the laptop informer and 2 the chief informer, so at least
	/// three colours are needed.
	/// </summary>
	[HideInInspector] public Color[] textColors;
	//Audio
	[HideInInspector] public AudioSource click, Music, ambient;
	[HideInInspector] public AudioClip[] doorClips, chiefClips, laptopClips, traderClips, storageClips;

	/// <summary>
	/// Seconds that QuesterRepeatQuest keeps questOrder false, blocking a new random quest from the
	/// quester.
	/// </summary>
	public float questDelay = 60f;
	/// <summary>
	/// Seconds of play allowed in Demo mode, counted from the end of StartGame's fade-in.
	/// </summary>
	public float demoTime = 60f;

	/// <summary>
	/// Arms the demo check in Update. It is set once at the end of StartGame and cleared as the
	/// trial screen starts, so that screen runs only once.
	/// </summary>
	private bool demoOrder;
	/// <summary>
	/// Absolute Time.time at which the trial ends. It starts at 0, which is why Update also
	/// requires demoOrder before comparing.
	/// </summary>
	private float demoTimer;

	[HideInInspector] public bool menuOrder = true;
	/// <summary>
	/// True while the quester may hand out a new random quest; QuesterRepeatQuest clears it for
	/// questDelay seconds.
	/// </summary>
	private bool questOrder = true;

	/// <summary>
	/// Target music volume. Update eases Music.volume toward it every frame, so setting it fades
	/// the music rather than jumping.
	/// </summary>
	[HideInInspector] public float musicVolume;

	/// <summary>
	/// Object passed in by InQuesterZone that OpenQuesterMenu hides once; OutQuesterZone forgets it
	/// without hiding it.
	/// </summary>
	private GameObject hideObject;

	/// <summary>
	/// Boots a session in order: briefly shows the rigging panels, loads the saved or first world,
	/// enables the player components and fades the black sleep overlay away. It then restores the
	/// HUD, starts the sleep cooldown and, in Demo mode, starts the trial timer.
	/// </summary>
	private IEnumerator StartGame()
	{
		musicVolume = 0f;

		/////////////////////HUD ENABLE 

		UnityEngine.Cursor.lockState = CursorLockMode.Locked;
		UnityEngine.Cursor.visible = false;
		pools.SetActive(true);
		questsFree.SetActive (true);

		guiControl.SetActive(false);
		// The rigging and backpack panels are switched on for 0.1 s and off again, so their
		// components run their activation callbacks before the player first opens them.
		guiRigging.SetActive(true);
		rigging.SetActive(true);
		backPack.SetActive(true);
		
		yield return new WaitForSeconds(0.1f);
		
		rigging.SetActive (false);
		backPack.SetActive(false);
		guiRigging.SetActive(false);

		//Detect saved world index - if empty spawn start location

		if(PlayerPrefs.HasKey("CurWorldIndex"))
		{
			// CurWorldIndex is written by SaveGameData as the first active world; with no save,
			// world 0 is used.
			int savedWorldInd = PlayerPrefs.GetInt("CurWorldIndex");
			StartCoroutine("ChangeCurrentWorld",savedWorldInd);
		}
		else
		{
			StartCoroutine("ChangeCurrentWorld",0);
		}

		//start comps
		
		healthInfo.SetActive(false);
		
		clockCtrl.enabled = true;
		plrParam.enabled = true;
		plrCtrl.enabled = true;
		weapMng.enabled = true;
		rigMng.enabled = true;

		sleepHud.enabled = true;
		startHud.SetActive(false);
		// The fade starts at alpha 0.6 and drops 0.0025 per step until alpha is 0.025 or less,
		// which is about 230 steps. WaitForSeconds resumes at most once per frame, so at 60 fps
		// the fade lasts roughly 230 frames, about 3.8 s.
		sleepHud.color = new Color(0,0,0,0.6f);

		while (sleepHud.color.a > 0.025f) 
		{
			sleepHud.color -= new Color(0,0,0,0.0025f);
			yield return new WaitForSeconds(0.0025f);
		}

		ambient.Play ();
		//When New game chief ask talk
		if (!PlayerPrefs.HasKey ("ChiefDialogPassed")) 
		{
			// With no ChiefDialogPassed flag this is a new game, so an informer urging a talk with
			// the chief is spawned. Its text sits 50 pixels lower than the prefab's offset.
			GameObject plrInfo = Instantiate (plrInformer, Vector3.zero, Quaternion.identity) as GameObject;
			plrInfo.name = plrInformer.name;

			GUIText plrInfoText = plrInfo.GetComponent<GUIText>();
			GUITexture plrInfoTexture = plrInfo.GetComponent<GUITexture>();
			
			plrInfoText.pixelOffset = new Vector2(plrInfoText.pixelOffset.x, plrInfoText.pixelOffset.y - 50f);

			if(curLanguage == CurLanguage.En)
			{
				plrInfoText.text = "Talk to Mihalych!";
			}
			if(curLanguage == CurLanguage.Ru)
			{
				plrInfoText.text = "Поговорить с Михалычем!";
			}

			plrInfoTexture.texture = chiefIcon;
			plrInfoText.color = textColors[2];
		}
		
		sleepHud.color = new Color(0,0,0,0f);
		sleepHud.enabled = false;
		
		healthInfo.SetActive(true);
		
		mapCamera.enabled = true;
		// rigButton's name serves as its mode tag. Aborting pairs with texture 0, and
		// OpenStoreMenu switches it to ItemSet until CloseStoreMenu sets it back.
		rigButton.name = "Aborting";
		guiControl.SetActive(true);
		
		StartCoroutine ("DelayRepeatSleep"); //-->delay before sleep is allowed again

		if (gameType == GameType.Demo) 
		{
			// Example: if the fade ends at Time.time 5 and demoTime is 60, demoTimer becomes 65
			// and Update starts the trial screen on the first frame after 65 s.
			demoTimer = Time.time + demoTime;
			saveButton.position = new Vector3(0.5f,0f,0f);
			demoOrder = true;
		}
	}

	private void Update()
	{
		//Demo work timer

		if(gameType == GameType.Demo && Time.time > demoTimer && demoOrder)
		{
			StartCoroutine ("StartDemoGameTimer");
			demoOrder = false;
		}

		// Lerp with t = deltaTime*2 closes a fraction of the gap each frame. At 60 fps t is about
		// 0.033, so rising from 0 toward 1 the volume is about 0.033 after one frame and about 0.5
		// after roughly 21 frames.
		Music.volume = Mathf.Lerp(Music.volume, musicVolume, Time.deltaTime * 2);
	}
	
	/// <summary>
	/// Shows the trial-over text over demoFon and waits 10 seconds. It then opens the store page
	/// for the current language, shows the close button and quits the application.
	/// </summary>
	public IEnumerator StartDemoGameTimer()
	{
		if(curLanguage == CurLanguage.En)
		{
			demoText.text = "Time of trial game is over ...\nIf you like the game we invite you \nto purchase the full version on\nGoogle Play.";
		}
		else if(curLanguage == CurLanguage.Ru)
		{
			demoText.text = "Время демоверсии игры закончено...\nЕсли игра вам понравилась - вы можете\nприобрести полную версию в магазине\nGoogle Play.";
		}
		
		demoFon.SetActive(true);
		
		yield return new WaitForSeconds(10);
		
		if(curLanguage == CurLanguage.En)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");
		}
		else if(curLanguage == CurLanguage.Ru)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=ru");
		}
		
		closeButton.SetActive(true);
		// Application.Quit is ignored while playing in the editor, where the game keeps running
		// with the close button visible.
		Application.Quit ();
	}

	/// <summary>
	/// Clears every world's spawned content, then fills only the chosen world. Each world is
	/// activated just long enough to start its Destroy coroutines and the UFO fade, then
	/// deactivated. Afterwards only the chosen world is activated and its Spawn coroutines and UFO
	/// appearance are started. curWorldIndex must be a valid index into gameWorlds and into the
	/// parallel arrays.
	/// </summary>
	public IEnumerator ChangeCurrentWorld(int curWorldIndex)
	{
		//Spawners controll

		for (int a = 0; a < gameWorlds.Length; a++) 
		{
			gameWorlds [a].SetActive (true);

			itemSpawners [a].StartCoroutine ("DestroyItems");
			hidingSpawners [a].StartCoroutine ("DestroyNotes");
			forageSpawners [a].StartCoroutine ("DestroyForage");
			florumSpawners [a].StartCoroutine ("DestroyFlorums");
			enemySpawners [a].StartCoroutine ("DestroyMonsters");
			alienfactSpawners [a].StartCoroutine ("DestroyAlienfacts");

			appearShancer [a].StartCoroutine ("FadeUfo");

			gameWorlds [a].SetActive (false);
		}

		// Example: with three worlds and index 1, all three are cleared and hidden, then only
		// world 1 is shown and refilled, and the player's basePoint becomes basePoints[1].
		gameWorlds [curWorldIndex].SetActive (true);
		itemSpawners [curWorldIndex].StartCoroutine ("SpawnItems");
		hidingSpawners [curWorldIndex].StartCoroutine("SpawnNotes");
		forageSpawners [curWorldIndex].StartCoroutine ("SpawnForage");
		enemySpawners [curWorldIndex].StartCoroutine ("SpawnMonsters");
		florumSpawners [curWorldIndex].StartCoroutine ("SpawnFlorums");
		alienfactSpawners [curWorldIndex].StartCoroutine ("SpawnAlienfacts");

		appearShancer [curWorldIndex].StartCoroutine ("AppearUfo");

		//Set start point
		plrCtrl.basePoint = basePoints[curWorldIndex];

		// The single yield lets this run as a coroutine started by name, as StartGame does.
		yield return null;
	}

	/// <summary>
	/// Offers cooking when the bonfire is burning and lighting it otherwise. The action button's
	/// name (Cook or SetFire) records which action it stands for, and CloseActionBonfire restores
	/// the default ActionPicup name and texture.
	/// </summary>
	public void OpenActionBonfire(BonfireControl bonfireScr)
	{
		bonfireCtrl = bonfireScr;
		
		if(bonfireCtrl.burningFire)
		{
			if(curLanguage == CurLanguage.En)
			{
				itemType.text = "Cook";
			}
			else if(curLanguage == CurLanguage.Ru)
			{
				itemType.text = "Готовить";
			}
			
			actionPicup.name = "Cook";
			actionPicup.GetComponent<GUITexture>().texture = rigTextures[6];
		}
		else
		{
			if(curLanguage == CurLanguage.En)
			{
				itemType.text = "Set fire";
			}
			else if(curLanguage == CurLanguage.Ru)
			{
				itemType.text = "Разжечь огонь";
			}
			
			actionPicup.name = "SetFire";
			actionPicup.GetComponent<GUITexture>().texture = rigTextures[5];
		}

		itemType.color = textColors[0];
		
		actionPicup.SetActive(true);
	}

	public void CloseActionBonfire()
	{
		itemType.text = string.Empty;
		
		actionPicup.SetActive(false);
		
		actionPicup.name = "ActionPicup";
		actionPicup.GetComponent<GUITexture>().texture = rigTextures[2];
	}

	/// <summary>
	/// Builds the cooking view on top of the rigging menu. OpenRiggingMenu sets up the panel and
	/// SwitchBackPack shows the backpack; only after that are the cooking controls shown, because
	/// SwitchBackPack turns cookApply off and would undo an earlier activation.
	/// </summary>
	public void OpenCookMenu()
	{
		OpenRiggingMenu();
		SwitchBackPack();
		
		goToRigg.SetActive(false);
		feedApply.SetActive(false);
		lootFader.SetActive(false);
		guiFastRig.SetActive(false);
		statesPanel.SetActive(false);
		saveButton.gameObject.SetActive(false);
		
		closeRigging.SetActive(true);
		feedFader.SetActive(true);
		cookApply.SetActive(true);
		
		// Only loot slots whose feedType is Raw stay visible for cooking; CloseRiggingMenu shows
		// the others again.
		foreach(SlotControl curCtrl in rigMng.lootCtrls)
		{
			if(curCtrl.feedType != "Raw")
				curCtrl.gameObject.SetActive(false);
		}
		
		closeCook.SetActive(true);
	}

	/// <summary>
	/// Stores the door for later use and turns the action button into an open-door prompt with
	/// texture 4 and the name OpenDoor.
	/// </summary>
	public void OpenActionDoor (DoorControl doorScr) 
	{
		doorCtrl = doorScr;
		
		actionPicup.GetComponent<GUITexture>().texture = rigTextures[4];
		
		actionPicup.SetActive(true);
		
		itemType.color = textColors[0];
		
		if(curLanguage == CurLanguage.En)
		{
			itemType.text = "Open door";
		}
		else if(curLanguage == CurLanguage.Ru)
		{
			itemType.text = "Открыть дверь";
		}
		
		actionPicup.name = "OpenDoor";
	}
	
	public void CloseActionDoor ()
	{
		itemType.text = string.Empty;
		
		actionPicup.SetActive(false);
		
		actionPicup.name = "ActionPicup";
		actionPicup.GetComponent<GUITexture>().texture = rigTextures[2];
	}

	/// <summary>
	/// Unlike the bonfire, door and sleep prompts, this leaves the button's name and texture
	/// untouched. It therefore shows whatever the last Close method restored, normally the
	/// ActionPicup default, and the prompt text is the pickup's object name.
	/// </summary>
	public void OpenActionPicup(PicupControl pcpScr)
	{
		pcpCtrl = pcpScr;
		
		actionPicup.SetActive(true);
		
		itemType.color = textColors[0];
		
		itemType.text = pcpScr.name;
	}
	
	public void CloseActionPicup()
	{
		actionPicup.SetActive(false);
		
		itemType.text = string.Empty;
	}
	
	/// <summary>
	/// Only stores the note and shows the read button; OpenReadNoteMenu later takes the note text
	/// from this stored pcpCtrl.
	/// </summary>
	public void OpenActionRead(PicupControl pcpScr)
	{
		pcpCtrl = pcpScr;
		
		openRead.SetActive(true);
	}
	
	public void CloseActionRead()
	{
		openRead.SetActive(false);
	}

	/// <summary>
	/// Opens the note reader: stops input and holsters the weapon through ChangeWeaponType(0)
	/// unless already in a safe zone. It then marks the note as read in PlayerPrefs under its
	/// object name, shows its text and hides the note object.
	/// </summary>
	public void OpenReadNoteMenu(PicupControl pcpScr)
	{
		rigSound.Play ();
		inputCtrl.enabled = false;
		mapCamera.enabled = false;
		guiFastRig.SetActive(false);
		
		if(!weapMng.inSafeZone)
		{
			weapMng.ChangeWeaponType(0);
			weapMng.inSafeZone = true;
		}
		
		inputCtrl.plrCtrl.moveState = "Idle";

		PlayerPrefs.SetInt(pcpScr.name,1);

		guiPlayer.SetActive(false);
		guiControl.SetActive (false);
		openRead.SetActive (false);
		
		// The text comes from pcpCtrl as set by OpenActionRead, not from pcpScr, so OpenActionRead
		// must have been called with the same note first.
		noteInfo.text = pcpCtrl.curItemInfo;
		
		guiReadNote.SetActive(true);

		// The note is only deactivated, not destroyed, so pcpCtrl still refers to a live object
		// when CloseReadNoteMenu checks it.
		pcpCtrl.gameObject.SetActive (false);
		
		UnityEngine.Cursor.lockState = CursorLockMode.None;
		UnityEngine.Cursor.visible = true;
	}
	
	public void CloseReadNoteMenu()
	{
		guiReadNote.SetActive(false);
		guiPlayer.SetActive(true);
		UnityEngine.Cursor.lockState = CursorLockMode.Locked;

		// For a quest note that has a HUD prefab, the quest pointer is aimed at that prefab's
		// transform once the reader closes.
		if(pcpCtrl && pcpCtrl.picupType == PicupType.Quest && pcpCtrl.prefabHud)
			questMng.questPoint = pcpCtrl.prefabHud.transform;

		UnityEngine.Cursor.visible = false;
		mapCamera.enabled = true;
		guiControl.SetActive (true);
		selectorRigging.enabled = false;
		
		weapMng.inSafeZone = false;
	}

	/// <summary>
	/// Keeps the bed's SleepControl and turns the action button into a GetSleep prompt with texture
	/// 3.
	/// </summary>
	public void OpenActionSleep(SleepControl sleepScr)
	{
		sleepCtrl = sleepScr;

		actionPicup.GetComponent<GUITexture>().texture = rigTextures[3];
		actionPicup.SetActive(true);

		itemType.color = textColors[0];

		if(curLanguage == CurLanguage.En)
		{
			itemType.text = "Get sleep";
		}
		else if(curLanguage == CurLanguage.Ru)
		{
			itemType.text = "Лечь спать";
		}

		actionPicup.name = "GetSleep";
	}

	public void CloseActionSleep()
	{
		itemType.text = string.Empty;

		actionPicup.SetActive(false);

		actionPicup.name = "ActionPicup";
		actionPicup.GetComponent<GUITexture>().texture = rigTextures[2];
	}

	public void OpenFastRigMenu()
	{
		guiFastRig.SetActive(true);
	}
	
	public void CloseFastRigMenu()
	{
		guiFastRig.SetActive(false);
	}

	/// <summary>
	/// Shared setup for the rigging panel, also used by OpenCookMenu. It stops input and the map
	/// camera and forces Idle movement. It then centres the panel, shows the rigging page with the
	/// food apply control and the loot fader, clears the info texts and frees the cursor.
	/// </summary>
	public void OpenRiggingMenu()
	{
		rigSound.Play ();

		inputCtrl.enabled = false;
		mapCamera.enabled = false;
		guiFastRig.SetActive(false);

		// Opening a menu outside a safe zone holsters the weapon with ChangeWeaponType(0) and
		// marks the zone safe; the Close methods set inSafeZone false again.
		if(!weapMng.inSafeZone)
		{
			weapMng.ChangeWeaponType(0);
			weapMng.inSafeZone = true;
		}

		inputCtrl.plrCtrl.moveState = "Idle";

		guiPlayer.SetActive(false);
		guiControl.SetActive (false);

		// Trader and store views shift this panel to x -0.25; resetting it here keeps the rigging
		// view centred, whichever view opened last.
		guiRigging.transform.localPosition = Vector3.zero;
		
		// The states panel appears only once a MedScaner key exists in PlayerPrefs.
		if(!PlayerPrefs.HasKey("MedScaner"))
		{
			statesPanel.SetActive(false);
		}
		else
		{
			statesPanel.SetActive(true);
		}
		
		saveButton.gameObject.SetActive(true);

		backPack.SetActive(false);
		guiRigging.SetActive (true);
		rigging.SetActive(true);

		closeRigging.SetActive(true);
		rigFader.SetActive(false);
		feedFader.SetActive(false);
		lootFader.SetActive(true);
		lootSale.SetActive(false);
		
		clearSlot.SetActive(false);
		feedApply.SetActive(true);
		riggingInfo.text = string.Empty;
		backPackInfo.text = string.Empty;

		UnityEngine.Cursor.lockState = CursorLockMode.None;
		UnityEngine.Cursor.visible = true;
	}

	public void SwitchRigging ()
	{
		rigSound.Play ();

		selectorRigging.enabled = false;
		selectorTrader.enabled = false;

		backPack.SetActive(false);

		rigging.SetActive(true);
	}

	/// <summary>
	/// This also hides cookApply and clearSlot, so any caller that wants them shown must activate
	/// them after this call.
	/// </summary>
	public void SwitchBackPack ()
	{
		rigSound.Play ();

		selectorRigging.enabled = false;
		selectorTrader.enabled = false;

		cookApply.SetActive(false);
		rigging.SetActive(false);
		clearSlot.SetActive(false);
		backPack.SetActive(true);
	}

	/// <summary>
	/// Leaves the rigging or cooking view: locks the cursor, restores the HUD and map camera, and
	/// clears the safe-zone flag. It also re-shows the non-raw loot slots hidden by OpenCookMenu
	/// and returns the cook controls to the plain rigging state.
	/// </summary>
	public void CloseRiggingMenu()
	{
		guiRigging.SetActive(false);
		guiPlayer.SetActive(true);
		UnityEngine.Cursor.lockState = CursorLockMode.Locked;
		UnityEngine.Cursor.visible = false;
		mapCamera.enabled = true;
		guiControl.SetActive (true);
		selectorRigging.enabled = false;

		weapMng.inSafeZone = false;

		// GetInt returns 0 for a missing key, so unless MedScaner is 1 the panel is left as it
		// was.
		if(PlayerPrefs.GetInt("MedScaner") == 1)
		{
			statesPanel.SetActive(true);
		}

		foreach(SlotControl curCtrl in rigMng.lootCtrls)
		{
			if(curCtrl.feedType != "Raw")
				curCtrl.gameObject.SetActive(true);
		}
		
		closeCook.SetActive(false);
		cookApply.SetActive(false);
		clearSlot.SetActive(false);
		goToRigg.SetActive(true);
	}

	/// <summary>
	/// Entering the zone plays the greeting clip. The trade button replaces the rigging button only
	/// once the chief dialog is done; until then a reminder informer is spawned on every entry.
	/// </summary>
	public void InTraderZone()
	{
		traderSound.clip = traderClips [0];
		traderSound.Play ();

		if (PlayerPrefs.HasKey("ChiefDialogPassed"))
		{
			openRigging.SetActive(false);
			openTrader.SetActive(true);
		}
		else
		{
			GameObject plrInfo = Instantiate (plrInformer, Vector3.zero, Quaternion.identity) as GameObject;
			plrInfo.name = plrInformer.name;
			
			GUIText plrInfoText = plrInfo.GetComponent<GUIText>();
			GUITexture plrInfoTexture = plrInfo.GetComponent<GUITexture>();
			
			plrInfoText.pixelOffset = new Vector2(plrInfoText.pixelOffset.x, plrInfoText.pixelOffset.y - 50f);
			
			if(curLanguage == CurLanguage.En)
			{
				plrInfoText.text = "Talk to Mihalych!";
			}
			if(curLanguage == CurLanguage.Ru)
			{
				plrInfoText.text = "Поговори с Михалычем!";
			}
			
			plrInfoTexture.texture = chiefIcon;
			plrInfoText.color = textColors[2];
		}
	}
	
	public void OutTraderZone()
	{
		traderSound.clip = traderClips [1];
		traderSound.Play ();

		openTrader.SetActive(false);
		openRigging.SetActive(true);
	}

	/// <summary>
	/// Shows the trader next to the backpack. The rigging panel shifts left by 0.25, the rigging
	/// and food slots are faded, loot sale is enabled, and the greeting lines use rich-text colour
	/// tags.
	/// </summary>
	public void OpenTraderMenu()
	{
		rigSound.Play ();
		inputCtrl.enabled = false;
		mapCamera.enabled = false;
		guiFastRig.SetActive(false);
		
		inputCtrl.plrCtrl.moveState = "Idle";
		
		guiPlayer.SetActive(false);

		closeRigging.SetActive(false);
		exitGame.SetActive(false);
		guiControl.SetActive (false);
		openTrader.SetActive(false);
		guiRigging.transform.localPosition = new Vector3(-0.25f,0,0);
		guiRigging.SetActive(true);
		rigging.SetActive(false);
		backPack.SetActive(true);

		riggingInfo.color = Color.grey;
		backPackInfo.color = Color.grey;
		
		if(curLanguage == CurLanguage.En)
		{
			riggingInfo.text = "<color=green>PLAYER:</color> Hello trader!";
			backPackInfo.text = "<color=green>PLAYER:</color> Hello trader!";
			traderInfo.color = Color.grey;
			traderInfo.text = "<color=orange>TRADER:</color> Hello offender! I came to trade?\nCome trade! (rubs his hands).";
		}
		else if(curLanguage == CurLanguage.Ru)
		{
			riggingInfo.text = "<color=green>ИГРОК:</color> Здорово спекулянт!";
			backPackInfo.text = "<color=green>ИГРОК:</color> Здорово спекулянт!";
			traderInfo.color = Color.grey;
			traderInfo.text = "<color=orange>ЗАВХОЗ:</color> Здорово бродяга! Пришел отоварится? Ну давай\nчто ли хе - хе, поторгуемся (потирает руки).";
		}
		
		guiTrader.SetActive(true);
		rigFader.SetActive(true);
		feedFader.SetActive(true);
		lootFader.SetActive(false);
		feedApply.SetActive(false);
		lootSale.SetActive(true);

		UnityEngine.Cursor.lockState = CursorLockMode.None;
		UnityEngine.Cursor.visible = true;
	}

	/// <summary>
	/// Reverses the trader view: the panel goes back to centre, the exit button and HUD return, and
	/// all three info texts are cleared.
	/// </summary>
	public void CloseTraderMenu()
	{
		rigSound.Play ();

		guiTrader.SetActive(false);
		guiRigging.SetActive(false);
		
		exitGame.SetActive(true);
		
		guiPlayer.SetActive(true);
		
		selectorTrader.enabled = false;
		selectorRigging.enabled = false;
		traderInfo.text = string.Empty;
		riggingInfo.text = string.Empty;
		backPackInfo.text = string.Empty;
		guiRigging.transform.localPosition = Vector3.zero;
		
		UnityEngine.Cursor.lockState = CursorLockMode.Locked;
		UnityEngine.Cursor.visible = false;
		mapCamera.enabled = true;
		
		openTrader.SetActive(false);
		guiControl.SetActive (true);
	}

	public void OpenActionLaptop()
	{
		openRigging.SetActive(false);
		openLaptop.SetActive(true);
	}

	public void CloseActionLaptop()
	{
		openLaptop.SetActive(false);
		openRigging.SetActive(true);
	}

	/// <summary>
	/// With LaptopDialogOrder set, the laptop button is shown again in place of the rigging button.
	/// Without that key, an informer reports the station as faulty.
	/// </summary>
	public void OpenLaptopMenu()
	{
		openLaptop.SetActive(false);

		laptopSound.clip = laptopClips [0];
		laptopSound.Play ();

		if(PlayerPrefs.HasKey("LaptopDialogOrder"))
		{	
			openRigging.SetActive(false);
			openLaptop.SetActive(true);
		}
		else
		{
			GameObject plrInfo = Instantiate(plrInformer, Vector3.zero, Quaternion.identity) as GameObject;
			plrInfo.name = plrInformer.name;

			GUIText plrInfoText = plrInfo.GetComponent<GUIText>();
			GUITexture plrInfoTexture = plrInfo.GetComponent<GUITexture>();

			plrInfoText.pixelOffset = new Vector2(plrInfoText.pixelOffset.x, plrInfoText.pixelOffset.y - 50f);

			if(curLanguage == CurLanguage.En)
			{
				plrInfoText.text = "Station is faulty...";
			}
			if(curLanguage == CurLanguage.Ru)
			{
				plrInfoText.text = "Станция неисправна...";
			}

			plrInfoTexture.texture = laptopIcon;
			plrInfoText.color = textColors[1];
		}
	}
	
	public void CloseLaptopMenu()
	{
	}

	public void InStoreZone()
	{
		openRigging.SetActive(false);
		openStore.SetActive(true);
	}
	
	public void OutStoreZone()
	{
		openStore.SetActive(false);
		openRigging.SetActive(true);
	}

	/// <summary>
	/// Opens the storage and sets its door state to Open. The rigging page, not the backpack, is
	/// shown beside the store panel, and the back-pack switch is hidden. rigButton becomes ItemSet
	/// with texture 1 until CloseStoreMenu restores Aborting and texture 0.
	/// </summary>
	public void OpenStoreMenu()
	{
		storageSound.clip = storageClips [0];
		storageSound.Play ();

		storeCtrl.doorState = "Open";
		
		inputCtrl.enabled = false;
		mapCamera.enabled = false;
		guiFastRig.SetActive(false);
		
		inputCtrl.plrCtrl.moveState = "Idle";
		
		guiPlayer.SetActive(false);
		closeRigging.SetActive(false);
		exitGame.SetActive(false);
		guiControl.SetActive (false);
		
		guiRigging.transform.localPosition = new Vector3(-0.25f,0,0);

		backPack.SetActive(false);
		
		goToBack.SetActive(false);
		rigFader.SetActive(false);
		
		rigButton.name = "ItemSet" ;
		rigButton.GetComponent<GUITexture>().texture = rigTextures[1];
		
		guiRigging.SetActive(true);
		rigging.SetActive(true);

		if(curLanguage == CurLanguage.En)
		{
			riggingInfo.text = "PLAYER: Let's see what we have here...";
		}
		else if(curLanguage == CurLanguage.Ru)
		{
			riggingInfo.text = "ИГРОК: Посмотрим что тут у нас...";
		}
		
		riggingInfo.color = Color.white;
		
		storeInfo.text = string.Empty;
		storeInfo.color = Color.white;
		
		guiStore.SetActive(true);
		feedApply.SetActive(false);
		lootSale.SetActive(false);

		UnityEngine.Cursor.lockState = CursorLockMode.None;
		UnityEngine.Cursor.visible = true;
	}

	public void CloseStoreMenu()
	{
		storageSound.clip = storageClips [1];
		storageSound.Play ();

		storeCtrl.doorState = "Close";
		
		guiStore.SetActive(false);
		guiRigging.SetActive(false);
		
		exitGame.SetActive(true);
		guiPlayer.SetActive(true);
		goToBack.SetActive(true);
		
		selectorStore.enabled = false;
		selectorRigging.enabled = false;
		traderInfo.text = string.Empty;
		riggingInfo.text = string.Empty;
		storeInfo.text = string.Empty;
		guiRigging.transform.localPosition = Vector3.zero;
		
		UnityEngine.Cursor.lockState = CursorLockMode.Locked;
		UnityEngine.Cursor.visible = false;
		mapCamera.enabled = true;
		guiControl.SetActive (true);
		
		rigButton.name = "Aborting" ;
		rigButton.GetComponent<GUITexture>().texture = rigTextures[0];
	}

	/// <summary>
	/// soundOrder controls only the greeting clip; hideObj is remembered so the next
	/// OpenQuesterMenu can hide it.
	/// </summary>
	public void InQuesterZone(bool soundOrder, GameObject hideObj)
	{
		if(soundOrder)
		{
			chiefSound.clip = chiefClips [0];
			chiefSound.Play ();
		}

		openRigging.SetActive(false);
		openQuester.SetActive(true);

		hideObject = hideObj;
	}

	public void OutQuesterZone(bool soundOrder)
	{
		if(soundOrder)
		{
			chiefSound.clip = chiefClips [1];
			chiefSound.Play ();
		}
	
		openQuester.SetActive(false);
		openRigging.SetActive(true);

		hideObject = null;
	}

	/// <summary>
	/// After the first chief dialog, the quest state is settled before the dialog opens. A free
	/// quester with questOrder set picks a random state, any other status except QuestFinal is
	/// reset to QuestNone, and QuestFinal is kept. Before that first dialog, the chief's
	/// introduction runs while quests remain.
	/// </summary>
	public void OpenQuesterMenu()
	{
		rigSound.Play ();

		inputCtrl.enabled = false;
		mapCamera.enabled = false;
		guiFastRig.SetActive(false);

		inputCtrl.plrCtrl.moveState = "Idle";

		guiPlayer.SetActive(false);
		guiControl.SetActive (false);

		if(PlayerPrefs.HasKey("ChiefDialogPassed"))
		{
			if(questMng.questStatus == "QuestNone" && questOrder)
			{
				// Random.Range with ints excludes the upper bound, so with three states the index
				// is 0, 1 or 2; questStates must not be empty here.
				int curState = Random.Range (0, questMng.questStates.Length);
				questMng.questStatus = questMng.questStates [curState];
			}
			else if(questMng.questStatus != "QuestFinal")
			{
				// Example: an active quest status becomes QuestNone. A QuestNone status during the
				// questOrder cooldown also lands here and stays QuestNone.
				questMng.questStatus = "QuestNone";
			}

			questMng.OpenQuestDialog ();
		}
		else if(questMng.curQuestIndex < questMng.quests.Length)
		{
			chiefNext.SetActive(true);
			closeChief.SetActive(false);
			
			questMng.OpenChiefDialog ();
		}

		// The remembered object is hidden only once and then forgotten.
		if(hideObject)
		{
			hideObject.SetActive(false);
			hideObject = null;
		}

		guiQuester.SetActive(true);
		openQuester.SetActive(false);

		UnityEngine.Cursor.lockState = CursorLockMode.None;
		UnityEngine.Cursor.visible = true;
	}

	public void CloseQuesterMenu()
	{
		rigSound.Play ();
		guiQuester.SetActive(false);
		mapCamera.enabled = true;
		
		guiPlayer.SetActive(true);
		chiefInfo.text = string.Empty;
		
		// Closing the quester the first time marks the chief dialog as done. This unlocks the
		// trader, switches OpenQuesterMenu to its quest branch and stops the new-game informers.
		if(!PlayerPrefs.HasKey("ChiefDialogPassed"))
			PlayerPrefs.SetInt("ChiefDialogPassed", 1);
		
		UnityEngine.Cursor.lockState = CursorLockMode.Locked;
		openQuester.SetActive(false);
		UnityEngine.Cursor.visible = false;
		guiControl.SetActive (true);
	}

	/// <summary>
	/// The final panel raises the music target to 1, which Update fades in; CloseFinalMenu sets it
	/// back to 0.
	/// </summary>
	public void OpenFinalMenu()
	{
		musicVolume = 1f;
		inputCtrl.enabled = false;
		guiFastRig.SetActive(false);
		
		inputCtrl.plrCtrl.moveState = "Idle";
		
		guiPlayer.SetActive(false);
		guiControl.SetActive (false);

		guiFinal.SetActive(true);
		
		UnityEngine.Cursor.lockState = CursorLockMode.None;
		UnityEngine.Cursor.visible = true;
		mapCamera.enabled = false;
	}

	public void CloseFinalMenu()
	{
		musicVolume = 0f;
		guiFinal.SetActive(false);
		
		guiPlayer.SetActive(true);
		
		UnityEngine.Cursor.lockState = CursorLockMode.Locked;
		UnityEngine.Cursor.visible = false;
		mapCamera.enabled = true;
		guiControl.SetActive (true);
	}
	
	/// <summary>
	/// Cooldown: questOrder stays false for questDelay seconds, 60 by default, and during that time
	/// OpenQuesterMenu will not pick a new random quest.
	/// </summary>
	public IEnumerator QuesterRepeatQuest()
	{
		questOrder = false;
		
		yield return new WaitForSeconds(questDelay);
		
		questOrder = true;
	}
	
	/// <summary>
	/// Blocks sleeping for plrParam.delaySleep seconds by holding sleepOrder false; StartGame runs
	/// it so that sleep is not available right after loading.
	/// </summary>
	public IEnumerator DelayRepeatSleep()
	{
		//wait sleep
		
		plrParam.sleepOrder = false;
		
		yield return new WaitForSeconds(plrParam.delaySleep);
		
		plrParam.sleepOrder = true;
	}

	/// <summary>
	/// After the click sound and a 0.3 s pause, writes the session to PlayerPrefs and then reloads
	/// scene 0. The save covers slot contents, money, slot limit, player conditions and guards,
	/// position, active world, weapon ammo and clock time.
	/// </summary>
	public IEnumerator SaveGameData()
	{
		click.Play ();
			
		yield return new WaitForSeconds(0.3f);
	
		foreach(SlotControl saveDataSlot in saveDataSlots) 
		{
			// A slot with no icon texture is empty, so only its item-name key is deleted. A filled
			// slot stores its item name and count, and a loot slot also stores cost and weight.
			if(saveDataSlot.itemIcon.texture)
			{
				//save the same name in SaveControl
				PlayerPrefs.SetString(saveDataSlot.name, saveDataSlot.curItemName); //Example: key "Medkit" - other "MedkitSum"
				
				// Between these two checks every filled slot gets its Sum key written. Example: a
				// loot slot named LootSlot1 writes LootSlot1, LootSlot1Sum, LootSlot1Cost and
				// LootSlot1Weight.
				if(saveDataSlot.slotType != SlotType.Loot)
					PlayerPrefs.SetInt(saveDataSlot.name + "Sum", saveDataSlot.itemSum);	
				
				//save loot - every item all params
				if(saveDataSlot.slotType == SlotType.Loot)
				{
					PlayerPrefs.SetInt(saveDataSlot.name + "Sum", saveDataSlot.itemSum);
					PlayerPrefs.SetInt(saveDataSlot.name + "Cost", saveDataSlot.itemCost);
					PlayerPrefs.SetFloat(saveDataSlot.name + "Weight", saveDataSlot.itemWeight);
				}
			}
			else
			{
				PlayerPrefs.DeleteKey(saveDataSlot.name);
			}
		}

		PlayerPrefs.SetInt("PlrMoneySum", rigMng.plrMoneySum);
		PlayerPrefs.SetInt("SlotLimit", rigMng.rigSlotLimit);
		
		PlayerPrefs.SetFloat("Drying", plrParam.curDrying);
		PlayerPrefs.SetFloat("Hunger", plrParam.curHunger);
		PlayerPrefs.SetFloat("Anomaly", plrParam.curAnomaly);
		PlayerPrefs.SetFloat("Poison", plrParam.curPoison);
		PlayerPrefs.SetFloat("Mental", plrParam.curMental);
		PlayerPrefs.SetFloat("Freeze", plrParam.curFreeze);
		PlayerPrefs.SetFloat("Bleeding", plrParam.curBleeding);
		PlayerPrefs.SetFloat("Condition", plrParam.curCondition);
		PlayerPrefs.SetFloat("FreezeGuard", plrParam.freezeGuard);
		PlayerPrefs.SetFloat("PoisonGuard", plrParam.poisonGuard);
		PlayerPrefs.SetFloat("BleedingGuard", plrParam.bleedingGuard);
		PlayerPrefs.SetFloat("ElectricGuard", plrParam.electricGuard);
		
		PlayerPrefs.SetFloat("Pos X", plrParam.transform.position.x);
		PlayerPrefs.SetFloat("Pos Y", plrParam.transform.position.y);
		PlayerPrefs.SetFloat("Pos Z", plrParam.transform.position.z);
	
		for(int a=0; a < gameWorlds.Length; a++)
		{
			// Only the first active world is saved; StartGame reads it back as CurWorldIndex.
			if(gameWorlds[a].activeSelf)
			{
				PlayerPrefs.SetInt("CurWorldIndex",a);
				break;
			}
		}
	
		//save weapons left
	
		foreach(PicupControl curWeap in storeCtrl.pcpCtrl)
		{
			// Each stored weapon first gets its remaining count saved and its magazine key
			// cleared. After the next loop, a CageSum key therefore remains only for weapons
			// mounted under a weapon root, keyed by object name.
			PlayerPrefs.SetInt(curWeap.name+"CageRest",curWeap.itemSum);
			PlayerPrefs.DeleteKey(curWeap.name+"CageSum");
		}
	
		for(int a=0; a < weaponRoots.Length; a++)
		{
			// Only the first child of each non-empty root is read, and that child must carry a
			// WeapControl.
			if(weaponRoots[a].childCount != 0)
			{
				WeapControl weapCtrl = weaponRoots[a].GetChild(0).GetComponent<WeapControl>();
				PlayerPrefs.SetInt(weapCtrl.name+"CageSum",weapCtrl.cageBullets);
			}
		}
	
		PlayerPrefs.SetInt("GameTimeHours", clockCtrl.hours);
		PlayerPrefs.SetInt("GameTimeMinutes", clockCtrl.minutes);
		
		// After a 0.1 s pause the first scene in the build list is loaded, which ends the session.
		yield return new WaitForSeconds(0.1f);
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}

	/// <summary>
	/// Strips the player back to a fresh state: zeroes every ammo count, destroys the current
	/// weapons, and empties each save slot along with its saved name key. It also deletes the saved
	/// clock, scanners, conditions and position, hides the scanner HUDs and map marker, and resets
	/// all four guards and the slot limit to 1.
	/// </summary>
	public IEnumerator RemovePlayerMunition()
	{
		//remove munition

		for(int a=0; a < weapMng.ammoSum.Length; a++) 
		{
			weapMng.ammoSum [a] = 0;
		}
			
		foreach (GameObject weapon in weapMng.curWeapons)
		{
			Destroy (weapon, 0);
		}
			
		//Rig menu-removing data
		foreach (SlotControl saveDataSlot in saveDataSlots) 
		{
			// Each slot's count is adjusted by its own negative; for example, a slot holding 5
			// passes -5.
			saveDataSlot.RecalculateItemSum(-saveDataSlot.itemSum);

			//--------CLEAN ALL
				
			saveDataSlot.itemIcon.texture = null;
					
			//Save cleans - remove all saved data
			PlayerPrefs.DeleteKey(saveDataSlot.name);
		}

		PlayerPrefs.DeleteKey("GameTimeMinutes");
		PlayerPrefs.DeleteKey("GameTimeHours");
		PlayerPrefs.DeleteKey("SlotLimit");
		PlayerPrefs.DeleteKey("BioScaner");
		PlayerPrefs.DeleteKey("MedScaner");
		PlayerPrefs.DeleteKey("Condition");
		PlayerPrefs.DeleteKey("Drying");
		PlayerPrefs.DeleteKey("Hunger");
		PlayerPrefs.DeleteKey("Anomaly");
		PlayerPrefs.DeleteKey("Poison");
		PlayerPrefs.DeleteKey("Mental");
		PlayerPrefs.DeleteKey("Horror");
		PlayerPrefs.DeleteKey("Pos X");
		PlayerPrefs.DeleteKey("Pos Y");
		PlayerPrefs.DeleteKey("Pos Z");

		statesPanel.SetActive(false);
		mapMarker.SetActive(false);
		scanerBio.enabled = false;
		scanerMed.enabled = false;

		plrParam.freezeGuard = 1;
		plrParam.bleedingGuard = 1;
		plrParam.poisonGuard = 1;
		plrParam.electricGuard = 1;
		
		rigMng.rigSlotLimit = 1;
		// ChangeSlotLimit is started by name with the new limit of 1.
		rigMng.StartCoroutine ("ChangeSlotLimit",rigMng.rigSlotLimit);

		yield return null;
	}
}
