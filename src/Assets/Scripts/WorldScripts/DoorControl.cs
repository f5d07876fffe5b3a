using UnityEngine;

/// <summary>
/// The trigger sphere radius is set from actionRadius. Layer 12 is treated as the player.
/// </summary>
public class DoorControl : MonoBehaviour {
	
	[HideInInspector] public Transform door;			// Door - this transform component.
	
	// Spous.
	[HideInInspector] public GuiManager guiMng;
	[HideInInspector] public AudioSource sound;
	
	// Private.
	private Transform plrTrf;							// Player Transform component.
	private CharacterController plrCc;					// Player CharacterController component.
	
	private SphereCollider thisCol;						// This SphereCollider component.
	
	private Quaternion endRotation;						// Needed rotation.
	
	private float plrDistance;							// Current player distance.
	
	private bool doorAction;							// Disabling repeat actions.
	
	// Public.
	public float rotSpeed = 5.0f;						// Door rotation speed.
	public float actionRadius = 1.5f;					// Radius door action.
	
	
	// Get own components.
	void Start () {
		thisCol = GetComponent<SphereCollider>();
		// The closed pose is yaw 90. Update swings the door toward endRotation from the first
		// frame.
		endRotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
		thisCol.radius = actionRadius;
	}
	
	// Open door action - looks for objects on the player layer.
	void OnTriggerStay (Collider hit) {
		// doorAction holds the prompt open once until the player walks out.
		if (hit.gameObject.layer == 12 && !doorAction) {
			doorAction = true;
			guiMng.OpenActionDoor(this);
			plrTrf = hit.transform;
			plrCc = hit.GetComponent<CharacterController>();
		}
	}
	
	// Open door.
	public void OpenTheDoor () {
		// Change weapon type to Idle.
		guiMng.weapMng.ChangeWeaponType(0);
		// Calculate the direction relative to the closing direction.
		float forwardAngle = Vector3.Angle (door.forward, plrTrf.position - door.position);
		// Sound open door.
		sound.clip = guiMng.doorClips[0];
		sound.Play();
		// Select the rotation end point.
		if (forwardAngle > 90.0f) {
			endRotation = Quaternion.Euler(door.localEulerAngles.x, 180.0f, door.localEulerAngles.z);
		}
		else {
			endRotation = Quaternion.Euler(door.localEulerAngles.x, 0.0f, door.localEulerAngles.z);
		}
	}
	
	void Update () {
		// Rotate door.
		if (door.localRotation != endRotation) {
			// Unity's quaternion inequality is approximate, so rotating stops once the Lerp gets
			// close.
			door.localRotation = Quaternion.Lerp(
			door.localRotation, endRotation, Time.deltaTime * rotSpeed);
		}
		// Door control action.
		if (doorAction) {
			// Distance between the player and the door.
			Vector3 direct = new Vector3(plrTrf.position.x, door.position.y, plrTrf.position.z);
			plrDistance = Vector3.Distance(door.position, direct);
			// Close door action.
			if (plrDistance > thisCol.radius + plrCc.radius + 0.5f) {
				doorAction = false;
				guiMng.CloseActionDoor();
				// Change weapon type to Idle.
				guiMng.weapMng.ChangeWeaponType(0);
				// Select the closed door position.
				endRotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
				// Sound close door.
				if (!sound.isPlaying) {
					sound.clip = guiMng.doorClips[1];
					sound.Play();
				}
			}
		// Input open door.
			if (Input.GetKeyDown("f")) {
				OpenTheDoor();
				guiMng.CloseActionDoor();
			}
		}
	}
}
