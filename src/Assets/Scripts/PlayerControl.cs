/*
 * Drives a first-person player with a CharacterController each frame. It shows the distance to a
 * base point, turns body and head toward a free-look rotation or a pending aim target, and checks
 * the ground with a short ray that also detects ladders. It maps moveState and
 * paramScr.curCondition to a target speed, then smooths speed and gravity before moving. Water
 * triggers scale every speed through waterKoef, which FixedUpdate resets to 1 each physics step.
 * Step sounds change pitch with pace.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {
	[Header("MOVE")]
	public float gravity = 30;
	public float runSpeed = 6;
	public float walkSpeed = 2;
	public float backSpeed = 1;
	public float ladderSpeed = 0.5f;
	public float failingSpeed = 0.5f;
	public float waterSpeed = 0.1f;
	public float jumpForce = 12;
	public float moveBoost = 6;
	[Header("ROTATE")]
	public float rotSpeed = 10;
	public float rotateHor = 0.75f;
	public float rotateVer = 0.5f;
	public float vertLimit = 60;
	[Header("MARKER")]
	public float markDistance = 30;
	[HideInInspector]
	public Transform baseArrow;
	[HideInInspector]
	public Transform distRoot;
	[HideInInspector]
	public TextMesh distText;
	[HideInInspector]
	public Transform basePoint;
	[HideInInspector]
	public Vector2 shablonRes;

	[HideInInspector]
	public float waterKoef = 1;
	[HideInInspector]
	public string moveState = string.Empty;
	[HideInInspector]
	public GuiManager guiMng;
	[HideInInspector]
	public SwamperControl swamperCtrl;
	[HideInInspector]
	public GameObject swamper;
	[HideInInspector]
	public Transform body;
	[HideInInspector]
	public Transform head;
	[HideInInspector]
	public Transform camTarget;
	[HideInInspector]
	public Transform aimTarget;
	[HideInInspector]
	public Vector3 aimPoint;
	[HideInInspector]
	public AudioSource steepSound;
	[HideInInspector]
	public AudioClip[] steeps;
	[HideInInspector]
	public CharacterController mover;
	[HideInInspector]
	public Vector2 rotation;
	[HideInInspector]
	public WeapManager weapMng;
	[HideInInspector]
	public PlayerParam paramScr;
	[HideInInspector]
	public bool inWater;
	[HideInInspector]
	public bool grounded = true;
	/// <summary>
	/// Set by ResetGrounded after a second airborne, so movement states still apply when the ground
	/// ray keeps missing.
	/// </summary>
	[HideInInspector]
	public bool bug = false;

	private Vector3 savedPosition;
	private float baseDistance;
	/// <summary>
	/// Positive means downward, because Move applies Vector3.down times this value.
	/// </summary>
	private float vertSpeed;
	private float horSpeed;
	private float moveSpeed;
	private RaycastHit hit;
	/// <summary>
	/// Until this time the ground ray is ignored, so a jump is not re-grounded at once.
	/// </summary>
	private float timer;
	
	// Use this for initialization
	void Start () {

		if(PlayerPrefs.HasKey("Pos X"))
		{
			// Restores the saved position only when the X key exists; Y and Z are read without
			// their own check.
			transform.position = new Vector3(PlayerPrefs.GetFloat("Pos X"), 
				PlayerPrefs.GetFloat("Pos Y"), PlayerPrefs.GetFloat("Pos Z"));
		}

		rotation.y = transform.eulerAngles.y;

		float koef = Screen.currentResolution.width / shablonRes.x;
		rotateHor = rotateHor / koef;
		rotateVer = rotateVer / koef;
	}
	
	// Update is called once per frame
	void Update () {

		distRoot.forward = transform.forward;
		distRoot.localEulerAngles = new Vector3(0, distRoot.localEulerAngles.y, 0);
		baseDistance = Vector3.Distance(basePoint.position, transform.position);
		distText.text = baseDistance.ToString("f0");

		if(baseDistance > markDistance)
		{
			// The arrow appears only beyond markDistance and points from the player to the base.
			baseArrow.forward = basePoint.position - transform.position;
			if(!baseArrow.gameObject.activeSelf)
				baseArrow.gameObject.SetActive(true);
		} else if(baseArrow.gameObject.activeSelf)
			baseArrow.gameObject.SetActive(false);

		if(paramScr.allive) 
		{
			if(aimTarget)
			{
				// Distance is measured before the lerp step, so the aim only ends once the target
				// had already come within 0.1 units.
				float dist = Vector3.Distance(aimTarget.position, aimPoint);

				aimTarget.position = Vector3.Lerp(aimTarget.position, 
					aimPoint, Time.deltaTime * rotSpeed);
				body.LookAt(aimTarget);
				body.rotation = Quaternion.Euler(0, body.eulerAngles.y, 0);
				head.LookAt(aimTarget);
				head.localRotation = Quaternion.Euler(head.localEulerAngles.x, 0, 0);

				if(dist < 0.1f)
				{
					// Copies the aimed angles into rotation so the free-look lerp continues from
					// where the aim ended.
					rotation = new Vector2(head.localEulerAngles.x, body.eulerAngles.y);

					if(weapMng.weapState == "Ready")
						weapMng.weapState = "Fire";

					// Clearing the target hands control back to the free-look branch below.
					aimTarget = null;
				}

			} else {
				
				body.rotation = Quaternion.Lerp(body.rotation, Quaternion.Euler(0, rotation.y, 0), 
					Time.deltaTime * rotSpeed);
				head.localRotation = Quaternion.Lerp(head.localRotation, Quaternion.Euler(rotation.x, 0, 0), 
					Time.deltaTime * rotSpeed);
			}

			if(Physics.Raycast(transform.position, Vector3.down, out hit, 0.5f)  
				&& Time.time > timer) 
			{
				if(hit.collider.tag == "Ladder") 
				 {
					  // The weapon switch and flag change happen only when stepping on or off a
					  // ladder, not on every frame.
					  if(!weapMng.ladderState)
					  {
						  weapMng.ChangeWeaponType(0);
						  weapMng.ladderState = true;
					  }
				 } else if(weapMng.ladderState) {
					 weapMng.ChangeWeaponType(0);
					 weapMng.ladderState = false;
				 }

				  grounded = true;
				  bug = false;

			} else  {
				grounded = false;
				weapMng.ladderState = false;

				if(moveState != "Fly")
				{
					// Runs on every airborne frame while not in Fly, so several timers may be
					// pending at once.
					StartCoroutine("ResetGrounded");
				}
			}

			if(grounded || weapMng.ladderState || bug) 
			{	
				// A jump needs no ceiling within 3 units above the head and condition above 30,
				// else it falls back to Idle.
				if(moveState == "Jump" && !Physics.Raycast(head.position, 
					Vector3.up, 3)) 
				{
					if(paramScr.curCondition > 30) 
					{ 
						moveState = "Fly"; 
						grounded = false;
						bug = false;
						// Negative means upward; with jumpForce 12 on land the player starts
						// rising at 12 units per second.
						vertSpeed = -jumpForce * waterKoef;
						timer = Time.time + 0.1f;
					} else
						 moveState = "Idle";


				} else  if(moveState == "Run" && moveSpeed != runSpeed) 
				{
					if(paramScr.curCondition > 30) moveSpeed = runSpeed;
					else moveState = "Walk";


				} else if(moveState == "Walk" && moveSpeed != walkSpeed) 
				{
					// Both lower branches give failingSpeed, so any condition of 20 or less walks
					// at failingSpeed.
					if(paramScr.curCondition > 20) moveSpeed = walkSpeed;
					else if(paramScr.curCondition > 10 
						&& moveSpeed != failingSpeed) moveSpeed = failingSpeed;
					else moveSpeed = failingSpeed;

				} else if(moveState == "Back" && moveSpeed != -backSpeed) 
				{
					if(paramScr.curCondition > 20) moveSpeed = -backSpeed;
					else if(paramScr.curCondition > 10 
						&& moveSpeed != -failingSpeed) moveSpeed = -failingSpeed;
					else moveSpeed = -failingSpeed;

				} else if(moveState == "Idle" && moveSpeed != 0) moveSpeed = 0;
			}

			// Vertical speed eases toward gravity, turning the upward jump speed into a fall.
			vertSpeed = Mathf.Lerp(vertSpeed, gravity * waterKoef, Time.deltaTime);
			horSpeed = Mathf.Lerp(horSpeed, moveSpeed * waterKoef, Time.deltaTime * moveBoost);

			if(mover.enabled)
				mover.Move((transform.forward * horSpeed + 
					Vector3.down * vertSpeed) * Time.deltaTime);

			// Backward movement is negative, so it never exceeds walkSpeed and gets pitch 1.25.
			if(moveSpeed == 0) steepSound.pitch = 0;
			else if(waterKoef != 1) steepSound.pitch = 0.75f;
			else if(moveSpeed > walkSpeed) steepSound.pitch = 1.75f;
			else steepSound.pitch = 1.25f;

			if(!steepSound.isPlaying && moveState != "Idle" && grounded) 
			{
				steepSound.clip = steeps[Random.Range(0, steeps.Length)];
				steepSound.Play();
			}
		}
		
	}

	void OnTriggerStay(Collider hit)
	{
		if(hit.tag == "Water" && guiMng.plrParam.allive)
		{
			// Set again on every physics step the trigger is touched, since FixedUpdate resets it
			// to 1 before trigger callbacks run.
			waterKoef = waterSpeed;
			if(!swamper.activeSelf) 
			{
				inWater = true;
				swamper.SetActive(true);
				swamperCtrl.StartCoroutine("SwamperStart");
			}
		}
	}

	void OnTriggerExit(Collider hit)
	{
		// Only clears the flag; the speed returns to normal through the FixedUpdate reset.
		if(hit.tag == "Water" && inWater)
		{
			inWater = false;
		}
	}

	void FixedUpdate()
	{
		waterKoef = 1;
	}

	IEnumerator ResetGrounded() 
	{
		yield return new WaitForSeconds(1);

		// If the player landed within the second, nothing changes.
		if(!grounded) bug = true;
	}
}
