/*
 * Tracks the player's condition (health) and the drying, hunger, freeze, bleeding and poison
 * meters, restores them from PlayerPrefs, and drives the matching HUD bars, screen effects, sounds
 * and death/respawn. FixedUpdate grows and clamps the meters, adds their damage into curDamage and
 * passes it to ApplyCondition, which is the single place that lowers or raises condition, clamps
 * it, starts death and, while dead, waits three seconds before starting FullRegeneration. Update
 * only animates the HUD toward the values FixedUpdate and ApplyCondition leave behind.
 * ApplyTherapy and ApplyDamage are the entry points for other scripts.
 */
using System.Collections;
using UnityEngine;

// Класс: управление состоянием и параметрами игрока!
public class PlayerParam : MonoBehaviour
{
	[HeaderAttribute("TIME")]
	public float aspTime = 60f;
	public float delaySleep = 60f;
	/// <summary>
	/// In-game hours FullRegeneration advances the clock by, wrapping at 24.
	/// </summary>
	public int gameTimeSleep = 8;
	public float realTimeSleep = 1f;
	/// <summary>
	/// Seconds between damage-overlay flashes while condition is below a third of maxCondition.
	/// </summary>
	public float eyeEfxTime = 0.35f;
	public float fadeSpeed = 1f;
		
	[HeaderAttribute("DAMAGE")]
	public float maxCondition = 100f;
	public float maxDizziness = 10f;
	/// <summary>
	/// Per-second rate, divided by 50 in FixedUpdate; applied only while condition is below max,
	/// and it also lowers bleeding and freeze.
	/// </summary>
	public float regeneration = 0.01f;
	/// <summary>
	/// Per-second growth of drying; 0.07 / 50 = 0.0014 per fixed step, so drying takes about 857
	/// seconds to climb from 0 past 60.
	/// </summary>
	public float dryingKoef = 0.07f;
	public float hungerKoef = 0.05f;
	public float dryingDamage = 0.05f;
	public float hungerDamage = 0.05f;
	public float bleedingDamage = 0.01f;
	public float poisonDamage = 0.01f;
	public float anomalyDamage = 0.01f;
	public float mentalDamage = 0.01f;
	public float freezeDamage = 0.001f;
				
	[HeaderAttribute("Therapy")]
	public float birchSupTherapy = 30f;
	public float cloudberryTherapy = 20f;
	public float cranberryTherapy = 20f;
	public float mushroomTherapy = 15f;
	public float fishTherapy = 10f;
	public float porkTherapy = 5f;	

	[HideInInspector] public float curDrying = 0;
	[HideInInspector] public float curHunger = 0;
	[HideInInspector] public float curAnomaly = 0;
	[HideInInspector] public float curBleeding = 0;
	[HideInInspector] public float curPoison = 0;
	[HideInInspector] public float curMental = 0;
	[HideInInspector] public float curFreeze = 0;
	
	[HideInInspector] public bool sleepOrder = false;
	[HideInInspector] public bool sleepState = false;
	
	/// <summary>
	/// Divisors for incoming damage in ApplyDamage; a guard of 2 halves the bleeding or poison
	/// added, and 1 leaves it unchanged.
	/// </summary>
	[HideInInspector] public float freezeGuard = 1;
	[HideInInspector] public float bleedingGuard = 1;
	[HideInInspector] public float poisonGuard = 1;
	[HideInInspector] public float electricGuard = 1;
	
	[HideInInspector] public GuiManager guiMng;
	
	[HideInInspector] public float curCondition = 0;
	[HideInInspector] public AudioSource	damageSound;
	[HideInInspector] public Transform		kamera;
	[HideInInspector] public Transform		weapon;
	[HideInInspector] public GUITexture		drying;
	[HideInInspector] public GUITexture		hunger;
	[HideInInspector] public GUITexture		anomaly;
	[HideInInspector] public GUITexture		bleeding;
	[HideInInspector] public GUITexture		poison;
	[HideInInspector] public GUITexture		mental;
	[HideInInspector] public GUITexture		freeze;
	[HideInInspector] public GUITexture		condBar;
	[HideInInspector] public GUITexture		condRam;
	[HideInInspector] public GUITexture		condFon;
	[HideInInspector] public GUITexture		healthBar;
	[HideInInspector] public GUITexture		healthRam;
	[HideInInspector] public GUITexture		dryingBar;
	[HideInInspector] public GUITexture		dryingRam;
	[HideInInspector] public GUITexture		hungerBar;
	[HideInInspector] public GUITexture		hungerRam;
	[HideInInspector] public GUITexture		freezeBar;
	[HideInInspector] public GUITexture		freezeRam;
	[HideInInspector] public GUITexture		bleedingBar;
	[HideInInspector] public GUITexture		bleedingRam;
	[HideInInspector] public GUITexture		poisonBar;
	[HideInInspector] public GUITexture		poisonRam;
	[HideInInspector] public GUIText		condText;
	[HideInInspector] public GUITexture		damageHud;
	[HideInInspector] public GUITexture		therapyHud;
	
	[HideInInspector] public Color[]		stateColors;
	[HideInInspector] public Color[]		condColors;
	[HideInInspector] public Color[]		hudColors;
	[HideInInspector] public Color			condColor;
	
	[HideInInspector] public AudioClip[] damageClips;
	[HideInInspector] public AudioClip[] feedClips;
	
	/// <summary>
	/// Count of status icons currently shown; each SetActive(true) in FixedUpdate adds one and each
	/// SetActive(false) removes one, so the count tracks the icons only if they are toggled here.
	/// </summary>
	[HideInInspector] public int stateOrder;
	[HideInInspector] public bool allive = true;
	/// <summary>
	/// Spawn position and camera offset captured in Start and restored on respawn.
	/// </summary>
	Vector3 plrBasePos;
	Vector3 camBasePos;
	float eyeTimer = 0;
	float curDamage = 0;
	float condLength = 0;
	float healthLength = 0;
	float dryingLength = 0;
	float hungerLength = 0;
	float freezeLength = 0;
	float bleedingLength = 0;
	float poisonLength = 0;
	/// <summary>
	/// Condition just before an ASP dose, used as the ceiling when the boost wears off.
	/// </summary>
	float savCondition = 0;
	float curAlfa = 1;
	int newValue = 0;
	/// <summary>
	/// Time at which a dead player respawns; 0 means no respawn is pending.
	/// </summary>
	float timer;
	
	void Start()
	{
		// Condition must start at max before ApplyCondition, which subtracts from it.
		curCondition = maxCondition;
		
		if (PlayerPrefs.HasKey("Condition"))
		{
			// The save holds the condition value itself, so subtracting (max - saved) restores it:
			// saved 40 gives 100 - 60 = 40. A saved value of 0 or less runs the death sequence at
			// once.
			ApplyCondition(maxCondition - PlayerPrefs.GetFloat("Condition"));
		}
		else
		{
			// Still called with zero so the condition text and bar color get set.
			ApplyCondition(0);
		}
		
		if (PlayerPrefs.HasKey("Drying")) {curDrying = PlayerPrefs.GetFloat("Drying");}
		if (PlayerPrefs.HasKey("Hunger")) {curHunger = PlayerPrefs.GetFloat("Hunger");}
		if (PlayerPrefs.HasKey("Anomaly")) {curAnomaly = PlayerPrefs.GetFloat("Anomaly");}
		if (PlayerPrefs.HasKey("Bleeding")) {curBleeding = PlayerPrefs.GetFloat("Bleeding");}
		if (PlayerPrefs.HasKey("Poison")) {curPoison = PlayerPrefs.GetFloat("Poison");}
		if (PlayerPrefs.HasKey("Mental")) {curMental = PlayerPrefs.GetFloat("Mental");}
		if (PlayerPrefs.HasKey("Freeze")) {curFreeze = PlayerPrefs.GetFloat("Freeze");}
		
		if (PlayerPrefs.HasKey("FreezeGuard")) {freezeGuard = PlayerPrefs.GetFloat("FreezeGuard");}
		if (PlayerPrefs.HasKey("BleedingGuard")) {bleedingGuard = PlayerPrefs.GetFloat("BleedingGuard");}
		if (PlayerPrefs.HasKey("PoisonGuard")) {poisonGuard = PlayerPrefs.GetFloat("PoisonGuard");}
		if (PlayerPrefs.HasKey("ElectricGuard")) {electricGuard = PlayerPrefs.GetFloat("ElectricGuard");}

		camBasePos = kamera.localPosition;
		plrBasePos = transform.position;
		
		// Bars start at the loaded values instead of growing from zero on the first frames; status
		// meters are on a 0–100 scale, condition on 0–maxCondition.
		condLength = condRam.pixelInset.width * (curCondition / maxCondition);
		dryingLength = dryingRam.pixelInset.height * (curDrying / 100);
		hungerLength = hungerRam.pixelInset.height * (curHunger / 100);
		freezeLength = freezeRam.pixelInset.height * (curFreeze / 100);
		bleedingLength = bleedingRam.pixelInset.height * (curBleeding / 100);
		poisonLength = poisonRam.pixelInset.height * (curPoison / 100);		
	}
	
	void FixedUpdate()
	{
		// curDamage is rebuilt each step from the active conditions.
		curDamage = 0;	
		// Dividing by 50 turns a per-second rate into a per-step amount when fixed steps run 50
		// times a second.
		curDrying += dryingKoef / 50;
		curHunger += hungerKoef / 50;
		
		// Clamping here also absorbs the negative values ApplyTherapy can leave in any of these
		// meters.
		if (curDrying < 0) {curDrying = 0;}
		if (curDrying > 100) {curDrying = 100;}
		
		if (curHunger < 0) {curHunger = 0;}
		if (curHunger > 100) {curHunger = 100;}
		
		if (curFreeze < 0) {curFreeze = 0;}		
		if (curFreeze > 100) {curFreeze = 100;}		
		
		if (curBleeding < 0) {curBleeding = 0;}
		if (curBleeding > 100) {curBleeding = 100;}
		
		if (curPoison < 0) {curPoison = 0;}
		if (curPoison > 100) {curPoison = 100;}
						
		// Icon appears above 60, damage starts only above 90.
		if (curDrying > 60)
		{
			if (!drying.gameObject.activeSelf)
			{
				drying.gameObject.SetActive(true);
				stateOrder += 1;
			}

			if (curDrying > 90) {curDamage += dryingDamage / 50;}
		}
		else 
		{
			if (drying.gameObject.activeSelf)
			{
				drying.gameObject.SetActive(false);
				stateOrder -= 1;
				
			}
		}

		if (curHunger > 60)
		{
			if (!hunger.gameObject.activeSelf)
			{
				hunger.gameObject.SetActive(true);
				stateOrder += 1;
			}
			
			if (curHunger > 90) {curDamage += hungerDamage / 50;}
		}
		else
		{
			if (hunger.gameObject.activeSelf)
			{
				hunger.gameObject.SetActive(false);
				stateOrder -= 1;
			}
		}
		
		if (curFreeze > 5)
		{
			if (!freeze.gameObject.activeSelf)
			{
				freeze.gameObject.SetActive(true);
				stateOrder += 1;
			}
			
			// Freeze damage scales with the meter: at curFreeze 50 it is 0.001 / 50 * 50 = 0.001
			// per step, 0.05 per second.
			curDamage += (freezeDamage / 50) * curFreeze;
		}
		else
		{	
			if (freeze.gameObject.activeSelf)
			{
				freeze.gameObject.SetActive(false);
				stateOrder -= 1;
			}
		}

		if (curBleeding > 5)
		{
			if (!bleeding.gameObject.activeSelf)
			{
				bleeding.gameObject.SetActive(true);
				stateOrder += 1;
			}
			
			curDamage += (bleedingDamage / 50) * curBleeding;
		}
		else
		{	
			if (bleeding.gameObject.activeSelf)
			{
				bleeding.gameObject.SetActive(false);
				stateOrder -= 1;
			}
		}

		if (curPoison > 5)
		{
			if (!poison.gameObject.activeSelf)
			{
				poison.gameObject.SetActive(true);
				stateOrder += 1;
			}
			
			curDamage += (poisonDamage / 50) * curPoison;
		}
		else
		{	
			if (poison.gameObject.activeSelf)
			{
				poison.gameObject.SetActive(false);
				stateOrder -= 1;
			}
		}
		
		// At full condition neither condition nor bleeding and freeze recover.
		if (curCondition < maxCondition)
		{
			curCondition += regeneration / 50;
			curBleeding -= regeneration / 50;
			curFreeze -= regeneration / 50;
		}
		
		// Positive curDamage lowers condition; this call also runs the respawn timer while dead.
		ApplyCondition(curDamage);
	}
	
	void Update()
	{
		if (stateOrder > 0) 
		{
			// Alpha pulses between 0.1 and 0.4 on a 1.8-second cycle; when no icon is shown
			// curAlfa keeps its last value.
			curAlfa = Mathf.PingPong(Time.time / 3, 0.3f) + 0.1f;
		}

		if (drying.gameObject.activeSelf) {drying.color = new Color(0.5f, 0.5f, 0.5f, curAlfa);}
		if (hunger.gameObject.activeSelf) {hunger.color = new Color(0.5f, 0.5f, 0.5f, curAlfa);}
		if (freeze.gameObject.activeSelf) {freeze.color = new Color(0.5f, 0.5f, 0.5f, curAlfa);}	
		if (bleeding.gameObject.activeSelf) {bleeding.color = new Color(0.5f, 0.5f, 0.5f, curAlfa);}	
		if (poison.gameObject.activeSelf) {poison.color = new Color(0.5f, 0.5f, 0.5f, curAlfa);}
		if (mental.gameObject.activeSelf) {mental.color = new Color(0.5f, 0.5f, 0.5f, curAlfa);}

		// Lerp with Time.deltaTime moves the color a fraction of the remaining gap each frame,
		// giving an eased fade.
		condBar.color = Color.Lerp(condBar.color, condColor, Time.deltaTime * fadeSpeed);
		condFon.color = new Color(condBar.color.r, condBar.color.g, condBar.color.b, condFon.color.a);
		
		// Condition bars grow horizontally across their frame's width; the status bars below grow
		// vertically in their frame's height.
		condLength = Mathf.Lerp(condLength, condRam.pixelInset.width * (curCondition / maxCondition), Time.deltaTime);
		condBar.pixelInset = new Rect(condRam.pixelInset.x, condRam.pixelInset.y, condLength, condRam.pixelInset.height);

		healthLength = Mathf.Lerp(healthLength, healthRam.pixelInset.width * (curCondition / maxCondition), Time.deltaTime);
		healthBar.pixelInset = new Rect(healthRam.pixelInset.x, healthRam.pixelInset.y, healthLength, healthRam.pixelInset.height);
		
		dryingLength = Mathf.Lerp(dryingLength, dryingRam.pixelInset.height * (curDrying / 100), Time.deltaTime);
		dryingBar.pixelInset = new Rect(dryingRam.pixelInset.x, dryingRam.pixelInset.y, dryingRam.pixelInset.width, dryingLength);
		
		hungerLength = Mathf.Lerp(hungerLength, hungerRam.pixelInset.height * (curHunger / 100), Time.deltaTime);
		hungerBar.pixelInset = new Rect(hungerRam.pixelInset.x, hungerRam.pixelInset.y, hungerRam.pixelInset.width, hungerLength);
		
		freezeLength = Mathf.Lerp(freezeLength, freezeRam.pixelInset.height * (curFreeze / 100), Time.deltaTime);
		freezeBar.pixelInset = new Rect(freezeRam.pixelInset.x, freezeRam.pixelInset.y, freezeRam.pixelInset.width, freezeLength);
		
		bleedingLength = Mathf.Lerp(bleedingLength, bleedingRam.pixelInset.height * (curBleeding / 100), Time.deltaTime);
		bleedingBar.pixelInset = new Rect(bleedingRam.pixelInset.x, bleedingRam.pixelInset.y, bleedingRam.pixelInset.width, bleedingLength);
		
		poisonLength = Mathf.Lerp(poisonLength, poisonRam.pixelInset.height * (curPoison / 100), Time.deltaTime);
		poisonBar.pixelInset = new Rect(poisonRam.pixelInset.x, poisonRam.pixelInset.y, poisonRam.pixelInset.width, poisonLength);
		
		if (allive)
		{
			// The overlay fades toward hudColors[0] and is switched off once nearly transparent.
			if (damageHud.enabled && damageHud.color.a > 0.01f) {damageHud.color = Color.Lerp(damageHud.color, hudColors[0], Time.deltaTime * fadeSpeed);}
			else {damageHud.color = new Color(0, 0, 0, 0); damageHud.enabled = false;}
			
			// Below a third of max (33.3 at the default 100), the overlay is re-flashed every
			// eyeEfxTime seconds.
			if (curCondition < maxCondition / 3 && Time.time > eyeTimer)
			{
				if (curCondition > 20) {damageHud.color = stateColors[0];}
				else if (curCondition > 10)
				{
					damageHud.color = stateColors[1];
				}
				else
				{
					damageHud.color = stateColors[1];
				}
				
				damageHud.enabled = true;
				eyeTimer = Time.time + eyeEfxTime;
			}
		
			if (curCondition < maxCondition / 3)
			{
				if (!damageSound.isPlaying) 
				{
					// damageClips[3] loops as the low-health sound; ApplyDamage never picks index
					// 0, which ApplyCondition plays on death.
					damageSound.clip = damageClips[3]; 
					damageSound.Play();
				}
				
				float x = Random.Range(-maxDizziness, maxDizziness);
				float y = Random.Range(-maxDizziness, maxDizziness);
				float z = Random.Range(-maxDizziness, maxDizziness);
				
				// Sway grows as condition falls: at condition 10 with max 100 the random offsets
				// are multiplied by 10.
				Vector3 newVector = new Vector3(x, y, z) * (maxCondition / curCondition);
				kamera.localEulerAngles = Vector3.Lerp(kamera.localEulerAngles, kamera.localEulerAngles + newVector, Time.deltaTime * 0.1f);
			}
		}
		else
		{
			if (!damageSound.isPlaying) {damageSound.clip = damageClips[3]; damageSound.Play();}
			
			// Dead: weapon and camera drift to a fallen pose while the death overlay darkens
			// toward 0.6 alpha.
			weapon.localRotation = Quaternion.Lerp(weapon.localRotation, Quaternion.Euler(60, -60, 0), Time.deltaTime);
			kamera.localRotation = Quaternion.Lerp(kamera.localRotation, Quaternion.Euler(-45, 45, -45), Time.deltaTime);
			kamera.localPosition = Vector3.Lerp(kamera.localPosition, new Vector3(0, 0.1f, 0), Time.deltaTime * 9);
			damageHud.color = Color.Lerp(damageHud.color, hudColors[2], Time.deltaTime * fadeSpeed * 3);
			
			if (guiMng.deathHud.color.a < 0.59f)
			{
				// Lerp only approaches 0.6, so it is snapped once past 0.59.
				guiMng.deathHud.color = Color.Lerp(guiMng.deathHud.color, new Color (0, 0, 0, 0.6f), Time.deltaTime * fadeSpeed);
			}
			else
			{
				guiMng.deathHud.color = new Color (0, 0, 0, 0.6f);
			}
		}
		
		if (therapyHud.color.a > 0.01f) 
		{
			therapyHud.color = Color.Lerp(therapyHud.color, hudColors[0], Time.deltaTime * fadeSpeed);
		}
		else
		{
			therapyHud.color = hudColors[0];
			therapyHud.enabled = false;
		}
	}
	
	//связанные с остальными скриптами
	public void ApplyTherapy(string feedName, int curValue)
	{ 	
		// Every call flashes the therapy overlay, even for an unmatched name, and then replays the
		// current clip.
		therapyHud.color = hudColors[3];
		therapyHud.enabled = true;
			
		// Продукты
		if (feedName == "Feed Water") {		
			// Meters are reduced directly and can go below zero until FixedUpdate clamps them.
			curDrying -= curValue;
			damageSound.clip = feedClips[0];			
		}
		else if (feedName == "Feed Meat" || feedName == "Feed Kasha" || feedName == "Feed Sprat" || feedName == "Feed Meat" || feedName == "Feed Crackers") 
		{
			curHunger -= curValue; 
			damageSound.clip = feedClips[1];
		}
		// Совсем не продукты!!!
		else if (feedName == "Feed BirchSup") 
		{
			curDrying -= curValue;
			// Integer division: curValue 5 takes 2 off hunger.
			curHunger -= curValue / 2;
			// A negative value makes ApplyCondition heal, capped at maxCondition.
			ApplyCondition(-birchSupTherapy);
			damageSound.clip = feedClips[0];
		}
		else if (feedName == "Feed Cloudberry") 
		{
			curHunger -= curValue;
			curDrying -= curValue;
			curPoison -= cloudberryTherapy / 3;
			ApplyCondition(-cloudberryTherapy);
			damageSound.clip = feedClips[1];
		}
		else if (feedName == "Feed Cranberry") 
		{
			curHunger -= curValue;
			curDrying -= curValue;
			curPoison -= cranberryTherapy / 2;
			ApplyCondition(-cranberryTherapy);
			damageSound.clip = feedClips[1];
		}
		else if (feedName == "Feed Mushroom") 
		{
			curHunger -= curValue;
			curBleeding -= mushroomTherapy / 3;
			ApplyCondition(-mushroomTherapy);
			damageSound.clip = feedClips[1];
		}
		else if (feedName == "Feed Fish") 
		{
			curHunger -= curValue;
			ApplyCondition(-fishTherapy);
			damageSound.clip = feedClips[1];
		}
		else if (feedName == "Feed Pork") 
		{
			curHunger -= curValue;
			ApplyCondition(-porkTherapy);
			damageSound.clip = feedClips[1];
		}
		// МЕДИКАМЕНТЫ
		else if (feedName == "Med Roller") 
		{
			curBleeding -= curValue;
			damageSound.clip = feedClips[2];
		}
		else if (feedName == "Med Antidot") 
		{
			curPoison -= curValue;
			damageSound.clip = feedClips[3];
		}
		else if (feedName == "Med ASP") 
		{
			// Example: at 40, an ASP of 30 gives 70; after aspTime, if condition is still above 40
			// it drops back to 40, otherwise it is left alone.
			savCondition = curCondition;
			ApplyCondition(-curValue);
			StartCoroutine("ResetAspAction");
			damageSound.clip = feedClips[3];
		}
		else if (feedName == "Med Regen") 
		{
			curBleeding -= curValue;
			curPoison -= curValue;
			curFreeze -= curValue;
			// Added directly, so condition can exceed max until the next FixedUpdate call to
			// ApplyCondition clamps it.
			curCondition += curValue;
			damageSound.clip = feedClips[3];
		}
		else if (feedName == "Med Balsam") 
		{
			curDrying -= curValue;
			curHunger -= curValue;
			curBleeding -= curValue;
			curFreeze -= curValue;
			curPoison -= curValue;
			curCondition += curValue;
			damageSound.clip = feedClips[0];
		}
		
		damageSound.Play();			
	}
	
	/// <summary>
	/// Undoes an ASP boost after aspTime seconds without taking away damage suffered meanwhile.
	/// </summary>
	IEnumerator ResetAspAction()
	{
		yield return new WaitForSeconds(aspTime);
		if (curCondition > savCondition) {curCondition = savCondition;}
	}
		
	/// <summary>
	/// Adds bleeding and poison, both reduced by the guards, plays a hit sound and closes open
	/// menus. Menu access is blocked by menuOrder = false and restored one second later by
	/// MenuOrderReset, even when the player is dead.
	/// </summary>
	public void ApplyDamage(float bleedingValue, float poisonValue, float mentalValue)
	{
		if (allive)
		{
			// Random.Range with ints excludes the upper bound, so indexes 1 to Length-1 are picked
			// and the death clip at 0 is skipped.
			damageSound.clip = damageClips[Random.Range(1, damageClips.Length)]; damageSound.Play();
			damageHud.enabled = true;
			damageHud.color = hudColors[1];
		
			curBleeding += bleedingValue / bleedingGuard;
			curPoison += poisonValue / poisonGuard;
		}
				
		StartCoroutine("MenuOrderReset");
		guiMng.CloseReadNoteMenu();
		guiMng.CloseFastRigMenu();
		guiMng.CloseRiggingMenu();
		guiMng.menuOrder = false;
	}	
	
	/// <summary>
	/// Subtracts curValue from condition (negative heals), clamps to max and starts death at zero;
	/// while dead it instead checks the respawn timer, which works because FixedUpdate calls it
	/// every step.
	/// </summary>
	public void ApplyCondition(float curValue)
	{
		if (allive)
		{	
			curCondition -= curValue;
		
			if (curCondition > maxCondition) {curCondition = maxCondition;}
			
			if (curCondition <= 0)
			{
				damageSound.clip = damageClips[0];
				damageSound.Play();
				
				curCondition = 0;
				// Clearing allive stops further damage and healing here and switches Update to the
				// death effects.
				allive = false;
				// Respawn runs three seconds after death.
				timer = Time.time + 3;

				guiMng.CloseActionDoor();
				guiMng.CloseActionPicup();
				guiMng.CloseActionSleep();
				guiMng.CloseRiggingMenu();
				guiMng.CloseActionBonfire();
				guiMng.mapCamera.enabled = false;
				guiMng.guiControl.SetActive(false);
				guiMng.deathHud.enabled = true;
                
				if (guiMng.bonfireCtrl) {guiMng.bonfireCtrl.dampFireOrder = true;}
				
				// Counts deaths in PlayerPrefs.
				newValue = PlayerPrefs.GetInt("Achievement 5") + 1;
				PlayerPrefs.SetInt("Achievement 5", newValue);
			}
		
			condText.text = curCondition.ToString("f0");
		}
		else
		{
			// timer != 0 lets the respawn start once; it is cleared before the coroutine starts.
			if (Time.time > timer && timer != 0)
			{
            //проверка транспорта
				timer = 0;
							
				// A parent means the player is attached to a vehicle; it is hidden and the player
				// detached before respawn.
				if (transform.parent)
				{
					transform.parent.gameObject.SetActive(false);					
					guiMng.swampHud.enabled = false;
					transform.parent = null;
				}
            //Сброс переменных, вызов регенерации
				guiMng.healthInfo.SetActive(false);
				guiMng.plrCtrl.mover.enabled = true;
				
				StartCoroutine("FullRegeneration", "Death");
			}
		}		
		
		// Exactly 50 falls to condColors[2]; 75 and above takes condColors[0].
		if (curCondition >= 75) {condColor = condColors[0];}
		else if (curCondition > 50 && curCondition < 75) {condColor = condColors[1];}
		else {condColor = condColors[2];}
	}
		
	/// <summary>
	/// Skips gameTimeSleep hours on the clock, restores full condition and clears bleeding, freeze,
	/// mental, anomaly and poison. With "Death" it also resets drying and hunger, respawns at the
	/// start position, reloads world 0 and fades out the death overlay before restoring the
	/// controls and HUD.
	/// </summary>
	IEnumerator FullRegeneration(string regenerationType)
	{
		int curHour = 0;
		
		// The whole hour advance happens in one frame: hour 20 plus 8 wraps to 4.
		while (curHour < gameTimeSleep)
		{
			curHour += 1;
			guiMng.clockCtrl.hours += 1;
			
			if (guiMng.clockCtrl.hours == 24) {guiMng.clockCtrl.hours = 0;}
		}				
		float tempFadeSpeed = guiMng.clockCtrl.fadeSpeed;
		// The clock's fade speed is raised to 100 for 0.1 seconds and then put back.
		guiMng.clockCtrl.fadeSpeed = 100;				
		yield return new WaitForSeconds(0.1f);			
		guiMng.clockCtrl.fadeSpeed = tempFadeSpeed;
		guiMng.StartCoroutine("DelayRepeatSleep");
		guiMng.CloseActionSleep();
		damageHud.enabled = false;

		curCondition = maxCondition;
		condText.text = curCondition.ToString("f0");
		condColor = Color.green;		
		
		curBleeding = 0;
		curFreeze = 0;
		
		curMental = 0;
		curAnomaly = 0;
		curPoison = 0;
		
		for (int worldIndex = 0; worldIndex < guiMng.gameWorlds.Length; worldIndex++)
		{
			if (guiMng.gameWorlds[worldIndex].activeSelf)
			{
				guiMng.StartCoroutine("ChangeCurrentWorld", worldIndex);
			}
		}		
					
		// The bars jump to the new values instead of easing back from the old ones.
		condLength = condRam.pixelInset.width * (curCondition / maxCondition);
		dryingLength = dryingRam.pixelInset.height * (curDrying / 100);
		hungerLength = hungerRam.pixelInset.height * (curHunger / 100);
		freezeLength = freezeRam.pixelInset.height * (curFreeze / 100);
		bleedingLength = bleedingRam.pixelInset.height * (curBleeding / 100);
		poisonLength = poisonRam.pixelInset.height * (curPoison / 100);
	
		if (regenerationType == "Death")
		{
			curDrying = 0;
			curHunger = 0;
			
			allive = true;
			damageSound.Stop();

			transform.position = plrBasePos;
			kamera.localPosition = camBasePos;
			
			guiMng.StartCoroutine("RemovePlayerMunition");
			guiMng.deathHud.color = new Color (0, 0, 0, 0.6f);
			
			guiMng.StartCoroutine("ChangeCurrentWorld", 0);

			// Alpha drops by 0.003 per wait; from 0.6 that is about 190 steps, and each wait lasts
			// at least one frame.
			while (guiMng.deathHud.color.a > 0.03f)
			{
				guiMng.deathHud.color -= new Color (0, 0, 0, 0.003f);
				yield return new WaitForSeconds(0.003f);
			}

			guiMng.deathHud.color = new Color (0, 0, 0, 0);
			guiMng.deathHud.enabled = false;
		    guiMng.inputCtrl.enabled = true;
            guiMng.stateIcons.SetActive(true);
            guiMng.healthInfo.SetActive(true);
		    guiMng.mapCamera.enabled = true;
		    guiMng.guiControl.SetActive(true);
            guiMng.healthInfo.SetActive(true);			
		}
		else
		{
			for (int worldIndex = 0; worldIndex < guiMng.gameWorlds.Length; worldIndex++)
			{
				if (guiMng.gameWorlds[worldIndex].activeSelf)
				{
					guiMng.StartCoroutine("ChangeCurrentWorld", worldIndex);
				}
			}
		}		
		
		anomaly.gameObject.SetActive(false);	
		mental.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Re-allows menus one second after ApplyDamage blocked them.
	/// </summary>
	IEnumerator MenuOrderReset()
	{
		yield return new WaitForSeconds(1);
		guiMng.menuOrder = true;
	}

}
