/*
 * Plays the unlock announcement when RewardMonitor's win has set lastUnlockedIndex. Start waits
 * one second. Init then shows that portrait on the first reward, slides it down 1.3 units and then
 * 2 more with HOTween, and clears the index. A second later, RemoveLock plays the sound and hides
 * the lock sprite.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UnlockMonitor : MonoBehaviour {
	
	public GameObject[] rewards;

	public static int lastUnlockedIndex = -1;
	private int numActiveAwards = 0;
	
	GameVehicle player;
	bool checkFirstDamage = true;
	bool playerNotDamaged = true;
	
	void Start () {
		if(lastUnlockedIndex!=-1){
			Invoke("Init",1f);
		}
	}
	void Init(){
		AddAward(0);
		Invoke("RemoveLock",1f);
		lastUnlockedIndex = -1;
	}
	void RemoveLock(){
		PlaySound();
		rewards[0].GetComponent<CharacterButton>().lockedSprite.enabled = false;
	}
	void AddAward(int index){
		CancelInvoke();
		//display
		rewards[index].GetComponentInChildren<PortraitSelector>().Show (lastUnlockedIndex);
		Vector3 pos = rewards[index].transform.position;
		pos.y-=1.3f;
		HOTween.To(rewards[index].transform, 2f, 
			new TweenParms().Prop("position", pos)
			.Ease(EaseType.EaseOutQuad).Delay(numActiveAwards*1.4f)
		);
		pos.y -= 2;
		HOTween.To(rewards[index].transform, 2f,
			new TweenParms().Prop("position", pos)
			.Ease(EaseType.EaseInQuad).Delay(numActiveAwards*1.4f + 2)
		);
		numActiveAwards++;
		Invoke ("ResetTimer", 1);
	}
	void PlaySound(){
		audio.Play();	
	}
	void ResetTimer(){
		numActiveAwards = 0;
	}
}
