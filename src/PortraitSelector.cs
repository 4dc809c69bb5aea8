/*
 * Show destroys every portrait except id, so it can only be called once per object. GrayOut
 * switches a portrait to the sprite named with " copy" added.
 */
using UnityEngine;

public class PortraitSelector : MonoBehaviour {
	public UISprite[] portraits;
	
	public void Show(int id) {
		for(int i = 0; i < portraits.Length; i ++) {
			if (i != id) {
				Destroy(portraits[i].gameObject);
			}
		}
	}

	public void GrayOut(int i) {
		portraits[i].spriteName += " copy";
	}
}
