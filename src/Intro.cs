/*
 * Runs the opening sequence as a coroutine: it keeps one character and holds every car's
 * handbrake. After that character's time it broadcasts StartGame, hands control to the player and
 * removes itself two seconds later. Escape skips straight to StartGame.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {

    public GameObject[] characters;
    int index;
	// Use this for initialization
    float[] times = {6.8f, 5.0f, 5.0f};
    bool held = true;
	IEnumerator  Start () 
	{
        audio.PlayDelayed(5.8f);

        index = Random.Range(0, 3);
        index = 0;
        for (int a= 0; a <characters.Length; a++)
        {
            if (a != index)
            {
                Destroy(characters[a]);
            }
        }

        Debug.Log(Screen.width);
        Vector3 v = transform.localPosition;
        // Scales the depth by screen width against 960: a 1920-wide screen doubles z.
        v.z *= Screen.width / 960.0f;
        transform.localPosition = v;

        yield return new WaitForSeconds(times[index]);

        GameObject.FindGameObjectWithTag("UIRoot").BroadcastMessage("StartGame");

        held = false;
        CarControl player = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>();
        player.readUserInput = true;

        yield return new WaitForSeconds(2.0f);
        Destroy(gameObject);
	}

    void TriggerSound()
    {
    }

	// Update is called once per frame
	void LateUpdate () 
	{

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject.FindGameObjectWithTag("UIRoot").BroadcastMessage("StartGame");
            Destroy(this.gameObject);
        }
        if (held)
        {
            foreach(var r in GameObject.FindGameObjectWithTag("Cars").GetComponentsInChildren<CarControl>())
            {
                // Reapplied every frame while held so the cars cannot move during the intro.
                r.handbrakeInput = 500;  
            }
        }
	}
}
