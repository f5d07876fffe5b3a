/*
 * Drives a roaming lightning anomaly that wanders around its spawn point, is pulled toward a
 * nearby player, and hurts whatever stays inside its trigger. Update runs a three-phase patrol
 * (schedule a wait, stand, drift to a random point), then steers, moves through the
 * CharacterController with gravity, spins the sphere and reshuffles the effect transforms.
 * OnTriggerStay applies timed damage to the player, slows running to walking and damages monsters.
 * It also raises plrInZone, which the next FixedUpdate consumes to shake the camera and then
 * clears. OnTriggerExit hides the player's anomaly indicator.
 */
using UnityEngine;

public class LightningControl : MonoBehaviour {
	[HideInInspector]
	public Transform player;
	[HideInInspector]
	public CharacterController mover;
	[HideInInspector]
	public Transform sphere;
	[HideInInspector]
	public AudioSource sound;
	[HideInInspector]
	public GuiManager guiMng;
	[HideInInspector]
	public Vector2[] angles;
	[HideInInspector]
	public Transform[] powers;

	public float damageKoef = 1.0f;
	public float damageDelay = 0.5f;

	public float patrulRadius = 10;
	public float magnetRadius = 6;
	public float magnetKoef = 10;
	public float gravity = 10;

	public float driftSpeed = 1;
	public float biasRadius = 0.1f;
	public float efxDelay = 0.1f;
	public float rotSpeed = 300;
	public float searchTime = 1;
	public float observTime = 1;
	public float dizzinessKoef = 30;
	public float soundAttenuation = 0.5f;

	private int patrolPhase;
	private Vector2 basePos;
	private Vector2 newPos;

	private Vector3 startPos;
	private Vector3 targetPos;
	private Vector3 targetDir;

	private float curDamage;
	private float targetDist;
	private float playerDist;
	private float efxTimer;
	private float damageTimer;
	private float searchTimer;
	private float patrulTimer;
	private float moveSpeed;

	private bool plrInZone;

// Use this for initialization
	void Start(){
		efxTimer = Time.time + efxDelay;
		basePos = new Vector2(transform.position.x, transform.position.z);
		// Base damage per hit is the player's anomalyDamage scaled by 500; OnTriggerStay varies it
		// by up to a third either way.
		curDamage = guiMng.plrParam.anomalyDamage*500;
	}

// Update is called once per frame
	void Update(){
		if(patrolPhase == 0){
			// Phase 0 only schedules the next pick: with observTime 1 the anomaly stands for 0.5
			// to 1.5 seconds.
			patrulTimer = Time.time + observTime + Random.Range(-observTime/2, observTime/2);
			patrolPhase = 1;
		}
	// Stand...
		if(patrolPhase == 1){
			moveSpeed = 0;
			if(Time.time > patrulTimer){
				// Picks a point within patrulRadius of the spawn position on the XZ plane. A point
				// 3 units or closer goes back to phase 0, which means another wait before a new
				// pick.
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
			// playerDist is only refreshed in phase 2, so while standing the magnet test below
			// uses the last measured distance.
			playerDist = Vector3.Distance(player.position, transform.position);
			// Arriving within 1 unit ends the leg and restarts the wait cycle.
			if(targetDist > 1){
				moveSpeed = driftSpeed;
			}
			else{
				patrolPhase = 0;
			}
		}
		targetDir = targetPos - transform.position;
		if(playerDist < magnetRadius){
			// Scaling the player offset by magnetKoef (10) lets the player direction outweigh the
			// patrol target. Speed becomes driftSpeed times magnetKoef/3, about 3.3 with the
			// defaults.
			targetDir += (player.position - transform.position) * magnetKoef;
			moveSpeed = driftSpeed * (magnetKoef/3);
		}
		// With rotSpeed 300 at 60 fps the lerp factor is 10, and Vector3.Lerp clamps it to 1, so
		// the heading snaps to targetDir. The next line keeps only the yaw so the body stays
		// upright.
		transform.forward = Vector3.Lerp(transform.forward, targetDir, Time.deltaTime * rotSpeed * 2);
		transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
		mover.Move((transform.forward * moveSpeed + Vector3.down * gravity) * Time.deltaTime);
		// Spins the sphere about the world axes at full, half and a third of rotSpeed, giving an
		// uneven tumble.
		sphere.Rotate(Vector3.up * Time.deltaTime * rotSpeed, Space.World);
		sphere.Rotate(Vector3.right * Time.deltaTime * rotSpeed/2, Space.World);
		sphere.Rotate(Vector3.forward * Time.deltaTime * rotSpeed/3, Space.World);
	// Efx power generating...
		if(Time.time > efxTimer){
			for(int i = 0; i < powers.Length; i++){
				float posX = sphere.localPosition.x + Random.Range(-biasRadius, biasRadius);
				float posZ = sphere.localPosition.z + Random.Range(-biasRadius, biasRadius);
				powers[i].localPosition = new Vector3(posX, sphere.localPosition.y - sphere.localPosition.y, posZ);
				float randY = Random.Range(angles[i].x, angles[i].y);
				float randZ = Random.Range(-90f, 90f);
				powers[i].localEulerAngles = new Vector3(randZ, randY, 0);
			}
			float nextTime = Random.Range(-efxDelay/2, efxDelay/2);
			efxTimer = Time.time + (efxDelay + nextTime);
		}
		float lightDist = Vector3.Distance(guiMng.plrCtrl.transform.position, transform.position);
        // Volume falls off with distance to the player: at 4 units with attenuation 0.5 it is 0.5,
        // and at 2 units or closer the value reaches 1 or more.
        sound.volume = 1/(lightDist*soundAttenuation);
	}

	void OnTriggerStay(Collider hit){
		if(hit.tag == "Player"){
			plrInZone = true;
			// Hits land every damageDelay plus or minus a third, 0.33 to 0.67 s for 0.5. The hit
			// is curDamage plus or minus a third, times damageKoef; curDamage 50 gives 33.3 to
			// 66.7.
			if(Time.time > damageTimer){
				float delayRand = Random.Range(-damageDelay/3, damageDelay/3);
				damageTimer = Time.time + damageDelay + delayRand;
				float randDelta = Random.Range(-curDamage/3, curDamage/3);
				guiMng.plrParam.ApplyDamage(0, 0, 0);
				if(!guiMng.plrParam.anomaly.gameObject.activeSelf){
					guiMng.plrParam.anomaly.gameObject.SetActive(true);
				}
				guiMng.plrParam.ApplyCondition((curDamage + randDelta) * damageKoef);
				guiMng.plrParam.damageHud.color = guiMng.plrParam.hudColors[2];
				guiMng.plrParam.damageHud.enabled = true;
			}
			// While the player is inside, running is knocked down to walking on every stay call.
			if(guiMng.plrCtrl.moveState == "Run"){
				guiMng.plrCtrl.moveState = "Walk";
			}
		}
		// Monsters on layer 9 take their anomalyDefeat damage on each stay call, with no damage
		// timer.
		if(hit.gameObject.layer == 9){
			EnemyControl monsterCtrl = hit.GetComponent<EnemyControl>();
			if(monsterCtrl){
				monsterCtrl.ApplyTotalDamage(monsterCtrl.anomalyDefeat, this.tag);
			}
		}
	}
	
	void OnTriggerExit(Collider hit){
		if(hit.tag == "Player"){
			guiMng.plrParam.anomaly.gameObject.SetActive(false);
		}
	}

	void FixedUpdate(){
		if(plrInZone){
			float dizzinessOX = Random.Range(-guiMng.plrParam.maxDizziness, guiMng.plrParam.maxDizziness);
			float dizzinessOY = Random.Range(-guiMng.plrParam.maxDizziness, guiMng.plrParam.maxDizziness);
			float dizzinessOZ = Random.Range(-guiMng.plrParam.maxDizziness, guiMng.plrParam.maxDizziness);
			Vector3 targetDizz = new Vector3(dizzinessOX, dizzinessOY, dizzinessOZ) * dizzinessKoef;
			// Shake offsets are up to maxDizziness times dizzinessKoef per axis. The lerp factor
			// is fixedDeltaTime × 0.1, which is 0.002 at a 0.02 s step, so each step moves the
			// camera a small fraction of that offset.
			guiMng.plrParam.kamera.localEulerAngles = Vector3.Lerp(guiMng.plrParam.kamera.localEulerAngles, guiMng.plrParam.kamera.localEulerAngles + targetDizz, Time.fixedDeltaTime * 0.1f);
			// Cleared here, so the shake lasts only while trigger stays keep setting the flag.
			plrInZone = false;
		}
	}
}
