using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on a trigger child of a car, with the car as transform.parent. On contact with another
/// car's trigger it damages that car when this car is the faster of the two. A per-car cooldown
/// stops repeated hits within 2 seconds.
/// </summary>
public class Damage : MonoBehaviour {
	const float MIN_IMPACT_VELOCITY_SQRD = 1f;
	const float MAX_IMPACT_VELOCITY = 40.0f;
	
	CarControl thisCar;
	private int IgnoreDamageLayer;
	private int CarsLayer;
	private int BricksLayer;
	private bool isPlayer;

	private GameObject gameController;

	Dictionary<GameObject, float> cooldown = new Dictionary<GameObject, float>();
	
	void Start() {
		this.isPlayer = this.transform.parent.tag == "Player";
		this.gameController = GameObject.FindGameObjectWithTag ("GameController");
		thisCar = transform.parent.GetComponent<CarControl>();
		IgnoreDamageLayer = LayerMask.NameToLayer("IgnoreDamage");
		CarsLayer = LayerMask.NameToLayer("cars");
		BricksLayer = LayerMask.NameToLayer("bricks");
	}

	void OnTriggerEnter(Collider other) {
		bool ignore = false;
		
		// The player car removes any brick it touches one second later.
		if (isPlayer && other.gameObject.layer == BricksLayer) {
			Destroy(other.gameObject, 1f);
		}

		CarControl otherCar = null;
		if (other.gameObject.layer == CarsLayer) {
			otherCar = other.transform.parent.GetComponent<CarControl>();
			// A car's collider may sit one or two levels below its CarControl.
			otherCar = otherCar == null ? other.transform.parent.parent.GetComponent<CarControl>():otherCar;
			// Contacts between two AI cars are ignored; damage needs the player on one side.
			if (!isPlayer && otherCar.tag!="Player") {
				ignore = true;
			}

			if (cooldown.ContainsKey(otherCar.gameObject) && Time.time < cooldown[otherCar.gameObject]) {
				ignore = true;
			}
		} else {
			ignore = true;
		}
		
		if (!ignore)
			calculateDamage(thisCar.gameObject, otherCar.gameObject, other);
	}
	
	void calculateDamage(GameObject fromCar, GameObject toCar, Collider other) {
		cooldown[toCar] = Time.time + 2.0f;
		// The cooldown is set before the speed check, so even a contact that deals no damage
		// blocks the next 2 seconds.
		Vector3 relativeVelocity = fromCar.rigidbody.velocity - toCar.rigidbody.velocity;
		
		float vrms = relativeVelocity.magnitude;
		
		float fromCarVelocity, toCarVelocity, velocityRatio, impactVelocity;
		
		toCarVelocity = toCar.rigidbody.velocity.magnitude;
		fromCarVelocity = fromCar.rigidbody.velocity.magnitude;
		
		velocityRatio = fromCarVelocity > toCarVelocity ? 1 - (toCarVelocity /fromCarVelocity) : fromCarVelocity / toCarVelocity;
		
		impactVelocity = vrms;
		
		// Relative speed over 40 times the attacker's Strength. For example, 20 units/s with
		// Strength 5 gives 20 / 40 * 5 = 2.5.
		impactVelocity /= MAX_IMPACT_VELOCITY;

		// strength factor
		impactVelocity *= fromCar.GetComponent<GameVehicle>().Strength;

		// Only the faster car's trigger deals damage, and only to the other car; the game
		// controller also gets the collider.
		if (fromCarVelocity > toCarVelocity) {

			gameController.BroadcastMessage("DoDamage", new DamageInfo {
					damage = impactVelocity,
					where=toCar.transform,
				 	collider = other
				});
			toCar.SendMessage("DoDamage", new DamageInfo {
				damage = impactVelocity,
				where=toCar.transform
			});
		}
	}

	void OnCollisionEnterx(Collision collision) {
	}

	void calcDamage(Collision collision,GameObject damageFrom, GameObject damageTo){
	}
}
