/*
 * Scrolls barrage text from right to left across the screen. Each frame it takes the strings
 * queued in HornProxy.barrageTxts and makes a clone of the txtBarrage template label for each one.
 * It then moves every clone left at that clone's own speed and destroys any clone that has
 * scrolled far enough off the left side. A button toggles the feature, and the on/off state is
 * read from and written to GamePrefs under one key. Update relies on the label and button
 * references that Start looks up.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class BarragePanel : MonoBehaviour {
    private UILabel _txtBarrage;
    private UIButton _btnBarrage;
    private UILabel _txtState;

    private bool _isOpen;
    private List<UILabel> barrageList = new List<UILabel>();
    /// <summary>
    /// Horizontal speed of each clone, in local units per frame, picked once between minSpeed and
    /// maxSpeed when the clone is created; every key here is also in barrageList.
    /// </summary>
    private Dictionary<UILabel, float> labelSpeedDic = new Dictionary<UILabel, float>();//label对应速度
    public float minSpeed = 1;
    public float maxSpeed = 3;
    private float _barragePos;
    private float _labPosition;
    /// <summary>
    /// GamePrefs key that holds 1 for on and 0 for off; Start reads a missing key as 1, so the
    /// barrage defaults to on.
    /// </summary>
    private string key = "dotaBarrageState";
    private string _open;
    private string _close;
    
	void Start () {
        _txtBarrage = UIUtil.GetChildByName<UILabel>(gameObject, "txtBarrage");
        _btnBarrage = UIUtil.GetChildByName<UIButton>(gameObject, "btnBarrage");
        _txtState = UIUtil.GetChildByName<UILabel>(_btnBarrage.gameObject, "txtState");
        _open = OTManager.Get("open");
        _close = OTManager.Get("close");
        Pool.GetComponent<UIEventListener>(_btnBarrage).onClick += OnBarrageBtnClick;
        // Any stored value other than 0 counts as on.
        _isOpen = GamePrefs.GetInt(key, 1)==0 ? false : true;
        _txtState.text = OTManager.Get("gui_barrage") + " " + (_isOpen ? _open : _close);
        // The button sprite mirrors the state, _2 when on and _1 when off, exactly as
        // OnBarrageBtnClick sets it.
        UIUtil.SetButtonSpriteName(_btnBarrage, _isOpen ? "an_zidong_2" : "an_zidong_1");
	}
	void OnDestory() {
        Pool.GetComponent<UIEventListener>(_btnBarrage).onClick -= OnBarrageBtnClick;
	}
    /// <summary>
    /// 弹幕开关设置
    /// </summary>
    void OnBarrageBtnClick(GameObject go) {
        // Flips the state, refreshes the caption and sprite the same way Start does, then stores 1
        // or 0 under key.
        _isOpen = !_isOpen;
        _txtState.text = OTManager.Get("gui_barrage") + " " + (_isOpen ? _open : _close);
        UIUtil.SetButtonSpriteName(_btnBarrage, _isOpen ? "an_zidong_2" : "an_zidong_1");
        GamePrefs.SetInt(key, _isOpen ? 1 : 0);
    }
	void Update () {
        UpdateBarrage();
	}
    private HornProxy proxy {
        get { return Facade.Instance.RetrieveProxy(HornProxy.NAME) as HornProxy; }
    }
    /// <summary>
    /// 弹幕
    /// </summary>
    private void UpdateBarrage() {
        // While off, live clones are destroyed rather than hidden, and the proxy queue is left
        // untouched, so its strings appear once the barrage is switched back on.
        if (!_isOpen)
        {
            for (int i = 0; i < barrageList.Count; i++) {
                UILabel lab = barrageList[i] as UILabel;
                DestroyImmediate(lab.gameObject);
                barrageList.Remove(lab) ;
                labelSpeedDic.Remove(lab);
            }
            return;
        }
        // Each queued string gets a new clone parented beside the template, at the template's x
        // and a random y from 500 to 599, since the int overload of Random.Range excludes its
        // upper bound.
        for (int j = 0; j < proxy.barrageTxts.Count; j++) {
            UILabel lab = Instantiate(_txtBarrage) as UILabel;
            lab.transform.parent = _txtBarrage.transform.parent;
            lab.transform.localScale = Vector3.one;
            lab.transform.localPosition = new Vector3(_txtBarrage.transform.localPosition.x, Random.Range(500, 600), _txtBarrage.transform.localPosition.z);
            lab.text = proxy.barrageTxts[j];
            barrageList.Add(lab);
            labelSpeedDic.Add(lab, Random.Range(minSpeed, maxSpeed));
        }
        if (proxy.barrageTxts.Count > 0) {
            // The queue is cleared only after every string has been cloned, so no string spawns
            // twice.
            proxy.barrageTxts.Clear();
        }
        for (int i = 0; i < barrageList.Count; i++)
        {
            UILabel lab = barrageList[i] as UILabel;
            // Right edge of the label; for example x = -400 with width 250 gives -150, which is
            // below -100, so that clone is removed from both collections.
            _barragePos = lab.transform.localPosition.x + lab.width;
            if (_barragePos < -100) {
                DestroyImmediate(lab.gameObject);
                barrageList.Remove(lab);
                labelSpeedDic.Remove(lab);
                continue;
            }
            // The step is applied once per frame, so the on-screen speed depends on the frame
            // rate.
            lab.transform.localPosition = new Vector3(lab.transform.localPosition.x - labelSpeedDic[lab],
                lab.transform.localPosition.y,
                lab.transform.localPosition.z);
        }
    }
}
