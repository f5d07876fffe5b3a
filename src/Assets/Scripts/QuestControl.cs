/*
 * Runs one quest from data set in the inspector. When QuestNextSteep gets "QuestStart", it resets
 * the progress kept in QuestManager, shows the opening dialog and helper text for the current
 * language, picks a random quest point, and turns on or moves the scene objects. When it gets
 * "QuestFinal", it passes the reward to QuestManager and shows the closing dialog with the sum.
 * Start has to run first so that curHelper holds the helper text for the language in GuiManager.
 */
using UnityEngine;

public class QuestControl : MonoBehaviour {
	
	public GuiManager guiMng;
	public QuestManager questMng;
	
	/// <summary>
	/// Index 0 is the opening dialog and index 1 the closing one, so each language array needs at
	/// least two entries.
	/// </summary>
	[Multiline(35)]
	public string[] dialogEn;
	[Multiline(35)]
	public string[] dialogRu;
	public string addMoneyEn;
	public string addMoneyRu;
	public string helperEn;
	public string helperRu;
	private string curHelper;
	
	public int priseSum;
	public float questObjSum;
	/// <summary>
	/// Scratch index reused by each random pick below; no value carries over from one pick to the
	/// next.
	/// </summary>
	private int randIndex;
	
	public PicupControl[] priseItems;
	public GameObject[] freeObjects;
	public GameObject[] appearObjects;
	public Transform[] appearPoints;
	public GameObject[] dragObjects;
	public Transform[] dragPoints;
	public GameObject[] hideObjects;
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
			
			// Random.Range with ints excludes the upper bound, so with 3 quest points the index is
			// 0, 1 or 2; the array needs at least one entry.
			randIndex = Random.Range(0, questPoints.Length);
			questMng.questPoint = questPoints[randIndex];
			
			if(freeObjects.Length > 0) {
				foreach(GameObject gobj in freeObjects) {
					gobj.SetActive(true);
				}
			}
			if(appearObjects.Length > 0) {
				foreach(GameObject aobj in appearObjects) {
					aobj.SetActive(true);
					if(appearPoints.Length > 0) {
						// Each object draws its own point, so two objects can land on the same
						// point.
						randIndex = Random.Range(0, appearPoints.Length);
						aobj.transform.position = appearPoints[randIndex].position;
					}
				}
			}
			if(dragObjects.Length > 0 && dragPoints.Length > 0) {
				foreach(GameObject dobj in dragObjects) {
					// Every draggable object is placed at the first drag point; the other drag
					// points are not read here.
					dobj.transform.position = dragPoints[0].position;
				}
			}
			
			if(priseItems.Length > 0) {
				foreach(PicupControl prize in priseItems) {
					// The coroutine is started by name on each prize's own PicupControl, so it
					// runs on that prize's object.
					prize.StartCoroutine("Picuped");
				}
			}
		}
		
		if(curStatus == "QuestFinal"){
			questMng.curQuestPrise = priseSum;
			questMng.questStatus = curStatus;
			guiMng.chiefInfo.color = Color.grey;
			if(guiMng.curLanguage == CurLanguage.En) {
				// With priseSum 150, the dialog is followed by a blank line and then addMoneyEn
				// with 150 appended.
				guiMng.chiefInfo.text = dialogEn[1] + "\n\n" + addMoneyEn + priseSum.ToString();
			} else if(guiMng.curLanguage == CurLanguage.Ru) {
				guiMng.chiefInfo.text = dialogRu[1] + "\n\n" + addMoneyRu + priseSum.ToString();
			}
		}
	}
}
