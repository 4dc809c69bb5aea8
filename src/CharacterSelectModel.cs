/*
 * Turns car prefabs into display-only models. It adds a slow Rotate to each one and removes its
 * physics, driving, AI, sound and vehicle components. show leaves active only the model at the
 * given index, and an index outside the array hides them all.
 */
using UnityEngine;

public class CharacterSelectModel : MonoBehaviour {
	public GameObject[] models;
	// Use this for initialization
	void Start () {
		for(int i =0; i< models.Length; i++) {
			models[i].AddComponent<Rotate>().RotationDirection = new Vector3(0,.2f,0);
			Destroy(models[i].GetComponent<Rigidbody>());
			Destroy(models[i].GetComponent<CarControl>());
			Destroy(models[i].GetComponent<CarVisuals>());
			Destroy(models[i].GetComponent<AI>());
			CarAntiRollBar[] cs =  models[i].GetComponents<CarAntiRollBar>();
			foreach(CarAntiRollBar c in cs)
				Destroy(c);
			
			WheelCollider[] wcs = models[i].GetComponentsInChildren<WheelCollider>();
			foreach(WheelCollider wc in wcs)
				Destroy(wc);
				
			Destroy(models[i].GetComponent<CarSound>());
			Destroy(models[i].GetComponent<CarSettings>());
			Destroy(models[i].GetComponent<GameVehicle>());
			
		}
	}
	
	public void show(int index) {
		for(int i =0; i< models.Length; i++) {
			models[i].SetActive(i == index);
		}
	}
}
