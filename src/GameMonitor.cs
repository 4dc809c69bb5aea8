/*
 * Polls every vehicle under the "Cars" object once a second and ends the level when the player's
 * vehicle, or all the others, run out of health. The end sequence records the result in
 * CharacterData, notifies the UI and tweens the camera out. It then swaps all audio for a win or
 * lose clip and loads the Results scene.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameMonitor : MonoBehaviour {

	public AudioClip WinSound;
	public AudioClip LoseSound;
	GameObject	cars;
	float scoreAtLevelStart;
	// Use this for initialization
	void Start() 
	{
		cars = GameObject.FindGameObjectWithTag("Cars");
		InvokeRepeating ("UpdateInvoked", 1, 1.0f);
		scoreAtLevelStart = Score.score;
	}

	void UpdateInvoked() 
	{
		GameVehicle[] gv = cars.GetComponentsInChildren<GameVehicle> ();


		bool playerLost = false;
		// Counts opponents only: with one Player among four vehicles, 3 must reach zero for a win.
		int vehicleCount = gv.Length -1;
		int dead = 0;
		foreach (GameVehicle g in gv)
			{
			if (g.Damage <= 0.0f)
			{
				// The player's car destroyed is a loss: LoseSound plays and the score is reset.
				if (g.gameObject.tag == "Player") {playerLost = true;} else {dead++;}
				
			}
		}
		
		if (playerLost || (dead == vehicleCount) ) 
		{

			GameObject player = GameObject.FindGameObjectWithTag("Player");
			

			// Cancelled before the Invokes below are scheduled, so it stops the polling without
			// cancelling PlayOut and End.
			CancelInvoke();
			// Truncates toward zero: health 0.379 gives 37.
			CharacterData.currentHealth = (int)(player.GetComponent<GameVehicle>().Damage * 100.0f);
			GameObject.FindGameObjectWithTag("UIRoot").BroadcastMessage("GameOver");

			CamSmoothFollow c = Camera.main.GetComponent<CamSmoothFollow>();

			float oTime = 10.0f;

			HOTween.To(c, oTime, "distance", 100.0f).easeType = EaseType.EaseInOutQuad;

			HOTween.To(c, oTime, "height", 100.0f).easeType = EaseType.EaseInOutQuad;
			HOTween.To(c, oTime/2, "targetHeightRatio", 0.1f).easeType = EaseType.EaseInOutQuad;

			c.heightDamping = 1.0f;
			c.rotationDamping = 1.0f;
			c.velocityDamping = 1.0f;
			Invoke ("PlayOut", 3.5f);
			Invoke ("End", 6.0f);
			CharacterData.levelWon = !playerLost;
			if (playerLost)
			{
				Score.score = scoreAtLevelStart;
			}
			foreach (var o in FindObjectsOfType(typeof( AudioSource) ))
			{
				(o as AudioSource).volume = 0;
			}
			// The mute loop above also zeroed this object's own source, so its volume is restored
			// after it.
			audio.clip = (playerLost) ?  LoseSound : WinSound;
			audio.volume = 1.0f;
			audio.Play();
			if (!playerLost)
			{
				GameObject.FindGameObjectWithTag("GameController").BroadcastMessage("DoWin");
			}
		} 

	}
	void PlayOut()
	{
		GameObject.FindGameObjectWithTag("UIRoot").GetComponentInChildren<Blocker>().playOut();

	}
	void End()
	{
		Application.LoadLevel("Results"); 
	}
} 
