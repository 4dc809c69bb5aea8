/*
 * Lights speedometer segments for the player car's ground speed against a maximum of 100 and
 * labels the speed in mph.
 */
using UnityEngine;

public class Speedo : MonoBehaviour {
	public UISprite[] segments;
	public UILabel label;

	private CarControl Car;
	private float maxSpeed = 100f;

	// Use this for initialization
	void Start () {
		Car = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>();
	}
	
	// Update is called once per frame
	void Update () {
	
		float val = new Vector2(Vector3.Dot(Car.rigidbody.velocity,Car.transform.forward), Vector3.Dot(Car.rigidbody.velocity,Car.transform.right)).magnitude;
		// With 10 segments, a speed of 45 lights 4. At 100 or above, every segment is lit.
		int numSegs = (int) (val/maxSpeed * segments.Length);
		for( int i = 0; i < segments.Length ; i++) {
			segments[i].enabled = i < numSegs;
		}
		label.text = string.Format("{0:0.}", val * 2.237f);
	}
}
