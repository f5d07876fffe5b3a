/*
 * Drives the main menu: its master, settings, statistics and help pages, the saved player
 * settings, and the hand-off to a new or resumed game. Start restores control, render distance,
 * swipe sensitivity and language from PlayerPrefs through the same setters the settings boxes
 * call, then shows the master page and fades in. Each setter takes a box index, applies that box's
 * value, moves the page's marker onto the box and saves the index. StartNewGame resets saved
 * progress and opens the history GUI, while ResumeCurrentGame enters the game only if a saved-game
 * key exists.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour {
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public GameObject master;
    [HideInInspector]
    public GameObject guiHistory;
    [HideInInspector]
    public GameObject guiGame;
    [HideInInspector]
    public GameObject helping;
    [HideInInspector]
    public GameObject settings;
    [HideInInspector]
    public GameObject statistic;
    [HideInInspector]
    public GameObject informer;
    [HideInInspector]
    public GUITexture controlMarker;
    [HideInInspector]
    public GUITexture renderMarker;
    [HideInInspector]
    public GUITexture swypeMarker;
    [HideInInspector]
    public GUITexture langMarker;
    [HideInInspector]
    public GUITexture fader;
    [HideInInspector]
    public GUIText openTraderText;
    [HideInInspector]
    public GUIText openLaptopText;
    [HideInInspector]
    public GUIText openChiefText;
    [HideInInspector]
    public GUIText openStoreText;
    [HideInInspector]
    public GUIText openReadText;
    [HideInInspector]
    public GUIText noteTitleText;
    [HideInInspector]
    public GUIText questHelper;
    [HideInInspector]
    public PlayerControl plrCtrl;
    [HideInInspector]
    public GuiManager guiMng;
    [HideInInspector]
    public Camera plrCamera;
    [HideInInspector]
    public AudioSource click;
    [HideInInspector]
    public Texture[] texturesEn;
    [HideInInspector]
    public Texture[] texturesRu;
    [HideInInspector]
    public GUITexture[] mainButtons;
    [HideInInspector]
    public GUIText[] titles;
    [HideInInspector]
    public GUIText[] staticticTitles;
    [HideInInspector]
    public MenuButton[] controlBoxes;
    [HideInInspector]
    public MenuButton[] renderBoxes;
    [HideInInspector]
    public MenuButton[] swypeBoxes;
    [HideInInspector]
    public MenuButton[] langBoxes;
    [HideInInspector]
    public GUIText[] achievements;
    [HideInInspector]
    public GUIText[] helpSitesEn;
    [HideInInspector]
    public GUIText[] helpSitesRu;
    [HideInInspector]
    public GameObject[] controlTypes;
    /// <summary>
    /// Help pages of the current language; SetApplicationLanguage sets it and the help page methods
    /// read it.
    /// </summary>
    GUIText[] curHelpSites;
    public float infoTime = 3.0f;
    /// <summary>
    /// Index of the shown help page; ChangeHelpSites keeps it within curHelpSites and OpenHelpMenu
    /// resets it to 0.
    /// </summary>
    int helpIndex;

    IEnumerator Start () {
        // English default, kept if the saved language box names neither En nor Ru.
        curHelpSites = helpSitesEn;
        guiMng.mapCamera.enabled = false;

        // Control type falls back to box 1 and language to box 0 when nothing is saved. Render
        // distance and swipe sensitivity have no fallback, so the camera and PlayerControl keep
        // their own values, and those markers stay put until a box is chosen.
        if (PlayerPrefs.HasKey("ControlId")) SetControlType(PlayerPrefs.GetInt("ControlId"));
        else SetControlType(1);

        if (PlayerPrefs.HasKey("RenderDistId")) SetRenderDistance(PlayerPrefs.GetInt("RenderDistId"));
        if (PlayerPrefs.HasKey("SwypeSensId")) SetSwypeSensitivity(PlayerPrefs.GetInt("SwypeSensId"));

        if (PlayerPrefs.HasKey("LanguageId")) SetApplicationLanguage(PlayerPrefs.GetInt("LanguageId"));
        else SetApplicationLanguage(0);
        
        settings.SetActive(false);
        statistic.SetActive(false);
        informer.SetActive(false);
        master.SetActive(true);
        fader.enabled = true;
        fader.color = new Color(0, 0, 0, 0.5f);
        
        // Removing 0.5 alpha in steps of 0.0025 takes 200 steps, each at least one frame.
        while (fader.color.a > 0) {
            fader.color -= new Color (0, 0, 0, 0.0025f);
            yield return new WaitForSeconds(0.0025f);
        }
        
        fader.enabled = false;
    }

    /// <summary>
    /// Every control object is moved to x = -1 and deactivated, then only the chosen one is placed
    /// at the origin and activated. boxInd must index both controlTypes and controlBoxes. Because
    /// the index is saved and replayed at Start, reordering those arrays changes what a saved value
    /// means.
    /// </summary>
    public void SetControlType (int boxInd) {
        foreach (GameObject obj in controlTypes) {
            obj.transform.position = new Vector3(-1.0f, 0.0f, 0.0f);
            obj.SetActive(false);
        }
        controlTypes[boxInd].transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        controlTypes[boxInd].SetActive(true);
        controlMarker.pixelInset = controlBoxes[boxInd].thisGui.pixelInset;
        PlayerPrefs.SetInt("ControlId", boxInd);
    }

    /// <summary>
    /// Far clip comes from the box's rendDist; for example, a box with the default 100 lets the
    /// camera draw up to 100 units. The index is saved before it is used.
    /// </summary>
    public void SetRenderDistance (int boxInd) {
        PlayerPrefs.SetInt("RenderDistId", boxInd);
        plrCamera.farClipPlane = renderBoxes[boxInd].rendDist;
        renderMarker.pixelInset = renderBoxes[boxInd].thisGui.pixelInset;
    }

    /// <summary>
    /// swypeSens.x becomes PlayerControl's horizontal rotation speed and .y its vertical rotation
    /// speed.
    /// </summary>
    public void SetSwypeSensitivity (int boxInd) {
        PlayerPrefs.SetInt("SwypeSensId", boxInd);
        plrCtrl.rotateHor = swypeBoxes[boxInd].swypeSens.x;
        plrCtrl.rotateVer = swypeBoxes[boxInd].swypeSens.y;
        swypeMarker.pixelInset = swypeBoxes[boxInd].thisGui.pixelInset;
    }

    /// <summary>
    /// The language is chosen by the box's language string, En or Ru; any other value still saves
    /// the index and moves the marker but changes no text. titles needs at least seven entries and
    /// staticticTitles six, and texturesEn and texturesRu need at least as many entries as
    /// mainButtons, matched by index.
    /// </summary>
    public void SetApplicationLanguage (int boxInd) {
        PlayerPrefs.SetInt("LanguageId", boxInd);

        if (langBoxes[boxInd].language == "En") {
            guiMng.curLanguage = CurLanguage.En;
            curHelpSites = helpSitesEn;

            titles[0].text = "Save files not found...";
            titles[1].text = "SETTINGS";
            titles[2].text = "Render max distance";
            titles[3].text = "Swipe sensitivity";
            titles[4].text = "STATISTIC";
            titles[5].text = "HELP FOR THE GAME";
            titles[6].text = "Move control type";

            staticticTitles[0].text = "Survival time in game";
            staticticTitles[1].text = "Completed quests";
            staticticTitles[2].text = "Find florums";
            staticticTitles[3].text = "Find alienfacts";
            staticticTitles[4].text = "Find biomaterials";
            staticticTitles[5].text = "Critical damage";

            openTraderText.text = "Trade";
            openLaptopText.text = "Enable";
            openChiefText.text = "Talk";
            openReadText.text = "Read";
            openStoreText.text = "OpenStore";
            noteTitleText.text = "Note:";
            questHelper.text = "Current quest:";

            for (int i = 0; i < mainButtons.Length; i++) {
                mainButtons[i].texture = texturesEn[i];
            }
        }

        if (langBoxes[boxInd].language == "Ru") {
            guiMng.curLanguage = CurLanguage.Ru;
            curHelpSites = helpSitesRu;
            
            titles[0].text = "Файлы сохранений не найдены...";
            titles[1].text = "НАСТРОЙКИ";
            titles[2].text = "Дальность видимости";
            titles[3].text = "Скорость свайпа";
            titles[4].text = "СТАТИСТИКА";
            titles[5].text = "ПОМОЩЬ ПО ИГРЕ";
            titles[6].text = "Тип управления";
            
            staticticTitles[0].text = "Время выживания в игре";
            staticticTitles[1].text = "Выполненых заданий";
            staticticTitles[2].text = "Собрано флорумов";
            staticticTitles[3].text = "Собрано артефактов";
            staticticTitles[4].text = "Собрано биоматериалов";
            staticticTitles[5].text = "Критические повреждения";

            openTraderText.text = "Торговать";
            openLaptopText.text = "Включить";
            openChiefText.text = "Поговорить";
            openReadText.text = "Читать";
            openStoreText.text = "Открыть склад";
            noteTitleText.text = "Записка:";
            questHelper.text = "Текущее задание:";

            for (int i = 0; i < mainButtons.Length; i++) {
                mainButtons[i].texture = texturesRu[i];
            }
        }

        langMarker.pixelInset = langBoxes[boxInd].thisGui.pixelInset;
    }

    /// <summary>
    /// Pages are switched by toggling their root objects; settings and statistics each hide the
    /// master page and each other, while OpenMasterMenu hides all three pages.
    /// </summary>
    public void OpenSettingsMenu () {
        master.SetActive(false);
        statistic.SetActive(false);
        settings.SetActive(true);
    }
    
    public void OpenStatisticMenu () {
        master.SetActive(false);
        settings.SetActive(false);
        statistic.SetActive(true);

        for (int i = 0; i < achievements.Length; i++) {
            // Each counter reads the key Achievement 0, Achievement 1 and so on;
            // PlayerPrefs.GetInt gives 0 for a missing key.
            achievements[i].text = PlayerPrefs.GetInt("Achievement " + i.ToString()).ToString();
        }
    }
    
    public void OpenMasterMenu () {
        settings.SetActive(false);
        statistic.SetActive(false);
        helping.SetActive(false);
        master.SetActive(true);
    }

    public void OpenHelpMenu () {
        master.SetActive(false);
        helping.SetActive(true);
        helpIndex = 0;

        // Pages of both languages are disabled, so a page left on from before a language switch
        // does not stay visible.
        foreach (GUIText sites in helpSitesEn) {
            sites.enabled = false;
        }
        foreach (GUIText sites in helpSitesRu) {
            sites.enabled = false;
        }
        curHelpSites[helpIndex].enabled = true;
    }

    public void ChangeHelpSites (string route) {
        foreach (GUIText sites in helpSitesEn) {
            sites.enabled = false;
        }
        foreach (GUIText sites in helpSitesRu) {
            sites.enabled = false;
        }

        // Moves one page and stops at either end; for example, with four pages, Next on page 3
        // leaves it at 3. Any other route just reshows the current page.
        if (route == "Next" && helpIndex < curHelpSites.Length - 1) {
            helpIndex++;
        }
        if (route == "Back" && helpIndex > 0) {
            helpIndex--;
        }
        curHelpSites[helpIndex].enabled = true;
    }
    
    IEnumerator StartNewGame () {
        // Settings are read before DeleteAll so they survive the reset; a key that was never saved
        // comes back as 0 and is written back as 0.
        int controlValue = PlayerPrefs.GetInt("ControlId");
        int renderValue = PlayerPrefs.GetInt("RenderDistId");
        int swypeValue = PlayerPrefs.GetInt("SwypeSensId");
        int langValue = PlayerPrefs.GetInt("LanguageId");

        PlayerPrefs.DeleteAll();
        // Progress is wiped, and the six keys Achievement 0 to Achievement 5 are written as 0.
        PlayerPrefs.SetInt("Achievement 0", 0);
        PlayerPrefs.SetInt("Achievement 1", 0);
        PlayerPrefs.SetInt("Achievement 2", 0);
        PlayerPrefs.SetInt("Achievement 3", 0);
        PlayerPrefs.SetInt("Achievement 4", 0);
        PlayerPrefs.SetInt("Achievement 5", 0);
        PlayerPrefs.SetInt("ControlId", controlValue);
        PlayerPrefs.SetInt("RenderDistId", renderValue);
        PlayerPrefs.SetInt("SwypeSensId", swypeValue);
        PlayerPrefs.SetInt("LanguageId", langValue);
        fader.enabled = true;

        // After the fader reaches half dark, the whole menu object is deactivated and the history
        // GUI takes over.
        while (fader.color.a < 0.5f) {
            fader.color += new Color (0, 0, 0, 0.0025f);
            yield return new WaitForSeconds(0.0025f);
        }

        gameObject.SetActive(false);
        guiHistory.SetActive(true);              
    }

    IEnumerator ResumeCurrentGame () {
        // A saved PlrMoneySum key marks an existing game; without it, the informer is shown for
        // infoTime seconds instead.
        if (PlayerPrefs.HasKey("PlrMoneySum")) {
            fader.enabled = true;
            
            while (fader.color.a < 0.5f) {
                fader.color += new Color (0, 0, 0, 0.0025f);
                yield return new WaitForSeconds(0.0025f);
            }

            gameObject.SetActive(false);
            guiGame.SetActive(true);
            guiMng.StartCoroutine("StartGame");              
        }
        else {
            informer.SetActive(true);
            StartCoroutine("InfoFadeDelay");
        }
    }

    /// <summary>
    /// Hides the informer after infoTime seconds, 3 by default.
    /// </summary>
    IEnumerator InfoFadeDelay () {
        yield return new WaitForSeconds(infoTime);
        informer.SetActive(false);
    }
}
