/*
 * Keeps a single persistent sound object across scene loads. 3 s after SetIn it sets every
 * AudioSource found at that moment to full volume.
 */
using UnityEngine;

public class TransitionSound : MonoBehaviour
{
    void Awake()
    {
        // Counts "Persist"-tagged objects; above one, this object removes itself, otherwise it
        // survives scene loads.
        if (GameObject.FindGameObjectsWithTag("Persist").Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }
    public void SetIn()
    {
        Invoke("playIn", 3.0f );

    }

    public void playIn()
    {
        Debug.Log("playIn");
        foreach (var o in FindObjectsOfType(typeof( AudioSource) ))
        {
            Debug.Log(o);
            (o as AudioSource).volume = 1;
        }
    }

}
