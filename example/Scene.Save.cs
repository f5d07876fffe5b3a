// Saving: ExitMenu saves (GuiManager.SaveGameData) and reloads the scene; Resume starts the saved game.
// The saved rig slots (weapons and outfits, in guiMng.saveDataSlots) come back by SlotControl.Start's rigging
// branch, which looks their saved names up among the store's PicupControls and runs Picuped for them.
using UnityEngine;

public static partial class Scene
{
	static partial void BuildSaveJobs()
	{
		// the store holds the weapons (Scene.Trade.cs); the outfit kinds join them, free and not store goods
		// (StoreControl keeps their guard values), so a saved outfit slot comes back with its icon
		foreach (GameObject outfit in new[] { outfitMask, outfitCape, outfitLegs, outfitVest, outfitGloves })
		{
			PicupControl pcp = Goods(outfit, PicupType.Real);
			pcp.itemCost = 0;
			// BuildStore replaces this array wholesale, so this must run after BuildTradeJobs, as
			// Scene.Build orders it. The outfits land after the seven weapons.
			storeCtrl.pcpCtrl = Append(storeCtrl.pcpCtrl, pcp);
		}
	}
}
