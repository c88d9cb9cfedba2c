/*
 * Counts level time and draws a shrinking time bar. Elapsed time is Time.timeSinceLevelLoad minus
 * start minus total paused time: Pause stamps when a pause begins, and Resume adds its length.
 * SetTimeDuration sets the limit and the bar's shrink rate. When Toggle reports the limit reached,
 * OnGUI sets GamePlayScript.isGameOver and sends SetGameOverWithCrash(2) to the GamePlay-tagged
 * object.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {

	private double start = -1;
	private bool isStarted = false;
	public bool isPaused = false;

	private double startTime = -1;
	private double seconds = -1;
	
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	
	private float timeDelay;
	
	private float pixelsPerSecond;

	public Texture2D texture_gameplay_timebar_clock;
	public Texture2D texture_gameplay_timebar;
	public Texture2D texture_gameplay_timerbar_back;

	Rect timebar_rect;

	/// <summary>
	/// Loads the textures in Awake, since Unity allows no loading in a MonoBehaviour constructor.
	/// </summary>
	void Awake(){
		
		texture_gameplay_timebar_clock = (Texture2D) Resources.Load("GamePlay/timebar_clock",typeof(Texture2D));
		texture_gameplay_timebar = (Texture2D) Resources.Load("GamePlay/timebar",typeof(Texture2D));
		texture_gameplay_timerbar_back = (Texture2D) Resources.Load("GamePlay/timebar_back",typeof(Texture2D));
		
		// The height is also scaled with getX, not getY.
		timebar_rect = new Rect(Utils.getX(525),Utils.getY(25),Utils.getX(texture_gameplay_timebar.width),Utils.getX(texture_gameplay_timebar.height));
	}
	
	public void ResetTime(){
		
		timebar_rect.width=Utils.getX(texture_gameplay_timebar.width);
		
		start = Time.timeSinceLevelLoad;
	}
	

	
	void OnGUI(){
		
		GUI.depth = 2;
		DrawBackground(520, 20, texture_gameplay_timerbar_back,-5,-5);
		
		DrawTimeBarBackground(525, 25, texture_gameplay_timebar,-5,-5);
		
		DrawBackground(445, 0, texture_gameplay_timebar_clock,-10,-10);
		
		// Checking isGameOver first makes the timeout fire once.
		if(Toggle() && !GamePlayScript.isGameOver){
			GamePlayScript.isGameOver = true;
			
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash",2);
		}
		
	}
	
	private void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY){
		
		// Offsets are percentages of the texture size: -5 on a 40 px high texture cuts 2 px from
		// the drawn height.
		offsetX = texture_.width * (offsetX/100.0f);
		offsetY = texture_.height * (offsetY/100.0f);
		
		GUI.DrawTexture( new Rect(Utils.getX(x),Utils.getY(y),Utils.getX(texture_.width), Utils.getY(texture_.height + offsetY)), texture_ );
	}
	
	//In Percentage (%)
	private void DrawTimeBarBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY){
			
		offsetX = Utils.getX(texture_.width) * (offsetX/100.0f);
		offsetY = Utils.getY(texture_.height) * (offsetY/100.0f);
		
		
		if(!isPaused && !GamePlayScript.isGameOver){
			if(isStarted){
				// The bar loses pixelsPerSecond for each unpaused second. A 200 px bar with a 160
				// s limit loses 1.25 px per second, so it is half gone at 80 s. The width stays
				// frozen while paused or after game over.
				timebar_rect.width = Utils.getX(texture_gameplay_timebar.width) - Utils.getX(pixelsPerSecond)*(float)(Time.timeSinceLevelLoad - start - paused_seconds);
			}
		}
		
		GUI.DrawTexture(timebar_rect, texture_ );
	}
	
	public void reset(){
		ResetTime();
		isStarted = false;
		isPaused = false;
				
		start_paused_seconds = 0;
		paused_seconds = 0;
		
		start = Time.timeSinceLevelLoad;
		
		startTime = 0;
	}
	
	public void StartTime(){
		reset();
		
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		
		isStarted = true;
	}
	
	public void Pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void Resume(){
		isPaused = false;
		// Pauses add up: two 10 s pauses push elapsed time back by 20 s.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	public void SetTimeDuration(float t){

		timeDelay = t;
		pixelsPerSecond = texture_gameplay_timebar.width / timeDelay;		
	}
	
	public void Increment(float t){
		// Moving start later lowers elapsed time; a start beyond now resets the timer.
		start += t;
		if(start > Time.timeSinceLevelLoad){
			reset();
		}
	}
	
	public void Decrement(float t){
		start -= t;
		// A start before the level loaded only adds elapsed time; as in Increment, only a start in
		// the future resets the timer.
		if(start > Time.timeSinceLevelLoad){
			reset();
		}
	}
	
	public int GetElapsedTime(){
		// While paused, this returns the value last computed here or in Toggle.
		if(!isPaused){
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		return (int)seconds;
	}

	public bool Toggle()
	{
		if(!isPaused){
			
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// startTime keeps the elapsed time of the last trigger, so Toggle returns true again
			// only after another full timeDelay.
			if(seconds - startTime >= timeDelay)
			{
				startTime = seconds; 
	            return true;
			}else{
				return false;	
			}
			
		}else{
			return false;
		}
		
	}
	
	
}
