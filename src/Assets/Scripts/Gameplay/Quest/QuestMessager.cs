/*
 * Completion relay placed on a quest object. The two Finding methods and QuestRawFishing all end
 * in QuestFinalized. QuestFinalized acts only if this GameObject is QuestManager.curQuest: it then
 * sends "QuestFinal" to that object's QuestNextSteep, shows a popup and clears the hint.
 */
using UnityEngine;

public class QuestMessager : MonoBehaviour
{
    public Texture messageIcon;
    public QuestManager questMng;
    public string messageEn = string.Empty; 
    public string messageRu = string.Empty;

    [HideInInspector]
    public Color msgColor;
    private string curMessage = string.Empty;
    /// <summary>
    /// Lets the weight goal complete the quest only once; nothing here sets it back to true.
    /// </summary>
    private bool sendFishMessage = true;

    void Start()
    {
        if (questMng.guiMng.curLanguage == CurLanguage.En)
        {
            curMessage = messageEn;
        }
        else if (questMng.guiMng.curLanguage == CurLanguage.Ru)
        {
            curMessage = messageRu;
        }
    }

    public void QuestObjectFinding()
    {
        QuestFinalized();
    }

    public void QuestPathFinding()
    {
        QuestFinalized();
    }

    public void QuestRawFishing(float curWeight)
    {
        if (sendFishMessage == true)
        {
            // Weight adds up on QuestManager. A goal of 5 with catches of 2 and 3.5 gives 5.5 and
            // completes; a goal of 0 completes on the first catch.
            questMng.curObjSum += curWeight;
            if (questMng.curObjSum >= questMng.questObjSum)
            {
                questMng.questObjSum = 0f;
                questMng.curObjSum = 0f;
                sendFishMessage = false;
                QuestFinalized();
            }
        }
    }

    public void QuestFinalized()
    {
        // Messagers on other quest objects fail this check, but questPoint below is cleared either
        // way.
        if (questMng.curQuest && questMng.curQuest == gameObject)
        {
            questMng.curQuest.SendMessage("QuestNextSteep", "QuestFinal", SendMessageOptions.DontRequireReceiver);
            GameObject plrInformerObj = Instantiate(questMng.guiMng.plrInformer, Vector3.zero, Quaternion.identity) as GameObject;
            plrInformerObj.name = questMng.guiMng.plrInformer.name;
            GUIText msgInformerText = plrInformerObj.GetComponent<GUIText>();
            GUITexture msgInformerIcon = plrInformerObj.GetComponent<GUITexture>();
            // The popup text sits 50 pixels lower than in the prefab.
            msgInformerText.pixelOffset = new Vector2(msgInformerText.pixelOffset.x, msgInformerText.pixelOffset.y - 50f);
            msgInformerIcon.texture = messageIcon;
            msgInformerText.text = curMessage;
            msgInformerText.color = msgColor;
            questMng.questHelp.text = string.Empty;
            questMng.questHelper.SetActive(false);
        }
        questMng.questPoint = null;
    }
}
