using UnityEngine;

namespace Basic.Managers
{
    // Assets by bundle and name. Every asset bundle of the game is a folder of Assets/Resources: the asset N of bundle B
    // is Resources "B/N" (Pool: views default to bundle GUI; here the one-argument form reads the TPL bundle).
    public static class Resourcer
    {
        public const string DEFAULT_BUNDLE = "TPL";

        public static string PathOf(string bundle, string name)
        {
            return string.IsNullOrEmpty(bundle) ? name : bundle + "/" + name;
        }

        public static T Get<T>(string name) where T : Object
        {
            return Get<T>(DEFAULT_BUNDLE, name);
        }

        public static T Get<T>(string bundle, string name) where T : Object
        {
            T asset = UnityEngine.Resources.Load<T>(PathOf(bundle, name));
            if (asset == null) Log.Warning("Resourcer: no " + typeof(T).Name + " " + PathOf(bundle, name));
            return asset;
        }

        // A sound of the SOUND bundle (kind 0: effects and music share the bundle).
        public static AudioClip GetAudio(string name, int kind)
        {
            return Get<AudioClip>(AD.Utils.Audio.BUNDLE, name);
        }
    }
}
