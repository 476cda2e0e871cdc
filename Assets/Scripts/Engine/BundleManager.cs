/*
 * Loads registers one loader per bundle id and calls onComplete before it returns. Every loader
 * reports itself complete with full progress. GetAllBundleLoader returns the live dictionary, so
 * callers see any later load or unload.
 */
using System;
using System.Collections.Generic;
using Helper.Config;

// A bundle being loaded.
public interface IBundleLoader
{
    VersionBundle versionBundle { get; }
    bool isLoadComplete { get; }
    bool isLoadEnd { get; }
    float GetProgress();
}

// Loads asset bundles. The bundles are folders of Resources that ship with the app, so a load ends at once.
public class BundleManager
{
    private readonly Dictionary<string, IBundleLoader> _loaders = new Dictionary<string, IBundleLoader>();

    private class ResourcesBundleLoader : IBundleLoader
    {
        private readonly VersionBundle _versionBundle;
        public ResourcesBundleLoader(VersionBundle versionBundle) { _versionBundle = versionBundle; }
        public VersionBundle versionBundle { get { return _versionBundle; } }
        public bool isLoadComplete { get { return true; } }
        public bool isLoadEnd { get { return true; } }
        public float GetProgress() { return 1f; }
    }

    public void Loads(List<VersionBundle> bundles, Action onComplete, Action onError)
    {
        foreach (VersionBundle bundle in bundles)
        {
            // An id already registered keeps its first loader, so loading a bundle twice does not
            // replace it.
            if (!_loaders.ContainsKey(bundle.id)) _loaders[bundle.id] = new ResourcesBundleLoader(bundle);
        }
        if (onComplete != null) onComplete();
    }

    public IDictionary<string, IBundleLoader> GetAllBundleLoader()
    {
        return _loaders;
    }

    public void Unload(string id, bool unloadAllLoadedObjects)
    {
        // Removing an id that is not registered does nothing.
        _loaders.Remove(id);
    }
}
