/*
 * Drives a plasma anomaly that wanders around its spawn point like the lightning anomaly, but
 * moves by transform translation with no gravity. The player's pull only turns it and does not
 * speed it up. Start sizes the trigger sphere and lowers its center. OnTriggerStay damages the
 * player only when nothing is directly above their head, and sets plrInZone for the camera shake
 * in FixedUpdate. FixedUpdate also aims and flickers the halo every physics step.
 */
using UnityEngine;

public class PlasmoidControl : MonoBehaviour {
	[HideInInspector]
	public SphereCollider col;
	[HideInInspector]
	public AudioSource sound;
	[HideInInspector]
	public Transform player;
	[HideInInspector]
	public Transform halo;
	[HideInInspector]
	public GuiManager guiMng;

	public float damageKoef = 1.0f;
	public float damageRadius = 10;
	public float damageDelay = 0.5f;

	public float patrulRadius = 10;
	public float magnetRadius = 6;
	public float magnetKoef = 10;

	public float driftSpeed = 1;
	public float efxDelay = 0.1f;
	public float rotSpeed = 300;
	public float searchTime = 1;
	public float observTime = 1;
	public float blinkKoef = 0.25f;
	public float dizzinessKoef = 30;
	public float soundAttenuation = 0.5f;

	private int patrolPhase;
	private Vector2 basePos;
	private Vector2 newPos;
	private Vector3 startPos;
	private Vector3 targetPos;
	private Vector3 targetDir;
	private float haloScale;

	private float curDamage;
	private float targetDist;
	private float playerDist;
	private float damageTimer;
	private float searchTimer;
	private float patrulTimer;
	private float moveSpeed;

	private bool plrInZone;

	void Start(){
		basePos = new Vector2(transform.position.x, transform.position.z);
		haloScale = halo.localScale.x;
		col.radius = damageRadius;
		// The local center is moved down by the object's height, so with unit scale the damage
		// sphere sits around world height zero rather than at the floating body.
		col.center = new Vector3(0, -transform.position.y, 0);
		curDamage = guiMng.plrParam.anomalyDamage*500;
	}

// Update is called once per frame
	void Update(){
		if(patrolPhase == 0){
			patrulTimer = Time.time + observTime + Random.Range(-observTime/2, observTime/2);
			patrolPhase = 1;
		}
	// Stand...
		if(patrolPhase == 1){
			moveSpeed = 0;
			if(Time.time > patrulTimer){
				newPos = basePos + Random.insideUnitCircle * patrulRadius;
				targetPos = new Vector3(newPos.x, transform.position.y, newPos.y);
				targetDist = Vector3.Distance(targetPos, transform.position);
				if(targetDist > 3){
					patrolPhase = 2;
				}
				else{
					patrolPhase = 0;
				}
			}
		}
	// Move...
		if(patrolPhase == 2){
			targetPos = new Vector3(newPos.x, transform.position.y, newPos.y);
			targetDist = Vector3.Distance(targetPos, transform.position);
			// The player distance is measured only while moving, so standing keeps the previous
			// value for the pull test.
			playerDist = Vector3.Distance(player.position, transform.position);
			if(targetDist > 1){
				moveSpeed = driftSpeed;
			}
			else{
				patrolPhase = 0;
			}
		}
		targetDir = targetPos - transform.position;
		if(playerDist < magnetRadius){
			// Unlike the lightning anomaly, the pull changes only the heading; moveSpeed stays at
			// driftSpeed or zero.
			targetDir += (player.position - transform.position) * magnetKoef;
		}
		transform.forward = Vector3.Lerp(transform.forward, targetDir, Time.deltaTime * rotSpeed * 2);
		transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
		// Translate moves along local forward, which is the yaw-only heading set just above, with
		// no ground collision.
		transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		float lightDist = Vector3.Distance(player.position, transform.position);
        // Volume is the inverse of distance times attenuation: 4 units at 0.5 gives 0.5.
        sound.volume = 1/(lightDist*soundAttenuation);
	}

	void OnTriggerStay(Collider hit){
		if(hit.tag == "Player"){
			plrInZone = true;
			// The upward 3-unit ray from the player's head acts as a cover test: if anything is
			// hit above, no damage is dealt and the timer is not reset.
			if(Time.time > damageTimer && !Physics.Raycast(guiMng.plrCtrl.head.position, Vector3.up, 3)){
				float delayRand = Random.Range(-damageDelay/3, damageDelay/3);
				damageTimer = Time.time + damageDelay + delayRand;
				// Each hit is curDamage plus or minus a third, times damageKoef, repeating every
				// damageDelay plus or minus a third.
				float randDelta = Random.Range(-curDamage/3, curDamage/3);
				guiMng.plrParam.ApplyDamage(0, 0, 0);
				if(!guiMng.plrParam.anomaly.gameObject.activeSelf){
					guiMng.plrParam.anomaly.gameObject.SetActive(true);
				}
				guiMng.plrParam.ApplyCondition((curDamage + randDelta) * damageKoef);
				guiMng.plrParam.damageHud.color = guiMng.plrParam.hudColors[2];
				guiMng.plrParam.damageHud.enabled = true;
			}
		}
	}

	void OnTriggerExit(Collider hit){
		if(hit.tag == "Player"){
			guiMng.plrParam.anomaly.gameObject.SetActive(false);
		}
	}

	void FixedUpdate(){
		// Points the halo's up axis from a spot 1.8 units above the body toward the player.
		halo.up = player.position - (transform.position + Vector3.up * 1.8f);
		// Each horizontal axis gets its own random scale; with haloScale 1 and blinkKoef 0.25 that
		// is 0.75 to 1.25. The lerp factor fixedDeltaTime × 10 (0.2 at 0.02 s) smooths the
		// flicker.
		float haloScaleXZ1 = haloScale + Random.Range(-haloScale * blinkKoef, haloScale * blinkKoef);
		float haloScaleXZ2 = haloScale + Random.Range(-haloScale * blinkKoef, haloScale * blinkKoef);
		halo.localScale = Vector3.Lerp(halo.localScale, new Vector3(haloScaleXZ1, 1, haloScaleXZ2), Time.fixedDeltaTime * 10);
		// plrInZone is set by OnTriggerStay and cleared after one shake, so the shake stops once
		// the player leaves.
		if(plrInZone){
			float dizzinessOX = Random.Range(-guiMng.plrParam.maxDizziness, guiMng.plrParam.maxDizziness);
			float dizzinessOY = Random.Range(-guiMng.plrParam.maxDizziness, guiMng.plrParam.maxDizziness);
			float dizzinessOZ = Random.Range(-guiMng.plrParam.maxDizziness, guiMng.plrParam.maxDizziness);
			Vector3 targetDizz = new Vector3(dizzinessOX, dizzinessOY, dizzinessOZ) * dizzinessKoef;
			guiMng.plrParam.kamera.localEulerAngles = Vector3.Lerp(guiMng.plrParam.kamera.localEulerAngles, guiMng.plrParam.kamera.localEulerAngles + targetDizz, Time.fixedDeltaTime * 0.1f);
			plrInZone = false;
		}
	}
}
