/*
 * When an object on layer 12 is inside the sphere trigger, suspends the keeper's control script
 * and plays its idle animation and first action clip. Each frame it then keeps the gun aligned and
 * turns this object toward the player. Once their horizontal distance exceeds the trigger radius
 * plus the player's capsule radius plus 0.1, control goes back to the keeper.
 */
using UnityEngine;

public class KeeperTrigger : MonoBehaviour 
{
	public GuiManager guiMng;
	public KeeperControl keeperCtrl;
	public float rotSpeed = 2;
	public float actionRadius = 1.5f;
	
	private SphereCollider thisCol;
	private Transform plrTrf;
	private CharacterController plrCc;
	private float plrDistance;
	private bool keeperAction = false;

	void Start () 
	{
		thisCol = GetComponent<SphereCollider>();
		thisCol.radius = actionRadius;
	}
	
	void OnTriggerStay(Collider hit) 
	{
		if(hit.gameObject.layer == 12 && !keeperAction)
		{
			plrTrf = hit.transform;
			plrCc = hit.GetComponent<CharacterController>();
			// Disabling KeeperControl stops its Update, so the gun is aligned in this script while
			// the keeper waits.
			keeperCtrl.enabled = false;
			keeperCtrl.animator.Play("Idle");
			keeperCtrl.actionSound.clip = keeperCtrl.actionClips[0];
			keeperCtrl.actionSound.Play();
			keeperAction = true;
		}
	}

	void Update ()
	{
		if(keeperAction)
		{
			keeperCtrl.keeperGun.position = keeperCtrl.pointR.position;
			keeperCtrl.keeperGun.forward = keeperCtrl.pointL.position - keeperCtrl.pointR.position;
			Vector3 tempDir = plrTrf.position - transform.position;
			transform.forward = Vector3.Lerp(transform.forward, tempDir, Time.deltaTime*rotSpeed);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			Vector3 tempPos = new Vector3(plrTrf.position.x, transform.position.y, plrTrf.position.z);
			plrDistance = Vector3.Distance(transform.position, tempPos);
			// With radius 1.5 and a 0.5 capsule, the keeper resumes beyond 2.1 units.
			if(plrDistance > thisCol.radius + plrCc.radius + 0.1f)
			{
				keeperCtrl.enabled = true;
				keeperAction = false;
			}
		}
	}
}
