/*
 * Covers the screen with this object scaled up to 70, then shrinks it almost to nothing over one
 * second on start. playOut mutes every audio source, restarts the Persist-tagged object's audio at
 * full volume, and grows the cover back over one second.
 */
using UnityEngine;
using Holoville.HOTween;

public class Blocker : MonoBehaviour {

	int scale = 70;

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(scale, scale, 1);
		HOTween.To(transform, 1, "localScale", new Vector3(0.0001f, 0.0001f, 0.0001f));
	}

	
	public void playOut() {
		foreach (AudioSource s in FindObjectsOfType(typeof(AudioSource)))
			s.volume = 0;

		if (GameObject.FindGameObjectWithTag("Persist") != null) {
			GameObject.FindGameObjectWithTag("Persist").audio.volume = 1.0f;
			GameObject.FindGameObjectWithTag("Persist").audio.Play();
			GameObject.FindGameObjectWithTag("Persist").GetComponent<TransitionSound>().SetIn();
		}

		HOTween.To(transform, 1, "localScale", new Vector3(scale, scale, 1));
	}
}
