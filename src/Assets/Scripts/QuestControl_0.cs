/*
 * Quest step handler with a fixed reward. On "QuestStart" it resets QuestManager progress to 0 out
 * of questObjSum, shows the opening dialog and helper for the current language, turns on the
 * spining object if one is set, and picks a random quest point. On "QuestFinal" it reports
 * priseSum to QuestManager and adds a reward line whose text is written into the code.
 */
using UnityEngine;

public class QuestControl_0 : MonoBehaviour {
	
	public GuiManager guiMng;
	public QuestManager questMng;
	
	/// <summary>
	/// Index 0 is shown when the quest starts and index 1 when it ends, so both language arrays
	/// need two entries.
	/// </summary>
	[Multiline(2)]
	public string[] dialogEn;
	[Multiline(2)]
	public string[] dialogRu;
	public string helperEn;
	public string helperRu;
	private string curHelper;
	
	public int priseSum = 150;
	public int questObjSum = 12;
	
	public GameObject spining;
	public Transform[] questPoints;
	
	void Start () {
		if(guiMng.curLanguage == CurLanguage.En) {
			curHelper = helperEn;
		} else if(guiMng.curLanguage == CurLanguage.Ru) {
			curHelper = helperRu;
		}
	}

	void QuestNextSteep(string curStatus) {
		
		if(curStatus == "QuestStart"){
			questMng.curObjSum = 0.0f;
			questMng.questObjSum = questObjSum;
			guiMng.chiefInfo.color = Color.grey;
			questMng.questHelp.text = curHelper;
			questMng.questHelper.SetActive(true);
			if(guiMng.curLanguage == CurLanguage.En) {
				guiMng.chiefInfo.text = dialogEn[0];
			} else if(guiMng.curLanguage == CurLanguage.Ru) {
				guiMng.chiefInfo.text = dialogRu[0];
			}
			guiMng.chiefNext.SetActive(false);
			guiMng.closeChief.SetActive(true);
			
			// The spining object is optional; an unassigned reference tests false and is skipped.
			if(spining){
				spining.SetActive(true);
			}
			
			// Random.Range excludes its upper bound, so questPoints needs at least one entry for
			// the pick to be valid.
			int randIndex = Random.Range(0, questPoints.Length);
			questMng.questPoint = questPoints[randIndex];
		}
		
		// The dialog text is replaced only for English or Russian; any other language leaves the
		// previous text in place.
		if(curStatus == "QuestFinal"){
			questMng.curQuestPrise = priseSum;
			questMng.questStatus = curStatus;
			guiMng.chiefInfo.color = Color.grey;
			if(guiMng.curLanguage == CurLanguage.En) {
				guiMng.chiefInfo.text = dialogEn[1] + "\n\n<color=#FFC880FF>Added to your money: +</color>" + priseSum.ToString();
			} else if(guiMng.curLanguage == CurLanguage.Ru) {
				guiMng.chiefInfo.text = dialogRu[1] + "\n\n<color=#FFC880FF>К деньгам добавлено: +</color>" + priseSum.ToString();
			}
		}
	}
}
