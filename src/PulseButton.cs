/*
 * Every 0.2 seconds sets this sprite's alpha, which rises by SPEED times the frame time and goes
 * back to 0.5 above 1. The static SPEED also paces the select buttons.
 */
using UnityEngine;

public class PulseButton : MonoBehaviour {
	public static float SPEED = 16f;
	float flash = 0.5f;

	// Use this for initialization
	void Start () {
		InvokeRepeating("UpdateInvoked", 0.2f, 0.2f);
	}

	void UpdateInvoked() {
		GetComponent<UISprite>().alpha = flash;
		flash += PulseButton.SPEED * Time.deltaTime;
		if (flash > 1.0f) flash = 0.5f;
	}
}
