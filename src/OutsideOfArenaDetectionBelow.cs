/*
 * Teleports any object that hits this collider to (0,5,0).
 */
using UnityEngine;

public class OutsideOfArenaDetectionBelow : MonoBehaviour {

	
	void OnCollisionEnter(Collision collision) {
		GameObject obj = collision.gameObject;
		obj.transform.position = new Vector3(0,5,0);
	}
}
