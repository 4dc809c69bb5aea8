/*
 * Keeps a shadow 2.246965 units above its parent every frame, facing straight down and turned to
 * match the parent's heading.
 */
using UnityEngine;

public class BlobShadowController : MonoBehaviour {


	void Update () {
		transform.position = transform.parent.position+(Vector3.up*2.246965f);
		transform.rotation = Quaternion.LookRotation (-Vector3.up, transform.parent.forward); 
		
	}
}
