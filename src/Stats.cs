/*
 * Animates three stat bars toward the values set by SetStats. Every 0.125 s each value steps one
 * toward its target, and BuildBar shows that many sprites in the holder's child order. Going from
 * 10 to 4 takes six steps, 0.75 s. Start also sets CharacterData.currLevel to 0.
 */
using UnityEngine;


public class Stats : MonoBehaviour 
{
	public GameObject Strength;
	public GameObject Speed;
	public GameObject Handling;

	private int[] targets = new int[3]; 
	private int[] values = new int[3]{ 10, 10, 10};
	// Use this for initialization
	void Start  () {
		InvokeRepeating ("UpdateInvoked", 0.25f, 0.125f);
	  	 CharacterData.currLevel=0;
	} 

	void BuildBar(GameObject holder, int curr){

		int i=0;
		foreach (UISprite sp in holder.GetComponentsInChildren<UISprite>()) {
			sp.enabled = (i < curr);
			i++;
		}
	}

	void UpdateInvoked() {
		for (int i = 0; i < 3; i ++)
		{
			if (values[i] > targets[i]) values[i] --;
			if (values[i] < targets[i]) values[i] ++;
		}
		BuildBar(Strength, values[0]);
		BuildBar(Speed, values[1]);
		BuildBar(Handling, values[2]);

	}

	public void SetStats(int strength, int speed, int handling)
	{
		targets[0] = strength; 
		targets[1] = speed;
		targets[2] = handling;
	}
}
