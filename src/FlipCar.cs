/*
 * Checks once a second, starting after 10 seconds, whether this car is tipped or stuck. If so, it
 * tries to set the car upright.
 */
using UnityEngine;

public class FlipCar : MonoBehaviour {
	private void Start() {
		InvokeRepeating("Monitor", 10, 1);
		control = gameObject.GetComponent<CarControl>();
		isPlayer = control.tag == "Player";
		Debug.LogError(isPlayer);
	}      

	public Vector3 lastPosition;
	private CarControl control;
	private bool isPlayer = false;

	private void MonitorStart () {
		if (control.handbrakeInput == 0){
			CancelInvoke();
			InvokeRepeating("Monitor", 1, 1);
		}
	}

	private void Monitor() {
		float roll = transform.localEulerAngles.z ;
		// Maps the roll angle to -180..180 before taking its size, so 300 degrees counts as 60 and
		// does not trigger a flip.
		if (roll > 180) 
			roll -= 360;
		roll = Mathf.Abs(roll);
		if (roll > 60)
			flipCar();

		// Moving under one unit since the last check counts as stuck.
		if (Vector3.Distance(lastPosition, transform.position) < 1){
			flipCar();
		}

		lastPosition = transform.position;
	}

	private void flipCar() {
		float counterForce = Mathf.Abs(Vector3.Dot(rigidbody.angularVelocity, rigidbody.velocity));
		// The reset runs only when the dot product of angular and linear velocity is near zero. It
		// then keeps the car's heading, clears pitch and roll, lifts and shifts it by 1.6, and
		// gives it a small push.
		if (counterForce < 0.01f) {
			rigidbody.velocity = new Vector3(1,2,0);
			rigidbody.angularVelocity = Vector3.zero;
			transform.localEulerAngles =  new Vector3(0, transform.localEulerAngles.y, 0);
			transform.position += new Vector3(1.6f, 1.6f, 0);
		}
	}
}
