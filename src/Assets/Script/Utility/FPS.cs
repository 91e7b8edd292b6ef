using System;
using UnityEngine;


public class FPS : MonoBehaviour
{
	/// <summary>
	/// str is shown under the FPS reading, so other code can add debug text there.
	/// </summary>
	public static string str = string.Empty;public float updateInterval = 0.5f;DateTime date = DateTime.Now;float accum = 0; // FPS accumulated over the interval
	int frames = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval

	// Use this for initialization
	void Start()
	{
		// Keeps the screen awake and asks for 60 frames a second.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;


		if (!GetComponent<GUIText>())
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}

		GetComponent<GUIText>().color = Color.white;

		timeleft = updateInterval;

		InvokeRepeating("Increment", 1f, 1f);
	}

	void Increment() { date += new TimeSpan(0, 0, 0, 1); }

	// Update is called once per frame
	void LateUpdate()
	{
		timeleft -= Time.deltaTime;
		// Each sample is timeScale / deltaTime. At timeScale 1, a 0.02 s frame adds 50.
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		// Interval ended - update GUI text and 
		if (timeleft<= 0.0F)
		{
			// Shows the mean of the samples every updateInterval (0.5 s by default), then starts a
			// new interval.
			GetComponent<GUIText>().text = "FPS: " + (accum / frames).ToString("f2")+"\n"+str;
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}

	}
}
