/*
 * Keeps one sound player alive across scene loads and plays every clip through the single
 * AudioSource on its object. Background methods swap the source's clip and loop it, so each one
 * replaces the one before. Effect methods overlay a one-shot without touching the clip. Muting
 * works through the source's volume, so it affects both kinds.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip bg_title, bg_town,bg_result, btn_ok, btn_cancle;
    public AudioClip bg_work;
    public AudioClip bg_win, bg_lose;
    public AudioClip sound_correct, sound_inCorrect, sound_timeUp,sound_pass;
    public static SoundControl instance = null;
    public static bool soundOff;
    
    void Awake()
    {
        // The first SoundControl to wake becomes the shared instance, and any later copy destroys
        // its own object.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        // Every play method depends on this, so an AudioSource must be on the same object.
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Setting the clip and calling Play restarts from the beginning, even if that clip is already
    /// playing.
    /// </summary>
    public void PlaySoundBGTitle()
    {
        audioSource.clip = bg_title;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void PlaySoundBGTown()
    {
        audioSource.clip = bg_town;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void PlaySoundWork()
    {
        audioSource.clip = bg_work;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void PlaySoundBGResult()
    {
        audioSource.clip = bg_result;
        audioSource.loop = true;
        audioSource.Play();
    }
    
    public void PlaySoundBGWin()
    {
        audioSource.clip = bg_win;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void PlaySoundBGLose()
    {
        audioSource.clip = bg_lose;
        audioSource.loop = true;
        audioSource.Play();
    }

    /// <summary>
    /// PlayOneShot leaves the looping clip running and is scaled by the source's volume.
    /// </summary>
    public void PlaySoundButtonOK()
    {
        audioSource.PlayOneShot(btn_ok);
    }

    public void PlaySoundButtonCancle()
    {
        audioSource.PlayOneShot(btn_cancle);
    }

    public void PlaySoundCorrect()
    {
        audioSource.PlayOneShot(sound_correct);
    }
    public void PlaySoundInCorrect()
    {
        audioSource.PlayOneShot(sound_inCorrect);
    }
    public void PlaySoundTimeUp()
    {
        audioSource.PlayOneShot(sound_timeUp);
    }

    public void PlaySoundPass()
    {
        audioSource.PlayOneShot(sound_pass);
    }

    /// <summary>
    /// The volume is set to exactly 0 or 1, so any other earlier volume is not restored.
    /// </summary>
    public void SoundOff(bool mute)
    {
        if (mute)
        {

            audioSource.volume = 0f;
        }
        else {
            audioSource.volume = 1f;
        }
       
    }
}
