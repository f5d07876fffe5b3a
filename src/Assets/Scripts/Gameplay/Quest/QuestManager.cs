/*
 * Tracks quest progress across the game. The index saved in PlayerPrefs under "CurQuestIndex"
 * chooses which entry of quests becomes curQuest, and questStatus decides which chief reply
 * OpenQuestDialog shows. Quest components push state into this object: questPoint, curQuestPrise,
 * questStatus and the helper panel. Update turns questPoint into a distance readout and an arrow.
 * FinalCurrentQuest advances and saves the index, pays the stored prize, and opens the final menu
 * after the last quest. Separately, OpenChiefDialog runs the opening dialog by dialogPhaze and
 * hands out the start objects and money at phase 3.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// Ordered quest objects. curQuestIndex picks one of them, and an index equal to Length marks
    /// every quest as done.
    /// </summary>
    public GameObject[] quests;
    [HideInInspector]
    public GameObject[] startObjects;
    [HideInInspector]
    public GameObject[] freePlayObjects;
    [HideInInspector]
    public string[] questStates;
    /// <summary>
    /// Compared as text: "QuestNone" and "QuestStart" select replies in OpenQuestDialog, while
    /// quest components write "QuestFinal".
    /// </summary>
    [HideInInspector]
    public string questStatus;

    /// <summary>
    /// Opening dialog pages indexed by dialogPhaze. OpenChiefDialog reads index 3, so each array
    /// needs at least four entries.
    /// </summary>
    [Multiline(33)]
    public string[] dialogSitesEn;
    [Multiline(33)]
    public string[] dialogSitesRu;

    /// <summary>
    /// OpenQuestDialog reads chief replies at indices 0 to 2, so each array needs three entries.
    /// </summary>
    [Multiline(33)]
    public string[] repliquesEn;
    [Multiline(33)]
    public string[] repliquesRu;

    [HideInInspector]
    public GameObject questHelper;
    [HideInInspector]
    public GameObject curQuest;
    [HideInInspector]
    public GameObject guiFinal;
    [HideInInspector]
    public GUIText questHelp;
    [HideInInspector]
    public GuiManager guiMng;
    [HideInInspector]
    public Transform questPoint;
    [HideInInspector]
    public Transform questArrow;
    [HideInInspector]
    public Transform distRoot;
    [HideInInspector]
    public TextMesh distText;

    public float repeatQuestTime = 60f;
    public int startMoneySum = 1000;
    /// <summary>
    /// Distance in world units beyond which the arrow shows; closer than this, only the number is
    /// shown.
    /// </summary>
    public float markDistance = 30f;

    [HideInInspector]
    public int dialogPhaze;
    [HideInInspector]
    public int curQuestPrise;
    [HideInInspector]
    public float questObjSum;
    [HideInInspector]
    public float curObjSum;
    [HideInInspector]
    public int curQuestIndex;
    [HideInInspector]
    public QuestTrigger finalTrigger;

    private float questDistance;
    private int newValue;

    /// <summary>
    /// The first run saves the default index. Any later run restores the index and switches on the
    /// free-play objects. When every quest is done, it also hides the final trigger's hide list
    /// again.
    /// </summary>
    void Start()
    {
        if (!PlayerPrefs.HasKey("CurQuestIndex"))
        {
            PlayerPrefs.SetInt("CurQuestIndex", curQuestIndex);
        }
        else
        {
            curQuestIndex = PlayerPrefs.GetInt("CurQuestIndex");
            // True after FinalCurrentQuest has set the index to quests.Length, for example 3 with
            // three quests.
            if (curQuestIndex >= quests.Length)
            {
                foreach (GameObject go in finalTrigger.hideObjects)
                {
                    go.SetActive(false);
                }
            }
            foreach (GameObject go in freePlayObjects)
            {
                go.SetActive(true);
            }
        }
    }

    void Update()
    {
        if (questPoint)
        {
            // Aligns the readout with the player's facing, then keeps only the yaw so the readout
            // stays upright.
            distRoot.forward = guiMng.plrCtrl.transform.forward;
            distRoot.localEulerAngles = new Vector3(0f, distRoot.localEulerAngles.y, 0f);
            questDistance = Vector3.Distance(questPoint.position, guiMng.plrCtrl.transform.position);
            // Shown in whole units, so 42.6 appears as "43".
            distText.text = questDistance.ToString("f0");
            // With markDistance 30, at 45 units the arrow shows and turns toward the target; at 20
            // units it hides.
            if (questDistance > markDistance)
            {
                questArrow.forward = questPoint.position - guiMng.plrCtrl.transform.position;
                // The activeSelf checks keep SetActive from being called every frame.
                if (!questArrow.gameObject.activeSelf)
                {
                    questArrow.gameObject.SetActive(true);
                }
            }
            else if (questArrow.gameObject.activeSelf)
            {
                questArrow.gameObject.SetActive(false);
            }
        }
        else if (questArrow.gameObject.activeSelf)
        {
            // With no target the arrow is hidden, while distText keeps its last value.
            questArrow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Phases 0 to 3 each show the page of the same index in the current language. dialogPhaze is
    /// not changed here, so whatever advances it decides which page appears.
    /// </summary>
    public void OpenChiefDialog()
    {
        // Phase 0 also resets the panel color to grey.
        if (dialogPhaze == 0)
        {
            guiMng.chiefInfo.color = Color.grey;
            if (guiMng.curLanguage == CurLanguage.En)
            {
                guiMng.chiefInfo.text = dialogSitesEn[dialogPhaze];
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = dialogSitesRu[dialogPhaze];
            }
        }
        if (dialogPhaze == 1)
        {
            if (guiMng.curLanguage == CurLanguage.En)
            {
                guiMng.chiefInfo.text = dialogSitesEn[dialogPhaze];
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = dialogSitesRu[dialogPhaze];
            }
        }
        if (dialogPhaze == 2)
        {
            if (guiMng.curLanguage == CurLanguage.En)
            {
                guiMng.chiefInfo.text = dialogSitesEn[dialogPhaze];
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = dialogSitesRu[dialogPhaze];
            }
        }
        // Last page: only the close button remains, the start objects turn on, and the starting
        // money is granted.
        if (dialogPhaze == 3)
        {
            if (guiMng.curLanguage == CurLanguage.En)
            {
                guiMng.chiefInfo.text = dialogSitesEn[dialogPhaze];
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = dialogSitesRu[dialogPhaze];
            }
            guiMng.chiefNext.SetActive(false);
            guiMng.closeChief.SetActive(true);
            if (startObjects.Length > 0)
            {
                foreach (GameObject go in startObjects)
                {
                    // Empty or destroyed slots are skipped by this check.
                    if (go)
                    {
                        go.SetActive(true);
                    }
                }
            }
            // A zero or negative startMoneySum grants nothing.
            if (startMoneySum > 0)
            {
                guiMng.rigMng.RecalculatePlayerMoney(startMoneySum);
            }
        }
    }

    public void OpenQuestDialog()
    {
        // "QuestNone" gets reply 0, with no next button.
        if (questStatus == "QuestNone")
        {
            guiMng.chiefInfo.color = Color.grey;
            if (guiMng.curLanguage == CurLanguage.En)
            {
                guiMng.chiefInfo.text = repliquesEn[0];
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = repliquesRu[0];
            }
            guiMng.chiefNext.SetActive(false);
        }
        else if (questStatus == "QuestStart")
        {
            // No quest is running, so reply 1 is shown. Then the quest at curQuestIndex is
            // created, and the next button is left on.
            if (!curQuest)
            {
                guiMng.chiefInfo.color = Color.grey;
                if (guiMng.curLanguage == CurLanguage.En)
                {
                    guiMng.chiefInfo.text = repliquesEn[1];
                }
                else if (guiMng.curLanguage == CurLanguage.Ru)
                {
                    guiMng.chiefInfo.text = repliquesRu[1];
                }
                guiMng.closeChief.SetActive(false);
                guiMng.chiefNext.SetActive(true);
                GenerateNewQuest();
            }
            else
            {
                // A quest is already running, so reply 2 is shown with only the close button.
                guiMng.chiefInfo.color = Color.grey;
                if (guiMng.curLanguage == CurLanguage.En)
                {
                    guiMng.chiefInfo.text = repliquesEn[2];
                }
                else if (guiMng.curLanguage == CurLanguage.Ru)
                {
                    guiMng.chiefInfo.text = repliquesRu[2];
                }
                guiMng.chiefNext.SetActive(false);
                guiMng.closeChief.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Requires curQuestIndex below quests.Length; at Length, after the last quest,
    /// quests[curQuestIndex] is out of range. Every quest object is switched off first, so only one
    /// stays active.
    /// </summary>
    public void GenerateNewQuest()
    {
        foreach (GameObject go in quests)
        {
            go.SetActive(false);
        }
        curQuest = quests[curQuestIndex];
        curQuest.SetActive(true);
        guiMng.chiefNext.SetActive(true);
    }

    /// <summary>
    /// Advances at most to quests.Length: with three quests the index goes 0 to 1, 1 to 2, then 2
    /// to 3. It then saves the index, pays curQuestPrise, and counts one more completion in
    /// "Achievement 1"; GetInt gives 0 when that key is missing.
    /// </summary>
    public void FinalCurrentQuest()
    {
        if (curQuestIndex < quests.Length - 1)
        {
            curQuestIndex++;
        }
        else
        {
            curQuestIndex = quests.Length;
        }
        PlayerPrefs.SetInt("CurQuestIndex", curQuestIndex);
        guiMng.rigMng.RecalculatePlayerMoney(curQuestPrise);
        newValue = PlayerPrefs.GetInt("Achievement 1") + 1;
        PlayerPrefs.SetInt("Achievement 1", newValue);
        // Cleared so that OpenQuestDialog's QuestStart branch creates the next quest.
        curQuest = null;
        // The final menu opens only after the last quest.
        if (curQuestIndex >= quests.Length)
        {
            guiMng.OpenFinalMenu();
        }
    }
}
