/*
 * Each frame, holds every non-player car with its handbrake and aims every missile at Target. When
 * a collider whose parent is tagged Player enters, one second later it enables disabledCollider
 * and destroys its own parent object.
 */
using UnityEngine;

public class TrainingAreaExit : MonoBehaviour {

	public MeshCollider disabledCollider;
	public Transform Target;
	// Use this for initialization
	void Start () {
		disabledCollider.enabled = false;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		foreach(CarControl enemy in GameObject.FindGameObjectWithTag("Cars").GetComponentsInChildren<CarControl>()){
			if(enemy.gameObject.tag!="Player"){
				enemy.handbrakeInput = 500;
			}
		}
		foreach(Missile missile in GameObject.FindGameObjectWithTag("Cars").GetComponentsInChildren<Missile>()){
			missile.target = Target.transform;
		}
	}
	void OnTriggerEnter(Collider other) {
		if(other.transform.parent != null && other.transform.parent.gameObject.tag=="Player"){
			Invoke("Go",1f);
		}
	}
	void Go(){
		disabledCollider.enabled = true;
		Destroy (transform.parent.gameObject);
	}
}
