/*
 * Opens trading while a player stands by the sphere trigger. The first OnTriggerStay from a
 * collider on layer 12 stores that collider's transform and CharacterController, calls
 * InTraderZone and sets traderAction. From then on, Update measures the flat distance every frame
 * and calls OutTraderZone once the player is beyond the sphere's radius plus the controller's
 * radius plus 0.1; for example, 2 + 0.5 + 0.1 = 2.6.
 */
using UnityEngine;

public class TraderControl : MonoBehaviour 
{
	public GuiManager guiMng;
	public PicupControl[] feedPcpCtrl;
	public PicupControl[] lootPcpCtrl;

	private SphereCollider thisCol;
	private Transform plrTrf;
	private CharacterController plrCc;
	private float plrDistance;
	private bool traderAction = false;

	void Start () 
	{
		thisCol = GetComponent<SphereCollider>();
	}
	
	void OnTriggerStay(Collider hit) 
	{
		if(hit.gameObject.layer == 12 && !traderAction)
		{
			guiMng.InTraderZone();
			plrTrf = hit.transform;
			plrCc = hit.GetComponent<CharacterController>();
			traderAction = true;
		}
	}

	void Update ()
	{
		if(traderAction)
		{
			Vector3 tempPos = new Vector3(plrTrf.position.x, transform.position.y, plrTrf.position.z);
			plrDistance = Vector3.Distance(transform.position, tempPos);
			if(plrDistance > thisCol.radius + plrCc.radius + 0.1f)
			{
				guiMng.OutTraderZone();
				traderAction = false;
			}
			// F opens the menu only while guiMng.openTrader is active.
			if(Input.GetKeyDown("f") && guiMng.openTrader.activeSelf)
			{
				guiMng.OpenTraderMenu();
			}
		}
	}
}
