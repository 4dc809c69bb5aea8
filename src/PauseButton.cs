/*
 * Flips Time.timeScale between 0 and 1 on each click. It shows the on sprite while the game runs
 * and the off sprite while it is paused.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	public UISprite on;
	public UISprite off;

	private bool isPaused;

	void Start () {
		toggle();
	}
	
	void toggle() {
	    on.gameObject.SetActive(!isPaused);
		off.gameObject.SetActive(isPaused);
	}

	void OnClick() {
		isPaused = !isPaused;
		Time.timeScale = isPaused ? 0 : 1;
	    toggle();
	}
}
