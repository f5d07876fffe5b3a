using UnityEngine;
using System.Collections;

/// <summary>
/// shance also drives rod bites in SpiningControl. The share of true entries is the chance per
/// roll.
/// </summary>
public class FishPlaceControl : MonoBehaviour {
	
	public bool[] shance;									// Shance of getting the fish.
	public PicupControl[] fishes;							// Fishes for picup.
	
	[HideInInspector] public GuiManager guiMng;				// GUI manager.
	[HideInInspector] public GameObject explosion;			// Particle object.
	[HideInInspector] public AudioSource sound;				// Sound explosion.
	[HideInInspector] public Color msgColor;				// Message color.
	
	private bool mineAction;								// Disabling repeat actions.
	
	private MineControl mineCtrl;							// Mine control.
	
	public float fishMinWeight = 0.15f;						// Fish minimum weight.
	public float fishMaxWeight = 0.95f;						// Fish maximum weight.
	
	public int explosionSum = 10;							// Explosion action range.
	
	public float fishingDelay = 1800.0f;					// Time to retry the fishing.
	
	private bool fishingOrder = true;						// Disabling repeat actions.

	// Getting signals from objects.
	void OnTriggerStay (Collider hit) {
		// Check source.
		if (hit.name == "Blast Mine") {
			// Check point Y position.
			if (hit.transform.position.y < transform.position.y && !mineAction) {
				mineCtrl = hit.GetComponent<MineControl>();
				StartCoroutine("Explosion");
				mineAction = true;
			}
		}
	}

	// Randomly get fishes.
	IEnumerator Explosion () {
		// This one second passes before the mine's own explosion is started.
		yield return new WaitForSeconds(1.0f);
		// If the mine still exists.
		if (mineCtrl) {
			// The mine may be gone by now. Unity's null check covers destroyed objects.
			mineCtrl.StartCoroutine("Explosion");	// Destroy.
		}
		// Slowly accumulate enough waits.
		for (int i = 0; i < explosionSum; i++) {
			// There are explosionSum rolls. With 3 of 10 true, about 3 fish come out, each
			// followed by a one second wait.
			int randIndex = Random.Range(0, shance.Length);
			// All threshold keys will out of water.
			if (shance[randIndex] && fishingOrder) {
				// Randomly select the weight fish.
				float randomWeight = Random.Range(fishMinWeight, fishMaxWeight);
				// Randomly select a kind of fish.
				randIndex = Random.Range(0, fishes.Length);
				// Set the fish weight.
				fishes[randIndex].curWeight = randomWeight;
				// Change message.
				GameObject plrInfo = Instantiate(guiMng.plrInformer, Vector3.zero,
				Quaternion.identity) as GameObject;
				plrInfo.name = guiMng.plrInformer.name;
				GUIText plrInfoText = plrInfo.GetComponent<GUIText>();
				GUITexture plrInfoTexture = plrInfo.GetComponent<GUITexture>();
				
				plrInfoTexture.texture = fishes[randIndex].hud;
				
				// Only En and Ru set the text.
				if (guiMng.curLanguage == CurLanguage.En) {
					plrInfoText.text = "+1 " + fishes[randIndex].name + " " +
					randomWeight.ToString("f2") + " Kg";
				}
				if (guiMng.curLanguage == CurLanguage.Ru) {
					plrInfoText.text = "+1 " + fishes[randIndex].name + " " +
					randomWeight.ToString("f2") + " Кг";
				}
				
				fishes[randIndex].StartCoroutine("Picuped");
				// Change color message.
				plrInfoText.color = msgColor;
				// Wait for the picup.
				yield return new WaitForSeconds(1.0f);
			}
		}
		// Enable searh action.
		mineCtrl = null;
		// A new mine can trigger again at once, but it yields fish only after the delay.
		mineAction = false;
		fishingOrder = false;
		StartCoroutine("RepeatFishingDelay");
	}
	
	// Time to repeat the fishing.
	IEnumerator RepeatFishingDelay () {
		yield return new WaitForSeconds(fishingDelay);
		fishingOrder = true;
	}
}
