/*
 * Spins this object each frame by RotationDirection degrees about each axis.
 */
using UnityEngine; using System.Collections;

public class Rotate : MonoBehaviour {
	
	public Vector3 RotationDirection;
	
	
	void Update () {
		transform.Rotate(RotationDirection);
	}
}
