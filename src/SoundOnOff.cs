/*
 * Starts from the global AudioListener pause state, so the icon matches audio that HUD paused.
 * Each click switches pause and volume together.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {
	public UISprite on;
	public UISprite off;
	

	private bool isPaused;

	void Start () {
		isPaused = AudioListener.pause;
		toggle();
	}
	
	void toggle() {
		on.gameObject.SetActive(!isPaused);
		off.gameObject.SetActive(isPaused);
	}

	void OnClick() {
		isPaused = !isPaused;
		AudioListener.pause = isPaused;
		AudioListener.volume = isPaused ? 0 : 1;

		toggle();
	}
}
