/*
 * Pushes a missile along Direction with a constant force each physics step. Whenever the ground
 * below is closer than 1.25 units it lifts the missile by 1.25, so the missile skims above the
 * surface.
 */
using UnityEngine;

public class MissileAcceleration : MonoBehaviour {

    public Vector3 Direction;
    Vector3 SlightlyUp = new Vector3(0.0f,10.0f,0.0f);

    void FixedUpdate()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100.0f))
        {
            if (hit.distance < 1.25f)
            {
                Vector3 v = transform.position;
                v.y += 1.25f;
                transform.position = v;
            }
        }
           gameObject.GetComponent<Rigidbody>().AddForce(Direction * 200);
        
    }

}
