using UnityEngine;

/// <summary>
/// Counts the time-zero AniEvent calls made while a clip plays in reverse (speed -1). Every second
/// such call resets the count and tells damageVisual to cancel the reverse step.
/// </summary>
public class DamageAnimationController : MonoBehaviour {

	public DamageVisual damageVisual;
	private int loops;

	void AniEvent(AnimationEvent animationEvent){
		if (animationEvent.animationState.speed == -1) {
			Debug.Log ("AniEvent" + animationEvent.animationState.name + ":::" + loops + ":::" + Time.time);
			loops++;
			if (loops == 2) {
				loops = 0;
				damageVisual.CancelRevereseAnimation ();
			}
		}
	}
}
