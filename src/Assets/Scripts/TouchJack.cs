/*
 * Drives movement with an on-screen joystick that has marker zones for run, walk, none and back,
 * along with fire, reload and jump buttons. Each frame it handles landing and then the touches:
 * touches that began press buttons or choose a zone, and moving touches let a finger slide between
 * zones. If no touch rests on the joystick background, the player drops to Idle unless jumping or
 * flying. mainJack jumps straight to the chosen marker rectangle, while visualJack's height eases
 * toward it.
 */
using UnityEngine;

public class TouchJack : MonoBehaviour {
	
	[HideInInspector]
	public PlayerControl plrCtrl;
	[HideInInspector]
	public WeapManager weapMng;
	[HideInInspector]
	public GUITexture btnJump;
	[HideInInspector]
	public GUITexture btnFire;
	[HideInInspector]
	public GUITexture btnReload;
	
	[HideInInspector]
	public GUITexture fonJack;
	[HideInInspector]
	public GUITexture mainJack;
	[HideInInspector]
	public GUITexture visualJack;
	[HideInInspector]
	public GUITexture moveRun;
	[HideInInspector]
	public GUITexture moveWalk;
	[HideInInspector]
	public GUITexture moveNone;
	[HideInInspector]
	public GUITexture moveBack;
	
	[HideInInspector]
	public GUITexture markRun;
	[HideInInspector]
	public GUITexture markWalk;
	[HideInInspector]
	public GUITexture markNone;
	[HideInInspector]
	public GUITexture markBack;
	
	string lastState;
	/// <summary>
	/// Reset every frame that has touches; it stays true when no touch lies over fonJack.
	/// </summary>
	bool touchOutJack = true;
	float newPos;
	
	void Start () {
		// Starting from the visual knob's current height keeps it from jumping on the first frame.
		newPos = visualJack.pixelInset.y;
	}
	
	void Update () {
		
		if(plrCtrl.moveState == "Fly" && plrCtrl.grounded) {
			// The saved state is restored and then anything other than Idle is replaced with Idle,
			// so landing always ends in Idle; the knob is reset only in the second case.
			plrCtrl.moveState = lastState;
			if(plrCtrl.moveState != "Idle") {
				plrCtrl.moveState = "Idle";
				mainJack.pixelInset = markNone.pixelInset;
			}
		}

		if(Input.touchCount > 0) {
			touchOutJack = true;
			foreach (Touch touch in Input.touches) {
				
				if(fonJack.HitTest(touch.position)) {
					touchOutJack = false;
				}
				
				if(touch.phase == TouchPhase.Began) {
					// Fire is checked before the ground test and so works in the air; the other
					// buttons and zones need grounded, ladder or plrCtrl.bug.
					if(btnFire.HitTest(touch.position)) {
						if(weapMng.weapState == "Ready") {
							weapMng.weapState = "Fire";
						}
					} else if(plrCtrl.grounded || weapMng.ladderState || plrCtrl.bug) {
						if(btnReload.HitTest(touch.position)) {
							if(weapMng.weapState == "Ready") {
								weapMng.weapState = "Reload";
							}
						} else if(btnJump.HitTest(touch.position) && !plrCtrl.inWater) {
							lastState = plrCtrl.moveState;
							plrCtrl.moveState = "Jump";
						} else if(moveRun.HitTest(touch.position)) {
							plrCtrl.moveState = "Run";
							mainJack.pixelInset = markRun.pixelInset;
						} else if(moveWalk.HitTest(touch.position)) {
							plrCtrl.moveState = "Walk";
							mainJack.pixelInset = markWalk.pixelInset;
						} else if(moveBack.HitTest(touch.position)) {
							plrCtrl.moveState = "Back";
							mainJack.pixelInset = markBack.pixelInset;
						} else if(moveNone.HitTest(touch.position)) {
							plrCtrl.moveState = "Idle";
							mainJack.pixelInset = markNone.pixelInset;
						}
					}
				}
				
				// Moving touches check the zones again, so sliding from walk to run switches the
				// state without lifting the finger; jump, fire and reload respond only to touches
				// that began this frame.
				if(touch.phase == TouchPhase.Moved) {
					if(plrCtrl.grounded || weapMng.ladderState || plrCtrl.bug) {
						if(moveRun.HitTest(touch.position)) {
							plrCtrl.moveState = "Run";
							mainJack.pixelInset = markRun.pixelInset;
						} else if(moveWalk.HitTest(touch.position)) {
							plrCtrl.moveState = "Walk";
							mainJack.pixelInset = markWalk.pixelInset;
						} else if(moveBack.HitTest(touch.position)) {
							plrCtrl.moveState = "Back";
							mainJack.pixelInset = markBack.pixelInset;
						} else if(moveNone.HitTest(touch.position)) {
							plrCtrl.moveState = "Idle";
							mainJack.pixelInset = markNone.pixelInset;
						}
					}
				}
			}
			// Letting go of the joystick stops movement, but a jump or flight already under way is
			// left alone.
			if(touchOutJack && plrCtrl.moveState != "Jump" && plrCtrl.moveState != "Fly") {
				plrCtrl.moveState = "Idle";
				mainJack.pixelInset = markNone.pixelInset;
			}
		} else {
			if(plrCtrl.moveState != "Jump" && plrCtrl.moveState != "Fly") {
				plrCtrl.moveState = "Idle";
				mainJack.pixelInset = markNone.pixelInset;
			}
		}
		
		// Lerp clamps its factor at 1. At 60 frames per second the knob covers about a sixth of
		// the remaining gap each frame, and below 10 frames per second it reaches the target at
		// once.
		newPos = Mathf.Lerp(newPos, mainJack.pixelInset.y, Time.deltaTime*10);
		visualJack.pixelInset = new Rect(visualJack.pixelInset.x, newPos, visualJack.pixelInset.width, visualJack.pixelInset.height);
	}

}
