/*
 * Runs the results screen. Start shows stars already earned, the finish time and the clamped
 * health. After a win, repeating invokes count health into score, then the timer, then award the
 * third star and show the buttons. After a loss, the buttons appear at once.
 */
using UnityEngine;

public class ResultsBox : MonoBehaviour {
	public UILabel Health;
	public UILabel Clock;
	public UISprite star1;
	public UISprite star2;
	public UISprite star3;
	public UIButton[] buttons;

	private int health;
	private GameTimer gameTimer;
	int starNum;
	int starAwardType = 0;
	Color[] starTints = new Color[] { new Color(40/255f,255/255f,0/255f), new Color(4/255f,250/255f,255/255f), new Color(255/255f,255/255f,255/255f) };

	void Start () {
		foreach(UIButton b in buttons)
			b.gameObject.SetActive(false);

		star1.color = Color.grey;
		star2.color = Color.grey;
		star3.color = Color.grey;
		// starAwardType is 0, 1 and 2 for the three checks below, which sets each star's tint. The
		// stars themselves fill from the left.
		if (PlayerPrefs.HasKey("star1" + CharacterData.currLevel + "_" + CharacterData.currCharacter))
			updateStar(); 

		starAwardType++;
		if (PlayerPrefs.HasKey("star2" + CharacterData.currLevel + "_" + CharacterData.currCharacter))
			updateStar(); 

		starAwardType++;
		if (PlayerPrefs.HasKey("star3" + CharacterData.currLevel + "_" + CharacterData.currCharacter))
			updateStar(); 

		gameTimer = new GameTimer();
		gameTimer.start(CharacterData.currentTime);
		gameTimer.pause();

		if (CharacterData.currentHealth < 0)
			CharacterData.currentHealth = 0;

		health = CharacterData.currentHealth;
		updateHealth();

		Clock.text = gameTimer.getTimeAsString(":",true,true);

		if (CharacterData.levelWon) {
			// Each tick is 0.0125 seconds, so 85 health takes about a second to count down.
			InvokeRepeating("UpdateHealthBonus",1.25f, 0.0125f);
		} else {
			foreach(UIButton b in buttons)
					b.gameObject.SetActive(true);
			// After a loss, every button except the first is shown.
			buttons[0].gameObject.SetActive(false);
		}
	}


	void updateHealth() {
		Health.text = health.ToString() + "%";
	}
	
	void UpdateHealthBonus() {

		if (health > 0) {

			// Each health point is worth 1000, so 85 health adds 85000.
			Score.score += 1000;
			health--;
			audio.Play();
			updateHealth();
		} else {

			 // Uses the saved currentHealth, because health has been counted down to 0 by now. 85
			 // earns the first star, but only if it is not already saved.
			 if ( CharacterData.currentHealth >= 80 && !PlayerPrefs.HasKey("star1" + CharacterData.currLevel + "_" + CharacterData.currCharacter)) {
				PlayerPrefs.SetInt("star1" + CharacterData.currLevel + "_" + CharacterData.currCharacter,1);
				starAwardType = 0;
				updateStar();
			}
			// Stops this repeating health count before the timer count starts.
			CancelInvoke();
			InvokeRepeating("UpdateTimeBonus",0.25f, 0.0125f);
		}
	}

	void updateStar() {
		UISprite starSprite;
		// starNum carries on from the stars shown in Start, so a new star fills the next empty
		// sprite.
		switch (starNum++) {
		case 0: starSprite = star1 ;break;
		case 1: starSprite = star2 ;break;
		case 2: starSprite = star3 ;break;
		default: starSprite = null;	break;
		}
		if (starSprite != null) {
			starSprite.color = starTints [starAwardType];
		}
		
	}

	void UpdateTimeBonus() {

		if (gameTimer.totalTime < 120f) {

			// Each tick calls addTime(1,0) and adds 1000 until totalTime reaches 120.
			gameTimer.addTime(1,0);
			Score.score += 1000;
			audio.Play();
			Clock.text = gameTimer.getTimeAsString(":",true,true);
		} else {
			

			 // The second star is judged on the real finish time, currentTime, not the counted-up
			 // clock.
			 if (CharacterData.currentTime <= 60 && !PlayerPrefs.HasKey("star2" + CharacterData.currLevel + "_" + CharacterData.currCharacter)) {
				starAwardType = 1;
				updateStar();
				PlayerPrefs.SetInt("star2" + CharacterData.currLevel + "_" + CharacterData.currCharacter,1);
			}
			CancelInvoke();
			Invoke("FinalStar",1);
		}
	}

	void FinalStar() {
		
		// The target is the level times 100000, so level 3 needs 300000. At level 0 any score
		// passes.
		if (Score.score >= CharacterData.currLevel * 100000 && ! PlayerPrefs.HasKey("star3" + CharacterData.currLevel + "_" + CharacterData.currCharacter)) {
			PlayerPrefs.SetInt("star3" + CharacterData.currLevel + "_" + CharacterData.currCharacter,1);
			starAwardType = 2;
			updateStar();
		}
		
		// Restarts the timer from the real finish time, so the clock shows it again after the
		// bonus count.
		gameTimer.start(CharacterData.currentTime);
		gameTimer.pause();
		
		Clock.text = gameTimer.getTimeAsString(":",true,true);
		
		health = CharacterData.currentHealth;
		updateHealth();
		foreach(UIButton b in buttons)
			b.gameObject.SetActive(true);
	}

}
