using UnityEngine;
using System.Collections;

public class TeleportControl : MonoBehaviour {
	
	public int worldIndex;									// World number transition.
	
	public Transform arrivalPoint;							// The arrival point.

	public LayerMask scanMask;								// Mask for scanning.
	
	public GuiManager guiMng;								// GUI manager.
	
	private bool inTeleport;								// Disabling repeat actions.
	
	private float currentAlfa;								// Transparency of the black curtain.
	public int teleportPhase;								// Teleport phase.
	
	public float scanRadius = 15.0f;						// Radius scanning objects.
	public float scanDelayTime = 0.3f;						// Delay before scanning.
	private float timer;									// Current scanning time.
	
	public float fadeSpeed = 5.0f;							// Change speed transparency.
	private float arrivalAlfa = 0.5f;						// Needed transparency.
	
	// Default param.
	void Start () {
		// The curtain starts fully transparent and disabled.
		guiMng.transHud.enabled = true;
		guiMng.transHud.color = new Color(0, 0, 0, 0);
		guiMng.transHud.enabled = false;
	}
	
	// Scanning new time delay.
	IEnumerator NextScanDelay () {
		// Find all objects to scanning.
		Collider[] hitObjs = Physics.OverlapSphere(transform.position, scanRadius, scanMask);
		// Check empty array.
		if (hitObjs.Length > 0) {
			// Default param.
			currentAlfa = 0.0f;
			arrivalAlfa = 0.6f;
			teleportPhase = 0;
			// Player action teleport.
			inTeleport = true;
			// Teleport hud enable.
			guiMng.transHud.enabled = true;
			// Stop the player.
			guiMng.plrCtrl.moveState = "Idle";
		}
		yield return null;
	}
		
	void Update () {
		// Teleport fade action.
		if (inTeleport) {
			// Color fade out.
			if (teleportPhase == 0) {
				// The Lerp only nears 0.6, so 0.55 ends the fade. At fadeSpeed 5 this takes about
				// 0.5 seconds.
				if (currentAlfa > 0.55f) {
					guiMng.transHud.color = new Color(0, 0, 0, 0.6f);
					// Change world.
					guiMng.StartCoroutine("ChangeCurrentWorld", worldIndex);
					// New position for player.
					guiMng.plrCtrl.transform.position = arrivalPoint.position;
					guiMng.plrCtrl.transform.rotation = arrivalPoint.rotation;
					// The controller's stored yaw is synced, so it keeps the arrival rotation.
					guiMng.plrCtrl.rotation.y = guiMng.plrCtrl.transform.eulerAngles.y;
					// New alfa param.
					currentAlfa = 0.6f;
					arrivalAlfa = 0.0f;
					teleportPhase = 1;
				}
			}
			// Color fade in.
			else if (teleportPhase == 1 && currentAlfa < 0.05f) {
				// Exit teleport action.
				guiMng.transHud.color = new Color(0, 0, 0, 0);
				// Fading back below 0.05 also takes about 0.5 seconds at fadeSpeed 5.
				guiMng.transHud.enabled = false;
				inTeleport = false;
				// Reset teleport phase.
				teleportPhase = 0;
			}
			// Teleport fade acton.
			currentAlfa = Mathf.Lerp(currentAlfa, arrivalAlfa, Time.deltaTime * fadeSpeed);
			guiMng.transHud.color = new Color(0, 0, 0, currentAlfa);
		}
		else {
			// Waiting for next scanning time.
			if (Time.time > timer) {
				// The scan repeats every scanDelayTime ± a third. A value of 0.3 gives 0.2 to 0.4
				// seconds.
				StartCoroutine("NextScanDelay");
				
				float randomDevR = scanDelayTime / 3;
				float randomDevF = scanDelayTime + Random.Range(-randomDevR, randomDevR);
				
				timer = Time.time + randomDevF;
			}
		}
	}
}
