using UnityEngine;
using System.Collections;

/// <summary>
/// Fishing runs as phases 0 to 6. Phase 0 waits for a cast, 1 waits for the cast animation, 2 waits
/// for a bite, 3 waits for the hook click, 4 is a miss, 5 plays the out splash and 6 settles the
/// catch. Most phases advance only once the current animation has stopped.
/// </summary>
public class SpiningControl : MonoBehaviour {
	
	[HideInInspector] public GameObject inSplashObject;		// Splash when get to water.
	[HideInInspector] public GameObject outSplashObject;	// Splash when get out of the water.
	
	[HideInInspector] public Renderer[] visualFishs;		// Visual fish.
	
	[HideInInspector] public WeapControl weapCtrl;			// Weapon controller.
	[HideInInspector] public FishPlaceControl fishPlaceCtrl;// FishPlace manager.
	
	[HideInInspector] public int fishingPhase;				// Fishing phase.
	
	[HideInInspector] public Color msgColor;				// Message color.
	
	private RaycastHit hit;									// RaycastHit component.
	
	private Transform cam;									// Main camera component.
	
	private int randIndex;									// Random index.
	private float randomWeight;								// Random catching fish weight. 
	
	private float splashTimer;								// Spash timer.
	private float timer;									// Nibble timer.
	
	public float castRange = 15.0f;							// Casting to water range.
	public float splashTime = 2.0f;							// Splash time.
	
	// Easy lift to correct the position.
	IEnumerator Start () {
		// Disable all visuals fish.
		foreach (Renderer visualFish in visualFishs) {
			// These renderers stay hidden until a catch. Phase 6 treats any enabled one as a
			// catch, so each must be hidden again after every cast.
			visualFish.enabled = false;
		}
		// Wait for the weapon to appear.
		yield return new WaitForSeconds (0.1f);
		// Getting main camera.
		cam = weapCtrl.weapMng.guiMng.plrCam;
		// Unlink the Splash objects after the first lift.
		inSplashObject.transform.parent = null;
		// Once detached, the splashes stay where hit.point puts them and do not follow the rod.
		outSplashObject.transform.parent = null;
	}
	
	// Fishing action.
	void Update () {
		// Desable splash.
		if (Time.time > splashTimer) {
			// splashTimer starts at zero, so both splashes are hidden from the first frame until a
			// cast sets the timer.
			inSplashObject.SetActive(false);
			outSplashObject.SetActive(false);
		}
		// Waiting for the water.
		if (fishingPhase == 0) {
			// Idle anim.
			weapCtrl.weaponAnim.CrossFade("Idle", 0.3f);
			// Check control.
			if (weapCtrl.weapMng.weapState == "Fire") {
				// Guide to casting action.
				if (Physics.Raycast(cam.position, cam.forward, out hit, castRange)) {
					// Only a hit tagged Water starts a cast. Any other hit, or no hit within
					// castRange, sets the state back to "Ready", so the player must fire again.
					if (hit.collider.tag == "Water") {
						// The GUI and player input stay off for the whole cast. Only phase 6 turns
						// them back on.
						weapCtrl.weapMng.guiMng.guiControl.SetActive(false);
						weapCtrl.weapMng.guiMng.inputCtrl.enabled = false;
						weapCtrl.weapMng.weapState = "Wait";
						// Cast to water.
						weapCtrl.weaponAnim.Play("Cast");
						// Cast sound.
						weapCtrl.sound.clip = weapCtrl.sounds[0];
						weapCtrl.sound.Play();
						// Next phase.
						fishingPhase = 1;
					}
					else {
						weapCtrl.weapMng.weapState = "Ready";
					}
				}
				else {
					weapCtrl.weapMng.weapState = "Ready";
				}
			}
		}
		
		// Getting fish lift.
		if (fishingPhase == 1) {
			// Wait lift.
			if (!weapCtrl.weaponAnim.isPlaying) {
				// Splash effect.
				inSplashObject.transform.position = hit.point;
				// hit is written only in phase 0, so here and in phase 5 it still holds the cast
				// point.
				splashTimer = Time.time +splashTime;
				inSplashObject.SetActive(true);
				// Slow lift.
				weapCtrl.weaponAnim.Play("Move");
				// The bite timer counts from this moment and waits 1 to 3 seconds.
				weapCtrl.weaponAnim["Move"].speed = 0.75f;
				// Random time lift.
				timer = Time.time + Random.Range(1.0f, 3.0f);
				// Next phase.
				fishingPhase = 2;
			}
		}
		
		// Removal try.
		if (fishingPhase == 2) {
			if (Time.time > timer) {
				// With no fish place assigned, the cast always counts as a miss.
				if (fishPlaceCtrl) {
					// Every entry of shance is equally likely, so the share of true entries is the
					// bite chance. For example, 3 true out of 10 gives 30%. The array needs at
					// least one entry.
					randIndex = Random.Range(0, fishPlaceCtrl.shance.Length);
					// Shance getting check.
					if (fishPlaceCtrl.shance[randIndex]) {
						// Anim nibble.
						weapCtrl.weaponAnim.Play("Nibble");
						weapCtrl.weaponAnim["Nibble"].speed = 2.0f;
						// Getting fish.
						fishingPhase = 3;
					}
					// Missed.
					else {
						fishingPhase = 4;
					}
				}
				// Missed.
				else {
					fishingPhase = 4;
				}
			}
		}
		
		// Waitinq getting fish.
		if (fishingPhase == 3) {
			// Wait nibbling.
			if (weapCtrl.weaponAnim.isPlaying) {
				// Fishing catch if we press the hook up in time.
				if (Input.GetMouseButtonDown(0) || Input.GetKeyDown("f")) {
					// Random generation type fish.
					randomWeight = Random.Range(fishPlaceCtrl.fishMinWeight, fishPlaceCtrl.fishMaxWeight);
					// Weakness.
					if (randomWeight <= 0.2f) {
						// Weight bands are 0.2 wide, one renderer per band. For example, 0.35
						// shows visualFishs[1]. Five renderers are required.
						visualFishs[0].enabled = true;
					}
					// Small.
					else if (randomWeight <= 0.4f) {
						visualFishs[1].enabled = true;
					}
					// Middle.
					else if (randomWeight <= 0.6f) {
						visualFishs[2].enabled = true;
					}
					// Big.
					else if (randomWeight <= 0.8f) {
						visualFishs[3].enabled = true;
					}
					// Large.
					else {
						visualFishs[4].enabled = true;
					}
					// Anim hook.
					weapCtrl.weaponAnim.Play("Hook");
					// Sound hook.
					weapCtrl.sound.clip = weapCtrl.sounds[1];
					weapCtrl.sound.Play();
					// Next phase.
					fishingPhase = 5;
				}
			}
			// Missed.
			else {
				// The nibble ended without a click, so the fish is lost.
				fishingPhase = 4;
			}
		}
		
		// Wait for everything to fish.
		if (fishingPhase == 4 && !weapCtrl.weaponAnim.isPlaying) {
			// Anim pull.
			weapCtrl.weaponAnim.Play("Pull");
			weapCtrl.weaponAnim["Pull"].speed = 0.3f;
			// Sound pull.
			weapCtrl.sound.clip = weapCtrl.sounds[1];
			weapCtrl.sound.Play();
			// Next phase.
			fishingPhase = 5;
		}
		
		// Pull weapon.
		if (fishingPhase == 5 && !weapCtrl.weaponAnim.isPlaying) {
			// Splash effect.
			outSplashObject.transform.position = hit.point;
			// The out splash uses the same cast point as the in splash.
			splashTimer = Time.time +splashTime;
			outSplashObject.SetActive(true);
			// Next phase.
			fishingPhase = 6;
		}
		
		// End fishing.
		if (fishingPhase == 6) {
			// Only a catch in phase 3 enables a renderer. A miss leaves all five hidden and skips
			// the reward.
			if (visualFishs[0].enabled || visualFishs[1].enabled || visualFishs[2].enabled ||
			visualFishs[3].enabled || visualFishs[4].enabled) {
				// Randomly select a kind of fish.
				randIndex = Random.Range(0, fishPlaceCtrl.fishes.Length);
				// Set the fish weight.
				fishPlaceCtrl.fishes[randIndex].curWeight = randomWeight;
				// Change message.
				GameObject plrInfo = Instantiate(weapCtrl.weapMng.guiMng.plrInformer, Vector3.zero,
				Quaternion.identity) as GameObject;
				plrInfo.name = weapCtrl.weapMng.guiMng.plrInformer.name;
				GUIText plrInfoText = plrInfo.GetComponent<GUIText>();
				GUITexture plrInfoTexture = plrInfo.GetComponent<GUITexture>();
				
				plrInfoTexture.texture = fishPlaceCtrl.fishes[randIndex].hud;
				
				// Only En and Ru set the text. Any other language keeps the informer prefab's
				// text.
				if (weapCtrl.weapMng.guiMng.curLanguage == CurLanguage.En) {
					plrInfoText.text = "+1 " + fishPlaceCtrl.fishes[randIndex].name + " " +
					randomWeight.ToString("f2") + " Kg";
				}
				if (weapCtrl.weapMng.guiMng.curLanguage == CurLanguage.Ru) {
					plrInfoText.text = "+1 " + fishPlaceCtrl.fishes[randIndex].name + " " +
					randomWeight.ToString("f2") + " Кг";
				}
				
				fishPlaceCtrl.fishes[randIndex].StartCoroutine("Picuped");
				// Change color message.
				plrInfoText.color = msgColor;
			}
			// Change type control.
			weapCtrl.weapMng.weapState = "Ready";
			// Superfluous.
			foreach (Renderer r in visualFishs) {
				r.enabled = false;
			}
			// Cleared so the next cast counts as a miss unless a fish place assigns itself again.
			fishPlaceCtrl = null;
			fishingPhase = 0;
			weapCtrl.weapMng.guiMng.guiControl.SetActive(true);
			weapCtrl.weapMng.guiMng.inputCtrl.enabled = true;
		}
	}
}
