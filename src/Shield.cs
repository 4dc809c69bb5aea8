/*
 * Scrolls a texture offset on the shield's renderer at uvAnimationRate per second, and plays
 * ShieldCollisionSound when a DoDamage message arrives.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

	public Vector2 uvAnimationRate = new Vector2( 1.0f, 1.0f );
	public string textureName = "_MainTex";
	public int materialIndex = 0;
	
	private Vector2 uvOffset = Vector2.zero;
	
	public Renderer shieldRenderer;
	public AudioClip ShieldCollisionSound;
	
	void LateUpdate() {
		if(shieldRenderer==null){
			shieldRenderer = GetComponentInChildren<Renderer>();
		}
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		 // The offset keeps advancing while hidden, so scrolling resumes at the advanced position.
		 if (shieldRenderer.enabled){
			 shieldRenderer.materials[materialIndex].SetTextureOffset( textureName, uvOffset );
		 }
	}
	void DoDamage(DamageInfo info){	
		audio.PlayOneShot(ShieldCollisionSound);
	}
}
