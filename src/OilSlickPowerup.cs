/*
 * Holds an unused oil slick on a car; for the player it polls Space or Fire1 sixty times a second,
 * and Trigger spawns the slick under the car once and then removes this pickup object.
 */
using UnityEngine;

public class OilSlickPowerup : MonoBehaviour {

	public GameObject oilSlick;
	bool isTriggered = false;
	// Use this for initialization
	void Start () {
		if(transform.parent.tag=="Player"){
			InvokeRepeating("InputPoll", 0.01f, 1f/60f);
		}	
	}
	void InputPoll(){
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Fire1")){
			Trigger();	
		}
	}
	public void Trigger(){
		if(!isTriggered){
			isTriggered = true;
			GameObject slick = (GameObject)Instantiate(oilSlick);
			slick.transform.parent = transform.parent;
			slick.transform.localPosition = Vector3.zero;
			slick.transform.localRotation = Quaternion.identity;
			Destroy(gameObject);
		}
	}
}
