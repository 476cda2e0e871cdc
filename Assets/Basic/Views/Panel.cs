using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

namespace Basic.Views
{
    // Base of the game's screens. The view's Layout_Panel (Layout_X derives from it) gives the flags isPopup, hasMask,
    // isMaskFixed and canPool; _PreStart may change them. Life of a panel:
    //   Awake -> _PreStart;  open -> mask, depth, _Init;  Start (or a frame later) -> _Inited, popup scale-in over
    //   popOutTime, _Opened;
    //   ToClosePanel / Pool.Recycle -> _Dispose (a pooled view is opened again when Pool hands it out).
    // Pool.GetUI opens the panel before it returns (as Unity runs Awake at instantiation), so the caller finds it
    // bound, and the rest follows on the next frame, after the caller has set it up; a panel added otherwise opens on Start.
    // allPanels lists the open panels that stack (their depth follows the order they opened), allPanelsWithFixDepth
    // every open panel, those that keep their own depth (_fixDepth: town bars, tutorials) included.
    // justHide marks a panel hidden for a while (SetActive false) that stays open.
    public class Panel : MonoBehaviour
    {
        public static List<Panel> allPanels = new List<Panel>();
        public static List<Panel> allPanelsWithFixDepth = new List<Panel>();

        private const int DEPTH_START = 10;
        private const int DEPTH_STEP = 10;
        private const int ALERT_DEPTH_START = 1000;

        public bool isPopup;
        public bool hasMask;
        public bool isMaskFixed;
        public bool justHide;
        public float popOutTime = 0.2f;
        protected Vector2 _maskOffset = Vector2.zero;

        private bool _awoken;
        private bool _opened;
        private bool _everOpened;
        private GameObject _mask;
        private GameObject _touchBlocker;
        private Coroutine _opening;
        private bool _popping;
        private bool _showPending;

        protected virtual bool _fixDepth
        {
            get { return false; }
        }

        protected virtual bool _isAlert
        {
            get { return false; }
        }

        public GameObject Mask
        {
            get
            {
                if (_mask == null && hasMask) _CreateMask();
                return _mask;
            }
        }

        protected Facade facade
        {
            get { return Facade.Instance; }
        }

        public bool isOpened
        {
            get { return _opened; }
        }

        protected virtual void Awake()
        {
            // Start and Reopen call Awake when it has not run yet, so this guard keeps the layout
            // flags and _PreStart from being applied twice.
            if (_awoken) return;
            _awoken = true;
            Layout_Panel layout = GetComponent<Layout_Panel>();
            if (layout != null)
            {
                isPopup = layout.isPopup;
                hasMask = layout.hasMask;
                isMaskFixed = layout.isMaskFixed;
            }
            _PreStart();
        }

        protected virtual void Start()
        {
            if (!_awoken) Awake();
            // A panel Pool already opened is not opened again here.
            if (!_everOpened) _Open(true);
        }

        protected virtual void OnEnable()
        {
            // Unity stops a panel's coroutines when it is disabled, so a show or pop cut off that
            // way is started again on enable; the pop starts over from half scale.
            if (_opened && _popping) _opening = StartCoroutine(_PopOut());
            else if (_opened && _showPending) _opening = StartCoroutine(_ShowNextFrame());
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
            // Takes a destroyed panel off the static lists.
            Close();
        }

        protected virtual void _PreStart()
        {
        }

        protected virtual void _Init()
        {
        }

        protected virtual void _Inited()
        {
        }

        protected virtual void _Opened()
        {
        }

        protected virtual void _Dispose()
        {
        }

        public void ToClosePanel()
        {
            Pool.Recycle(gameObject);
        }

        // Pool: the panel leaves the screen (recycled or destroyed).
        public void Close()
        {
            // Close runs from both Pool and OnDestroy; only the first call after an open disposes.
            if (!_opened) return;
            _opened = false;
            allPanels.Remove(this);
            allPanelsWithFixDepth.Remove(this);
            // Stops a pending show or pop so _Inited and _Opened never run after _Dispose.
            if (_opening != null) StopCoroutine(_opening);
            _opening = null;
            _popping = false;
            _showPending = false;
            // A pooled panel comes back with touch enabled.
            EnableTouch();
            _Dispose();
        }

        // Pool: a view is handed out (new or kept); it opens at once.
        public void Reopen()
        {
            if (!_awoken) Awake();
            if (!_opened) _Open(false);
        }

        // now: the rest follows at once; else on the next frame, after the caller of Pool.GetUI has set the panel up
        private void _Open(bool now)
        {
            _opened = true;
            _everOpened = true;
            // The panel is listed before AdjustPanelDepth, whose depth comes from its index in
            // allPanels.
            if (!_fixDepth) allPanels.Add(this);
            allPanelsWithFixDepth.Add(this);
            if (hasMask) _CreateMask();
            // A pooled view whose hasMask was cleared keeps its old mask, hidden.
            if (_mask != null) _mask.SetActive(hasMask);
            AdjustPanelDepth();
            _Init();
            // StartCoroutine fails on an inactive object, so an inactive panel shows at once.
            if (now || !gameObject.activeInHierarchy)
                _Show();
            else
            {
                _showPending = true;
                _opening = StartCoroutine(_ShowNextFrame());
            }
        }

        private IEnumerator _ShowNextFrame()
        {
            yield return null;
            _opening = null;
            _showPending = false;
            _Show();
        }

        private void _Show()
        {
            _Inited();
            // The pop needs a coroutine, so an inactive popup skips it and opens at once.
            if (isPopup && popOutTime > 0f && gameObject.activeInHierarchy)
            {
                _popping = true;
                _opening = StartCoroutine(_PopOut());
            }
            else
                _Opened();
        }

        private IEnumerator _PopOut()
        {
            Vector3 scale = Vector3.one;
            float time = 0f;
            // Grows from half scale; with popOutTime 0.2 at 60 fps that takes about 12 frames.
            transform.localScale = scale * 0.5f;
            while (time < popOutTime)
            {
                yield return null;
                time += Time.deltaTime;
                transform.localScale = scale * Mathf.Lerp(0.5f, 1f, Mathf.Clamp01(time / popOutTime));
            }
            transform.localScale = scale;
            _opening = null;
            _popping = false;
            _Opened();
        }

        // Puts the panel on top of the panels opened before it; returns its UIPanel depth.
        public int AdjustPanelDepth()
        {
            UIPanel uiPanel = GetComponent<UIPanel>();
            int current = uiPanel != null ? uiPanel.depth : 0;
            if (_fixDepth) return current;
            int index = allPanels.IndexOf(this);
            // A panel not yet listed gets the depth it would have as the next on top.
            if (index < 0) index = allPanels.Count;
            // The third stacking panel (index 2) gets 10 + 2 * 10 = 30; an alert at that index
            // gets 1020.
            int depth = (_isAlert ? ALERT_DEPTH_START : DEPTH_START) + index * DEPTH_STEP;
            if (uiPanel == null) return depth;
            int delta = depth - current;
            // Every UIPanel below, inactive ones included, moves by the same delta, so nested
            // panels keep their order relative to the root.
            foreach (UIPanel p in GetComponentsInChildren<UIPanel>(true)) p.depth += delta;
            return depth;
        }

        // The size the screen shows in UI units: the design size widened to the screen's aspect.
        protected Vector2 _GetMaxSize()
        {
            Vector2 ui = GameConfig.UISIZE;
            // With a design size of 960x640 on a 16:9 screen the result is about 1137x640; a zero
            // screen height gives the design size itself.
            float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : ui.x / ui.y;
            return new Vector2(Mathf.Max(ui.x, ui.y * aspect), Mathf.Max(ui.y, ui.x / aspect));
        }

        public void MaskShow()
        {
            if (_mask == null) _CreateMask();
            // Unlike the Mask getter, this creates the mask even when hasMask is false.
            _mask.SetActive(true);
        }

        public void MaskHide()
        {
            if (_mask != null) _mask.SetActive(false);
        }

        // A full-screen collider on top of the panel swallows touches until EnableTouch.
        public void DisableTouch()
        {
            if (_touchBlocker == null)
            {
                // Depth 10000 puts the blocker above the panel's widgets; alpha 0 leaves it
                // unseen.
                _touchBlocker = _CreateCover("DisableTouch", 10000);
                _touchBlocker.GetComponent<UIWidget>().alpha = 0f;
            }
            _touchBlocker.SetActive(true);
        }

        public void EnableTouch()
        {
            if (_touchBlocker != null) _touchBlocker.SetActive(false);
        }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.Instance.SendNotification(notificationName, body, type);
        }

        private void _CreateMask()
        {
            if (_mask != null) return;
            // Depth -1 keeps the mask under the panel's own widgets.
            _mask = _CreateCover("Mask", -1);
            UISprite sprite = _mask.GetComponent<UISprite>();
            sprite.spriteName = "mask";
            sprite.color = new Color(0f, 0f, 0f, 0.6f);
        }

        private GameObject _CreateCover(string coverName, int depth)
        {
            GameObject go = new GameObject(coverName);
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.layer = gameObject.layer;
            // _maskOffset grows the cover beyond the screen size; the int casts below drop
            // fractions.
            Vector2 size = _GetMaxSize() + _maskOffset;
            UISprite sprite = go.AddComponent<UISprite>();
            sprite.depth = depth;
            sprite.SetDimensions((int)size.x, (int)size.y);
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(size.x, size.y, 0f);
            go.AddComponent<UIEventListener>();
            return go;
        }
    }
}
