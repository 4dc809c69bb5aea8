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
			// Offsets are taken from the rest pose that Shake stored, which is put back when the
			// shake ends.
			transform.position = originPosition + (Random.insideUnitSphere * shake_intensity);
			Quaternion rotation = originRotation;
			// Each quaternion component moves by at most .02 times the current intensity.
			rotation.x += Random.Range(-shake_intensity,shake_intensity) * .02f;
			rotation.y += Random.Range(-shake_intensity,shake_intensity) * .02f;
			rotation.z += Random.Range(-shake_intensity,shake_intensity) * .02f;
			rotation.w += Random.Range(-shake_intensity,shake_intensity) * .02f;
			transform.rotation = rotation;
			shake_intensity -= shake_decay;
			if (shake_intensity <= 0){
				transform.position = originPosition;
				transform.rotation = originRotation;
			}
		}
	}
	public void Shake(){
		// A shake already running keeps the rest pose it stored.
		if (shake_intensity <= 0){
			originPosition = transform.position;
			originRotation = transform.rotation;
		}
		shake_intensity = 1.01f;
		shake_decay = 0.03f;
	}
}
