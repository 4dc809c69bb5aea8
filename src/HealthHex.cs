using UnityEngine;

/// <summary>
/// Shows one car's damage as a row of segments, with the car's portrait and minimap colour. Type -1
/// means the player. Any other type reads LevelSetup.characters[type+1], and this display is
/// destroyed when that slot is -1.
/// </summary>
public class HealthHex : MonoBehaviour {
	public UISprite[] segments;
	public int type;
	
	private float segmentLength;
	private int tint;
	private LevelSetup levelSetup;

	public GameVehicle Car;
	
	void Awake() {
		// Setup runs 0.1 seconds after Awake rather than at once.
		Invoke("Init",0.1f);
	}

	void Init() {
		GetComponentInChildren<PortraitSelector>().Show(LevelSetup.characters[type+1]);

		levelSetup = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelSetup>();
		segmentLength = 1f/segments.Length;

		if (type == - 1) {
			Car = GameObject.FindGameObjectWithTag("Player").GetComponent<GameVehicle>();
			Car.gameObject.GetComponentInChildren<MiniMapMarker>().renderer.material.color = CharacterData.IntToCol(CharacterData.cols[CharacterData.currCharacter]);
	
		} else {

			int c = LevelSetup.characters[type+1];
			if (c == -1) {
				Destroy(gameObject);
			} else {

				Car = levelSetup.Vehicles[c].GetComponent<GameVehicle>();
				Debug.Log(c + "::" + CharacterData.IntToCol(c));	
				Car.gameObject.GetComponentInChildren<MiniMapMarker>().renderer.material.color = CharacterData.IntToCol(CharacterData.cols[c]);
				Debug.Log(Car.name);
			}
		}
	}


	void Update() {
		if (Car != null) {
			// With Damage 0.55 and 6 segments, newVal is 3, so segments 0 to 3 show and segment 3
			// blinks.
			int newVal = (int) (Car.Damage * segments.Length);
			for(int i = 0; i < segments.Length; i++) {
				segments[i].enabled = i < (newVal+1);
				segments[i].color = Color.white;
			}

			if (newVal < segments.Length && newVal > 0) {
				// tint counts 0 to 11 and resets, so the blinking segment is white for six frames
				// and black for six.
				segments[newVal].color = tint > 5 ? Color.black : Color.white;
			}

			if (tint++ > 10) {
				tint = 0;
			}

			if (Car.Damage <= 0) {
				// The loop always keeps segment 0 on, so it is hidden here once Damage reaches
				// zero.
				segments[0].enabled = false;
			}

		}
	}

}
