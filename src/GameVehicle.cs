/*
 * Holds one vehicle's stats, where Damage works as remaining health counting down from 1. Each
 * frame it tilts the body with steering and shows trails only while moving forward. DoDamage,
 * reached by message, lowers that health unless a Shield child exists, and announces the vehicle's
 * death.
 */
using UnityEngine;

public class GameVehicle : MonoBehaviour {

    public float Strength = 1.0f;
    public float Defence = 1.0f;
    public float Handling = 1.0f;
    public float Speed = 1.0f;
    public float Damage = 1.0f;
    CarControl carControl;
    public float IsDamaged = 0.0f;
    public float immuneToOilUntil = 0.0f;
    Transform body;
    public bool UseTilt = false;
    float tilt;
    TrailRenderer[] trails;
	// Use this for initialization
	void Start () {
        carControl = GetComponent<CarControl>();
        trails = gameObject.GetComponentsInChildren<TrailRenderer>();
        gameObject.AddComponent<DamageVisual>();
        body = gameObject.transform.Find("Body");
	}
	
	// Update is called once per frame
	void Update () {

        if (UseTilt)
        {
            // Steering feeds a decaying sum: with steerInput held at 1 the tilt settles near -27
            // degrees, where t = 0.9 * (t - 3).
            tilt -= carControl.steerInput * 3.0f;
            tilt *= 0.9f;


            Quaternion q = body.localRotation;

            body.localRotation = Quaternion.Euler(q.eulerAngles.x, q.eulerAngles.y, tilt);
        }

        bool trailOn = carControl.trueforwardSpeed > 0.0f;

        foreach (TrailRenderer t in trails)
        {
            t.enabled = trailOn;
        }

	}

    void DoDamage(DamageInfo info)
    {
        Shield shield = gameObject.GetComponentInChildren<Shield>();

        if (shield == null)
        {
            // Defence scales the hit, and IsDamaged holds the time until which the vehicle counts
            // as recently hit.
            Damage -= info.damage * Defence;
            IsDamaged = Time.time + 3.0f;

            if (Damage<0.0f)
            {
                GameObject.FindGameObjectWithTag("GameController").
                    BroadcastMessage("DoDead", this);
                BroadcastMessage("DoDead");


            }
        }

    }


}
