using UnityEngine;

/// <summary>
/// sleepPhase 0 is idle, 1 fades the curtain in toward 0.6, and 2 sleeps, then fades out and wakes.
/// </summary>
public class SleepControl : MonoBehaviour {
	
	[HideInInspector] public GuiManager guiMng;				// GUI manager.
	
	private Transform plrTrf;								// Player Transform component.
	private CharacterController plrCc;						// Player CharacterController component.
	
	private SphereCollider thisCol;							// This SphereCollider component.
	
	private float plrDistance;								// Player distance from the point.
	
	private bool sleepAction;								// Sleeping action.
	
	private float currentAlfa;								// Transparency of the black curtain.
	
	private int sleepPhase;									// Sleep phase.
	private float timer;									// Time sleeping.
	
	public float actionRadius = 1.5f;						// Radius sleep action.
	
	public float fadeSpeed = 1.5f;							// Change speed transparency.
	private float arrivalAlfa = 0.6f;						// Needed transparency.
	
	// Get a radius of action.
	void Start () {
		thisCol = GetComponent<SphereCollider>();
		thisCol.radius = actionRadius;
	}
	
	// Looking for objects on the player layer for sleeping players.
	void OnTriggerStay (Collider hit) {
		// sleepOrder gates both the prompt and the key press.
		if (hit.gameObject.layer == 12 && !sleepAction && guiMng.plrParam.sleepOrder) {
			sleepAction = true;
			guiMng.OpenActionSleep(this);
			plrTrf = hit.transform;
			plrCc = hit.GetComponent<CharacterController>();
		}
	}
	
	// Activate sleep action.
	public void ActionSleep () {
		// Change weapon type to Idle.
		guiMng.weapMng.ChangeWeaponType(0);
		// Stop player.
		guiMng.inputCtrl.plrCtrl.moveState = "Idle";
		// Bonfire off.
		if (guiMng.bonfireCtrl) {
			guiMng.bonfireCtrl.dampFireOrder = true;
		}
		// Control GUI.
		guiMng.healthInfo.SetActive(false);
		guiMng.stateIcons.SetActive(false);
		guiMng.guiControl.SetActive(false);
		guiMng.mapCamera.enabled = false;
		guiMng.sleepHud.enabled = true;
		// New alfa.
		arrivalAlfa = 0.6f;
		// The Lerp only approaches its target, so phase 1 ends at 0.59, not 0.6. At fadeSpeed 1.5
		// that takes about 2.7 seconds.
		currentAlfa = 0.0f;
		// Next sleep phase.
		sleepPhase = 1;
	}
	
	// Fade action.
	void Update () {
		// Sleep action lite type.
		if (sleepPhase != 0) {
			// Sleep level 1.
			if (sleepPhase == 1 && currentAlfa > 0.59f) {
				// Transparency max off.
				guiMng.sleepHud.color = new Color(0, 0, 0, 0.6f);
				// Regeneration.
				guiMng.plrParam.StartCoroutine("FullRegeneration", "Sleep");
				// Time enabled.
				timer = Time.time + guiMng.plrParam.realTimeSleep;
				// Default param.
				currentAlfa = 0.6f;
				// The fade out starts at once, but waking also needs the timer. Waking happens
				// after realTimeSleep or about 2.7 seconds, whichever is longer.
				arrivalAlfa = 0.0f;
				// Wakeup phase set.
				sleepPhase = 2;
			}
			// Sleep level 2.
			if (sleepPhase == 2 && Time.time > timer && currentAlfa < 0.01f) {
				// Transparency off.
				guiMng.sleepHud.color = new Color(0, 0, 0, 0);
				// GUI enable.
				guiMng.sleepHud.enabled = false;
				// This undoes the GUI hidden in ActionSleep and also enables the player's mover.
				guiMng.stateIcons.SetActive(true);
				guiMng.healthInfo.SetActive(true);
				guiMng.mapCamera.enabled = true;
				guiMng.guiControl.SetActive(true);
				// Player enable.
				guiMng.plrCtrl.mover.enabled = true;
				// Back to the first phase.
				sleepPhase = 0;
			}
			// Change transparency.
			currentAlfa = Mathf.Lerp(currentAlfa, arrivalAlfa, Time.deltaTime * fadeSpeed);
			// New transparency color.
			guiMng.sleepHud.color = new Color(0, 0, 0, currentAlfa);
		}
		// Sleep control action.
		if (sleepAction) {
			// Distance between the player and the sleep point.
			Vector3 direct = new Vector3(plrTrf.position.x,
			transform.position.y, plrTrf.position.z);
			plrDistance = Vector3.Distance(transform.position, direct);
			// Close sleep action.
			if (plrDistance > thisCol.radius + plrCc.radius) {
				sleepAction = false;
				guiMng.CloseActionSleep();
			}
			// Input sleep action.
			if (Input.GetKeyDown("f") && guiMng.plrParam.sleepOrder) {
				ActionSleep();
				guiMng.CloseActionSleep();
			}
		}
	}
}
