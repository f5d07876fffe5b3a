/*
 * Flies a crow at constant speed, steering toward random points within radius of its start, with
 * occasional scale flaps. Each coroutine waits, does its work, then sets a flag that Update clears
 * before restarting it, so the two run as repeating loops.
 */
using UnityEngine;
using System.Collections;

public class CrowControl : MonoBehaviour 
{
	public Transform crow;
	public float moveSpeed = 2;
	public float rotSpeed = 0.01f;
	public float radius = 100;
	public float delayDir = 20;
	public float delayAnim = 10;
	public float animSum = 5;
	public float animTime = 0.15f;
	
	Vector3 basePos;
	Vector3 newPos;
	bool changeDir;
	bool changeAnim;
	
	void Start () 
	{
		basePos = crow.position;
		StartCoroutine("ChangeDirection");
		StartCoroutine("ChangeAnimation");
	}
	
	void Update () 
	{
		if(changeAnim)
		{	
			changeAnim = false;
			StartCoroutine("ChangeAnimation");
		}
		if(changeDir)
		{	
			changeDir = false;
			StartCoroutine("ChangeDirection");
		}
		// Until the first direction change, newPos is the zero vector, so the crow turns toward
		// the world origin.
		crow.forward = Vector3.Lerp(crow.forward, newPos - crow.position, Time.deltaTime*rotSpeed);
		crow.Translate(Vector3.forward*Time.deltaTime*moveSpeed);
	}
	
	IEnumerator ChangeDirection() // круговая смена направления
	{
		yield return new WaitForSeconds(delayDir);
		Vector2 tempPos = new Vector2(basePos.x, basePos.z);
		tempPos += Random.insideUnitCircle*radius;
		newPos = new Vector3(tempPos.x, basePos.y, tempPos.y);
		changeDir = true;
	}
	
	IEnumerator ChangeAnimation() // анимация движения
	{
		yield return new WaitForSeconds(delayAnim);
		// With animSum 5 the count falls between 2.5 and 7.5, and the int cast turns that into 2
		// to 7 flaps.
		float curSum = animSum + Random.Range(-animSum/2, animSum/2);
		for(int i = 0; i < (int)curSum; i++)
		{		
			crow.localScale = new Vector3(0.3f, 1, 1);
			yield return new WaitForSeconds(animTime);
			crow.localScale = new Vector3(1, 1, 1);
			yield return new WaitForSeconds(animTime);
		}
		changeAnim = true;
	}
}
