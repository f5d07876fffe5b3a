/*
 * Loads the scanner unlocks, inventory slot limit and money from PlayerPrefs into the GUI at
 * start, and exposes changing the slot limit for all feed and loot slots and adjusting the money
 * total.
 */
using UnityEngine;
using System.Collections;

// Класс: окно инветаря!
public class RigManager : MonoBehaviour
{
	[HideInInspector] public int plrMoneySum = 0;
	
	[HideInInspector] public GuiManager guiMng;
	
	[HideInInspector] public GUIText		plrMoney;	
	[HideInInspector] public GUIText		slotLimit;
	
	[HideInInspector] public GUITexture[]	rigSlots;
	[HideInInspector] public GUITexture[]	feedSlots;
	[HideInInspector] public GUITexture[]	lootSlots;
	[HideInInspector] public GUITexture[]	shipSlots;
		
	[HideInInspector] public SlotControl[]		feedCtrls;
	[HideInInspector] public SlotControl[]		lootCtrls;
	[HideInInspector] public PicupControl[]		itemCtrls;	

	[HideInInspector] public Color				msgColor;
	
	[HideInInspector] public int rigSlotLimit = 1;
	
	IEnumerator Start()
	{
		// GetInt returns 0 for a missing key, so scanners stay off unless saved as 1.
		if (PlayerPrefs.GetInt("BioScaner") == 1)		 	
		{
			guiMng.mapMarker.SetActive(true);
			guiMng.scanerBio.enabled = true;
		}
		else 											
		{
			guiMng.mapMarker.SetActive(false);
			guiMng.scanerBio.enabled = false;
		}
		
		if (PlayerPrefs.GetInt("MedScaner") == 1) 		
		{
			guiMng.statesPanel.SetActive(true);	
			guiMng.scanerMed.enabled = true;
		}
		else 											
		{
			guiMng.statesPanel.SetActive(false);	
			guiMng.scanerMed.enabled = false;
		}
		// Without a saved limit the slot controls keep their own sumLimit and rigSlotLimit stays
		// 1.
		if (PlayerPrefs.HasKey("SlotLimit"))
		{
			rigSlotLimit = PlayerPrefs.GetInt("SlotLimit");
			StartCoroutine("ChangeSlotLimit", rigSlotLimit);
		}
		
		if (PlayerPrefs.HasKey("PlrMoneySum")) {plrMoneySum = PlayerPrefs.GetInt("PlrMoneySum");}
		plrMoney.text = plrMoneySum.ToString();
		
		yield return 0;
	}
	
	/// <summary>
	/// Pushes one limit to every feed and loot slot and to the displayed count.
	/// </summary>
	public IEnumerator ChangeSlotLimit(int newLimit)
	{
		foreach (SlotControl feedCtrl in feedCtrls) {feedCtrl.sumLimit = newLimit;}
		foreach (SlotControl lootCtrl in lootCtrls) {lootCtrl.sumLimit = newLimit;}
		
		slotLimit.text = newLimit.ToString();
		rigSlotLimit = newLimit;
		
		yield return 0;
	}
	
	public void RecalculatePlayerMoney(int cost)
	{
		// cost is added as given, so spending passes a negative value; 50 plus -80 floors at 0.
		plrMoneySum += cost;
		
		if (plrMoneySum < 0) {plrMoneySum = 0;}
			
		plrMoney.text = plrMoneySum.ToString();
	}
}
