/*
 * Loads a hero's voice clip by template ID and kind from the bundle and plays it; a clip that is
 * not found plays nothing.
 */
using UnityEngine;

// A hero's voice lines: clips "<tplID>_birth", "<tplID>_walk", "<tplID>_super" of the HEROVOICE bundle.
public static class HeroAudioUtil
{
    public const string BUNDLE = "HEROVOICE";

    public static void PlayBirthVoice(int tplID)
    {
        _Play(tplID, "birth");
    }

    public static void PlayWalkVoice(int tplID)
    {
        _Play(tplID, "walk");
    }

    public static void PlaySuperActionVoice(int tplID)
    {
        _Play(tplID, "super");
    }

    private static void _Play(int tplID, string kind)
    {
        // For example, tplID 1001 and "birth" load "1001_birth".
        AudioClip clip = Resourcer.Get<AudioClip>(BUNDLE, tplID + "_" + kind);
        if (clip != null) Audio.PlayClip(clip);
    }
}
