/*
 * Holds movie textures for other scripts to swap in. On start, it loops and plays the movie
 * already set on this renderer.
 */
using UnityEngine;

public class MoviePlay : MonoBehaviour {
	public MovieTexture[] textures;
	
	// Use this for initialization
	void Start () {
		(renderer.material.mainTexture as MovieTexture).loop = true;
		(renderer.material.mainTexture as MovieTexture).Play();
	}
}
