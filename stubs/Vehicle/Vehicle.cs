// Stand-in for the vehicle physics package: a plain stand-in written from the scripts' calls. It
// holds the car's inputs and settings; it does not drive the car.
using UnityEngine;

[System.Serializable]
public class CarFriction
{
	public float grip = 1f;
}

/// <summary>A wheel of the car; its WheelCollider sits on the same object.</summary>
public class CarWheel : MonoBehaviour
{
	public WheelCollider getWheelCollider() { return GetComponent<WheelCollider>(); }
}

public class CarControl : MonoBehaviour
{
	public float motorInput;
	public float steerInput;
	public float brakeInput;
	public float handbrakeInput;
	public int gearInput;
	public bool readUserInput;
	public float airDrag = 1f;
	public float motorMax = 1f;
	public CarFriction ForwardWheelFriction = new CarFriction();
	public CarFriction SidewaysWheelFriction = new CarFriction();
	public CarWheel WheelRL;

	/// <summary>The body's velocity along its forward.</summary>
	public float trueforwardSpeed
	{
		get { return Vector3.Dot(rigidbody.velocity, transform.forward); }
	}
}

/// <summary>Base of a computer driver: m_CarControl is the CarControl on the same object.</summary>
public class CarExternalInput : MonoBehaviour
{
	protected CarControl m_CarControl
	{
		get { return GetComponent<CarControl>(); }
	}
}

public class CarSettings : MonoBehaviour
{
	public bool externalInput;
}

public class CarCameras : MonoBehaviour
{
	public float viewDistance = 10f;
	public float viewHeight = 3.5f;
}

/// <summary>Places its camera behind and above its target each LateUpdate.</summary>
public class CamSmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	public float velocityDamping = 3f;
	public float targetHeightRatio = 0.5f;
	public float collideAngle;

	void LateUpdate()
	{
		if (target == null) return;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.rotation = Quaternion.LookRotation(target.position - transform.position);
	}
}

public class CarMain : MonoBehaviour
{
	/// <summary>The car that reads user input.</summary>
	public CarControl getSelectedCar()
	{
		foreach (Object o in FindObjectsOfType(typeof(CarControl)))
			if (((CarControl)o).readUserInput) return (CarControl)o;
		return null;
	}
}

public class CarVisuals : MonoBehaviour { }

public class CarAntiRollBar : MonoBehaviour { }

public class CarSound : MonoBehaviour { }
