/*
 * Shows a GameTimer's time on a label, refreshed once a second starting one second after Start;
 * GameOver pauses the timer and stores its total in CharacterData.currentTime.
 */
using UnityEngine;

public class Clock : MonoBehaviour {
	public UILabel label;
	private GameTimer gameTimer;
	private float endTime;
	private int lastTime;
	private int cTime;

	// Use this for initialization
	void Start () {
		gameTimer = new GameTimer();
		InvokeRepeating ("UpdateTime", 1, 1);
	}
	
	void UpdateTime () {
		label.text = gameTimer.getTimeAsString(":", true, true);
	}

	public void StartGame(){
		gameTimer.start(-1f);
	}

	public void GameOver(){
		gameTimer.pause();
		CharacterData.currentTime = gameTimer.totalTime;
	}
}
