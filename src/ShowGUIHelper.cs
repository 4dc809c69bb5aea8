/*
 * Shows the helper sprite while something is inside this trigger and hides it when it leaves.
 */
using UnityEngine;

public class ShowGUIHelper : MonoBehaviour {
	public UISprite helper;
	
	void OnTriggerEnter() {
		helper.gameObject.SetActive(true);
	}
	
	void OnTriggerExit() {
		helper.gameObject.SetActive(false);
	}
}
