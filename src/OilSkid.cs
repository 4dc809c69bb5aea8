/*
 * Spins a car out for one second: Init must run first to record its normal grip, Skid overrides
 * both grips and twists the body, and Remove restores the grip and destroys this component.
 */
using UnityEngine;

public class OilSkid : MonoBehaviour {
	
	CarControl carControl;
	float def_frontGrip;
	float def_sideGrip;
	public void Init () {
		carControl = gameObject.GetComponent<CarControl>();
		def_frontGrip = carControl.ForwardWheelFriction.grip;
		def_sideGrip = carControl.SidewaysWheelFriction.grip;
	}
	
	public void Skid () {
		// A second skid during a running one restarts the one-second timer.
		CancelInvoke();
		carControl.ForwardWheelFriction.grip = 10;
		carControl.SidewaysWheelFriction.grip = 10;
		rigidbody.AddRelativeTorque(new Vector3(0,100000000000f,0));
		Invoke("Remove",1f);
	}
	public void Remove(){
		carControl.ForwardWheelFriction.grip = def_frontGrip;
		carControl.SidewaysWheelFriction.grip = def_sideGrip;
		Destroy (this);
	}
}
