/*
 * Backs one inventory, trader, store or ship slot, holding the item's name, count, cost, weight
 * and description. Start restores the slot from PlayerPrefs: the key equal to the object's name
 * holds the item name, keys ending in Sum, Cost or Weight hold its numbers, and the name is looked
 * up in guiMng's store, trader or rigging lists. RecalculateItemSum changes the count and empties
 * the slot at zero. A click selects the slot with a shared selector and hands it to the action
 * buttons; a second click on a selected feed slot, or any click on an ammo slot, arms clearing
 * instead.
 */
using UnityEngine;
using System.Collections;

public class SlotControl : MonoBehaviour {
    public SlotType slotType;
    public string feedType = string.Empty;
    public int rigId;
    public int itemSum;
    public int sumLimit;
    public int itemCost;
    public float itemWeight;
    public string curItemName = string.Empty;
    [Multiline(4)]
    public string itemInfoEn = string.Empty;
    [Multiline(4)]
    public string itemInfoRu = string.Empty;
    [HideInInspector]
    public string curItemInfo = string.Empty;
    [HideInInspector]
    public string baseItemInfo = string.Empty;
    public PicupControl pcpCtrl;
    public GUITexture itemIcon;
    public GUITexture selector;
    public GUIText informer;
    public GUIText costInfo;
    public GUIText sumText;
    public GuiButton button;
    public GuiButton cookButton;
    public GuiButton clearButton;
    public GuiManager guiMng;

    IEnumerator Start () {
        if (guiMng.curLanguage == CurLanguage.Ru) {
            curItemInfo = itemInfoRu;
        }
        else {
            curItemInfo = itemInfoEn;
        }
        // baseItemInfo keeps the inspector text for the current language; the restore below may
        // overwrite curItemInfo.
        baseItemInfo = curItemInfo;

        // A rigging slot only restarts Picuped on the matching store item; its own fields are not
        // filled here.
        if (slotType == SlotType.Rigging && PlayerPrefs.HasKey(gameObject.name)) {
            foreach (PicupControl ctrl in guiMng.storeCtrl.pcpCtrl) {
                if (ctrl.name == PlayerPrefs.GetString(gameObject.name)) {
                    pcpCtrl = ctrl;
                    pcpCtrl.StartCoroutine("Picuped");
                    break;
                }
            }
        }

        if (slotType == SlotType.Feed && PlayerPrefs.HasKey(gameObject.name)) {
            foreach (PicupControl ctrl in guiMng.traderCtrl.feedPcpCtrl) {
                if (ctrl.name == PlayerPrefs.GetString(gameObject.name)) {
                    pcpCtrl = ctrl;
                    feedType = pcpCtrl.rigId;
                    curItemName = pcpCtrl.name;
                    itemCost = pcpCtrl.itemCost;
                    curItemInfo = pcpCtrl.curItemInfo;
                    itemIcon.texture = pcpCtrl.icon;
                    // The saved count is added to the current itemSum through the usual count
                    // path, so if itemSum is 0, a zero or missing count empties the slot again.
                    RecalculateItemSum(PlayerPrefs.GetInt(gameObject.name + "Sum"));

                    // An ammo item whose name is in weapMng.ammoStock adds its count to ammoSum at
                    // that index, registers this slot in slotCtrl there and becomes an Ammo slot;
                    // RecalculateItemSum turns it back into Feed when it empties.
                    if (pcpCtrl.itemType == ItemType.Ammo) {
                        for (int i = 0; i < guiMng.weapMng.ammoStock.Length; i++) {
                            if (pcpCtrl.name == guiMng.weapMng.ammoStock[i]) {
                                guiMng.weapMng.ammoSum[i] += PlayerPrefs.GetInt(gameObject.name + "Sum");
                                guiMng.weapMng.slotCtrl[i] = this;
                                slotType = SlotType.Ammo;
                                break;
                            }
                        }
                    }
                    else if (pcpCtrl.rigId != string.Empty) {
                        feedType = pcpCtrl.rigId;
                        // ammoType must hold an integer string here, or int.Parse throws.
                        rigId = int.Parse(pcpCtrl.ammoType);
                    }
                    break;
                }
            }
        }

        if (slotType == SlotType.Loot && PlayerPrefs.HasKey(gameObject.name)) {
            foreach (PicupControl ctrl in guiMng.traderCtrl.lootPcpCtrl) {
                if (ctrl.name == PlayerPrefs.GetString(gameObject.name)) {
                    pcpCtrl = ctrl;
                    feedType = pcpCtrl.rigId;
                    curItemName = pcpCtrl.name;
                    itemIcon.texture = pcpCtrl.icon;
                    // Loot cost and weight come from their own saved keys, not from the item.
                    itemCost = PlayerPrefs.GetInt(gameObject.name + "Cost");
                    itemWeight = PlayerPrefs.GetFloat(gameObject.name + "Weight");
                    RecalculateItemSum(PlayerPrefs.GetInt(gameObject.name + "Sum"));

                    if (pcpCtrl.rigId == "Raw") {
                        if (guiMng.curLanguage == CurLanguage.En) {
                            // Raw loot shows its weight with two decimals; for example, 1.5
                            // becomes (1.50 Kg).
                            curItemInfo = pcpCtrl.itemInfoEn + " (" + itemWeight.ToString("f2") + " Kg)";
                        }
                        else if (guiMng.curLanguage == CurLanguage.Ru) {
                            curItemInfo = pcpCtrl.itemInfoRu + " (" + itemWeight.ToString("f2") + " Кг)";
                        }
                        // pcpCtrl is then replaced by the rigging item named like the loot's
                        // prefabHud. There is no break, so the last match wins, and with no match
                        // the trader item stays.
                        foreach (PicupControl itemCtrl in guiMng.rigMng.itemCtrls) {
                            if (itemCtrl.name == ctrl.prefabHud.name) {
                                pcpCtrl = itemCtrl;
                            }
                        }
                    }
                    else {
                        curItemInfo = pcpCtrl.curItemInfo;
                    }
                    break;
                }
            }
        }

        // Store slots restore name, cost, info and icon but no count.
        if (slotType == SlotType.Store && PlayerPrefs.HasKey(gameObject.name)) {
            foreach (PicupControl ctrl in guiMng.storeCtrl.pcpCtrl) {
                if (ctrl.name == PlayerPrefs.GetString(gameObject.name)) {
                    pcpCtrl = ctrl;
                    curItemName = pcpCtrl.name;
                    itemCost = pcpCtrl.itemCost;
                    curItemInfo = pcpCtrl.curItemInfo;
                    itemIcon.texture = pcpCtrl.icon;
                    break;
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// curSumm is a change, not a total. A positive change is always added, a negative one only
    /// while itemSum is above 0, and zero changes nothing but still runs the empty check. For
    /// example, itemSum 2 and curSumm -2 give 0, so the counter hides, the item fields reset and
    /// the saved item-name key is deleted; pcpCtrl and the Sum key are left as they are.
    /// </summary>
    public void RecalculateItemSum (int curSumm) {
        if (curSumm > 0 || (curSumm < 0 && itemSum > 0)) {
            itemSum += curSumm;
            // sumText is optional; slots without a counter skip it.
            if (sumText) sumText.text = itemSum.ToString();
        }

        if (itemSum > 0) {
            if (sumText) sumText.enabled = true;
        }
        else {
            if (sumText) sumText.enabled = false;

            itemIcon.texture = null;
            baseItemInfo = string.Empty;
            curItemName = string.Empty;
            curItemInfo = string.Empty;
            itemWeight = 0;
            feedType = string.Empty;
            itemCost = 0;
            if (slotType == SlotType.Ammo) slotType = SlotType.Feed;
            PlayerPrefs.DeleteKey(gameObject.name);
        }
    }

    void OnMouseDown () {
        // An empty slot, meaning one with no icon, ignores clicks.
        if (itemIcon.texture) {
            // The selector is shared, so an enabled selector at this icon's pixelInset means this
            // slot is already selected; Ammo slots take this branch on any click.
            if ((selector.enabled && selector.pixelInset == itemIcon.pixelInset) || slotType == SlotType.Ammo) {
                if (slotType == SlotType.Feed || slotType == SlotType.Ammo) {
                    // Clearing is offered only while guiMng.closeCook is inactive.
                    if (!guiMng.closeCook.activeSelf) {
                        informer.color = Color.red;

                        if (guiMng.curLanguage == CurLanguage.En) {
                            informer.text = curItemName + ": Cleaning the current slot";
                        }
                        if (guiMng.curLanguage == CurLanguage.Ru) {
                            informer.text = curItemName + ": Очистка выделенного слота";
                        }

                        guiMng.clearSlot.SetActive(true);
                        selector.texture = guiMng.selectorRed;
                        // The clear button will act on this slot; for an Ammo slot the selector is
                        // also moved here, since it may not be on this slot yet.
                        clearButton.curSlotCtrl = this;

                        if (slotType == SlotType.Ammo) {
                            selector.pixelInset = itemIcon.pixelInset;
                            selector.enabled = true;
                        }
                    }
                }
            }
            else {
                // Selecting wipes the other panels' info texts and hides the clear option before
                // showing this slot's details.
                guiMng.riggingInfo.text = string.Empty;
                guiMng.backPackInfo.text = string.Empty;
                guiMng.traderInfo.text = string.Empty;
                guiMng.clearSlot.SetActive(false);
                selector.texture = guiMng.selectorYelow;
                // Info text is written only when both name and description exist; otherwise the
                // previous text stays.
                if (curItemName != string.Empty && curItemInfo != string.Empty) {
                    informer.text = curItemName + ": " + curItemInfo;
                }
                selector.pixelInset = itemIcon.pixelInset;
                if (costInfo) {
                    costInfo.text = itemCost.ToString();
                    costInfo.enabled = true;
                }

                if (slotType == SlotType.ShipRig || slotType == SlotType.ShipOutfit || slotType == SlotType.ShipScaner) {
                    guiMng.SwitchRigging();
                }
                if (slotType == SlotType.ShipFeed || slotType == SlotType.ShipBackPack) {
                    guiMng.SwitchBackPack();
                }
                // Raw loot is also handed to the cook button, but only while guiMng.cookApply is
                // active.
                if (slotType == SlotType.Loot && feedType == "Raw" && guiMng.cookApply.activeSelf) {
                    cookButton.curSlotCtrl = this;
                    cookButton.curItemName = curItemName;
                }

                // The action button always receives this slot and its item name.
                button.curSlotCtrl = this;
                button.curItemName = curItemName;
                informer.color = Color.grey;
                selector.enabled = true;
            }
        }
    }
}
