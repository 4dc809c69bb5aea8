/*
 * Polls the car's rear-left wheel eight times a second, adding skid marks to the shared Oil object
 * while the wheel touches Floor-tagged ground.
 */
using UnityEngine;

public class OilSlick : MonoBehaviour {
	Oil oil;
	int lastSkidId = -1;
	float width = .1f;
	public WheelCollider WheelCol;
	void Start () {
		oil = FindObjectOfType(typeof(Oil)) as Oil;
		transform.parent.gameObject.GetComponent<GameVehicle>().immuneToOilUntil = Time.time+1f;
		WheelCol = transform.parent.gameObject.GetComponent<CarControl>().WheelRL.getWheelCollider();
		InvokeRepeating("UpdateInvoked",.1f,1/8f);
	}
	void UpdateInvoked(){
		WheelHit hit;
		if(WheelCol.GetGroundHit(out hit)){
			if(hit.collider.gameObject.tag == "Floor"){
				lastSkidId = oil.AddSkidMark(hit.point, hit.normal, 100f,(width+1)*10, lastSkidId);
				// Sin keeps width within -1 to 1, so the passed value (width+1)*10 stays between 0
				// and 20; the first mark gets 11.
				width = Mathf.Sin(width+.01f);
			}else{
				lastSkidId = -1;
			}
		}else{
			lastSkidId = -1;
		}
	}
}
