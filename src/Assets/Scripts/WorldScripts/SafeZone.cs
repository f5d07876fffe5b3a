using UnityEngine;

public class SafeZone : MonoBehaviour {
	
	public GuiManager guiMng;								// GUI manager.
  
	public Transform plrPoint;								// Point for player in duty.
	
	private float plrDistance;								// Current player distance.
  
	public int offDistance = 10; 							// Off distance from the point.
	
	void OnTriggerStay (Collider hit) {
		// inSafeZone lives on the weapon manager. Entry forces weapon type 0 once.
		if (hit.gameObject.layer == 12 && !guiMng.weapMng.inSafeZone) {
			// Change weapon type to Idle.
			guiMng.weapMng.ChangeWeaponType(0);
			guiMng.weapMng.inSafeZone = true;
		}
	}
   
	void OnTriggerExit (Collider hit) {
		if (hit.gameObject.layer == 12 && guiMng.weapMng.inSafeZone) {
			guiMng.weapMng.inSafeZone = false;
		}
	}
   
	void LateUpdate () {
		// Get off distance when start safe zone.
		if (guiMng.weapMng.inSafeZone) {
			// Only horizontal distance from plrPoint counts. Height is ignored.
			Vector3 direct = new Vector3(plrPoint.position.x, transform.position.y,
			plrPoint.position.z);
			plrDistance = Vector3.Distance(transform.position, direct);
			if (plrDistance > offDistance) {
				guiMng.weapMng.inSafeZone = false;
			}
		}
	}
}
