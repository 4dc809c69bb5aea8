/*
 * Keeps the follow camera from clipping through walls. Each LateUpdate it casts a ray from the
 * player toward the camera against the walls layer. On a hit it pulls CamSmoothFollow's distance
 * in at once; with no hit, HOTween eases distance and height back to the CarCameras view values. A
 * second ray cast down the player's local down axis tilts collideAngle while it hits a wall, and
 * otherwise lets it decay.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;


public class CamSmoothFollowNoClip : MonoBehaviour {

	private int WallsLayer;
	private CamSmoothFollow csf;
	private CarCameras cameraControl;
	private Transform player;


	void Init(){

		cameraControl = GameObject.FindGameObjectWithTag ("Player").GetComponent<CarCameras> ();
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	void Awake(){
		// Init runs half a second after Awake, so LateUpdate does nothing until the player has
		// been found.
		Invoke ("Init", 0.5f);
	}
	
	// Use this for initialization
	void Start () {
		HOTween.Init ();
		HOTween.EnableOverwriteManager (true);
		csf = GetComponent<CamSmoothFollow> ();
		WallsLayer = LayerMask.NameToLayer ("walls");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (player != null) {
			Transform cam = Camera.main.transform;
			Ray ray = new Ray (player.position, (cam.position - player.position));
			Debug.DrawRay (ray.origin, ray.direction*100, Color.black, 0.0125f);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, cameraControl.viewDistance * 2.0f, 1 << WallsLayer)) {
				// This reduces to hit.distance - 5.58. For example, viewDistance 20 with a hit at
				// 10 gives newDistance 15.58, so the camera may be at most 4.42 away. Pulling in
				// only ever shortens the current distance.
				float newDistance = cameraControl.viewDistance - (hit.distance) +5.58f;
				newDistance = Mathf.Clamp (newDistance, 0, cameraControl.viewDistance);

				if(csf.distance > cameraControl.viewDistance - newDistance){
					csf.distance = cameraControl.viewDistance - newDistance;
				}
				// Stops any running ease-out so it cannot push the camera back into the wall.
				HOTween.Kill(csf);
			} else {
				HOTween.To (csf, 3.0025f, new TweenParms ().Prop ("distance", cameraControl.viewDistance).Ease(EaseType.EaseOutQuint).Delay(0.7f));
				HOTween.To (csf, 2.0025f, new TweenParms ().Prop ("height", cameraControl.viewHeight).Delay(0.2f));
			}
			if (Physics.Raycast (player.position, -player.transform.up, out hit, cameraControl.viewDistance * 2.0f, 1 << WallsLayer)) {
				float newHeight = cameraControl.viewDistance + (hit.distance)+5.58f;
				newHeight = Mathf.Clamp (newHeight, 0, cameraControl.viewDistance);

				// Steps 5 degrees per frame toward -90 or +90, depending on which way the player
				// is rolled.
				csf.collideAngle =  player.transform.right.y>0?Mathf.Max( -90,csf.collideAngle-5):Mathf.Min( 90,csf.collideAngle+5);
			
			} else {
				// Decays 10 percent per frame back toward 0.
				csf.collideAngle *= 0.9f;
			}
		}
	}
}
