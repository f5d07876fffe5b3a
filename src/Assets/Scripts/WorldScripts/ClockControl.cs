using UnityEngine;

public class ClockControl : MonoBehaviour 
{
	public Transform sun;
	public float minuteTime = 1f;
	public float fadeSpeed = 1f;
	[HideInInspector] public int hours = 12;
	[HideInInspector] public int minutes = 0;

	private float timer;

	void Start () 
	{
		if(PlayerPrefs.HasKey("GameTimeHours"))
			hours = PlayerPrefs.GetInt("GameTimeHours");
		if(PlayerPrefs.HasKey("GameTimeMinutes"))
			minutes = PlayerPrefs.GetInt("GameTimeMinutes");

		timer = Time.time + minuteTime;
	}

	void Update ()
	{
		//one game minute for every minuteTime seconds of game time
		if(Time.time > timer)
		{
			timer = Time.time + minuteTime;
			minutes += 1;

			if(minutes == 60)
			{
				minutes = 0;
				hours += 1;
			}
			if(hours == 24)
				hours = 0;
		}

		//the sun turns to the angle of the time of day
		float sunAngle = (hours * 60 + minutes) / 1440f * 360f - 90f;
		sun.localRotation = Quaternion.Lerp(sun.localRotation, Quaternion.Euler(sunAngle, 0, 0), Time.deltaTime * fadeSpeed);
	}
}
