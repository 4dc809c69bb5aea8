/*
 * Runs one level-select button for the current character. The level is locked when its index is
 * above that character's maxLevel in PlayerPrefs. The button shows the portrait and colour of that
 * level's opponent from LevelSetup.LevelBaddie. It also shows the stars saved under keys built
 * from star number, level and character. The first click selects the level for all sibling
 * buttons, and a click on the selected level loads the Training-tagged scene.
 */
using UnityEngine;

public class CharacterButtonMap : MonoBehaviour {
	public static CharacterButton selectedButton;
	public int index;
	public bool locked;
	public bool selected;
	public UISprite background;
	public UISprite lockedSprite;
	public UISprite selectedSprite;
	public UISprite star1;
	public UISprite star2;
	public UISprite star3;
	
	GameVehicle gv;
	Stats stats;
	MoviePlay moviePlay;
	int starNum;
	int starAwardType = 0;
	Color[] starTints = new Color[] { new Color(40/255f,255/255f,0/255f), new Color(4/255f,250/255f,255/255f), new Color(255/255f,255/255f,255/255f) };

	float flash = 0.5f;
	
	void Start() {
		//set the lock state and then pluck the stats out the given index in the data
		if (!PlayerPrefs.HasKey("maxLevel" + CharacterData.currCharacter)) {
			// A new character gets maxLevel 0, so level 0 is always open.
			PlayerPrefs.SetInt("maxLevel" + CharacterData.currCharacter, 0);
		}
		int maxLevel = PlayerPrefs.GetInt("maxLevel" + CharacterData.currCharacter);
		Debug.Log("Max level" + maxLevel);
		// With maxLevel 2, buttons 0 to 2 are unlocked and 3 upward are locked.
		locked = maxLevel < index;
		
		GetComponent<UIButton>().isEnabled = !locked;
		gv = CharacterData.stats[index];
		lockedSprite.enabled = locked;

		
		ChangeSelected();
		int baddieLvl =  LevelSetup.LevelBaddie(index,CharacterData.currCharacter);
		background.color = CharacterData.IntToCol(CharacterData.cols[baddieLvl]);
		GetComponentInChildren<PortraitSelector>().Show(baddieLvl);

		if (locked)
			GetComponentInChildren<PortraitSelector>().GrayOut(baddieLvl);

		//check for star

		
		star1.color = Color.grey;
		star2.color = Color.grey;
		star3.color = Color.grey;

		starAwardType = 0;
		// Earned stars fill sprites from left to right, and starAwardType only picks the tint. If
		// only star3 is earned, star1's sprite gets the third tint.
		if (PlayerPrefs.HasKey("star1" + index + "_" + CharacterData.currCharacter))
			updateStar(); 

		starAwardType =1;
		if (PlayerPrefs.HasKey("star2" + index + "_" + CharacterData.currCharacter))
			updateStar(); 
		
		starAwardType =2;
		if (PlayerPrefs.HasKey("star3" + index + "_" + CharacterData.currCharacter))
			updateStar(); 
		
		InvokeRepeating("UpdateInvoked", 0.2f, 0.2f);
	}

	void updateStar() {
		UISprite starSprite;
		// starNum goes up on every call, so calls fill star1, star2 and star3 in turn. A fourth
		// call matches no sprite and changes nothing.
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

	void ChangeSelected() {
		selectedSprite.enabled = CharacterData.currLevel == this.index;
	}
	
	void UpdateInvoked() {
		if (CharacterData.currLevel == this.index) {
			selectedSprite.alpha = flash;
			flash += PulseButton.SPEED * Time.deltaTime;
			if (flash > 1.0f) flash = 0.5f;
		}
	}
	
	void OnDoubleClick() {
		GameObject.FindGameObjectWithTag("Training").GetComponent<GotoScene>().OnClick();
	}
	
	void OnClick() {
		
		// The selected sprite is only on for the current level, so clicking an already chosen
		// level acts as a double click.
		if (selectedSprite.enabled) {
			OnDoubleClick();
		}

		if (!locked) {
			CharacterData.currLevel = this.index;
			// The broadcast goes only to this button's parent, so every sibling button re-runs
			// ChangeSelected.
			transform.parent.BroadcastMessage("ChangeSelected");
		}
		
		
	}
	

}
