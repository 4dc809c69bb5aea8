using UnityEngine;

/// <summary>
/// On click, plays the Blocker cover and waits one second. It then moves CharacterData to the next
/// level and loads Map, or GameOver once the level reaches 7 (after level 6).
/// </summary>
public class ResultsNextLevel : MonoBehaviour {
	Blocker blocker;
	// Use this for initialization
	void Start () {
		blocker = GameObject.FindGameObjectWithTag("GameController").GetComponentInChildren<Blocker>();
	}
	
	void OnClick() {
		blocker.playOut();
		
		Invoke("OnInvoke",1);
	}
	
	void OnInvoke() {
		CharacterData.currLevel++;
		if (CharacterData.currLevel == 7)
			Application.LoadLevel("GameOver");
		else 
			Application.LoadLevel("Map");
	}
}
