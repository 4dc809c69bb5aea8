using UnityEngine;

/// <summary>
/// Holds no data or behaviour; Start and Update are both empty.
/// </summary>
public class Wall : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
