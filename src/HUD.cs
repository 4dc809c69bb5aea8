using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pauses and mutes global audio on Awake. Clicks are routed by the name of the collider hit last,
/// and Flip rights the car that carMain has selected. Every frame the label shows that car's speed
/// and the FPS reading.
/// </summary>
public class HUD : MonoBehaviour {
	public UILabel speed;
	public CarMain carMain;
	public UIButton changeCar;
	public FPS fps;

	// Use this for initialization
	void Awake () {
		AudioListener.pause = true;
		AudioListener.volume = 0;
	}

	private static Dictionary<string,int> an;

	void OnClick() {
		GameObject obj = UICamera.lastHit.collider.gameObject;
		switch(obj.name) {
			case "Flip":
				flipCar();
				break;
		}
	}

	void flipCar() {
		CarControl car = carMain.getSelectedCar();

		car.rigidbody.velocity = new Vector3(1,10,0);
		car.rigidbody.angularVelocity = Vector3.zero;
		// Keeps the car's heading, clears pitch and roll, lifts it 1.6 and sends it upward at 10
		// with no spin.
		car.transform.localEulerAngles =  new Vector3(0, car.transform.localEulerAngles.y, 0);
		car.transform.position += new Vector3(0, 1.6f, 0);
	}

	// Update is called once per frame
	void Update () {
		CarControl car = carMain.getSelectedCar();
		// Only the forward and sideways parts of the velocity count, so falling or jumping does
		// not raise the reading.
		float val = new Vector2(Vector3.Dot(car.rigidbody.velocity,car.transform.forward), Vector3.Dot(car.rigidbody.velocity,car.transform.right)).magnitude;
		// 2.237 converts metres per second to miles per hour, so 10 shows as 22 mph.
		speed.text = string.Format("{0:0.} mph  {1:0.} fps", val * 2.237f, fps.fps);
	}
}
