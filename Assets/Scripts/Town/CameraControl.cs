/*
 * Runs the town/battle camera as a single object. If none exists, instance creates one kept across
 * loads, with only a default Dota view row. Change records the type and reapplies the layout's
 * global shown/hidden lists. If a row of that type exists, it then applies the row's camera
 * settings, local position and rotation, and its own shown/hidden lists.
 */
using System.Collections.Generic;
using UnityEngine;

// The town/battle camera: Change switches to the view of a CameraData row of its Layout_CameraControl (camera
// settings, objects shown and hidden); dragger slides the town view sideways.
public class CameraControl : MonoBehaviour
{
    public const string BACK_MAIN_SCENE = "BACK_MAIN_SCENE";

    /// <summary>
    /// Awake registers a scene-placed instance when none exists; OnDestroy clears the reference
    /// only if it is this object.
    /// </summary>
    private static CameraControl _instance;

    public static CameraControl instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("CameraControl");
                // The MainCamera tag lets Camera.main find it.
                go.tag = "MainCamera";
                Object.DontDestroyOnLoad(go);
                go.AddComponent<Camera>();
                // the fight's view: the battle line (x -8..8 at z 0) seen from the front
                go.AddComponent<Layout_CameraControl>().cameraData = new List<CameraData>
                {
                    new CameraData { type = CameraData.Type.Dota, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, position = new Vector3(0f, 1f, -10f) },
                };
                // AddComponent runs Awake at once, which already sets _instance; this assignment
                // gives the same object. The layout is added first, so it exists by then.
                _instance = go.AddComponent<CameraControl>();
            }
            return _instance;
        }
    }

    private Layout_CameraControl _mLayout;
    private CameraDragger _dragger;
    private CameraData.Type _type = CameraData.Type.None;

    private Layout_CameraControl _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = Pool.GetComponent<Layout_CameraControl>(gameObject);
            return _mLayout;
        }
    }

    public CameraData.Type type
    {
        get { return _type; }
    }

    public List<CameraData> cameraData
    {
        get
        {
            // A null list is replaced with an empty one, so Find and callers never see null.
            if (_layout.cameraData == null) _layout.cameraData = new List<CameraData>();
            return _layout.cameraData;
        }
    }

    public CameraDragger dragger
    {
        get
        {
            if (_dragger == null) _dragger = Pool.GetComponent<CameraDragger>(gameObject);
            return _dragger;
        }
    }

    void Awake()
    {
        if (_instance == null) _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    public void Change(CameraData.Type type)
    {
        // The type is stored even when no row matches. The global lists are applied before the
        // row's lists, so a row's settings win for an object named in both.
        _type = type;
        _SetActive(_layout.activeObjects, true);
        _SetActive(_layout.inactiveObjects, false);
        // Takes the first matching row; later rows of the same type are never used.
        CameraData data = cameraData.Find(item => item.type == type);
        // Without a matching row, the camera settings and transform stay as they were.
        if (data == null) return;
        Camera cam = GetComponent<Camera>();
        if (cam != null)
        {
            cam.fieldOfView = data.fieldOfView;
            cam.nearClipPlane = data.nearClipPlane;
            cam.farClipPlane = data.farClipPlane;
        }
        transform.localPosition = data.position;
        transform.localEulerAngles = data.rotation;
        _SetActive(data.activeObjects, true);
        _SetActive(data.inactiveObjects, false);
    }

    private static void _SetActive(List<GameObject> objects, bool active)
    {
        // Skips a null list and null entries.
        if (objects == null) return;
        foreach (GameObject go in objects)
            if (go != null) go.SetActive(active);
    }
}
