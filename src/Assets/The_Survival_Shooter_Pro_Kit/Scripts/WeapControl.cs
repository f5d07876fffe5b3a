/*
 * Runs one weapon the player holds, driven by the string state on the shared WeapManager. When
 * Update reads "Fire" or "Reload", it sets "Wait" and starts the matching coroutine. That
 * coroutine later sets the state back to "Ready", or to "Fire" again while an automatic weapon's
 * button is held. Fire casts a ray from the world camera with random spread, scales damage by
 * distance, spawns holes and effects chosen by the hit collider's tag, and alerts nearby enemies.
 * Reload moves rounds from the manager's ammoSum pool into cageBullets. weapMng must be set before
 * Start or Update run, since every method uses it.
 */
using UnityEngine;
using System.Collections;

public class WeapControl : MonoBehaviour {
	
	public ShootType shootType;
	public WeaponType weaponType = WeaponType.Knife; 
	public string ammoType = string.Empty; 
	/// <summary>
	/// Rounds in the magazine: Reload fills it up to cageRange, and each shot takes one except with
	/// knives.
	/// </summary>
	[HideInInspector]public int cageBullets;
	public int cageRange = 5;
	
	public float damage = 25.0F;
	public float hitForce = 100.0F;
	public float noiseDistance = 100.0F;
	public float repeatTime = 0.15F;
	public float flashTime = 0.015F;
	public float reloadTime = 1.0F;
	public float fireRange = 100.0F;
	public float deviation = 0.01F;
     
	[HideInInspector]public Renderer flash;
	[HideInInspector]public AudioSource sound;
	[HideInInspector]public Animation weaponAnim;
	[HideInInspector]public WeapManager weapMng;
	
	public GameObject[] bulletHoles;
	public GameObject[] hitEffects;
	public AudioClip[] sounds;
	
	DamageManager damageMng;
	GameObject bulletHole;
	GameObject hitEffect;

	RaycastHit hit;
	/// <summary>
	/// Gate so NoiseForEnemies runs at most once per second during sustained fire; it reopens when
	/// that coroutine ends.
	/// </summary>
	bool noiseOrder = true;
	
	/// <summary>
	/// As a coroutine, Start sets the shared state to Ready after one second, whatever it was
	/// before.
	/// </summary>
	IEnumerator Start () {
		yield return new WaitForSeconds (1.0F);
		weapMng.weapState = "Ready";
	}
	
	/// <summary>
	/// Called by WeapManager after a switch. Only Pistol and Gun show the crosshair and the
	/// "magazine / reserve" text, so curAmmoIndex must already point at this weapon's ammo.
	/// </summary>
	public void WeaponStart () {
		if (weaponType != WeaponType.Pistol && weaponType != WeaponType.Gun) {
			weapMng.textWeap.enabled = false;
			weapMng.croshair.SetActive(false);
		} else {
			weapMng.textWeap.enabled = true;
			weapMng.croshair.SetActive(true);
			weapMng.textWeap.text = cageBullets.ToString() + " / " +
				weapMng.ammoSum[weapMng.curAmmoIndex].ToString();
		}
	}
	
	void Update () {
        if (weapMng.weapState == "Fire") {
            // Knife and Empty need no ammo; other types need at least one round, or the state
            // drops back to Ready with no shot.
            if (weaponType == WeaponType.Knife || weaponType == WeaponType.Empty || cageBullets > 0) {
                // Items with these names never run Fire; ResetWeapon returns the state to Ready
                // after one second.
                if (name != "Detector" && name != "Spining" && name != "Blast Mine") {
                    // Setting Wait before the coroutine starts keeps the next frame's Update from
                    // starting a second Fire.
                    weapMng.weapState = "Wait";
                    StartCoroutine ("Fire");
                } else {
                    StartCoroutine ("ResetWeapon");
                }
            } else {
                weapMng.weapState = "Ready";
            }
		}
		
		if (weapMng.weapState == "Reload") {
            // Reloads only when the magazine isn't full, the reserve has rounds, and the item
            // isn't one of these names; otherwise it returns to Ready.
            if (cageBullets < cageRange && weapMng.ammoSum[weapMng.curAmmoIndex] > 0 && name != "EmptyWp" 
            && name != "Blast Mine" && name != "Detector" && name != "Spining") {
	   		    weapMng.weapState = "Wait";
       		    StartCoroutine ("Reload");
            } else {
   		        weapMng.weapState = "Ready";
            }
		}
		
		// Every frame the body animation follows PlayerControl's moveState: Back reuses the Walk
		// clip and Fly reuses Idle.
		if (weapMng.plrCtrl.moveState == "Fly") { weapMng.masterAnim.CrossFade("Idle", 0.5f); }
		else if (weapMng.plrCtrl.moveState == "Run") { weapMng.masterAnim.CrossFade("Run", 0.5f); }
		else if (weapMng.plrCtrl.moveState == "Walk" || weapMng.plrCtrl.moveState == "Back") { weapMng.masterAnim.CrossFade("Walk", 0.5f); }
		else if (weapMng.plrCtrl.moveState == "Idle") { weapMng.masterAnim.CrossFade("Idle", 0.5f); }
	}
	
	IEnumerator Fire() {
		sound.clip = sounds[0];
		sound.Play();
		
		if (noiseOrder) {
            noiseOrder = false;
		    StartCoroutine("NoiseForEnemies");
        }

        if (weaponType != WeaponType.Knife) {
        	cageBullets --;
        }
        
		flash.enabled = true;
		
		// The int Random.Range excludes its upper bound, so 3 clips give Fire0 or Fire1. Rewinding
		// to 0 restarts the clip on rapid shots.
		int curInd = Random.Range(0, weaponAnim.GetClipCount() - 1);
		weaponAnim["Fire" + curInd.ToString()].time = 0.0F;
		weaponAnim.Play("Fire" + curInd.ToString());
		
		yield return new WaitForSeconds (flashTime);
		
		flash.enabled = false;
		
		// Each axis is offset within ±deviation from the unit forward vector, so 0.01 tilts the
		// ray by at most about one degree.
		float devationX = Random.Range (-deviation, deviation);
		float devationY = Random.Range (-deviation, deviation);
		float devationZ = Random.Range (-deviation, deviation);
		
		Vector3 curDeviation = new Vector3 ( devationX, devationY, devationZ);
		
		if (Physics.Raycast (weapMng.worldCam.position, weapMng.worldCam.forward + curDeviation, out hit, fireRange, weapMng.hitMask)) {
         	// Trigger colliders are skipped except water, so shots pass through trigger volumes
         	// but splash on water.
         	if (hit.collider.isTrigger == false || hit.collider.tag == "Water") {
				// The wait grows by one millisecond per metre as a travel delay: a hit at 100 m
				// waits 0.1 s.
				yield return new WaitForSeconds (hit.distance * 0.001F);
                // Varies by up to a third either way: a damage of 25 gives 16.67 to 33.33.
                float randDamage = damage + Random.Range (-damage / 3.0F, damage / 3.0F);
				if (name == "Spade Sap" && hit.collider.tag == "Hiding") {
					hit.collider.SendMessage("Excavate", 0, SendMessageOptions.DontRequireReceiver); 
				}
				if (weaponType != WeaponType.Knife) {
					// Non-knife falloff with fireRange 100: beyond 75 m a hit deals 25%, beyond 50
					// m 50%, beyond 25 m 75%, and closer hits deal full damage.
					if (hit.distance > fireRange * 0.75F) {
						randDamage *= 0.25F;	
					} else if (hit.distance > fireRange * 0.5F) {
						randDamage *= 0.5F;	
					} else if (hit.distance > fireRange * 0.25F) {
						randDamage *= 0.75F;	
					}
				}
        		// Body and Head colliders must carry a DamageManager; the shooter's tag is passed
        		// on as the damage source.
        		if (hit.collider.tag == "Body" || hit.collider.tag == "Head") {
                    damageMng = hit.collider.GetComponent<DamageManager>();
                    damageMng.ApplyDamage (randDamage, transform.tag);
				} 
         		
				// Fixed indexes need at least 4 bulletHoles and 7 hitEffects. Body, Head, Farm and
				// Water get an effect but no hole, and unmatched tags spawn nothing.
				if (hit.collider.tag == "Body" || hit.collider.tag == "Head" || hit.collider.tag == "Farm") {
					hitEffect = hitEffects [0];
				} else if (hit.collider.tag == "Wood") {
					bulletHole = bulletHoles[0];
					hitEffect = hitEffects [1];
				} else if (hit.collider.tag == "Metall") {
					bulletHole = bulletHoles[1];
					hitEffect = hitEffects [2];
				} else if (hit.collider.tag == "Stone") {
					bulletHole = bulletHoles[2];
					hitEffect = hitEffects [3];
				} else if (hit.collider.tag == "Ground") {
					bulletHole = bulletHoles[3];
					hitEffect = hitEffects [4];
				} else if (hit.collider.tag == "Water") {
					hitEffect = hitEffects [5];
				} else if (name == "Spade Sap" && hit.collider.name == "Loot Gold") {
					hitEffect = hitEffects [6];
				}
				
				// Both fields are cleared after use, so a later hit on an unmatched tag doesn't
				// reuse this shot's prefab.
				if (bulletHole) {
					Transform curBulletHole = (Instantiate(bulletHole, hit.point, Quaternion.identity) as GameObject).transform;
					curBulletHole.up = hit.normal;
					// Parenting the hole to the hit object makes it move with that object.
					curBulletHole.parent = hit.transform;
    				bulletHole = null;
				}
				
				if (hitEffect) {
    				(Instantiate(hitEffect, hit.point, Quaternion.LookRotation (hit.normal)) as GameObject).name = hitEffect.name;
					hitEffect = null;
				}
				
				// A knife hit on layer 9 asks the target to produce loot.
				if (weaponType == WeaponType.Knife && hit.collider.gameObject.layer == 9) {
                    hit.collider.SendMessage ("ProductionLoot", 0, SendMessageOptions.DontRequireReceiver);
				}

                if (hit.rigidbody) {
                   // The push goes along the weapon's forward, not along the deviated ray.
                   hit.rigidbody.AddForceAtPosition (hitForce * transform.forward, hit.point);
                }
            }
        }

        // The text is refreshed after every shot, hit or miss.
        weapMng.textWeap.text = cageBullets.ToString() + " / " + weapMng.ammoSum[weapMng.curAmmoIndex].ToString();
		yield return new WaitForSeconds (repeatTime);
		
        // After repeatTime, an automatic weapon re-enters Fire while the left mouse button is
        // held, so Update fires again. Single-shot always returns to Ready.
        if (shootType == ShootType.Automatic) {
    		if (Input.GetMouseButton(0)) {
                weapMng.weapState = "Fire";
			} else {
                weapMng.weapState = "Ready";
            }
		} else if (shootType == ShootType.Single) {
            weapMng.weapState = "Ready";
        }
	}
	
	IEnumerator Reload () {
		sound.clip = sounds[1];
		sound.Play();
		
		weaponAnim.Play("Reload");
		
		yield return new WaitForSeconds (reloadTime);
		
		// Example: cageRange 5 and 2 loaded need 3. A reserve of 10 becomes 7 with a full
		// magazine; a reserve of 2 gives a magazine of 4 and a reserve of 0. The slot's count is
		// reduced by the same amount.
		int deficitBulletSum = cageRange - cageBullets;
		
		if (weapMng.ammoSum[weapMng.curAmmoIndex] >= deficitBulletSum) {
			weapMng.ammoSum[weapMng.curAmmoIndex] -= deficitBulletSum;
            weapMng.slotCtrl[weapMng.curAmmoIndex].RecalculateItemSum(-deficitBulletSum);
            cageBullets += deficitBulletSum;
		} else {
			weapMng.slotCtrl[weapMng.curAmmoIndex].RecalculateItemSum(-weapMng.ammoSum[weapMng.curAmmoIndex]);
			cageBullets += weapMng.ammoSum[weapMng.curAmmoIndex];
			weapMng.ammoSum[weapMng.curAmmoIndex] = 0;
		}
		
		weapMng.textWeap.text = cageBullets.ToString() + " / " + weapMng.ammoSum[weapMng.curAmmoIndex].ToString() ;
		weapMng.weapState = "Ready";
	}
	
	IEnumerator NoiseForEnemies() {
		// Only Body-tagged colliders on noiseMask within noiseDistance of the player get the
		// player set as their target; each must have an EnemyControl.
		Collider[] enemies = Physics.OverlapSphere (weapMng.transform.position, noiseDistance, weapMng.noiseMask);
		
		if (enemies.Length != 0) {	
            foreach (Collider enemy in enemies) {
                if (enemy.tag == "Body") {
                    enemy.GetComponent<EnemyControl>().targetObj = weapMng.transform;
                }
            }
        }
		
        yield return new WaitForSeconds (1.0F);
        noiseOrder = true;
    }
	
	IEnumerator ResetWeapon () {
		yield return new WaitForSeconds (1.0F);
        weapMng.weapState = "Ready";
	}
}
