using System;

namespace Basic.Managers
{
    // Loads the asset bundles a hero card, animation, photo or fight background needs before the caller uses them.
    // Every bundle of this build ships inside Assets/Resources, so each load is complete at once: the callback runs
    // straight away.
    public class VersionHelper
    {
        private static VersionHelper _instance;

        public static VersionHelper instance
        {
            get
            {
                if (_instance == null) _instance = new VersionHelper();
                return _instance;
            }
        }

        public void LoadHeroCard(int heroTplId, Action onLoaded, bool showLoading = true) { _Loaded(onLoaded); }
        public void LoadHeroAnimation(int heroTplId, Action onLoaded) { _Loaded(onLoaded); }
        public void LoadHeroAnimationWithFXAndSFX(string[] bundleIds, Action onLoaded) { _Loaded(onLoaded); }
        public void LoadHeroHalfPhoto(string photo, Action onLoaded) { _Loaded(onLoaded); }
        public void LoadFightBackground(string background, Action onLoaded) { _Loaded(onLoaded); }
        public void LoadFlightHero(object fightData, Action onLoaded) { _Loaded(onLoaded); }

        private static void _Loaded(Action onLoaded)
        {
            if (onLoaded != null) onLoaded();
        }
    }
}
