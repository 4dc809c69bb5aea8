/*
 * Destroys its GameObject DestroyAfterSeconds after Awake, using the value set at that moment.
 */
using UnityEngine;
	public class DestroyAfter : MonoBehaviour
	{

		public float DestroyAfterSeconds;
		// Use this for initialization
		void Awake(){
			Invoke ("DestroyNow",DestroyAfterSeconds);
		}

		void DestroyNow(){
			Destroy(this.gameObject);
		}

	}
