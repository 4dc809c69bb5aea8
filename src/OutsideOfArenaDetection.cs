/*
 * Pushes anything touching this collider against its own velocity, scaled by power, on first
 * contact and on every physics step it stays.
 */
using UnityEngine;

public class OutsideOfArenaDetection : MonoBehaviour {

	public float power = 1000f;
	void OnCollisionEnter(Collision collision) {
	    Debug.Log(collision.gameObject.name);
	    collision.gameObject.rigidbody.AddForce(-collision.gameObject.rigidbody.velocity * power);
	}
	 
	 	
	void OnCollisionStay(Collision collision) {
		 Debug.Log(collision.gameObject.name);
	     collision.gameObject.rigidbody.AddForce(-collision.gameObject.rigidbody.velocity * power);
	}
}
