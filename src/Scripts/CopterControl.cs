/*
 * Moves the object forward, spinning two rotors and fading its sound by distance to the player,
 * until world z passes 400; then it returns to its start point and deactivates itself.
 */
using UnityEngine;

public class CopterControl : MonoBehaviour
{
	public Transform playerPoint;
	public Transform vintMain;
	public Transform vintRull;
	public AudioSource sound;
	public float moveSpeed = 10;
	public float vintRotSpeed = 100;
	public float soundAttenuation = 0.5f;

	private Vector3 basePosition;
	private float plrDistance;

	private void Start() 
	{
		basePosition = transform.position;
	}

	private void Update() 
	{
		if(transform.position.z < 400)
		{
			transform.Translate(Vector3.forward*moveSpeed*Time.deltaTime);
			vintMain.Rotate(Vector3.down*Time.deltaTime*vintRotSpeed);
			vintRull.Rotate(Vector3.right*Time.deltaTime*vintRotSpeed*5f);
			plrDistance = Vector3.Distance(playerPoint.position, transform.position);
			// At 20 units with attenuation 0.5, volume is 1/(20*0.5) = 0.1.
			sound.volume = 1/(plrDistance*soundAttenuation);
		}else{
			transform.position = basePosition;
			gameObject.SetActive(false);
		}
	}
}
