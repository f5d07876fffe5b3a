using UnityEngine;
using System.Collections;

public class SearchControl : MonoBehaviour {
	
	public LayerMask prizeMask;												// Mask prize's.
	
	public Transform sensor;												// Search sensor point.
	
	public AudioSource sound;												// Sensor sound.
	
	public Material ledMat;													// LED's material.
	public Color[] ledColors;												// LED's color.
	
	private PrizeControl prizeScr;											// Prize hiding manager.
	
	public float scanRadius = 1.0f;											// Radius of scanning area.
	public float scanDelay = 0.1f;											// Delay before next scanning.
	
	private bool scanOrder = true;											// Disabling repeat actions.
	
	// Led default.
	void Start () {
		// ledMat is a shared material, so this tint shows on every renderer using it.
		ledMat.SetColor("_TintColor", ledColors[0]);
	}
	
	void Update () {
		// Repeat scanning orderly.
		if (scanOrder) {
			// A new scan waits for the current beep to end. scanOrder keeps it to one coroutine.
			if (!sound.isPlaying) {
				scanOrder = false;
				StartCoroutine("ScanDelay");
			}
		}
	}
	
	// Put away while scanning: scan again when taken.
	void OnDisable () {
		// Deactivating the object stops the coroutine before it resets scanOrder. This restores
		// it.
		scanOrder = true;
	}
	
	// Scanning delay.
	IEnumerator ScanDelay () {
		// One cycle waits scanDelay twice, so 0.2 seconds at 0.1, plus any beep.
		yield return new WaitForSeconds(scanDelay);
		// Find objects within range.
		Collider[] hits = Physics.OverlapSphere(sensor.position, scanRadius, prizeMask);
		// Hit's count.
		if (hits.Length > 0) {
			foreach (Collider hit in hits) {
				if (hit.tag == "Hiding") {
					// Sensor sound.
					sound.Play();
					// Led active.
					ledMat.SetColor("_TintColor", ledColors[1]);
					// Find current prize manager.
					prizeScr = hit.GetComponent<PrizeControl>();
					// Moving.
					if (prizeScr.transform.position == prizeScr.basePos) {
						prizeScr.Excavate(0);
					}
				}
			}
		}
		// Led default.
		else {
			ledMat.SetColor("_TintColor", ledColors[0]);
		}
		// Delay before.
		yield return new WaitForSeconds(scanDelay);
		// Interrup action.
		scanOrder = true;
	}
}
