/*
 * Holds the shared asset lists that other scripts index into, and cross-fades the soundtrack. A
 * track change sets a flag that Update uses to fade the current clip out at one volume unit per
 * second, swap in soundTracks[soundTrackNumber], and then fade it back in to 0.3. The music toggle
 * either stops this or restarts it, and updates the label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Database : MonoBehaviour
{
    [Header("Others")]
    public List<Sprite> itemIcons = new List<Sprite>();
    public List<GameObject> itemObjects = new List<GameObject>();
    public List<GameObject> Npcs = new List<GameObject>();
    public List<GameObject> enemies = new List<GameObject>();
    public List<GameObject> Bosses = new List<GameObject>();
    public List<GameObject> toolObjects = new List<GameObject>();
    public List<Sprite> itemRarities = new List<Sprite>();
    public List<AudioClip> soundTracks = new List<AudioClip>();

    [Header("SoundTrack")]
    public int soundTrackNumber;
    public bool soundTrackControl = true;
    public AudioSource soundTrackSource;
    public AudioSource menuSound;
    public AudioClip soundTrack;
    private bool startChangingSoundTrack;
    private bool increaseVolume;
    public Text soundTrackText;

    void Awake()
    {
        // Caps the frame rate for the whole application, not just this object.
        Application.targetFrameRate = 60;
    }

    private void Update()
    {
        if (startChangingSoundTrack)
        {
            soundTrackSource.volume -= Time.deltaTime;

            // AudioSource volume does not go below 0, so the fade-out ends here; from 0.3 it takes
            // about 0.3 seconds.
            if (soundTrackSource.volume <= 0)
            {
                soundTrackSource.clip = soundTracks[soundTrackNumber];
                soundTrackSource.Play();
                startChangingSoundTrack = false;
                increaseVolume = true;
            }
        }

        if (increaseVolume)
        {
            soundTrackSource.volume += Time.deltaTime;

            // Stops at the first frame at or above 0.3, so the final volume can overshoot by up to
            // one frame's deltaTime.
            if (soundTrackSource.volume >= 0.3f)
            {
                increaseVolume = false;
            }
        }
    }

    public void PlaySoundTrack(int newNumber)
    {
        // Requesting the track already set does nothing. With music off the number is still
        // stored, so switching music on later plays that track.
        if(newNumber != soundTrackNumber)
        {
            soundTrackNumber = newNumber;
            CheckSoundTrackControl();
        }
    }

    public void TurnSoundTrackControl()
    {
        if (soundTrackControl)
        {
            soundTrackControl = false;
        }
        else
        {
            soundTrackControl = true;
        }
        menuSound.Play();
        CheckSoundTrackControl();
    }

    public void CheckSoundTrackControl()
    {
        if (!soundTrackControl)
        {
            soundTrackSource.Stop();
            // A fade-out in progress would play the next track once it ends.
            startChangingSoundTrack = false;
            soundTrackText.text = "Music : Off";
        }
        else
        {
            startChangingSoundTrack = true;
            // Cancels any fade-in, so Update fades the current track out first and then starts the
            // chosen one, even when it is the same track.
            increaseVolume = false;

            soundTrackText.text = "Music : On";
        }
    }
}
