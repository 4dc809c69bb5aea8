/*
 * Runs one character-select button. Start works out its lock state from PlayerPrefs and restores
 * any earlier selection. OnClick records the character in CharacterData, tells every button under
 * GameController to refresh, and updates the stats panel, preview movie and rotating model. A
 * second click on the selected button loads the scene behind the Training-tagged GotoScene.
 */
using UnityEngine;

public class CharacterButton : MonoBehaviour {
	public static CharacterButton selectedButton;
	public int index;
	public bool locked;
	public bool selected;
	public UISprite background;
	public UISprite lockedSprite;
	public UISprite selectedSprite;

	GameVehicle gv;
	Stats stats;
	MoviePlay moviePlay;
	float flash = 0.5f;

	void Start() {
//		top off the cars
		PlayerPrefs.SetInt("unlocked0", -1);
		// Writing these two keys on every start means characters 0 and 1 are never locked.
		PlayerPrefs.SetInt("unlocked1", -1);


//		set the lock state and then pluck the stats out the given index in the data
		locked = !PlayerPrefs.HasKey("unlocked" + index);
		GetComponent<UIButton>().isEnabled = !locked;
		moviePlay = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<MoviePlay>();
		stats = GameObject.FindGameObjectWithTag("GameController").GetComponentInChildren<Stats>();
		gv = CharacterData.stats[index];
		lockedSprite.enabled = locked;

		if (CharacterData.currCharacter == index) {
			// Reset to -1 first so OnClick does not mistake this restore for a second click and
			// change scene.
			CharacterData.currCharacter = -1;
			OnClick();
		}

		background.color = CharacterData.IntToCol(CharacterData.cols[index]);
		GetComponentInChildren<PortraitSelector>().Show(index);
		if (locked)
			GetComponentInChildren<PortraitSelector>().GrayOut(index);

		// The pulse updates every 0.2 seconds, but it only shows while this index is the current
		// character.
		InvokeRepeating("UpdateInvoked", 0.2f, 0.2f);
	}

	private void UpdateSelected() {
		selectedSprite.enabled = CharacterData.currCharacter == index;
	}

	void UpdateInvoked() {
		if (CharacterData.currCharacter == this.index) {
			selectedSprite.alpha = flash;
			// The step uses the frame's deltaTime, not the 0.2-second interval. With SPEED 16 and
			// a 0.016 s frame, alpha goes 0.5, 0.756, then past 1 back to 0.5.
			flash += PulseButton.SPEED * Time.deltaTime;
			if (flash > 1.0f) flash = 0.5f;
		}
	}

	void OnDoubleClick() {
		GameObject.FindGameObjectWithTag("Training").GetComponent<GotoScene>().OnClick();
	}

	void OnClick() {

		if (CharacterData.currCharacter == index) {
			OnDoubleClick();
		}

		CharacterData.currCharacter = this.index;
		// Every button under GameController gets UpdateSelected, so only the newly chosen one
		// shows its selected sprite.
		GameObject.FindGameObjectWithTag("GameController").BroadcastMessage("UpdateSelected");
		stats.SetStats((int) gv.Strength, (int) gv.Speed, (int) gv.Handling);
		moviePlay.renderer.material.mainTexture = moviePlay.textures[index];
		moviePlay.textures[index].loop = true;
		moviePlay.textures[index].Play();

		GameObject.FindGameObjectWithTag("Cars").GetComponent<CharacterSelectModel>().show(index);
	}

	void OnHover(bool isOver) {
		if (isOver) {
		}
	}


}
