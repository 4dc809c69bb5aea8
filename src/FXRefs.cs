/*
 * Holds the damage and wreck particle prefabs and the music clips. On Start it swaps the second
 * AudioSource on the Persist object to game music, and on destroy back to menu music.
 */
using UnityEngine;

public class FXRefs : MonoBehaviour {

	public GameObject DamageParticle;
	public GameObject DeadParticle;
	public AudioClip GameMusic;
	public AudioClip MenuMusic;

	void Start () {
		GameObject persist = GameObject.FindGameObjectWithTag ("Persist");
		if (persist != null) {
			// Needs at least two AudioSources on the Persist object; index 1 is the music channel.
			persist.GetComponents<AudioSource> ()[1].clip = GameMusic;
			persist.GetComponents<AudioSource> ()[1].Play ();
		}
	}

	void OnDestroy () {
		Debug.LogError ("ONDESTORY");
		GameObject persist = GameObject.FindGameObjectWithTag ("Persist");
		if (persist != null) {
			persist.GetComponents<AudioSource> ()[1].clip = MenuMusic;
			persist.GetComponents<AudioSource> ()[1].Play ();
		}
	}
}
