/*
 * Stretches a sprite sideways so that a layout authored for an 800x480 (5:3) screen fills the
 * width on other aspect ratios. Start applies the factor (480/800)*(width/height) to its own
 * object's x scale and x position once. MultiScaleX applies the same factor to another object's x
 * position only.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {
	public float x, y;
	private SpriteRenderer render;
	
	// Use this for initialization
	void Start () {
		x = 800f;
		y = 480f;
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
		
		Vector3 screenPosition = Camera.main.WorldToScreenPoint(render.transform.localScale);
		
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		float spriteScaleX = this.transform.localScale.x;
		float spriteScaleY = this.transform.localScale.y;
		
		float spriteScaledX1 = spriteScaleX*480f/800f*screenHeight/screenWidth;
		float spriteScaledX2 = spriteScaleX*480f/800f*screenWidth/screenHeight;
		float spriteScaledX3 = spriteScaleX*800f/480f*screenWidth/screenHeight;
		float spriteScaledX4 = spriteScaleX*800f/480f*screenHeight/screenWidth;
		float spriteScaledY1 = spriteScaleY*480f/800f*screenHeight/screenWidth;
		float spriteScaledY2 = spriteScaleY*480f/800f*screenWidth/screenHeight;
		float spriteScaledY3 = spriteScaleY*800f/480f*screenWidth/screenHeight;
		float spriteScaledY4 = spriteScaleY*800f/480f*screenHeight/screenWidth;

		// For example, at 1280x720 the factor is 0.6*1.778 ≈ 1.067, so an x scale of 1 becomes
		// about 1.067. At 800x480 the factor is exactly 1.
		base.transform.localScale=new Vector3(spriteScaledX2,this.transform.localScale.y,this.transform.localScale.z);
		float spritePositionX0=(this.transform.localPosition.x*480f/800f*screenWidth/screenHeight);
		base.transform.localPosition=new Vector3(spritePositionX0,this.transform.localPosition.y,this.transform.localPosition.z);

	}
	
	public static void MultiScaleX(GameObject obj){
		
		// This scales the current position, so each further call on the same object multiplies it
		// by the factor again.
		float spritePositionX=(obj.transform.localPosition.x*480f/800f*Screen.width/Screen.height);
		obj.transform.localPosition=new Vector3(spritePositionX,obj.transform.localPosition.y,obj.transform.localPosition.z);
	}
	
}
