/*
 * Shows the swamp HUD, waits frame by frame while the player is in water, then hides it and
 * deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class SwamperControl : MonoBehaviour {
	[HideInInspector]
	public PlayerControl plrCtrl;
	[HideInInspector]
	public GuiManager guiMng;

	IEnumerator SwamperStart () {
		guiMng.swampHud.enabled = true;

		while(plrCtrl.inWater)
			yield return null;

		guiMng.swampHud.enabled = false;
		gameObject.SetActive(false);
	}
}
