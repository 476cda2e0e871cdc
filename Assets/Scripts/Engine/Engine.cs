/*
 * Awake sets the static Instance, keeps the object across scene loads and sets the frame rate. It
 * then creates the version and bundle managers and opens the progress panel, and Start hands
 * control to ModuleManager. Each frame, Update calls Update on every registered tick object.
 * DoAfter runs its action on this behaviour's coroutines, so the action is lost if the object is
 * destroyed before the delay ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Interfaces;
using Basic.Managers;
using UnityEngine;

// The boot behaviour (Unity's start object): keeps the version and bundle managers, the start views (progress bar,
// splash, start panel), the coroutine/timer host and the tick list, and starts the game with InitializeModule.
public class Engine : MonoBehaviour
{
    public static Engine Instance;
    public static bool isQuitting;
    public static float mTimeScale = 1f;

    /// <summary>
    /// Static and shared by every caller; AddTickObject ignores an object already in the list.
    /// </summary>
    private static readonly List<ITickObject> _tickObjects = new List<ITickObject>();

    public string loadingLanguage = "Loading...";
    public VersionManager versionManager;
    public BundleManager bundleManger;
    public GameObject gameStartPanel;
    public GameObject splash;
    public GameObject progressPanel;

    public static void AddTickObject(ITickObject tickObject)
    {
        if (!_tickObjects.Contains(tickObject)) _tickObjects.Add(tickObject);
    }

    public static void RemoveTickObject(ITickObject tickObject)
    {
        _tickObjects.Remove(tickObject);
    }

    void Awake()
    {
        Instance = this;
        isQuitting = false;
        DontDestroyOnLoad(gameObject);
        Application.targetFrameRate = GameConfig.FRAME_RATE;
        versionManager = new VersionManager();
        bundleManger = new BundleManager();
        Pool.Get("UIRoot");
        progressPanel = SplashPanelHelper.GetUI("GUI_ProgressPanel");
    }

    void Start()
    {
        ModuleManager.instance.GotoModule(typeof(InitializeModule));
    }

    void Update()
    {
        // Walking backwards with the index check lets an Update remove entries without reading
        // past the end. Objects added during the loop are first updated on the next frame.
        for (int i = _tickObjects.Count - 1; i >= 0; --i)
        {
            if (i < _tickObjects.Count) _tickObjects[i].Update();
        }
    }

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    void OnDestroy()
    {
        // Cleared only while this is still the registered instance, so a newer Engine is not
        // unset.
        if (Instance == this) Instance = null;
    }

    public Coroutine DoAfter(float delay, Action action)
    {
        return StartCoroutine(_DoAfter(delay, action));
    }

    private IEnumerator _DoAfter(float delay, Action action)
    {
        // WaitForSeconds uses scaled time, so Time.timeScale stretches or shortens the delay.
        yield return new WaitForSeconds(delay);
        if (action != null) action();
    }
}
