/*
 * Every SpawnTime seconds, after a random first delay of up to SpawnTime, spawns a pickup at this
 * point unless the last one still exists.
 */
using UnityEngine;

public class PowerupSpawnPoint : MonoBehaviour {

	public GameObject PowerupPrefab;
	public GameObject currentPowerup;
	
	public float SpawnTime = 90f;
	// Use this for initialization
	void Start () {
		InvokeRepeating("CheckAndSpawn",Random.value*SpawnTime,SpawnTime);
	}
	void CheckAndSpawn(){
		// Unity's == null is true for destroyed objects, so a collected pickup frees the slot.
		if(currentPowerup==null){
			currentPowerup = (GameObject)Instantiate(PowerupPrefab);
			currentPowerup.transform.parent = transform;
			currentPowerup.transform.localPosition = Vector3.zero;
		}
	}
}
