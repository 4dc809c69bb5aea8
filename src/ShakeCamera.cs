using UnityEngine;

public class ShakeCamera : MonoBehaviour {
 
	private Vector3  originPosition;
	private Quaternion originRotation;
	private float shake_decay;
	private float shake_intensity;
	
	void Start () {
		originRotation = transform.rotation;
	}
	
	void Update () {
		// Intensity falls .03 per frame from 1.01, so a shake lasts 34 frames.
		if (shake_intensity > 0){
			// Offsets build on the previous frame's shaken position, not on a stored rest
			// position.
			originPosition = transform.position;
			transform.position = originPosition + (Random.insideUnitSphere * shake_intensity);
			originRotation = transform.rotation;
			// Each quaternion component moves by at most .02 times the current intensity.
			originRotation.x += Random.Range(-shake_intensity,shake_intensity) * .02f;
			originRotation.y += Random.Range(-shake_intensity,shake_intensity) * .02f;
			originRotation.z += Random.Range(-shake_intensity,shake_intensity) * .02f;
			originRotation.w += Random.Range(-shake_intensity,shake_intensity) * .02f;
			transform.rotation = originRotation;
			shake_intensity -= shake_decay;
		}
	}
	public void Shake(){
		shake_intensity = 1.01f;
		shake_decay = 0.03f;
	}
}
