/*
 * Turns taps on fixed on-screen button textures into PlayerControl movement states and WeapManager
 * weapon states. Each frame it first restores the movement state saved before a jump once the
 * player has landed. It then checks only touches that began this frame, so holding a finger down
 * triggers nothing more.
 */
using UnityEngine;

public class TouchAuto : MonoBehaviour {
	
	[HideInInspector]
	public PlayerControl plrCtrl;
	[HideInInspector]
	public WeapManager weapMng;
	[HideInInspector]
	public GUITexture btnRun;
	[HideInInspector]
	public GUITexture btnWalk;
	[HideInInspector]
	public GUITexture btnBack;
	[HideInInspector]
	public GUITexture btnJump;
	[HideInInspector]
	public GUITexture btnFire;
	[HideInInspector]
	public GUITexture btnReload;
	
	string lastState;
	
	void Start () {

	}
	
	void Update () {

		// A jump saves the previous state in lastState; once the player is grounded after flying,
		// that state comes back, so walking or running continues.
		if(plrCtrl.moveState == "Fly" && plrCtrl.grounded) {
			plrCtrl.moveState = lastState;
		}
		
		if(Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				if(touch.phase == TouchPhase.Began) {
					// Fire is checked before the ground test, so it works in the air; like reload,
					// it acts only from the Ready weapon state.
					if(btnFire.HitTest(touch.position)) {
						if(weapMng.weapState == "Ready") {
							weapMng.weapState = "Fire";
						}
					}else if(plrCtrl.grounded || weapMng.ladderState || plrCtrl.bug){
						if(btnReload.HitTest(touch.position)) {
							if(weapMng.weapState == "Ready") {
								weapMng.weapState = "Reload";
							}
						}else if(btnJump.HitTest(touch.position) && !plrCtrl.inWater) {
							lastState = plrCtrl.moveState;
							plrCtrl.moveState = "Jump";
						}else if(btnRun.HitTest(touch.position)) {
							// Run, Walk and Back toggle: tapping the active one returns to Idle,
							// and tapping another switches to it.
							if(plrCtrl.moveState == "Run"){
								plrCtrl.moveState = "Idle";
							} else {
								plrCtrl.moveState = "Run";
							}
						}else if(btnWalk.HitTest(touch.position)) {
							if(plrCtrl.moveState == "Walk"){
								plrCtrl.moveState = "Idle";
							} else {
								plrCtrl.moveState = "Walk";
							}
						}else if(btnBack.HitTest(touch.position)) {
							if(plrCtrl.moveState == "Back"){ 
								plrCtrl.moveState = "Idle";
							} else {
								plrCtrl.moveState = "Back";
							}
						}
					}
				}
			}
		}
	}
}
