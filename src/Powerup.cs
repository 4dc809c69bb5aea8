/*
 * A pickup that chooses a random powerup type when it wakes unless FixedType is set, and gives
 * that powerup to the car whose collider enters its trigger. AwardPowerup first destroys the item
 * children the car already holds, then instantiates the matching prefab under the car at its local
 * origin. A car is only served when its Damage is above zero. For the player, the pickup's clip
 * plays through the GameController's audio.
 */
using UnityEngine;

public class Powerup : MonoBehaviour {

	public PowerUpType type = PowerUpType.MISSILES;
	
	public enum PowerUpType { HEALTH, SHIELD, MINES, MISSILES, OILSLICK};
	
	public GameObject ShieldPrefab;
	public GameObject MinePrefab;
	public GameObject MissilesPrefab;
	public GameObject OilSlickPrefab;
	public GameObject HealthPrefab;
	public bool FixedType = false;
	
	public GameVehicle Car;
	
	void Awake(){
		System.Array arr = System.Enum.GetValues(typeof(PowerUpType));
		
		if(!FixedType){
			System.Random rand = new System.Random();
			// Next(Length) returns 0 to Length-1, so each of the five types is equally likely.
			type = (PowerUpType)arr.GetValue(rand.Next(arr.Length));
		}
	}
	void OnTriggerEnter(Collider other) {
		// The entering collider may sit one or two levels below the GameVehicle, so the parent is
		// tried first and then the grandparent.
		Car = other.transform.parent.GetComponent<GameVehicle>();
		Car = (Car==null) ?  other.transform.parent.parent.GetComponent<GameVehicle>() : Car;
		//When the car is indestructable, don't pick up powerups!
		if(Car.Damage > 0){
			if (Car.gameObject.tag == "Player"){
				GameObject.FindGameObjectWithTag("GameController").audio.PlayOneShot(audio.clip);
			}
			AwardPowerup();
			// The pickup is destroyed only when awarded, so a car with zero Damage leaves it in
			// place.
			Destroy(gameObject);
		}
		
	}
	/// <summary>
	/// Clears any mines, missiles, oil slick or health the car holds before adding the new one; held
	/// missiles stay when the new one is missiles, so their shots can be reset.
	/// </summary>
	public void AwardPowerup(){
		//Remove old powerup.
		foreach(Mines mine in Car.gameObject.GetComponentsInChildren<Mines>()){
			Destroy(mine.gameObject);
		}
		foreach(Missile missile in Car.gameObject.GetComponentsInChildren<Missile>()){
			if(type != PowerUpType.MISSILES)
				Destroy(missile.gameObject);
		}
		foreach(OilSlickPowerup slick in Car.gameObject.GetComponentsInChildren<OilSlickPowerup>()){
			Destroy(slick.gameObject);
		}
		foreach(Health Health in Car.gameObject.GetComponentsInChildren<Health>()){
			Destroy(Health.gameObject);
		}
		switch(type){
		case PowerUpType.HEALTH:
			GameObject Health_obj =  (GameObject)Instantiate(HealthPrefab);
			Health_obj.transform.parent = Car.transform;
			Health_obj.transform.localPosition = Vector3.zero;
			Health_obj.transform.localRotation = Quaternion.identity;

			break;
		case PowerUpType.SHIELD:
			GameObject shield =  (GameObject)Instantiate(ShieldPrefab);
			shield.transform.parent = Car.transform;
			
			shield.transform.localPosition = Vector3.zero;
			shield.transform.localRotation = Quaternion.identity;
			break;
		case PowerUpType.MINES:
			GameObject mines = (GameObject)Instantiate(MinePrefab);
			mines.transform.parent = Car.transform;
			mines.transform.localPosition = Vector3.zero;
			mines.transform.localRotation = Quaternion.identity;
			break;
		case PowerUpType.MISSILES:
			// Held missiles survived the cleanup above, so the existing launcher is found and
			// refilled instead of duplicated.
			Missile missile = Car.GetComponentInChildren<Missile>();
			//If already has, reset to two shots
			if(missile!=null){
				missile.shots = 2;
			}else{
				GameObject missiles = (GameObject)Instantiate(MissilesPrefab);
				missiles.transform.parent = Car.transform;
				missiles.transform.localPosition = Vector3.zero;
				missiles.transform.localRotation = Quaternion.identity;
			}
			break;
		// Default covers OILSLICK, the only type without its own case.
		default:
			GameObject oilslick = (GameObject)Instantiate(OilSlickPrefab);
			oilslick.transform.parent = Car.transform;
			oilslick.transform.localPosition = Vector3.zero;
			oilslick.transform.localRotation = Quaternion.identity;
			break;
		}
	}
}
