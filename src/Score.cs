using UnityEngine;

//Tick Tock, Tick Tock!
public class Score : MonoBehaviour {

	public UILabel label;
	
	//The actual score.
	public static float score = 0;
	//The eased readable score, smoother.
	public int displayedScore = 0;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		if(score > displayedScore){
			// Closes a fifteenth of the gap each frame and snaps once the gap is under 1500; a gap
			// of 3000 adds 200.
			float inc = (score-displayedScore)/15f;
			//If the increment is less than 100
			if(inc<100){
				displayedScore=(int)score;
			}else{
				inc = Mathf.Max(1,inc);
				displayedScore += (int)(inc);
			}
			if(label !=null){
				label.text=displayedScore.ToString();
			}
		}
	}
}
