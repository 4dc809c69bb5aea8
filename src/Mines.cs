/*
 * Carries three mines behind a vehicle and drops them one by one once triggered. Start spawns them
 * as hidden, physics-frozen children, queued in order. Trigger, from Space or Fire1 on the
 * player's vehicle, starts DropMine every 0.25 s. Each call frees and launches one mine, and the
 * call that finds the queue empty destroys this object.
 */
using UnityEngine;
using System.Collections;

public class Mines : MonoBehaviour
{
    public GameObject MinePrefab;
    public AudioClip DeployMineSFX;
    System.Collections.Generic.Queue<Explosive> mines = new System.Collections.Generic.Queue<Explosive>();
    bool isTriggered = false;
    // Use this for initialization
    void Start()
    {
        float x = -3;
        for (int n = 0; n < 3; n++)
        {
            GameObject item = (GameObject)GameObject.Instantiate(MinePrefab);
            item.transform.parent = transform;
            // Local x runs -3, 0, 3: a row 3 up and 6 behind the vehicle.
            item.transform.localPosition = new Vector3(x, 3, -6);

            item.transform.localRotation = Quaternion.identity;
            item.GetComponent<Rigidbody>().isKinematic = true;
            item.GetComponent<Collider>().enabled = false;
            mines.Enqueue(item.GetComponentInChildren<Explosive>());
            item.SetActive(false);
            x += 3;
        }
        if (transform.parent.tag == "Player")
        {
            InvokeRepeating("InputPoll", 0.01f, 1.0f / 60.0f);
        }
    }

    void InputPoll()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Fire1"))
        {
            Trigger();
        }
    }

    public void Trigger()
    {
        if (!isTriggered)
        {
            isTriggered = true;
            // Drops happen at 0.1, 0.35 and 0.6 s; the fourth call at 0.85 s finds the queue
            // empty.
            InvokeRepeating("DropMine", 0.1f, 0.25f);
        }
    }
    void DropMine()
    {
        if (mines.Count > 0)
        {
            Explosive exp = mines.Dequeue();
            audio.PlayOneShot(DeployMineSFX);
            GameObject item = exp.gameObject;

            item.GetComponent<Rigidbody>().isKinematic = false;
            item.GetComponent<Collider>().enabled = true;

            // Unparented before activation so the mine stays where it lands instead of following
            // the car.
            item.transform.parent = null;
            item.SetActive(true);
            // Pushes the mine backwards from the car, once it is active so the force takes.
            item.GetComponent<Rigidbody>().AddForce(transform.parent.forward * -100);

        }
        else
        {
            CancelInvoke();
            Destroy(gameObject);
        }
    }
}
