using UnityEngine;
// A class with basic timer features
public class Timer : MonoBehaviour 
{
	/// <summary>
	/// -1 marks values not yet set. Start and reset overwrite them.
	/// </summary>
	private double start = -1;
	private double startTime = -1;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	private bool isStarted = false;
	private bool isPaused = false;
	private float timeDelay = 0;

	public void reset()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

	public void Start()
	{
		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}

	public void pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}

	public void resume()
	{
		isPaused = false;
		// Paused spans add up, so elapsed time leaves out every pause since the last reset.
		paused_seconds = paused_seconds + Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	// Set timer duration
	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}
	
	// Add t amount of time to timer
	public void Increment(float t)
	{
		start = start + t;
		// Moving start later lowers elapsed time. If start passes the current time, the timer
		// resets and isStarted becomes false.
		if (start > Time.timeSinceLevelLoad)
			reset();
	}
	
	// Decrement t amoount of time from timer
	public void Decrement(float t)
	{
		start = start - t;
		if (start > Time.timeSinceLevelLoad)
			reset();
	}
	
	// Get the time elasped as int
	public int GetElapsedTime()
	{
		// While paused, this returns the value cached by the last unpaused call.
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		else
			return (int)seconds;
	}

	// Get elapsed time as float
	public float GetElapsedSeconds()
	{
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		}
		else
			return (float)seconds;
	}
	
	// Return true when timer duration is over
	public bool Toggle()
	{
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			
			// startTime moves to the moment of firing, so lateness carries over. With a delay of
			// 2, a fire at 2.1 makes the next one due at 4.1.
			if(seconds - startTime >= timeDelay)
			{
				startTime = seconds;
				return true;
			}

			return false;
		}
		else
			return false;
	}
}
