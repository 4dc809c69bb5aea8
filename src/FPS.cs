using UnityEngine;

public class FPS : MonoBehaviour {
	public float updateInterval = 0.5f;
	public float fps;
		
	/// <summary>
	/// Sums the instant frame rate scaled by time scale, so a paused game reads zero.
	/// </summary>
	float			accum   = 0; // FPS accumulated over the interval
	int				frames  = 0; // Frames drawn over the interval
	float			timeleft; // Left time for current interval

	// Use this for initialization
	void Start(){

		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update(){
		timeleft -= Time.deltaTime;
		accum += Time.deltaTime > 0 ? Time.timeScale /Time.deltaTime : 0;
		++frames;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
		    // Average of the per-frame rates over roughly half a second; two frames at 50 and 70
		    // give 60.
		    fps = accum/frames;

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}	
	}
}
