/*
 * Randomly switches each listed object on or off, or hides all of them, in coroutines that each
 * finish after one frame.
 */
using UnityEngine;
using System.Collections;

public class AppearShancer : MonoBehaviour
{
	public GameObject[] appearObjects;
	public bool[] appearShance;
	
	private int randomIndex;

	private IEnumerator AppearUfo()
	{
		foreach(GameObject appearObject in appearObjects)
		{
			// The share of true entries sets the odds: {true, false, false} shows an object about
			// one time in three.
			randomIndex = Random.Range(0, appearShance.Length);
			appearObject.SetActive(appearShance[randomIndex]);
		}
		yield return null;
	}
	
	private IEnumerator FadeUfo()
	{
		foreach(GameObject appearObject in appearObjects)
		{
			appearObject.SetActive(false);
		}
		yield return null;
	}
}
