using UnityEngine;
using System.Collections;

public class FireControl : MonoBehaviour {
	
	[HideInInspector] public GuiManager guiMng;			// GUI manager.
	public BonfireControl bonfireCtrl;					// Bonfire.
	
	public float termoDamage = 1.0f;					// Damage value from the fire.
	public float damageDelay = 3.0f;					// Delay before next damage.
	
	private bool damageOrder = true;					// Disabling repeat actions.
	
	// Player hit - damage.
	void OnTriggerStay (Collider hit) {
		if (bonfireCtrl.burningFire) {
			// damageOrder stays false until DamageDelay ends, so at most one hit lands per delay.
			if (damageOrder && hit.tag == "Player") {
				damageOrder = false;
				StartCoroutine("DamageDelay");
				// The hit varies ±50%. A value of 1 gives 0.5 to 1.5.
				float damageValue = termoDamage + Random.Range(-termoDamage / 2, termoDamage / 2);
				guiMng.plrParam.ApplyDamage(damageValue, 0.0f, 0.0f);
			}
		}
	}
	
	IEnumerator DamageDelay () {
		// The wait varies ±50%. A value of 3 gives 1.5 to 4.5 seconds.
		float randomTime = damageDelay + Random.Range(-damageDelay / 2, damageDelay / 2);
		yield return new WaitForSeconds(randomTime);
		damageOrder = true;
	}
}
