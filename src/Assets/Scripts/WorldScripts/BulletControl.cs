using UnityEngine;

public class BulletControl : MonoBehaviour {
	
	public LayerMask hitMask;													// Layers of hit target.
	
	private Vector3 firstPos;													// First bullet position.
	
	private float curSpeed;														// Current flight speed.
	private float flyRange;														// Range of flight.
	
	private RaycastHit hit;														// RaycastHit component.
	
	public float damage = 25.0f;												// Damage value.
	public float hitForce = 100.0f;												// Hit force.
	public float weight = 0.1f;													// Weight bullet.
	public float airFrict = 0.01f;												// Air friction.
	public float firstSpeed = 100.0f;											// First flight speed.
	public float flatDist = 30.0f;												// Flight distance to use weight.
	public float maxFlyDist = 300.0f;											// Maximum flight distance.
	public float hitDist = 5.0f;												// Hit distance.

	// First param.
	void Start () {
		firstPos = transform.position;
		curSpeed = firstSpeed;
	}
	
	// Bullet Action.
	void Update () {
		// Destroy bullet when max fly distance.
		if (flyRange > maxFlyDist) {
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once more.
			Destroy (gameObject);
		}
		// Flight distance.
		flyRange = Vector3.Distance(transform.position, firstPos);
		// Bullet fall when flight distance above flat.
		if (flyRange > flatDist) {
			// Past flatDist the nose turns toward the bullet's own down axis by weight × deltaTime
			// per frame. That is about 10% per second at weight 0.1.
			transform.forward = Vector3.Lerp(transform.forward,
			-transform.up, Time.deltaTime * weight);
		}
		// Air friction.
		curSpeed = Mathf.Lerp (curSpeed, 0, Time.deltaTime * airFrict);
		// Action.
		transform.Translate(Vector3.forward * curSpeed * Time.deltaTime);
		// Bullet hit raycast.
		if (Physics.Raycast(transform.position, transform.forward, out hit, hitDist, hitMask)) {
			// The ray looks hitDist ahead of the new position. At 100 speed, 5 units covers one
			// frame down to 20 fps.
			hit.collider.SendMessage("Damage", damage, SendMessageOptions.DontRequireReceiver);
			if (hit.rigidbody) {
				hit.rigidbody.AddForceAtPosition(hitForce * transform.forward, hit.point);
			}
			Destroy (gameObject);
		}
	}
}
