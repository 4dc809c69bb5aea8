/*
 * Makes character 1 the current character when this object starts.
 */
using UnityEngine;

public class SetupInitalData : MonoBehaviour {

	void Start () {
		CharacterData.currCharacter = 1;
	}
}
