/*
 * Plays one-shot effects on speaker1 and replaceable tracks on speaker2 and speaker3, all on one
 * object that Instance or Init creates on first use and keeps across scene loads. A name becomes a
 * clip by loading it from Resources under the SOUND folder. A clip that is not found reaches the
 * play methods as null, and they then do nothing. The on/off switches are read from GamePrefs on
 * every access. Setting one stores the choice and re-mutes the live sources. The effects switch
 * also sets the global listener volume.
 */
using Basic.Managers;
using UnityEngine;

namespace AD.Utils
{
    // The game's sound: a hidden object with three AudioSources (speaker1 effects, speaker2 music, speaker3 a second
    // looping track). Clips are Resources "SOUND/<name>". Music and effects can be switched off (kept in GamePrefs
    // under the keys Layout_Audio uses).
    public class Audio : MonoBehaviour
    {
        public const string BUNDLE = "SOUND";
        public const string BGM = "bgm_town";
        public const string FIGHT_BGM = "bgm_fight";

        private static Audio _instance;

        public AudioSource speaker1;
        public AudioSource speaker2;
        public AudioSource speaker3;

        public static Audio Instance
        {
            get
            {
                // The getter creates the object on first use, so any static play call works
                // without calling Init first.
                if (_instance == null) Init();
                return _instance;
            }
        }

        public static void Init()
        {
            if (_instance != null) return;
            GameObject go = new GameObject("Audio");
            Object.DontDestroyOnLoad(go);
            _instance = go.AddComponent<Audio>();
            _instance.speaker1 = go.AddComponent<AudioSource>();
            _instance.speaker2 = go.AddComponent<AudioSource>();
            _instance.speaker3 = go.AddComponent<AudioSource>();
            // Mutes are applied from the saved prefs at creation, so a switch turned off in an
            // earlier session stays off.
            _instance._ApplyMute();
            // AudioListener.volume is global, so with effects off every source is silent, the
            // music tracks included, not only speaker1.
            AudioListener.volume = sfxActive ? 1f : 0f;
        }

        public static bool musicActive
        {
            get { return GamePrefs.GetInt(Layout_Audio.MUSIC_ACTIVE_KEY, 1) == 1; }
            set
            {
                GamePrefs.SetInt(Layout_Audio.MUSIC_ACTIVE_KEY, value ? 1 : 0);
                GamePrefs.Save();
                // Mutes are refreshed only when the object exists; if it does not, Init applies
                // the stored value when it creates it.
                if (_instance != null) _instance._ApplyMute();
            }
        }

        public static bool sfxActive
        {
            get { return GamePrefs.GetInt(Layout_Audio.SFX_ACTIVE_KEY, 1) == 1; }
            set
            {
                GamePrefs.SetInt(Layout_Audio.SFX_ACTIVE_KEY, value ? 1 : 0);
                GamePrefs.Save();
                AudioListener.volume = value ? 1f : 0f;
                if (_instance != null) _instance._ApplyMute();
            }
        }

        public static AudioClip GetClip(string clipName, bool isSfx = true)
        {
            // Resources.Load returns null when no clip has that path, and every play method skips
            // a null clip.
            return UnityEngine.Resources.Load<AudioClip>(Resourcer.PathOf(BUNDLE, clipName));
        }

        public static void PlayClip(string clipName)
        {
            PlayClip(GetClip(clipName));
        }

        public static void PlayClip(AudioClip clip)
        {
            // With effects off, an effect is skipped rather than played muted, and this is checked
            // on each call. PlayOneShot lets several effects overlap on speaker1.
            if (clip != null && sfxActive) Instance.speaker1.PlayOneShot(clip);
        }

        public static void PlayClickOk() { PlayClip("ClickOk"); }
        public static void PlayClickClose() { PlayClip("Close"); }
        public static void PlayClickCancle() { PlayClip("Cancel"); }
        public static void PlayClickReturn() { PlayClip("Return"); }

        public static void Play(string clipName, bool loop)
        {
            Play(GetClip(clipName, false), loop);
        }

        public static void Play(AudioClip clip, bool loop)
        {
            // Replaces whatever speaker2 is playing, because _Play swaps its clip.
            _Play(Instance.speaker2, clip, loop);
        }

        public static void PlayBGM() { Play(BGM, true); }
        public static void PlayFightBGM() { Play(FIGHT_BGM, true); }

        public static void StopMusic()
        {
            Instance.speaker2.Stop();
        }

        public static void PlayThree(AudioClip clip, bool loop)
        {
            _Play(Instance.speaker3, clip, loop);
        }

        public static void PlaySpeakerThree(AudioClip clip, bool loop)
        {
            PlayThree(clip, loop);
        }

        public static void PlaySpeakerThree(string clipName, bool loop)
        {
            PlayThree(GetClip(clipName, false), loop);
        }

        public static void StopThree()
        {
            Instance.speaker3.Stop();
        }

        private static void _Play(AudioSource speaker, AudioClip clip, bool loop)
        {
            // A null clip leaves the current track playing instead of stopping it.
            if (clip == null) return;
            speaker.clip = clip;
            speaker.loop = loop;
            speaker.Play();
        }

        private void _ApplyMute()
        {
            bool music = musicActive;
            // speaker3 follows the music switch, not the effects switch.
            speaker1.mute = !sfxActive;
            speaker2.mute = !music;
            speaker3.mute = !music;
        }
    }
}
