/*
 * Drives a collectable coin that spins. On its first trigger contact it plays the parent's
 * collision animation and the grab sound (when the "sound" pref is 1), raises Coin_Tick with 1,
 * then spins faster and shrinks until hidden. A Timer passed to SetTimer hides the coin and its
 * parent when its Toggle returns true, unless the coin was already collected. The lane type is
 * only stored and returned.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    private Timer coinDestroyTimer;
    public bool isDestroyMe;
    private int coinLaneType;
    private float rotationSpeed;
    private bool collided;
    public bool IsRotate;
    private AudioClip sound_coinGrab;
    public event OnClickEvent Coin_Tick;
    public delegate void OnClickEvent(int coins);

    private void Start()
    {
        this.isDestroyMe = false;
        this.rotationSpeed = 2f;
        this.collided = false;
        this.sound_coinGrab = (AudioClip)Resources.Load("Sounds/CoinGrab", typeof(AudioClip));
        // Adds the AudioSource that the audio property plays through.
        base.transform.gameObject.AddComponent(typeof(AudioSource));
    }

    public void SetTimer(Timer time)
    {
        time.reset();
        this.coinDestroyTimer = time;
    }

    public Timer GetTimer()
    {
        return this.coinDestroyTimer;
    }

    public int GetLaneType()
    {
        return this.coinLaneType;
    }

    public void SetLaneType(int t)
    {
        this.coinLaneType = t;
    }

    /// <summary>
    /// Only the first call has an effect. It sets the spin to 7, which Update treats as the signal
    /// to start shrinking.
    /// </summary>
    public void SetCollided(bool v)
    {
        if (!this.IsCollided())
        {
            this.collided = v;
            this.rotationSpeed = 7f;
            if (v && PlayerPrefs.GetInt("sound") == 1)
            {
                this.audio.Play();
            }
        }
    }

    public bool IsCollided()
    {
        return this.collided;
    }

    private void Update()
    {
        if (this.IsRotate)
        {
            base.transform.Rotate(0f, this.rotationSpeed, 0f);
        }
        // Scale drops 0.009 per frame on each axis. From scale 1, x goes negative after 112
        // frames, and the following frame hides the object.
        if (base.transform.localScale.x > 0f && this.rotationSpeed == 7f)
        {
            base.transform.localScale = new Vector3(base.transform.localScale.x - 0.009f, base.transform.localScale.y - 0.009f, base.transform.localScale.z - 0.009f);
        }
        else if (base.transform.localScale.x < 0f)
        {
            base.transform.gameObject.SetActive(false);
        }
        if (!this.IsCollided() && this.coinDestroyTimer && this.coinDestroyTimer.Toggle())
        {
            this.isDestroyMe = true;
            base.transform.gameObject.SetActive(false);
            base.transform.parent.gameObject.SetActive(false);
        }
    }

    private void ToggleDestroy(int t)
    {
        this.isDestroyMe = true;
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (!this.IsCollided())
        {
            base.transform.parent.animation.Play("CoinCollisionAnimation");
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                this.audio.PlayOneShot(this.sound_coinGrab);
            }
            // A Coin_Tick handler must be subscribed before any collision, since the event is
            // invoked without a null check.
            this.Coin_Tick(1);
            this.SetCollided(true);
        }
    }
}
