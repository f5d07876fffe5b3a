using UnityEngine;
using System.Collections;

public class StoreControl : MonoBehaviour {
	
	// Mezzanine.
	[HideInInspector] public GuiManager guiMng;				// GUI manager.
	[HideInInspector] public Transform door;				// This door.
	
	// Exchange on items for sale.
	[HideInInspector] public PicupControl[] pcpCtrl;		// Picup managers.
	
	[HideInInspector] public SlotControl[] SlotsKnife;		// Knives.
	[HideInInspector] public SlotControl[] SlotsPistol;		// Pistols.
	[HideInInspector] public SlotControl[] SlotsGun;		// Guns.
	
	[HideInInspector] public GameObject[] startObjs;		// Items without value.
	
	private SphereCollider thisCol;							// This SphereCollider component.
	
	private Transform weapTrf;								// Weapon manager Transform component.
	private Transform plrTrf;								// Player Transform component.
	private CharacterController plrCc;						// Player CharacterController component.

	private float plrDistance;								// Player distance from the point.
	
	private bool storeAction;								// To open any menu items for sale.
	
	public float actionRadius = 1.0f;						// Radius store action.
	
	public float doorSpeed = 10.0f;							// Door speed for store.
	[HideInInspector] public string doorState = string.Empty;	
	
	// First save.
	IEnumerator Start () {
		// Get a radius of action.
		thisCol = GetComponent<SphereCollider>();
		thisCol.radius = actionRadius;
		
		// Turn off items without value after the first save.
		if (PlayerPrefs.HasKey("PlrMoneySum")) {
			foreach (GameObject startObj in startObjs) {
				Destroy(startObj);
			}
		}
		
		// Get the item available in the store.
		foreach (PicupControl curWeap in pcpCtrl) {
			if (curWeap.picupType == PicupType.Store) {
				// Stock is read from the key "<name>CageRest". With no such key, GetInt gives 0.
				curWeap.itemSum = PlayerPrefs.GetInt(curWeap.name + "CageRest");
			}
		}
		// Wait for load.
		yield return null;
	}

	// Looking for objects on the player layer to control the store.
	void OnTriggerStay (Collider hit) {
		if (hit.gameObject.layer == 12 && !storeAction) {
			storeAction = true;
			guiMng.InStoreZone();
			plrTrf = hit.transform;
			plrCc = hit.GetComponent<CharacterController>();
		}
	}
	
	// Door animation.
	void Update () {
		if (storeAction) {
			// The door swings open only while the player is in the zone and doorState is "Open".
			if (doorState == "Open") {
				door.localRotation =
				Quaternion.Lerp(door.localRotation, Quaternion.Euler(0.0f, -120.0f, 0.0f),
				Time.deltaTime * doorSpeed);
			}
			// Distance between the player and the store.
			Vector3 direct = new Vector3(plrTrf.position.x,
			transform.position.y, plrTrf.position.z);
			plrDistance = Vector3.Distance(transform.position, direct);
			// Leaving needs 0.25 beyond the trigger and capsule radii.
			if (plrDistance > thisCol.radius + plrCc.radius + 0.25f) {
				storeAction = false;
				guiMng.OutStoreZone();
			}
			// Video door animated menu of items for sale.
			if (Input.GetKeyDown("f")) {
				guiMng.OpenStoreMenu();
			}
		}
		// Door closed.
		if (doorState == "Close") {
			// The Lerp never lands exactly, so within 1 degree it snaps shut and clears doorState
			// to stop.
			if (Quaternion.Angle(door.localRotation, Quaternion.identity) > 1.0f) {
				door.localRotation =
				Quaternion.Lerp(door.localRotation, Quaternion.Euler(0.0f, 0.0f, 0.0f),
				Time.deltaTime * doorSpeed);
			}
			else {
				door.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
				doorState = string.Empty;
			}
		}
	}
}
