using UnityEngine;

/// <summary>
/// Destroys this marker's object when it receives a DoDead message.
/// </summary>
public class MiniMapMarker : MonoBehaviour {
	
	void DoDead() {
		Destroy(gameObject);
	}
}
