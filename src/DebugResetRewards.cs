/*
 * Clears all saved PlayerPrefs when clicked, then loads the Awards scene.
 */
using UnityEngine;

	public class DebugResetRewards : MonoBehaviour
	{
		private void OnClick()
		{
			PlayerPrefs.DeleteAll ();
			for (int i=0; i<20; i++) {
				if(PlayerPrefs.HasKey("Award"+i)){
					PlayerPrefs.DeleteKey("Award"+i);
				}
			}
			Application.LoadLevel("Awards");
		
		}
	}
