/*
 * Holds the player's weapon state and the shared references every WeapControl uses. weapState is a
 * string state machine: Ready accepts input, Wait blocks during changes, and Fire or Reload are
 * consumed by WeapControl. Number keys call ChangeWeaponType, which starts WeaponManagement to
 * tilt the weapons away, show the chosen root, find its ammo index, call WeaponStart and tilt
 * back. AbortSelectedWeapon drops a weapon as a pickup through AbortingSelectedWeapon.
 */
using UnityEngine;
using System.Collections;

public class WeapManager : MonoBehaviour {
	
	public LayerMask hitMask;
	public LayerMask noiseMask;
	[HideInInspector] public string weapState = "Ready";
	
	[HideInInspector] public GameObject croshair;
	[HideInInspector] public GameObject[] curWeapons = new GameObject[6];
	[HideInInspector] public GUIText textWeap;
	[HideInInspector] public Transform worldCam;
	[HideInInspector] public Transform weaponsRoot;
	[HideInInspector] public Animation masterAnim;
	[HideInInspector] public GuiManager guiMng;
	[HideInInspector] public PlayerControl plrCtrl;
	[HideInInspector] public AudioSource weapSound;
	[HideInInspector] public int curWeaponIndex;
	[HideInInspector] public int curAmmoIndex;
	[HideInInspector] public bool inSafeZone;
	[HideInInspector] public bool ladderState;
	/// <summary>
	/// ammoStock, ammoSum and slotCtrl are parallel: index i holds an ammo name, its reserve count
	/// and its inventory slot.
	/// </summary>
	[HideInInspector] public string[] ammoStock;
	[HideInInspector] public int[] ammoSum;
	[HideInInspector] public Transform[] weaponRoots;
	[HideInInspector] public GameObject[] weaponItems;
	[HideInInspector] public SlotControl[] slotCtrl;
	
	GameObject abortedWeap;
	GameObject abortedItem;

	/// <summary>
	/// Fills the first empty of the fixed slots; when all are full the weapon is not stored.
	/// </summary>
	public void AddNewWeapon (GameObject curWeapObj) {
		for (int i = 0; i < curWeapons.Length; i ++) {
			if (!curWeapons [i]) {
				curWeapons [i] = curWeapObj;
				break;
			}
		}
	}
	
	public void ChangeWeaponType (int newWeaponIndex) {
		// Switches only when Ready, outside a safe zone, and when the target root holds a weapon;
		// the index must be within weaponRoots.
		if (weapState == "Ready" && weaponRoots [newWeaponIndex].childCount != 0 && !inSafeZone) {
    		weapState = "Wait";
			curWeaponIndex = newWeaponIndex;
			StartCoroutine ("WeaponManagement");
		}
	}
	
	/// <summary>
	/// Takes the first name match in each array; when nothing matches, the fields keep their
	/// previous values.
	/// </summary>
	public void AbortSelectedWeapon (string curWeapName) {
		foreach (GameObject curWeap in curWeapons) {
			if (curWeap && curWeap.name == curWeapName) {
                abortedWeap = curWeap;
                break;
            }
        }
		
		foreach (GameObject curWeapItem in weaponItems) {
			if (curWeapItem.name == curWeapName) {
                abortedItem = curWeapItem;
                break;
            }
        }
		
		weapState = "Wait";
		StartCoroutine ("AbortingSelectedWeapon");
	}
	
	void Update () {
		if (weapState == "Ready") {
        	// Keys 0 to 6 map straight to weapon indexes and are read only while Ready.
        	if (Input.GetKeyDown("0")) {
    			ChangeWeaponType (0);
			} else if (Input.GetKeyDown("1")) {
    			ChangeWeaponType (1);
			} else if (Input.GetKeyDown("2")) {
				ChangeWeaponType (2);
			} else if (Input.GetKeyDown("3")) {
				ChangeWeaponType (3);
			} else if (Input.GetKeyDown("4")) {
				ChangeWeaponType (4);
			} else if (Input.GetKeyDown("5")) {
				ChangeWeaponType (5);
			} else if (Input.GetKeyDown("6")) {
				ChangeWeaponType (6);
			}
		}
	}
	
	IEnumerator WeaponManagement () {
		if (curWeaponIndex != 0) {
			weapSound.Play();
		}
		
		// Tilts by 3 degrees per frame up to 30, ten frames, before swapping weapons out of view.
		while (curAngle < 30) {
			yield return null;
			curAngle += 3;
			weaponsRoot.localRotation = Quaternion.Euler (curAngle, -curAngle, 0);
		}
        
        // Deactivating every root, then re-enabling the chosen one, leaves only one weapon
        // visible.
        foreach (Transform weaponRoot in weaponRoots) {
            weaponRoot.gameObject.SetActive(false);
        }
        weaponRoots[curWeaponIndex].gameObject.SetActive(true);
		
		if (weaponRoots [curWeaponIndex].GetChild(0)) {
			weapCtrl = weaponRoots [curWeaponIndex].GetChild(0).GetComponent<WeapControl>();
		}

        // Picks the first stock entry equal to the weapon's ammoType; with no match, curAmmoIndex
        // keeps its old value.
        for (int ind = 0; ind < ammoStock.Length; ind ++) {
			if (weapCtrl.ammoType == ammoStock[ind]) {
    			curAmmoIndex = ind;
				break;
			}
		}

		weapCtrl.WeaponStart();
		
		if (curWeaponIndex != 0) {
			weapSound.Play();
		}
	
		// Tilts back in ten frames before input is accepted again.
		while (curAngle > 0) {
			yield return null;
			curAngle -= 3;
			weaponsRoot.localRotation = Quaternion.Euler (curAngle, -curAngle, 0);
        }
		weapState = "Ready";	
		yield return null;
	}
	
	WeapControl weapCtrl;
	Rigidbody curRb;
	/// <summary>
	/// Kept between runs so each tilt starts from where the last one ended.
	/// </summary>
	float curAngle;
	/// <summary>
	/// After one second, spawns the pickup 1 unit up and 0.5 forward and throws it with force 600.
	/// After another second it sets Ready, and a second later it makes the body kinematic again so
	/// it stays put.
	/// </summary>
	IEnumerator AbortingSelectedWeapon () {
		yield return new WaitForSeconds (1.0F);
		weapSound.Play();
        GameObject tempObj = Instantiate (abortedItem, transform.position + Vector3.up + Vector3.forward * 0.5F, transform.rotation) as GameObject;
		PicupControl pcpCtrl = tempObj.GetComponent<PicupControl>();
		pcpCtrl.guiMng = guiMng;
		tempObj.name = abortedItem.name;
		pcpCtrl.weaponsRoot = masterAnim.transform;
		curRb = tempObj.GetComponent<Rigidbody>();
		curRb.isKinematic = false;
		curRb.AddForce (transform.forward * 600.0F);
		tempObj.name = abortedItem.name;
		
		abortedWeap.transform.parent.gameObject.SetActive (false);
		// The magazine count is copied before Destroy, so the dropped pickup keeps the rounds left
		// in the weapon.
		pcpCtrl.itemSum = abortedWeap.GetComponent<WeapControl>().cageBullets;
		
		Destroy (abortedWeap, 0.0F);
		yield return new WaitForSeconds (1.0F);
		weapState = "Ready";	
		yield return new WaitForSeconds (1.0F);
		if (curRb) {
			curRb.isKinematic = true;
		}
	}
}
