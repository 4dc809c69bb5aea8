/*
 * Plays a car's damage clips one stage at a time as its Damage value falls, and can play them
 * backwards to show repair. Awake adds an AniEvent at time 0 to each clip and attaches a
 * DamageAnimationController, which calls CancelRevereseAnimation during reverse playback. That
 * call steps the stage back and chains into DamageRestored until every stage is undone.
 */
using UnityEngine;
using System.Collections.Generic;


	public class DamageVisual : MonoBehaviour {
		
		Animation damageAnimation;
		
		int currAnimationIndex;
		
		string[] animations;
		GameVehicle vehical;

		float lastDamage;

		#region MonoBehaviour messages
		
		void Awake() {

			// Requires a child named Body; the clips are looked up in its children.
			this.damageAnimation = transform.Find("Body").GetComponentInChildren<Animation>();
			this.vehical = GetComponent<GameVehicle> ();
			this.lastDamage = this.vehical.Damage;
			if (damageAnimation == null)
			{
				Debug.LogError("NO ANIMATION!!" + gameObject.name);
			}

			if (damageAnimation != null) {
				animations = GetAnimationNames(damageAnimation);
				DamageAnimationController controller = damageAnimation.gameObject.AddComponent<DamageAnimationController>();
				Debug.Log (controller);
				controller.damageVisual = this;
			}
		}

		void Update () {
			// Pressing Return scales Damage by 0.7 and runs DoDamage with an empty DamageInfo,
			// whose damage of 0 leaves the score unchanged.
			if (Input.GetKeyDown(KeyCode.Return)) {
				this.vehical.Damage*=.7f;
				DoDamage(new DamageInfo());
			}
		}
		
		#endregion
		/// <summary>
		/// Stores the clip names in the order the Animation component lists them; that order
		/// defines the damage stages.
		/// </summary>
		private string[] GetAnimationNames(Animation anim) {
			List<string> animationNames = new List<string>();
			foreach (AnimationState clipState in anim) {
				AnimationEvent ev = new AnimationEvent();
				ev.time = 0.000f;                                    
				ev.functionName = "AniEvent"; 
				clipState.clip.AddEvent(ev);
				animationNames.Add(clipState.name);
			}
			
			return animationNames.ToArray();
		}
		
		void playNextAnimation() {
			this.damageAnimation.Play(animations[currAnimationIndex++]);
		}
		
		void DoDamage(DamageInfo info) {
			Camera.main.GetComponent<ShakeCamera>().Shake ();
			if(gameObject.tag == "Player"){
			}else{
				// Damage to AI cars adds to the score, for example 2.5 becomes 2500 points.
				Score.score += info.damage * 1000;
			}
			float currentHealth = this.vehical.Damage;
			if (damageAnimation != null) {
				// Advances at most one stage per call, and only while no clip is playing. The
				// thresholds are 0.9, 0.7, 0.5 and 0.25 for stages 0 to 3. If Damage drops from 1
				// to 0.4 in one go, later calls play stages 1 and 2 after each clip finishes.
				if (!damageAnimation.isPlaying) {
					if (currentHealth < 0.9f && currAnimationIndex == 0) {
						playNextAnimation ();
					} else if (currentHealth < 0.7f && currAnimationIndex == 1) {
						playNextAnimation ();
					} else if (currentHealth < 0.5f && currAnimationIndex == 2) {
						playNextAnimation ();
					} else if (currentHealth < 0.25f && currAnimationIndex == 3) {
						playNextAnimation ();
					}
				} else {
					
				}
				this.lastDamage = currentHealth;
			}
			Instantiate(
				GameObject.FindGameObjectWithTag("GameController").GetComponent<FXRefs>().DamageParticle, 
					this.transform.position, 
					Quaternion.identity
					);
			
		}

		void DamageRestored() {
			if (damageAnimation != null) {
				if (currAnimationIndex > 0) {
					// Plays the most recently reached stage once, backwards.
					damageAnimation [animations [currAnimationIndex - 1]].wrapMode = WrapMode.Once;
					damageAnimation [animations [currAnimationIndex - 1]].speed = -1;
					this.damageAnimation.Play (animations [currAnimationIndex - 1]);
				}
			}
		}

		public void CancelRevereseAnimation() {
			Debug.Log ("CancelRevereseAnimation" + currAnimationIndex);
			// Restores normal forward playback on the undone clip before stepping back further.
			currAnimationIndex--;
			damageAnimation[animations[currAnimationIndex]].wrapMode =  WrapMode.Default;
			damageAnimation[animations[currAnimationIndex]].speed = 1;
			damageAnimation.Stop ();
			if(currAnimationIndex>0){
				DamageRestored ();

			}
		}
		
		void DoDead() {		
			// Attaches the wreck effect to the car, cuts the motor, switches off external input
			// and removes the AI driver.
			GameObject fx = (GameObject)Instantiate(
				GameObject.FindGameObjectWithTag("GameController").GetComponent<FXRefs>().DeadParticle, 
				transform.position, 
				Quaternion.identity
				);
			fx.transform.parent = transform;
			gameObject.GetComponent<CarControl>().motorInput=0;
			gameObject.GetComponent<CarSettings>().externalInput = false;
			Destroy(gameObject.GetComponent<AI>());
		}

	}
