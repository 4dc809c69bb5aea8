/*
 * Enables only the icon at index atype, or at index 16 when PlayerPrefs holds no "Award" key for
 * atype.
 */
using UnityEngine;

public class Award : MonoBehaviour {
	public UISprite[] icons;
	public CharacterData.AwardType type;
	public int atype;

	// Use this for initialization
	void Start () {
		Debug.Log (atype + "::" + PlayerPrefs.HasKey ("Award" + atype));
		if(PlayerPrefs.HasKey("Award"+ atype) == false){
			atype = 16;
		}
		for(int i=0; i<icons.Length; i++){
			icons [i].enabled = atype == i;
		}
	}
}
