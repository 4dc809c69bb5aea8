/*
 * Forces a win: it sets levelWon, broadcasts DoWin under GameController, and loads Results one
 * second later.
 */
using UnityEngine;

public class DebugWin : MonoBehaviour {

	void OnClick() {
		CharacterData.levelWon = true;
		GameObject.FindGameObjectWithTag("GameController").BroadcastMessage("DoWin");
		Invoke("goon",1);
	}

	void goon() {		
		Application.LoadLevel("Results");
	}
}
