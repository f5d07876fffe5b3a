/*
 * While an object on layer 12 is within the sphere trigger, calls the GUI manager's laptop action
 * and opens the laptop menu on F. Moving past the trigger radius plus its capsule radius plus 0.1
 * calls CloseActionLaptop.
 */
using UnityEngine;

public class LaptopControl : MonoBehaviour 
{
	public GuiManager guiMng;
	public float actionRadius = 1.5f;
	
	private SphereCollider thisCol;
	private Transform plrTrf;
	private CharacterController plrCc;
	private float plrDistance;
	private bool laptopAction = false;

	void Start () 
	{
		thisCol = GetComponent<SphereCollider>();
		thisCol.radius = actionRadius;
	}
	
	void OnTriggerStay(Collider hit) 
	{
		if(hit.gameObject.layer == 12 && !laptopAction)
		{
			guiMng.OpenActionLaptop();
			plrTrf = hit.transform;
			plrCc = hit.GetComponent<CharacterController>();
			laptopAction = true;
		}
	}

	void Update ()
	{
		if(laptopAction)
		{
			Vector3 tempPos = new Vector3(plrTrf.position.x, transform.position.y, plrTrf.position.z);
			plrDistance = Vector3.Distance(transform.position, tempPos);
			// With radius 1.5 and a 0.5 capsule, this happens beyond 2.1 units horizontally.
			if(plrDistance > thisCol.radius + plrCc.radius + 0.1f)
			{
				guiMng.CloseActionLaptop();
				laptopAction = false;
			}
			if(Input.GetKeyDown("f"))
			{
				guiMng.OpenLaptopMenu();
			}
		}
	}
}
