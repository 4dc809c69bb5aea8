/*
 * Points this object's CamSmoothFollow at the Player-tagged object once, on start.
 */
using UnityEngine;

public class SetMiniMap : MonoBehaviour {

	void Start () {
		GetComponent<CamSmoothFollow>().target = GameObject.FindGameObjectWithTag("Player").transform;
	}
}
