/*
 * Gives a living monster a mental attack: it periodically scans for a target and, while it holds
 * one, drains the player's condition and shakes the camera every physics step. Update starts
 * TargetSearch every scanDelay while the monster lives, and the search either acquires a
 * PlayerParam or releases it when nobody is in range. Acquiring increments the player's stateOrder
 * and releasing decrements it, including the release done by FixedUpdate once the monster is dead.
 */
using UnityEngine;
using System.Collections;

public class MozgolomControl : MonoBehaviour {
	[HideInInspector]
	public EnemyControl enemyCtrl;

	public float mentalRadius = 50;
	public float scanDelay = 1;
	public float dizzinessKoef = 9;

	private PlayerParam plrParam;
	private float timer;

	void Update(){
		if(Time.time > timer && enemyCtrl.allive){
			if(plrParam){
				plrParam.damageHud.color = plrParam.hudColors[2];
				plrParam.damageHud.enabled = true;
			}
			// The coroutine only yields at its end, so the whole scan runs during this call.
			StartCoroutine("TargetSearch");
			timer = Time.time + scanDelay;
		}
	}

	void FixedUpdate(){
		if(plrParam){
			if(enemyCtrl.allive){
				// mentalDamage is applied every physics step, not on a timer, so the drain rate
				// depends on the fixed timestep.
				plrParam.ApplyCondition(plrParam.mentalDamage);
				float dizzinessOX = Random.Range(-plrParam.maxDizziness, plrParam.maxDizziness);
				float dizzinessOY = Random.Range(-plrParam.maxDizziness, plrParam.maxDizziness);
				float dizzinessOZ = Random.Range(-plrParam.maxDizziness, plrParam.maxDizziness);
				Vector3 targetDizz = new Vector3(dizzinessOX, dizzinessOY, dizzinessOZ) * dizzinessKoef;
				plrParam.kamera.localEulerAngles = Vector3.Lerp(plrParam.kamera.localEulerAngles, plrParam.kamera.localEulerAngles + targetDizz, Time.fixedDeltaTime * 0.1f);
			}
			else{
				// When the monster dies, the held target is released here and its stateOrder is
				// decremented to balance the increment made when it was acquired.
				plrParam.mental.gameObject.SetActive(false);
				plrParam.stateOrder--;
				plrParam = null;
				return;
			}
			if(!plrParam.allive && plrParam.mental.gameObject.activeSelf){
				plrParam.mental.gameObject.SetActive(false);
			}
		}
	}

	IEnumerator TargetSearch(){
		// Only colliders on enemyCtrl.enemyMask within mentalRadius count.
		Collider[] hits = Physics.OverlapSphere(transform.position, mentalRadius, enemyCtrl.enemyMask);
		if(hits.Length > 0){
			if(!plrParam && enemyCtrl.allive){
				// The loop keeps overwriting plrParam, so the last collider in the hit array
				// becomes the target.
				foreach(Collider hit in hits){
					plrParam = hit.GetComponent<PlayerParam>();
				}
				plrParam.mental.gameObject.SetActive(true);
				enemyCtrl.marker.enabled = true;
				plrParam.stateOrder++;
			}
		}
		else{
			if(plrParam){
				plrParam.mental.gameObject.SetActive(false);
				enemyCtrl.marker.enabled = false;
				plrParam.stateOrder--;
				plrParam = null;
			}
		}
		yield return null;
	}
}
