/*
 * Plays the current character's movie on this renderer, chosen from the MoviePlay list on the same
 * object.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	// Use this for initialization
	void Start () {
		renderer.material.mainTexture = gameObject.GetComponent<MoviePlay>().textures[CharacterData.currCharacter];
	}	
}
