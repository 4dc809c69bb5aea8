/*
 * Loads Intro2 one second before the first movie texture ends.
 */
using UnityEngine;

public class IntroAnimationEndContinue : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Invoke("Skip", GetComponent<MoviePlay>().textures[0].duration - 1); 
	}
	
	void Skip() {
		Application.LoadLevel("Intro2"); 
	}
}
