/*
 * Turns touches into view rotation or aiming for PlayerControl, in one of two modes chosen with
 * btnSwitch. In swipe mode, moving a finger outside the left, right and fast zones changes pitch
 * and yaw. In fast-fire mode, a tap outside the left and right zones sets an aim point along a ray
 * from worldCam.
 */
using UnityEngine;

public class TouchRotator : MonoBehaviour {
	
	[HideInInspector]
	public Texture swype;
	[HideInInspector]
	public Texture fastFire;
	[HideInInspector]
	public Camera worldCam;
	[HideInInspector]
	public Transform aimTarget;
	[HideInInspector]
	public PlayerControl plrCtrl;
	[HideInInspector]
	public GUITexture btnSwitch;
	[HideInInspector]
	public GUITexture zoneLeft;
	[HideInInspector]
	public GUITexture zoneRight;
	[HideInInspector]
	public GUITexture zoneFast;
	
	/// <summary>
	/// Dead zone checked per axis: a delta no larger than this value in either direction is ignored
	/// for that axis.
	/// </summary>
	public float minSwype = 0.1f;
	
	bool swypeOrder = true;

	void Start () {

	}
	
	void Update() {
		
		if(Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				
				if(swypeOrder && touch.phase == TouchPhase.Moved && !zoneLeft.HitTest(touch.position) && !zoneRight.HitTest(touch.position) && !zoneFast.HitTest(touch.position)) {
					if(touch.deltaPosition.y > minSwype || touch.deltaPosition.y < -minSwype) {
						plrCtrl.rotation.x -= touch.deltaPosition.y * plrCtrl.rotateHor;
						// Pitch is held between -60 and 60.
						plrCtrl.rotation.x = Mathf.Clamp(plrCtrl.rotation.x, -60.0f, 60.0f);
					}
					if(touch.deltaPosition.x > minSwype || touch.deltaPosition.x < -minSwype) {
						plrCtrl.rotation.y += touch.deltaPosition.x * plrCtrl.rotateVer;
						plrCtrl.rotation.y = Mathf.Clamp(plrCtrl.rotation.y, 0.0f, 360.0f);
					}
					// Clamping and then swapping the end values makes yaw wrap around: 359 plus 5
					// clamps to 360 and becomes 0, and 2 minus 5 clamps to 0 and becomes 360.
					if(plrCtrl.rotation.y == 0.0f) {
						plrCtrl.rotation.y = 360.0f;
					} else if(plrCtrl.rotation.y == 360.0f) {
						plrCtrl.rotation.y = 0.0f;
					}
				}
				
				if(touch.phase == TouchPhase.Began) {
					if(btnSwitch.HitTest(touch.position)) {
						// Pitch is reset to level whenever the mode changes, and the button
						// texture shows the new mode.
						plrCtrl.rotation.x = 0.0f;
						swypeOrder = !swypeOrder;
						if(swypeOrder) {
							btnSwitch.texture = swype;
						} else {
							btnSwitch.texture = fastFire;
						}
					} else if(!swypeOrder && !zoneLeft.HitTest(touch.position) && !zoneRight.HitTest(touch.position)) {
					    var ray = worldCam.ScreenPointToRay(touch.position);
						// The aim point lies 9 units along the tap ray; aimTarget is placed at the
						// camera target and given to the player.
						plrCtrl.aimPoint = ray.GetPoint(9f); 
						aimTarget.position = plrCtrl.camTarget.position;
						plrCtrl.aimTarget = aimTarget;
					}
				}
			}
		}
	}

}
