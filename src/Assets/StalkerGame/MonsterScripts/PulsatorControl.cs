/*
 * Drives a stationary pulsing anomaly whose damage sphere flashes to a random size and then
 * shrinks back toward its starting radius. Update eases the current scale toward the base and
 * mirrors it into both the flattened visual sphere and the trigger radius. At random intervals it
 * jumps to a new size and plays the sound. OnTriggerStay damages the player and monsters and stops
 * the player's movement. The plrInZone flag it sets drives one camera shake per FixedUpdate.
 */
using UnityEngine;
using System.Collections;

public class PulsatorControl : MonoBehaviour {
	public GuiManager guiMng;
	[HideInInspector]
	public Transform sphere;
	[HideInInspector]
	public SphereCollider col;
	[HideInInspector]
	public AudioSource sound;

	public float damageKoef = 1.0f;
	public float damageDelay = 0.5f;
	public float collapse = 4;
	public float timeOut = 2f;
	public float randomKoef = 2;
	public float dizzinessKoef = 30;
	public float soundAttenuation = 0.5f;
	public float[] randomScales;

	private float damageTimer;
	private float flashTimer;
	private float curDamage;
	private float baseScale;
	private float curScale;

	private bool plrInZone;

// Use this for initialization
	void Start(){
		// The collider radius set in the scene is taken as the resting size that the pulse decays
		// back to.
		baseScale = col.radius;
		curDamage = guiMng.plrParam.anomalyDamage*500;
	}

// Update is called once per frame
	void Update(){
		// Lerp by deltaTime × collapse shrinks the size gradually, so the trigger radius follows
		// the visual shrink frame by frame.
		curScale = Mathf.Lerp(curScale, baseScale, Time.deltaTime * collapse);
		// The visual disc's height is a tenth of its width.
		sphere.localScale = new Vector3(curScale, curScale/10, curScale);
		col.radius = curScale;
		if(Time.time > flashTimer){
			// The next flash comes after timeOut/randomKoef to timeOut×randomKoef, 1 to 4 s with
			// the defaults.
			float randTimeOut = Random.Range(timeOut/randomKoef, timeOut*randomKoef);
			// The integer Random.Range excludes its upper bound, so any index of randomScales can
			// be picked. The array must not be empty.
			int randScale = Random.Range(0, randomScales.Length);
			curScale = randomScales[randScale];
			flashTimer = Time.time + randTimeOut;
			sound.Play();
		}
		float lightDist = Vector3.Distance(guiMng.plrCtrl.transform.position, transform.position);
        sound.volume = 1/(lightDist*soundAttenuation);
	}
	
	void OnTriggerStay(Collider hit){
		if(hit.tag == "Player"){
			plrInZone = true;
			if(Time.time > damageTimer){
				float delayRand = Random.Range(-damageDelay/3, damageDelay/3);
				damageTimer = Time.time + damageDelay + delayRand;
				// A hit deals curDamage plus or minus a third, times damageKoef, and repeats every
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
			// Running or walking players are forced to Idle on every stay call.
			if(guiMng.plrCtrl.moveState == "Run" || guiMng.plrCtrl.moveState == "Walk"){
				guiMng.plrCtrl.moveState = "Idle";
			}
		}
		// Layer 9 monsters take anomalyDefeat damage on each stay call, with no timer.
		if(hit.gameObject.layer == 9){
			EnemyControl monsterCtrl = hit.GetComponent<EnemyControl>();
			if(monsterCtrl){
				monsterCtrl.ApplyTotalDamage(monsterCtrl.anomalyDefeat, this.tag);
			}
		}
	}
	
	/// <summary>
	/// Running as a coroutine lets the indicator stay visible for 0.1 s after the player leaves.
	/// </summary>
	IEnumerator OnTriggerExit(Collider hit){
		if(hit.tag == "Player"){
			yield return new WaitForSeconds(0.1f);
			guiMng.plrParam.anomaly.gameObject.SetActive(false);
		}
	}

	void FixedUpdate(){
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
