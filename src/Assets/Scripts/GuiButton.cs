/*
 * Handles a mouse press on a GUI object by comparing this GameObject's name with fixed button
 * names. It then forwards the action to GuiManager and the controllers it holds for weapons,
 * quests, bonfire, store, trader and rigging. The name checks are separate ifs, but an object has
 * one name, so at most one block acts per press. The item buttons act on curSlotCtrl and
 * curItemName, which nothing in this class assigns. Most of them run only while the matching
 * selector highlight is enabled, and they switch it off afterwards. Purchases, stored items and
 * dialog progress are kept in PlayerPrefs keys.
 */
using UnityEngine;
using System.Linq;

public class GuiButton : MonoBehaviour
{
	/// <summary>
	/// Slot whose item the apply, sell, buy and store buttons act on; hidden from the inspector and
	/// never assigned in this class.
	/// </summary>
	[HideInInspector]
	public SlotControl	curSlotCtrl;
	public GuiManager		guiMng;
	/// <summary>
	/// Set only in the ItemSet branch from the weapon about to be destroyed, then read there to
	/// pass its cageBullets to the store pick-up.
	/// </summary>
	private WeapControl	weapCtrl;
	/// <summary>
	/// Item name used by Aborting and in the CookApply message; starts empty.
	/// </summary>
	[HideInInspector]
	public string				curItemName = string.Empty;

	/// <summary>
	/// Unity calls this when the pointer is pressed over this object.
	/// </summary>
	void OnMouseDown ()
	{
		if (name == "ActionPicup")
		{
			guiMng.pcpCtrl.StartCoroutine("Picuped");
		}
		// INVENTORY //
		if (name == "BtnInv"&&guiMng.plrParam.allive&&guiMng.menuOrder)
		{
			// The inventory opens only while the player is alive and menuOrder allows it.
			guiMng.OpenRiggingMenu ();
		}
		if (name == "CloseInv")
		{
			guiMng.CloseRiggingMenu ();
		}
		// WORKBENCH //
		if (name == "OpenLaptop")
		{
			guiMng.OpenLaptopMenu ();
		}
		if (name == "CloseLaptop")
		{
			guiMng.CloseLaptopMenu ();
		}
		// TRADER //
		if (name == "OpenTrader")
		{
			guiMng.OpenTraderMenu ();
		}
		if (name == "CloseTrader")
		{
			guiMng.CloseTraderMenu ();
		}
		// STORE //
		if (name == "OpenStore")
		{
			guiMng.OpenStoreMenu ();
		}
		if (name == "CloseStore")
		{
			guiMng.CloseStoreMenu ();
		}
		// READ NOTE //
		if (name == "OpenRead"&&guiMng.menuOrder)
		{
			// Weapon type 0 is selected before reading a note; the bonfire, cook and door actions
			// make the same call first.
			guiMng.weapMng.ChangeWeaponType (0);
			guiMng.OpenReadNoteMenu (guiMng.pcpCtrl);
		}
		if (name == "CloseNote")
		{
			guiMng.CloseReadNoteMenu ();
		}
		// QUEST //
		if (name == "OpenQuester")
		{
			guiMng.OpenQuesterMenu ();
		}
		if (name == "QuesterNext")
		{
			// Until the ChiefDialogPassed key exists, Next advances the chief dialog one phase.
			// After that it sends QuestNextSteep with QuestStart to the current quest, if there is
			// one. DontRequireReceiver stops SendMessage from raising an error when no component
			// handles it.
			if (!PlayerPrefs.HasKey ("ChiefDialogPassed"))
			{
				guiMng.questMng.dialogPhaze += 1;
				guiMng.questMng.OpenChiefDialog ();
			}
			else
			{
				if (guiMng.questMng.curQuest)
				{
					guiMng.questMng.curQuest.SendMessage ("QuestNextSteep","QuestStart",SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		if (name == "CloseQuester")
		{
			guiMng.CloseQuesterMenu ();
			// A quest in QuestFinal is wrapped up only when this panel closes: status reset, its
			// object hidden, finalized, and the repeat coroutine started.
			if (guiMng.questMng.questStatus == "QuestFinal")
			{
				guiMng.questMng.questStatus = "QuestNone";
				guiMng.questMng.curQuest.SetActive (false);
				guiMng.questMng.FinalCurrentQuest ();
				guiMng.StartCoroutine ("QuesterRepeatQuest");
			}
		}
		// PAUSE //
		if (name == "BtnPause")
		{
			// Toggles between full speed and frozen; any scale other than 1, such as 0.5, counts
			// as paused and is set back to 1.
			if (Time.timeScale == 1)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}
		// BONFIRE //
		if (name == "SetFire")
		{
			guiMng.weapMng.ChangeWeaponType (0);
			// Stopping SetFire before starting it makes a second press restart the coroutine
			// instead of running two copies.
			guiMng.bonfireCtrl.StopCoroutine ("SetFire");
			guiMng.bonfireCtrl.StartCoroutine ("SetFire");
			guiMng.CloseActionBonfire ();
		}
		if (name == "Cook"&&guiMng.menuOrder)
		{
			guiMng.weapMng.ChangeWeaponType (0);
			guiMng.CloseActionBonfire ();
			guiMng.OpenCookMenu ();
		}
		// DOOR //
		if (name == "OpenDoor")
		{
			guiMng.weapMng.ChangeWeaponType (0);
			guiMng.doorCtrl.OpenTheDoor ();
			guiMng.CloseActionDoor ();
		}
		// SLEEP
		if (name == "GetSleep")
		{
			guiMng.sleepCtrl.ActionSleep ();
			guiMng.CloseActionSleep ();
		}
		// FAST RIG MENU //
		if (name == "BtnRig"&&guiMng.menuOrder)
		{
			if (!guiMng.guiFastRig.activeSelf)
			{
				guiMng.OpenFastRigMenu ();
			}
			else
			{
				guiMng.CloseFastRigMenu ();
			}
		}
		// BACK & RIGG PACKS //
		if (name == "GoToBack")
		{
			// Switching views clears the info lines of the other views so old messages do not
			// linger.
			guiMng.riggingInfo.text = string.Empty;
			guiMng.traderInfo.text = string.Empty;
			guiMng.SwitchBackPack ();
		}
		if (name == "GoToRigg")
		{
			guiMng.backPackInfo.text = string.Empty;
			guiMng.traderInfo.text = string.Empty;
			guiMng.SwitchRigging ();
		}
		// FAST RIG //
		if (name == "FastKnife")
		{
			// The fast rig buttons map to weapon types 1 to 6 in this order, and each one closes
			// the menu.
			guiMng.weapMng.ChangeWeaponType (1);
			guiMng.CloseFastRigMenu ();
		}
		if (name == "FastPistol")
		{
			guiMng.weapMng.ChangeWeaponType (2);
			guiMng.CloseFastRigMenu ();
		}
		if (name == "FastGun")
		{
			guiMng.weapMng.ChangeWeaponType (3);
			guiMng.CloseFastRigMenu ();
		}
		if (name == "FastSpade")
		{
			guiMng.weapMng.ChangeWeaponType (4);
			guiMng.CloseFastRigMenu ();
		}
		if (name == "FastDevice")
		{
			guiMng.weapMng.ChangeWeaponType (5);
			guiMng.CloseFastRigMenu ();
		}
		if (name == "FastDetector")
		{
			guiMng.weapMng.ChangeWeaponType (6);
			guiMng.CloseFastRigMenu ();
		}
		// APPLY //
		// dissasamble weapon #
		if (name == "Aborting"&&guiMng.selectorRigging.enabled)
		{
			guiMng.weapMng.AbortSelectedWeapon (curItemName);
			guiMng.selectorRigging.enabled = false;
			curSlotCtrl.itemIcon.texture = null;
			guiMng.riggingInfo.text = string.Empty;
		}
		// clear slot #
		if (name == "ClearSlot"&&guiMng.selectorRigging.enabled)
		{
			// The negated whole count is passed, so a stack of 5 gives RecalculateItemSum(-5).
			curSlotCtrl.RecalculateItemSum (-curSlotCtrl.itemSum);
			guiMng.selectorRigging.enabled = false;
			guiMng.selectorRigging.texture = guiMng.selectorYelow;
			guiMng.clearSlot.SetActive (false);
			guiMng.backPackInfo.text = string.Empty;
		}
		// cook item in bonfire #
		if (name == "CookApply"&&guiMng.selectorRigging.enabled)
		{
			// Cooking starts the slot's pick-up, then removes one unit's share of weight and cost
			// before the count drops. With weight 3.0 and itemSum 3, the weight becomes 2.0. This
			// has to come before RecalculateItemSum(-1) because it divides by the old count.
			curSlotCtrl.pcpCtrl.StartCoroutine ("Picuped");
			// item param correction after cook //
			curSlotCtrl.itemWeight -= curSlotCtrl.itemWeight / curSlotCtrl.itemSum;
			curSlotCtrl.itemCost -= curSlotCtrl.itemCost / curSlotCtrl.itemSum;
			if (guiMng.curLanguage == 0)
			{
				// The info line is rebuilt from the base text plus the new weight to two decimals,
				// for example " (2.00 Kg)".
				curSlotCtrl.curItemInfo = curSlotCtrl.baseItemInfo+" ("+curSlotCtrl.itemWeight.ToString ("f2")+" Kg)";
			}
			if (guiMng.curLanguage == CurLanguage.Ru)
			{
				curSlotCtrl.curItemInfo = curSlotCtrl.baseItemInfo+" ("+curSlotCtrl.itemWeight.ToString ("f2")+" Кг)";
			}
			curSlotCtrl.RecalculateItemSum (-1);
			guiMng.backPackInfo.color = Color.green;
			if (guiMng.curLanguage == 0)
			{
				guiMng.backPackInfo.text = "Crafting "+curSlotCtrl.pcpCtrl.name+" in "+curItemName;
			}
			if (guiMng.curLanguage == CurLanguage.Ru)
			{
				guiMng.backPackInfo.text = "Приготовлено: "+curSlotCtrl.pcpCtrl.name+" из "+curItemName;
			}
			guiMng.selectorRigging.enabled = false;
		}
		// set item to store(crafted weapon in store set crafting item) #
		if (name == "ItemSet"&&guiMng.selectorRigging.enabled)
		{
			// rigId 1 or 4 chooses the knife store slots, 2 or 5 the pistol slots, and 3 or 6 the
			// gun slots. The first slot without an icon takes the item's name, info and icon. That
			// slot's PlayerPrefs key records the item name.
			bool setComplete = false;
			SlotControl[] setSlots = new SlotControl[4];
			if (curSlotCtrl.rigId == 1||curSlotCtrl.rigId == 4)
			{
				setSlots = guiMng.storeCtrl.SlotsKnife;
			}
			if (curSlotCtrl.rigId == 2||curSlotCtrl.rigId == 5)
			{
				setSlots = guiMng.storeCtrl.SlotsPistol;
			}
			if (curSlotCtrl.rigId == 3||curSlotCtrl.rigId == 6)
			{
				setSlots = guiMng.storeCtrl.SlotsGun;
			}
			foreach (SlotControl setItem in setSlots)
			{
				if (!setItem.itemIcon.texture)
				{
					setComplete = true;
					setItem.curItemName = curSlotCtrl.curItemName;
					setItem.curItemInfo = curSlotCtrl.curItemInfo;
					setItem.itemIcon.texture = curSlotCtrl.itemIcon.texture;
					guiMng.selectorRigging.enabled = false;
					curSlotCtrl.itemIcon.texture = null;
					guiMng.riggingInfo.text = string.Empty;
					PlayerPrefs.SetString (setItem.name, curSlotCtrl.curItemName);
					// The WeapControl is fetched before the delayed Destroy so its magazine count
					// can still be copied below.
					foreach (GameObject curWeapon in guiMng.weapMng.curWeapons)
					{
						if (curWeapon&&curWeapon.name == curSlotCtrl.curItemName)
						{
							weapCtrl = curWeapon.GetComponent<WeapControl> ();
							Destroy (curWeapon, 0.1f);
							break;
						}
					}
					foreach (PicupControl curPcp in guiMng.storeCtrl.pcpCtrl)
					{
						if (curPcp.name == curSlotCtrl.curItemName)
						{
							setItem.pcpCtrl = curPcp;
							setItem.pcpCtrl.itemSum = weapCtrl.cageBullets;
						}
					}
					// Leaving after the first empty slot means the item is placed only once.
					break;
				}
			}
			if (setComplete)
			{
				if (guiMng.curLanguage == 0)
				{
					guiMng.riggingInfo.text = "Removed from your equipment: "+curSlotCtrl.curItemName;
					guiMng.storeInfo.text = "Placed at the warehouse: "+curSlotCtrl.curItemName;
				}
				if (guiMng.curLanguage == CurLanguage.Ru)
				{
					guiMng.riggingInfo.text = "Из снаряжения удален: "+curSlotCtrl.curItemName;
					guiMng.storeInfo.text = "В хранилище помещен: "+curSlotCtrl.curItemName;
				}
				guiMng.riggingInfo.color = Color.cyan;
				guiMng.storeInfo.color = Color.cyan;
			}
			else
			{
				if (guiMng.curLanguage == 0)
				{
					guiMng.storeInfo.text = "No available slots...";
				}
				else if (guiMng.curLanguage == CurLanguage.Ru)
				{
					guiMng.storeInfo.text = "Нет свободного слота...";
				}
				guiMng.storeInfo.color = Color.red;
			}
		}
		// get item from store(get crafting item to pockets)#
		if (name == "ItemGet"&&guiMng.selectorStore.enabled)
		{
			// Taking an item from the store starts its pick-up, clears the icon and deletes the
			// slot's key that ItemSet wrote.
			curSlotCtrl.pcpCtrl.StartCoroutine ("Picuped");
			guiMng.selectorStore.enabled = false;
			curSlotCtrl.itemIcon.texture = null;
			guiMng.storeInfo.text = string.Empty;
			PlayerPrefs.DeleteKey (curSlotCtrl.name);
		}
		// buy items # buy rigs #
		if (name == "TradeBuy"&&guiMng.selectorTrader.enabled)
		{
			// The money check allows equality: with 100 money, an item costing 100 can be bought.
			// Any slot that is not a backpack goes through Picuped. A backpack is bought only if
			// its limit exceeds the current one, and then its cost is deducted here.
			if (guiMng.rigMng.plrMoneySum >= curSlotCtrl.itemCost)
			{
				if (curSlotCtrl.slotType != SlotType.ShipBackPack)
				{
					curSlotCtrl.pcpCtrl.StartCoroutine ("Picuped");
					guiMng.traderInfo.text = string.Empty;
				}
				else
				{
					if (curSlotCtrl.sumLimit > guiMng.rigMng.rigSlotLimit)
					{
						guiMng.rigMng.StartCoroutine ("ChangeSlotLimit", curSlotCtrl.sumLimit);
						guiMng.rigMng.RecalculatePlayerMoney (-curSlotCtrl.itemCost);
						if (guiMng.curLanguage == 0)
						{
							guiMng.backPackInfo.text = "Capacity of your backpack is increase to "+curSlotCtrl.sumLimit.ToString ()+" items in the slot";
						}
						if (guiMng.curLanguage == CurLanguage.Ru)
						{
							guiMng.backPackInfo.text = "Емкость вашего рюкзака увеличена до "+curSlotCtrl.sumLimit.ToString ()+" предметов на слот";
						}
						guiMng.backPackInfo.color = Color.cyan;
						guiMng.traderInfo.text = string.Empty;
					}
					else
					{
						if (guiMng.curLanguage == 0)
						{
							guiMng.traderInfo.text = "You already have this backpack...";
						}
						else if (guiMng.curLanguage == CurLanguage.Ru)
						{
							guiMng.traderInfo.text = "У вас уже есть такой рюкзак...";
						}
						guiMng.traderInfo.color = Color.red;
					}
				}
				// scaners
				if (curSlotCtrl.slotType == SlotType.ShipScaner)
				{
					// Scanner slots are not ShipBackPack, so they also pass the Picuped branch
					// above. The enabled flag blocks a second purchase, and the BioScaner or
					// MedScaner key records it.
					if (curSlotCtrl.curItemName == "Scaner Bio")
					{
						if (!guiMng.scanerBio.enabled)
						{
							guiMng.mapMarker.SetActive (true);
							guiMng.scanerBio.enabled = true;
							PlayerPrefs.SetInt ("BioScaner",1);
							guiMng.rigMng.RecalculatePlayerMoney (-curSlotCtrl.itemCost);
							if (guiMng.curLanguage == 0)
							{
								guiMng.riggingInfo.text = "Added to your equipment: "+curSlotCtrl.curItemName;
							}
							else if (guiMng.curLanguage == CurLanguage.Ru)
							{
								guiMng.riggingInfo.text = "К вашему снаряжению добавлено: "+curSlotCtrl.curItemName;
							}
							guiMng.riggingInfo.color = Color.green;
						}
						else
						{
							if (guiMng.curLanguage == 0)
							{
								guiMng.traderInfo.text = "You already have this scanner...";
							}
							else if (guiMng.curLanguage == CurLanguage.Ru)
							{
								guiMng.traderInfo.text = "У вас уже есть такой сканер...";
							}
							guiMng.traderInfo.color = Color.red;
						}
					}
					else if (curSlotCtrl.curItemName == "Scaner Med")
					{
						if (!guiMng.scanerMed.enabled)
						{
							guiMng.statesPanel.SetActive (true);
							guiMng.scanerMed.enabled = true;
							PlayerPrefs.SetInt ("MedScaner",1);
							guiMng.rigMng.RecalculatePlayerMoney (-curSlotCtrl.itemCost);
							if (guiMng.curLanguage == 0)
							{
								guiMng.riggingInfo.text = "Added to your equipment: "+curSlotCtrl.curItemName;
							}
							else if (guiMng.curLanguage == CurLanguage.Ru)
							{
								guiMng.riggingInfo.text = "К вашему снаряжению добавлено: "+curSlotCtrl.curItemName;
							}
							guiMng.riggingInfo.color = Color.green;
						}
						else
						{
							if (guiMng.curLanguage == 0)
							{
								guiMng.traderInfo.text = "You already have this scanner...";
							}
							else if (guiMng.curLanguage == CurLanguage.Ru)
							{
								guiMng.traderInfo.text = "У вас уже есть такой сканер...";
							}
							guiMng.traderInfo.color = Color.red;
						}
					}
				}
			}
			else
			{
				// With too little money, the rigging line is cleared and the slot's informer turns
				// red.
				guiMng.riggingInfo.text = string.Empty;
				if (guiMng.curLanguage == 0)
				{
					guiMng.traderInfo.text = "You haven`t got enough money to buy it!";
				}
				else if (guiMng.curLanguage == CurLanguage.Ru)
				{
					guiMng.traderInfo.text = "Не хватает денег на покупку!";
				}
				curSlotCtrl.informer.color = Color.red;
			}
			// Whatever the outcome, the trader selector and the cost label are switched off.
			guiMng.selectorTrader.enabled = false;
			curSlotCtrl.costInfo.enabled = false;
		}
		// sell items #
		if (name == "LootSale"&&guiMng.selectorRigging.enabled)
		{
			// itemCost is credited as the whole stack's value, so a cost of 40 adds 40 EC. The
			// slot is then reduced by its full count.
			int summary = curSlotCtrl.itemCost;
			guiMng.rigMng.RecalculatePlayerMoney (summary);
			curSlotCtrl.RecalculateItemSum (-curSlotCtrl.itemSum);
			guiMng.selectorRigging.enabled = false;
			curSlotCtrl.costInfo.enabled = false;
			if (guiMng.curLanguage == 0)
			{
				curSlotCtrl.informer.text = "Added to your money "+summary.ToString ()+" EC";
			}
			if (guiMng.curLanguage == CurLanguage.Ru)
			{
				curSlotCtrl.informer.text = "К вашим деньгам добавлено "+summary.ToString ()+" EC";
			}
			curSlotCtrl.informer.color = Color.yellow;
		}
		// apply therapy agent
		if (name == "FeedApply"&&guiMng.selectorRigging.enabled)
		{
			// Therapy is applied only for Feed slots, but one unit is removed whatever the slot
			// type.
			if (curSlotCtrl.slotType == SlotType.Feed)
			{
				guiMng.plrParam.ApplyTherapy (curSlotCtrl.curItemName,curSlotCtrl.rigId);
			}
			curSlotCtrl.RecalculateItemSum (-1);
			guiMng.selectorRigging.enabled = false;
			curSlotCtrl.informer.text = string.Empty;
		}
		// save game data / exit menu
		if (name == "ExitMenu")
		{
			guiMng.StartCoroutine ("SaveGameData");
		}
	}
}
