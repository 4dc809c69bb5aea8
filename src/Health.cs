/*
 * A one-use pickup attached under a vehicle that restores its health to full. The player's copy
 * fires from Space or Fire1, polled at 60 Hz. It flashes the camera's ScreenOverlay from full
 * intensity to zero over a second and removes itself when the tween ends. A non-player copy
 * removes itself at once.
 */
using UnityEngine;
using Holoville.HOTween;

public class Health : MonoBehaviour
{
    public GameObject MinePrefab;
    public AudioClip DeployMineSFX;
    bool isTriggered = false;
    ScreenOverlay overlay;
    // Use this for initialization
    void Start()
    {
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
            // Set first so repeated input while the overlay fades cannot restore health again.
            isTriggered = true;

            audio.PlayOneShot(DeployMineSFX);
            GameVehicle gv = transform.parent.GetComponentInChildren<GameVehicle>();

            gv.Damage = 1.0f;
            gv.gameObject.SendMessage("DamageRestored");

            if (gv.gameObject.tag == "Player")
            {
                overlay = Camera.main.GetComponent<ScreenOverlay>();

                overlay.enabled = true;

                overlay.intensity = 1.0f;
                HOTween.To(overlay, 1.0f, "intensity", 0.0f).ApplyCallback(CallbackType.OnComplete, OnHealthComplete);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }

    }

    void OnHealthComplete()
    {


        Camera.main.GetComponent<ScreenOverlay>().enabled = false;

        Destroy(this.gameObject);

    }


}
