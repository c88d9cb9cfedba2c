using UnityEngine;

/// <summary>
/// Blinks the life box between two textures, driven by a Timer with a 0.2 s interval.
/// </summary>
public class SpritesheetAnimation : MonoBehaviour {
	
	Texture2D texture1, texture2, mainTexture;
	Timer time;
	GameObject timeGameObject;
	int index, totalAnimationRounds, currentAnimationRound;
	bool start, isActive = true;
	
	// Use this for initialization
	void Start () {
		texture1 = (Texture2D)Resources.Load("GamePlay/life box" , typeof(Texture2D));
		texture2 = (Texture2D)Resources.Load("GamePlay/life box2" , typeof(Texture2D));
		mainTexture = texture1;
		start = false;
	}
	public void SetActive(bool isActive_){
		isActive = isActive_;
	}
	public bool IsActive(){
		return isActive;
	}
	/// <summary>
	/// Each call destroys the earlier Timer object, creates a new one and restarts the count from
	/// zero.
	/// </summary>
	public void Animate(int animation_round, GameObject prefab_timer){
		totalAnimationRounds = animation_round;
		Destroy(timeGameObject);
		timeGameObject = (GameObject) Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		time = (Timer) timeGameObject.GetComponent("Timer");
		time.SetTimeDuration(0.2f);		
		index = 0;
		currentAnimationRound = 0;
		start = true;
	}
	// Update is called once per frame
	private void Update () {
		if(time != null){
			if(isActive){
				// A round is counted on each switch to texture2. With N rounds, switch N+1 reverts
				// to texture1 at once and destroys the timer, so N blinks show. After that, time
				// compares equal to null and updates stop.
				if(time.Toggle()){
					if(index == 0){
						index = 1;
						mainTexture = texture2;
						
						currentAnimationRound += 1;
					}else{
						index = 0;
						mainTexture = texture1;
					}
					// If done with the round of animation then stop
					if(currentAnimationRound > totalAnimationRounds){
						start = false;
						mainTexture = texture1;
						Destroy(timeGameObject);
					}	
				}
			}
		}
	}
	void OnGUI () {
		if(isActive){
			// Lower GUI.depth draws on top, so scripts with depth below 2 draw over this box.
			GUI.depth = 2;
			GUI.DrawTexture(new Rect(getX(580), getY(55), getX(101), getY(37)), mainTexture);
		}
	}
	private float getX(float valX){
		float x = (valX/800)*100;
		return (x/100) * Screen.width;
	}
	private float getY(float valY){
		float y = (valY/480)*100;
		return (y/100) * Screen.height;
	}
}
