/*
 * Pushes each touching body toward the world origin and upward, on contact and on every step
 * after, with force scaled by power.
 */
using UnityEngine;

public class OutsideOfArenaDetectionRooftop : MonoBehaviour {

	public float power = 1000f;
	void OnCollisionEnter(Collision collision) {
		reflect(collision);
	}
 	
	void OnCollisionStay(Collision collision) {
		reflect(collision);
	}
	void reflect(Collision collision){
		 Debug.Log(collision.gameObject.name);
	     Vector3 a = -collision.gameObject.transform.position.normalized;
		 a.y = 1;
		 collision.gameObject.rigidbody.AddForce(a * power);
	}
}
