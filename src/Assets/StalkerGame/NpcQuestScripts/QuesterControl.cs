/*
 * Handles a quest-giver zone: a layer 12 collider entering the trigger opens the zone in
 * GuiManager once. Update then tracks horizontal distance to close the zone and opens the quest
 * menu when F is pressed. Start picks the display name for the current language. When hideOrder is
 * set, the name is shown and the object deactivates itself once the menu opens.
 */
using UnityEngine;

public class QuesterControl : MonoBehaviour {
	public bool soundOrder;
	public bool hideOrder;
	public string questerTypeEn;
	public string questerTypeRu;

	public float actionRadius = 1.5f;
	public GuiManager guiMng;

	private SphereCollider thisCol;
	private Transform weapTrf;
	private Transform plrTrf;
	private CharacterController plrCc;
	private string curQuesterType;
	private float plrDistance;
	private bool questerAction;

	void Start(){
		thisCol = GetComponent<SphereCollider>();
		thisCol.radius = actionRadius;
		if(guiMng.curLanguage == CurLanguage.En){
			curQuesterType = questerTypeEn;
		}
		if(guiMng.curLanguage == CurLanguage.Ru){
			curQuesterType = questerTypeRu;
		}
	}
	
	void OnTriggerStay(Collider hit){
		// questerAction makes the zone open once per visit instead of on every stay call.
		if(hit.gameObject.layer == 12 && !questerAction){
			if(hideOrder){
				guiMng.questerType.text = curQuesterType;
				guiMng.InQuesterZone(soundOrder, gameObject);
			}
			else{
				guiMng.InQuesterZone(soundOrder, null);
			}
			plrTrf = hit.transform;
			plrCc = hit.GetComponent<CharacterController>();
			questerAction = true;
		}
	}
	
	void Update(){
		if(questerAction){
			Vector3 plrFlatPos = new Vector3(plrTrf.position.x, transform.position.y, plrTrf.position.z);
			plrDistance = Vector3.Distance(transform.position, plrFlatPos);
			// The exit test ignores height and adds the player's controller radius and a 0.1
			// margin: with radius 1.5 and a 0.5 controller the zone closes beyond 2.1 units.
			if(plrDistance > thisCol.radius + plrCc.radius + 0.1f){
				guiMng.OutQuesterZone(soundOrder);
				questerAction = false;
			}
			if(Input.GetKeyDown("f")){
				guiMng.OpenQuesterMenu();
				if(hideOrder){
					gameObject.SetActive(false);
				}
			}
		}
	}
}
