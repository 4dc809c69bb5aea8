using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Keeps a wall moving on its own. It sinks by height over one second and stays down on layer 0 for
/// 10 to 15 seconds. Then it rises back to its start position on the walls layer for 5 to 10
/// seconds. Start saves that position before the first hide.
/// </summary>
public class RiddlerWallMover : MonoBehaviour {
	public float height;
	private Vector3 defPos ;
	Tweener tween;
	// Use this for initialization
	void Start () {
		defPos = transform.localPosition;
		hide();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void hide() {
		gameObject.layer = 0;
		Vector3 pos = defPos;
		pos.y -= height;
		tween = HOTween.To(transform, 1,"localPosition", pos);
		Invoke("show", Random.Range(10f,15f));
	}

	void show() {
		gameObject.layer = LayerMask.NameToLayer("walls");
		tween = HOTween.To(transform, 1,"localPosition", defPos);
		Invoke("hide", Random.Range(5f,10f));
	}
}
