/*
 * Rebuilds a colour-tagged label every frame, with one line for each vehicle under the cars
 * object.
 */
using UnityEngine;

public class CarsStatus : MonoBehaviour {
	public UILabel label;
	public GameObject cars;

	private GameVehicle player;
	private GameVehicle[] vehicles;

	// Use this for initialization
	void Start () {
		vehicles = cars.GetComponentsInChildren<GameVehicle>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<GameVehicle>();
	}
	
	// Update is called once per frame
	void Update () {
		string output = string.Empty;
		foreach(GameVehicle vehicle in vehicles) {
			if (vehicle == player)
				output += "[00ff00]";
			// IsDamaged is compared with the clock: red while it is at or after Time.time,
			// otherwise green for the player and white for others.
			output += vehicle.IsDamaged < Time.time ? (vehicle == player ? "[00ff00]" : "[ffffff]"): "[ff0000]";
			// Damage prints as a percentage with one decimal, right-aligned in 14 characters, so
			// 0.5 shows as 50.0 percent.
			output += string.Format("{1,14:P1} HP,{0} ", vehicle.gameObject.name, vehicle.Damage);
			output += "[-]";
			output += "\n";
		}

		label.text = output;
	}
}
