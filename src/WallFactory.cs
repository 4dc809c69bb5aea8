/*
 * Builds a brick wall as children of this object. Row by row, random brick prefabs become light
 * rigidbodies textured for the current level, laid left to right until the row reaches its width.
 * Startx sets the layout values and schedules CreateWall.
 */
using UnityEngine;

public class WallFactory : MonoBehaviour {
	public GameObject[] bricks;
	public Texture[] textures;
	public Vector3 startp;
	public Vector2 dimensions;
	
	float[] factors = new float[]{.8f,1.6f,3.2f};
	void Startx () {
		Invoke("CreateWall",2f);
		startp = gameObject.transform.position;
		startp.y-=startp.y/2;
		gameObject.transform.position = startp;
		dimensions.x = 5;
		dimensions.y = 10;
		gameObject.layer = LayerMask.NameToLayer("bricks");
	}
	void CreateWall(){
		float wall = dimensions.x;
		for(int j=0;j<dimensions.y;j++){
			float progress = 0;
			for(int i =0;i<dimensions.x;i++){
				// The check comes before placement, so the last brick in a row may overhang the
				// width.
				if(progress < wall){
					int rand = Random.Range(0,bricks.Length);
					GameObject obj = (GameObject)Instantiate(bricks[rand]);
					obj.layer = LayerMask.NameToLayer("bricks");
					obj.GetComponentInChildren<Renderer>().material.mainTexture = textures[CharacterData.currLevel];
					Rigidbody body = obj.AddComponent<Rigidbody>();
					body.mass = .1f;
					body.drag = 1.1f;
					body.angularDrag = 20000000;
					// Each brick moves progress forward by half its factor, split around its
					// centre. A factor-1.6 brick is centred 0.4 past the previous edge and leaves
					// progress 0.8 further on.
					progress+=factors[rand]/2/2;
					Vector3 pos = new Vector3(progress,j*.6f,0);
					progress+=factors[rand]/2/2;
					obj.transform.parent = gameObject.transform;
					
					obj.transform.localScale = new Vector3(.5f,.5f,.5f);
					obj.transform.localPosition = pos;
					obj.transform.localRotation = Quaternion.identity;
				}
			}
		}
	}
}
