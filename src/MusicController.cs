/*
 * A persistent audio singleton that plays short UI and gameplay clips as one-shots on the attached
 * AudioSource. The first instance survives scene loads and later copies destroy themselves. Every
 * Play method re-reads the "SOUND" setting first, so a change takes effect on the next clip.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public static MusicController Instance;

    public AudioClip buttonAudioClip, bonusAudioClip, powerUpAudioClip, headShotClip;

    AudioSource _audioSource;

    void Awake()
    {
        if (Instance != null)
        {
            // A duplicate arriving with a reloaded scene removes itself, so Instance keeps the
            // first one.
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    void CheckVolume()
    {
        // An unset key reads as 0, so sound stays muted until "SOUND" is set to non-zero.
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            _audioSource.mute = true;
        }
        else
        {
            _audioSource.mute = false;
        }
    }

    public void PlayButtonSound()
    {
        CheckVolume();
        _audioSource.PlayOneShot(buttonAudioClip);
    }

    public void PlayBonusSound()
    {
        CheckVolume();
        _audioSource.PlayOneShot(bonusAudioClip);
    }

    public void PlayPowerUpSound()
    {
        CheckVolume();
        _audioSource.PlayOneShot(powerUpAudioClip);
    }

    public void PlayHeadShotSound()
    {
        CheckVolume();
        _audioSource.PlayOneShot(headShotClip);
    }
}
