using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Shows award sprites by index and records each in PlayerPrefs, so it is shown once per save.
/// </summary>
public class RewardMonitor : MonoBehaviour {
	
	public UISprite[] rewards;
	private int numActiveAwards = 0;
	
	GameVehicle player;
	bool checkFirstDamage = true;
	bool playerNotDamaged = true;
	
	void Start () {
		// The player is looked up .25 seconds after Start, so player is null until then.
		Invoke("Init",.25f);
		for(int i=0;i<rewards.Length;i++){
			rewards[i].enabled = false;
		}
	}
	void Init(){
		player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<GameVehicle>();
	}
	//This gets called when a car gets hit.
	void DoDamage(DamageInfo info){
		GameVehicle target = info.where.GetComponent<GameVehicle>();
		if(target!=player){	
			//if the car hasn't been damaged yet.
			if(checkFirstDamage && player.Damage==1){
				AddAward(0);
			}
			//If was hit in back
			if(info.collider.name!="frontTrigger"){
				AddAward(1);
			}
		}else{
			// Any hit on the player rules out awards 2 and 4 for the rest of the scene.
			playerNotDamaged = false;
		}
		checkFirstDamage = false;
	}
	void DoDead(GameVehicle who){
		if(who!=player){
			//Check to see if player got kill and wasn't damaged before
			if(playerNotDamaged){
				AddAward(2);
			}
		}
		
	}
	
	//This gets called when player wins.
	void DoWin(){
		// The key is per character and a missing key reads as 0; winning level 2 with 2 stored
		// saves 3.
		int unlockedLevel = PlayerPrefs.GetInt("maxLevel"+CharacterData.currCharacter);
		if(unlockedLevel <= CharacterData.currLevel){
			PlayerPrefs.SetInt("maxLevel"+CharacterData.currCharacter,CharacterData.currLevel+1);
		}
		//Not the training level
		if(CharacterData.currLevel>0){
			AddAward(3);
			if(playerNotDamaged){
				AddAward(4);
			}
			//Unlock new baddie
			int baddieIndex = LevelSetup.LevelBaddie(CharacterData.currLevel,CharacterData.currCharacter);
			if(!PlayerPrefs.HasKey("unlocked"+baddieIndex.ToString())){
				// The unlock is stored only once; lastUnlockedIndex passes the index to
				// UnlockMonitor.Start.
				PlayerPrefs.SetInt("unlocked"+baddieIndex.ToString(),-1);
				UnlockMonitor.lastUnlockedIndex = baddieIndex;
			}
		}
		// Level 6 grants award 5 plus one per-character award, 6 plus the character index.
		if(CharacterData.currLevel==6){
			AddAward(5);
			AddAward(6+CharacterData.currCharacter);
			
			PlayerPrefs.Save();
			
			// Award 15 needs every per-character award 6 to 14, that is character indices 0 to 8.
			if(PlayerPrefs.HasKey("Award6") 
				&& PlayerPrefs.HasKey("Award7") 
				&& PlayerPrefs.HasKey("Award8") 
				&& PlayerPrefs.HasKey("Award9") 
				&& PlayerPrefs.HasKey("Award10") 
				&& PlayerPrefs.HasKey("Award11") 
				&& PlayerPrefs.HasKey("Award12") 
				&& PlayerPrefs.HasKey("Award13") 
				&& PlayerPrefs.HasKey("Award14"))
			{
				Debug.Log("Adding hero");
				AddAward(15);
			}
			
		}
	}
	void AddAward(int index){
		//Only add it if you haven't added it before.
		Debug.Log("Giving Award"+index);
		if(!PlayerPrefs.HasKey("Award"+index.ToString())){
			// Clears the pending ResetTimer, so numActiveAwards keeps counting while awards arrive
			// within one second.
			CancelInvoke();
			rewards[index].enabled = true;
			Vector3 pos = rewards[index].transform.position;
			pos.y-=1.3f;
			// Each queued award waits 1.4 s more: the third (n=2) drops at 2.8 s and slides off at
			// 4.8 s.
			HOTween.To(rewards[index].transform, 2f, 
				new TweenParms().Prop("position", pos)
				.Ease(EaseType.EaseOutQuad).Delay(numActiveAwards*1.4f).OnStart(PlaySound)
			);
			pos.y -= 2;
			HOTween.To(rewards[index].transform, 2f,
				new TweenParms().Prop("position", pos)
				.Ease(EaseType.EaseInQuad).Delay(numActiveAwards*1.4f + 2)
			);
			numActiveAwards++;
			Invoke ("ResetTimer", 1);
			//Save it, so if restart game, dont' award again!
			PlayerPrefs.SetInt("Award"+index.ToString(),-1);
			PlayerPrefs.Save();
		}
	}
	void PlaySound(){
		audio.Play();	
	}
	void ResetTimer(){
		numActiveAwards = 0;
	}
}
