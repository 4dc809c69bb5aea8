/*
 * Explodes on hitting a car, or anything when CollideAll is set. It sends 0.25 DoDamage to
 * whatever it hit, spawns explodePrefab, and pushes every rigidbody under Cars with a force of
 * 1,500,000 within a radius of 5 before destroying itself.
 */
using UnityEngine;

public class Explosive : MonoBehaviour {

	public GameObject explodePrefab;
	public bool CollideAll;
	int carsLayer;
	GameObject cars;

	// Use this for initialization
	void Awake () {
		this.carsLayer = LayerMask.NameToLayer ("cars");
		this.cars = GameObject.FindGameObjectWithTag("Cars");
	}
	
	void OnCollisionEnter (Collision collision) {
		GameObject other = collision.gameObject;
		if (CollideAll || other.layer == carsLayer) {
			Debug.Log("Explode on :"+ other.name);

			DamageInfo info = new DamageInfo ();
			info.damage = 0.25f;
			other.SendMessage ("DoDamage", info, SendMessageOptions.DontRequireReceiver);
			this.explode ();
		}
	}

	void explode(){
		Instantiate(explodePrefab, transform.position, Quaternion.identity);
		
		Rigidbody[] rigidbodies = this.cars.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody b in rigidbodies) {
			b.AddExplosionForce(1500000, this.transform.position, 5f);			
		}
		Destroy(this.gameObject);

	}
}
