using UnityEngine;

/// <summary>
/// Drives the selected car. The car selection stores "engine" and "steer" on Play; GamePlayScript
/// starts the car with isGameStarted once the level's name label is gone, and pauses it through
/// the Pause message.
/// </summary>
public class CarController : MonoBehaviour
{
	public AudioClip sound_idle;

	private float speed;
	private float turnSpeed;
	private bool isStarted = false;
	private bool isPaused = false;

	void Start()
	{
		// Engine 50 gives 10 units a second; steer 20 gives 60 degrees a second.
		this.speed = PlayerPrefs.GetInt("engine", 50) * 0.2f;
		this.turnSpeed = PlayerPrefs.GetInt("steer", 20) * 3f;
	}

	void isGameStarted(bool started)
	{
		this.isStarted = started;
	}

	void Pause(bool pause)
	{
		this.isPaused = pause;
	}

	void startCarIdleSound()
	{
		this.audio.clip = this.sound_idle;
		this.audio.loop = true;
		this.audio.Play();
	}

	void stopAllSounds()
	{
		this.audio.Stop();
	}

	void Update()
	{
		if (!this.isStarted || this.isPaused)
			return;
		float move = Input.GetAxis("Vertical") * this.speed * Time.deltaTime;
		if (move != 0f)
		{
			base.transform.position = base.transform.position + base.transform.forward * move;
			base.transform.Rotate(0f, Input.GetAxis("Horizontal") * this.turnSpeed * Time.deltaTime, 0f);
		}
	}
}
