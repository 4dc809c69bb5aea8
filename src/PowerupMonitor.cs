/*
 * Each frame finds the Player. It lights icons 0 to 3 when Mines, Missile, OilSlickPowerup or
 * Health exists among the player's children, and shows hasPowerIcon when any of them does.
 */
using UnityEngine;

public class PowerupMonitor : MonoBehaviour {
	public UISprite[] icons;
	public UITexture hasPowerIcon;

	void Update () {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		icons[0].enabled = player.GetComponentInChildren<Mines>() != null;
		icons[1].enabled = player.GetComponentInChildren<Missile>() != null;
		icons[2].enabled = player.GetComponentInChildren<OilSlickPowerup>() != null;
		icons[3].enabled = player.GetComponentInChildren<Health>() != null;
		hasPowerIcon.enabled = icons[0].enabled | icons[1].enabled | icons[2].enabled | icons[3].enabled;
	}
}
