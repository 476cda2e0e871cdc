/*
 * Keeps one persistent audio player that plays music on speaker2 and one-shot effects on speaker1.
 * It stores the music and effects on/off switches in GamePrefs. The first instance to wake becomes
 * the static instance and survives scene loads, and later copies remove themselves. Start
 * reapplies the saved switches once.
 */
using UnityEngine;

public class Layout_Audio : MonoBehaviour
{
    static Layout_Audio _instance;

    public static Layout_Audio instance
    {
        get
        {
            return _instance;
        }
    }

    public AudioSource speaker1;
    public AudioSource speaker2;
    public AudioSource speaker3;
    public float whatVolume = 0.5f;
    public float musicVolume = 0.5f;
    public float musicVolume3 = 0.5f;

    void Awake()
    {
        if (_instance != null)
        {
            // Destroy(this) removes only this component and leaves its GameObject in place.
            Destroy(this);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(this);
    }

    public const string MUSIC_ACTIVE_KEY = "music_active";
    public const string SFX_ACTIVE_KEY = "sfx_active";
    
    void Start()
    {
        if (GamePrefs.HasKey(SFX_ACTIVE_KEY))
        {
            // The stored 0 or 1 becomes the listener volume, and the setter then rewrites and
            // saves the same value.
            AudioListener.volume = GamePrefs.GetInt(SFX_ACTIVE_KEY);
            sfxActive = AudioListener.volume == 1f ? true : false;
        }
        if (GamePrefs.HasKey(MUSIC_ACTIVE_KEY))
        {
            musicActive = GamePrefs.GetInt(MUSIC_ACTIVE_KEY) == 1;
        }
    }

    /// <summary>
    /// The getter reads GamePrefs, not the speakers, so it reflects the last saved value. The
    /// setter mutes all three speakers, including speaker1, which PlayClip uses.
    /// </summary>
    public bool musicActive
    {
        get
        {
            return GamePrefs.GetInt(MUSIC_ACTIVE_KEY) == 1;
        }
        set
        {
            GamePrefs.SetInt(MUSIC_ACTIVE_KEY, value ? 1 : 0);
            GamePrefs.Save();
            Layout_Audio.instance.speaker1.mute = !value;
            Layout_Audio.instance.speaker2.mute = !value;
            Layout_Audio.instance.speaker3.mute = !value;
        }
    }

    public bool sfxActive
    {
        get
        {
            return GamePrefs.GetInt(SFX_ACTIVE_KEY) == 1;
        }
        set
        {
            GamePrefs.SetInt(SFX_ACTIVE_KEY, value ? 1 : 0);
            GamePrefs.Save();
            AudioListener.volume = value ? 1f : 0f;
        }
    }

    public void Play(AudioClip music, bool isLoop = true)
    {
        if (music == null)
        {
            Debug.LogError("music is null.");
            return;
        }

        Layout_Audio.instance.speaker2.clip = music;
        Layout_Audio.instance.speaker2.loop = isLoop;
        Layout_Audio.instance.speaker2.Play();
    }

    public void PlayClip(AudioClip clip)
    {
        if (clip != null)
        {
            Layout_Audio.instance.speaker1.PlayOneShot(clip);
        }
    }
}
