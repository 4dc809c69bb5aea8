using UnityEngine;

/// <summary>
/// Loads the named scene. If a Blocker is under GameController, it first plays the Blocker's
/// one-second cover, and the load waits one second to match.
/// </summary>
public class GotoScene : MonoBehaviour {
	public string scene;
	Blocker blocker;
	// Use this for initialization
	void Start () {
		blocker = GameObject.FindGameObjectWithTag("GameController").GetComponentInChildren<Blocker>();
	}
	
	public void OnClick() {
		if (blocker != null) {
			blocker.playOut();
			Invoke("OnInvoke",1f);
		} else {
			OnInvoke();
		}
	}
	
	void OnInvoke() {
		Application.LoadLevel(scene);
	}
}
