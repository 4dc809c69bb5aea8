/*
 * Fires homing missiles from a vehicle. On the player's vehicle, releasing Space or Fire1 picks
 * the nearest AI car within 30 degrees of forward and fires. Otherwise Trigger and
 * AquirePlayerTarget are the entry points, with Player cached in Start. FireMissile spawns a
 * missile steered by MissileAcceleration, then destroys this launcher once its shots are spent or
 * re-runs Start to resume polling.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    public GameObject MinePrefab;
    public AudioClip DeployMineSFX;
    public AudioClip AIDeploySFX;
    GameObject Player;
    GameObject car;
    Explosive exp;
    bool isTriggered = false;
    public int shots = 2;
    public Transform target;
    // Use this for initialization
    void Start()
    {
        car = transform.parent.gameObject;
        if (transform.parent.tag == "Player")
        {
            // The 1 s delay also acts as the pause between shots, because FireMissile re-runs
            // Start.
            InvokeRepeating("InputPoll", 1, 1.0f / 120.0f);
        }
        else
        {
            Player = GameObject.FindGameObjectWithTag("Player");

        }
    }

    void InputPoll()
    {
        if (Input.GetKeyUp(KeyCode.Space)|| Input.GetButtonUp("Fire1"))
        {
            // Keeps a target only if it is named "Target"; anything else is replaced by the
            // nearest AI in the cone, or null.
            if (target == null || target.name != "Target")
            {
                target = AquireAITarget();
            }

            Trigger();
        }
    }

    public void Trigger()
    {
        if (!isTriggered)
        {
          
            isTriggered = true;
            FireMissile();
        }
    }
    public Transform AquirePlayerTarget()
    {
        // Cos(PI/6) is about 0.866, so the dot test accepts directions within 30 degrees of
        // forward.
        float minAngle = Mathf.Cos(Mathf.PI / 6.0f);
        Vector3 direction = (Player.transform.position - transform.position).normalized;

        if (Vector3.Dot(transform.forward, direction) > minAngle)
        {
            return Player.transform;
        }
        return null;

    }
    Transform AquireAITarget()
    {
        System.Collections.Generic.List<AI> cars = new System.Collections.Generic.List<AI>();

        Transform target = null;

        foreach (AI ai in GameObject.FindGameObjectWithTag("Cars").GetComponentsInChildren<AI>())
        {
            float minAngle = Mathf.Cos(Mathf.PI / 6.0f);
            Vector3 direction = (ai.transform.position - transform.position).normalized;

            if (Vector3.Dot(transform.forward, direction) > minAngle)
            {
                cars.Add(ai);
            }

        }

        float closest = float.MaxValue;
        foreach (AI ai in cars)
        {
            float dist = Vector3.Distance(ai.transform.position, transform.position);
            if (dist < closest)
            {
                closest = dist;
                target = ai.transform;
            }
        }
        return target;
    }
    void FireMissile()
    {
        // AIDeploySFX plays only when the target is the player.
        if (target == null || target.gameObject.tag != "Player")
        {
            audio.PlayOneShot(DeployMineSFX);
        }
        else
        {
            audio.PlayOneShot(AIDeploySFX);
        }

        GameObject item = (GameObject)GameObject.Instantiate(MinePrefab);
        item.transform.parent = transform;
        item.transform.localPosition = new Vector3(0, 0, 6);

        item.transform.localRotation = Quaternion.identity;
        exp = item.GetComponentInChildren<Explosive>();
        exp.CollideAll = true;
        MissileAcceleration ma = item.AddComponent<MissileAcceleration>();
        item.GetComponent<Rigidbody>().isKinematic = false;
        item.GetComponent<Rigidbody>().useGravity = true;
        item.GetComponent<Collider>().enabled = true;
        item.transform.parent = null;
        item.SetActive(true);
        if (target != null)
        {

            // Aims from the car, not the launcher, toward the target's position at firing time.
            ma.Direction = (target.transform.position - car.transform.position).normalized;
        }
        else
        {

            Debug.Log("no target");
            ma.Direction = transform.forward;
        }

        // Starts at 1.5 times the car's speed, so a car at 20 units/s launches it at 30, plus an
        // upward push.
        item.GetComponent<Rigidbody>().velocity = ma.Direction * car.rigidbody.velocity.magnitude*1.5f;
        item.GetComponent<Rigidbody>().AddForce(Vector3.up * 400.0f);
        isTriggered = false;
        // Post-decrement: with shots = 2 the checks see 2 and 1 and keep firing, then see 0 and
        // destroy, so three missiles fire.
        if (shots-- <= 0)
        {
            CancelInvoke();
            Destroy(this.gameObject);
        }
        else
        {
            CancelInvoke();
            Start();
        }
    }
}
