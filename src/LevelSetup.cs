/*
 * Builds the arena for CharacterData.currLevel and currCharacter in Awake, before any Start runs.
 * It makes the chosen vehicle the player and fills the static characters array with a vehicle
 * index for each slot. It keeps only the level's arena and destroys every vehicle whose index is
 * not listed. The levels table has one row per level 0 to 5, with -1 for an empty slot, while
 * level 6 uses fixed rosters.
 */
using UnityEngine;

public class LevelSetup : MonoBehaviour {


    public static int[] baddies = new int[] {0, 5, 8, 2, 7, 4, 6, 3};
    public static int[] characters = new int[] { 0, 1, 2, 3,-1,-1,-1,-1 };

    public static  int [,]  levels = new int[,] {   {1,  0, -1, -1, -1, -1, -1, -1},
                                                    {1,  5,  0, -1, -1, -1, -1, -1},
                                                    {1,  8,  5,  0, -1, -1, -1, -1},
                                                    {1,  2,  8,  5, -1, -1, -1, -1},
                                                    {1,  7,  2,  0, -1, -1, -1, -1},
                                                    {1,  4,  7,  2, -1, -1, -1, -1},};

    public GameVehicle[] Vehicles;
    public GameObject[] Arenas;
	public GameObject IntroAnimation;
	// Use this for initialization
	void Awake () 
	{

        Invoke("Init", 0.05f);
        // The scene must contain an object tagged "Training" for every level, since both branches
        // use it.
        GameObject trainingZone = GameObject.FindGameObjectWithTag("Training");
        if (CharacterData.currLevel == 0)
        {
            Vehicles[CharacterData.currCharacter].gameObject.transform.position =
                   trainingZone.transform.position;
            Vehicles[CharacterData.currCharacter].gameObject.transform.rotation =
                   trainingZone.transform.rotation;
        }
        else
        {
             Destroy(trainingZone.transform.parent.gameObject);
        }
        // The static array survives scene loads, so it is reset here before refilling.
        characters = new int[] { -1, -1, -1,-1,-1,-1,-1,-1 };
       
        

        // Set the user controlled vehicle for the selected character
        Vehicles[CharacterData.currCharacter].gameObject.tag = "Player";
        Vehicles[CharacterData.currCharacter].GetComponent<CarControl>().readUserInput = true;
        Destroy(Vehicles[CharacterData.currCharacter].GetComponent<AI>());

        if (CharacterData.currLevel == 6)
        {
            if (CharacterData.currCharacter == 0 || CharacterData.currCharacter == 1 || CharacterData.currCharacter == 6)
            {
                characters = new int[]{ CharacterData.currCharacter, 7, 8, 4, 5, 3, 2, -1, -1,};
            }
            else
            {
                characters = new int[]{ CharacterData.currCharacter, 7, 6, 0, 5, 4, 8, -1, -1,};
                // Example: currCharacter 7 would appear twice, so slot 1 is replaced by vehicle 3.
                for (int c = 1; c < characters.Length; c++)
                {
                    if (characters[c] == CharacterData.currCharacter)
                    {
                        characters[c] = 3;
                    }
                }
            }
        }

        else
        {
            characters[0] = CharacterData.currCharacter;
            for (int n = 1; n < characters.Length; n++)
            {
                Debug.Log("p" + n + ":" + levels[2, n]);
                // Map our characters to the positions/homes as defined for our selected level.

                characters[n] = levels[CharacterData.currLevel, n];

                // Cludge - if we are the current character, put one of the levels baddies 
                // in our place
                if (characters[n] == CharacterData.currCharacter)
                {
                    characters[n] = 1;
                }
            }
            for (int z = 0; z < characters.Length; z++)
            {
                Debug.Log("p" + z + ":" + characters[z]);
            }
        
     }

        // Set the arena visible for our selected level (0 is training level)

        for (int a = 0; a < Arenas.Length; a++)
        {
            if (a == CharacterData.currLevel)
            {
                Arenas[a].SetActive(true);
            }
            else
            {
                Destroy(Arenas[a]);
            }
        }

        // A vehicle is kept only if its index appears in characters.
        for (int b = 0; b < Vehicles.Length; b++)
        {
            bool isUnused = true;
            for (int a = 0; a < characters.Length; a++)
            {
                // Empty slots hold -1 and match no vehicle; for the example above vehicles 0, 1, 5
                // and 8 stay.
                if (characters[a] == b)
                {
                    isUnused = false;
                }
            }
           
            if (isUnused)
            {
                Destroy(Vehicles[b].gameObject);
            }
        }

	}
    public static int LevelBaddie(int level, int currChar)
    {
        // Valid for levels 0 to 7; level 6 gives vehicle 6, or baddies[7] = 3 when the player is
        // 0, 1 or 6. A baddie equal to the player is swapped to 1: level 0 with character 0
        // returns 1.
        int baddie = baddies[level];
        if (level == 6)
        {
            if (currChar == 0 || currChar == 1 || currChar == 6)
            {
                baddie = baddies[7];
            }
        }

        // swap villains around
        if (baddie == currChar) baddie = 1;
        if (baddie == currChar) baddie = 0;
        return baddie;
    }
    int getRandom(int notID, int notID2 = -1)
    {
        int me;
        do
        {
            // Random.Range with ints excludes the upper bound, so picks fall in 0 to
            // Vehicles.Length - 2. The loop repeats until the pick avoids the player, 3, 6 and
            // both given ids, and never ends if no index can.
            me = Random.Range(0, Vehicles.Length-1);

        } while (me == CharacterData.currCharacter || me == 3 || me ==6 || me == notID || me == notID2 );
        return me;
    }
   


	void Init()
	{
	}
}
