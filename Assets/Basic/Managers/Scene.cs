using UnityEngine;

namespace Basic.Managers
{
    // The game's scene root (GameScene is put on the SCENE_Game view): the 2-D and 3-D UI layers panels are put
    // under and their cameras, found among its descendants by name (uiLayer2D, uiLayer3D, uiCamera2D, uiCamera3D)
    // or created when the view lacks them.
    public class Scene : MonoBehaviour
    {
        public static Scene Instance { get; private set; }

        public Transform uiLayer2D;
        public Transform uiLayer3D;
        public Camera uiCamera2D;
        public Camera uiCamera3D;

        protected virtual void Awake()
        {
            Instance = this;
            // A child missing by name is created first; a Camera is then added when the child has
            // none.
            if (uiCamera2D == null) { uiCamera2D = _Child("uiCamera2D").GetComponent<Camera>(); if (uiCamera2D == null) uiCamera2D = _Child("uiCamera2D").gameObject.AddComponent<Camera>(); }
            if (uiCamera3D == null) { uiCamera3D = _Child("uiCamera3D").GetComponent<Camera>(); if (uiCamera3D == null) uiCamera3D = _Child("uiCamera3D").gameObject.AddComponent<Camera>(); }
            if (uiLayer2D == null) uiLayer2D = _Child("uiLayer2D");
            if (uiLayer3D == null) uiLayer3D = _Child("uiLayer3D");
        }

        protected virtual void OnDestroy()
        {
            // Only the current instance clears the static, so a newer Scene that already set
            // Instance in its Awake keeps it when an older one is destroyed.
            if (Instance == this) Instance = null;
        }

        public void SetUILayer3DActive(bool active)
        {
            // Needs Awake to have filled both fields; the 3-D layer and its camera are always
            // switched together.
            uiLayer3D.gameObject.SetActive(active);
            uiCamera3D.gameObject.SetActive(active);
        }

        private Transform _Child(string childName)
        {
            Transform t = UIUtil.GetChildByName<Transform>(gameObject, childName, true);
            if (t != null) return t;
            GameObject go = new GameObject(childName);
            go.transform.parent = transform;
            return go.transform;
        }
    }
}
