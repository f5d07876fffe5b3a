using UnityEngine;
using System.Collections;

public class MineControl : MonoBehaviour {
	
	[HideInInspector] public PicupControl pcpCtrl;			// Picup manager.
	[HideInInspector] public Renderer render;				// This mine renderer.
	[HideInInspector] public AudioSource sound;				// Sound explosion.
	[HideInInspector] public GameObject explosion;			// Particle object.
	
	public EnemyControl enemyCtrl;							// MeleeEnemy controller.
	
	private bool mineAction;								// Disabling repeat actions.
	
	private float totalDamage;								// Hit total damage.
	
	public float maxDamage = 300.0f;						// Maximum damage by explosion.
	
	public float damageRadius = 6.0f;						// Radius damage.
	
	public float noiseDistance = 300.0f;					// Distance visibility of enemy.
	
	// Inflicting damage on the hit enemy and player action.
	void OnTriggerStay (Collider hit) {
		if (!mineAction) {
			// Only layer 9 sets the mine off. mineAction keeps it to one explosion.
			if (hit.gameObject.layer == 9) {
				StartCoroutine("Explosion");
				mineAction = true;
			}
		}
	}
	
	// Explosion action.
	IEnumerator Explosion () {
		// Sound.
		sound.Play();
		// Marker disable.
		render.enabled = false;
		// Enable explosion particles.
		explosion.SetActive(true);
		// Close action picup.
		pcpCtrl.guiMng.CloseActionPicup();
		// Find all objects to damage.
		Collider[] hits = Physics.OverlapSphere(transform.position, damageRadius);
		foreach (Collider hit in hits) {
			float hitDistance = Vector3.Distance(transform.position, hit.transform.position);
			// Reduce the damage depending on the distance from the center mine.
			if (hitDistance > damageRadius * 0.75f) {
				// With radius 6 and max 300, 5 m away gives 75, 2 m gives 225 and 1 m gives 300.
				// Distance is measured to the collider's transform, not its surface.
				totalDamage = maxDamage * 0.25f;
			}
			else if (hitDistance > damageRadius * 0.50f) {
				totalDamage = maxDamage * 0.50f;
			}
			else if (hitDistance > damageRadius * 0.25f) {
				totalDamage = maxDamage * 0.75f;
			}
			else {
				totalDamage = maxDamage;
			}
			// Causes damage to the object.
			if (hit.tag == "Body" || hit.tag == "Head") {
				// Body and Head colliders must carry DamageManager. The mine passes its own tag.
				hit.GetComponent<DamageManager>().ApplyDamage(totalDamage, tag);
			}
			else if (hit.tag == "Player") {
				// The player takes the hit as ApplyCondition, sent by message.
				hit.SendMessage("ApplyCondition", totalDamage, SendMessageOptions.DontRequireReceiver);
			}
		}
		// Explosion noise by enemies.
		Collider[] enemies = Physics.OverlapSphere(transform.position, noiseDistance,
		pcpCtrl.guiMng.weapMng.noiseMask);
		if (enemies.Length > 0) {
			// Contact with the enemies.
			foreach (Collider enemy in enemies) {
				if (enemy.tag == "Body") {
					// Body colliders in noiseMask must carry EnemyControl. They are all turned
					// toward the weapon manager.
					enemy.GetComponent<EnemyControl>().targetObj = pcpCtrl.guiMng.weapMng.transform;
				}
			}
		}
		// On waiting.
		yield return new WaitForSeconds(sound.clip.length);
		// Destroy GameObject.
		Destroy(gameObject);
	}
}
