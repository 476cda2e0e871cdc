using PureMVC.Patterns;
using UnityEngine;

// The QTE button (view GUI_QtePanel). In a live fight the panel puts the button at a random place within fRange and
// records it (MatchQteBtnAppear); the recorded position shows it (SetBtnPosition, live and replay alike). The player
// has leftTime seconds to hit it; _iMaxClickNum hits end it at once. The result is recorded (MatchQteClickFinish); a hit
// comes back as OnClickFinish, which shows the burst for fxTime and hands over to DotaQteCameraControl.
public class QtePanel : Panel
{
    private Layout_QtePanel _mLayout;
    private Layout_QtePanel _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_QtePanel>(); } return _mLayout; } }

    public UIButton btnQte { get { return _layout != null ? _layout.btnQte : null; } }

    private bool _isLive;
    private bool _isWaiting;
    private bool _isFinished;
    private int _clickNum;
    private float _time;
    private float _fxTime = -1f;

    public int clickNum { get { return _clickNum; } }
    public bool isWaiting { get { return _isWaiting; } }

    protected override void _Init()
    {
        DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        _isLive = proxy != null && !proxy.isReplay;
        _isWaiting = false;
        _isFinished = false;
        _clickNum = 0;
        _fxTime = -1f;
        if (btnQte != null)
        {
            btnQte.gameObject.SetActive(false);
            Pool.GetComponent<UIEventListener>(btnQte.gameObject).onClick = _OnClickQte;
        }
        if (_isLive && MatchManager.instance != null && MatchManager.instance.match != null)
        {
            float range = _layout != null ? _layout.fRange : 0f;
            Vector3 pos = new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0f);
            MatchManager.instance.match.PushQteMatchQteBtnAppearAction(pos);
        }
    }

    public void SetBtnPosition(Vector3 pos)
    {
        if (btnQte == null) return;
        btnQte.transform.localPosition = pos;
        btnQte.transform.localScale = Vector3.one;
        btnQte.gameObject.SetActive(true);
        _time = 0f;
        _isWaiting = true;
        _UpdateText();
    }

    public void OnClickFinish()
    {
        _isWaiting = false;
        _isFinished = true;
        if (btnQte != null && _layout != null) btnQte.transform.localScale = Vector3.one * Mathf.Max(_layout.fBtnBombScale, 1f);
        _fxTime = _layout != null ? Mathf.Max(0f, _layout.fxTime) : 0f;
    }

    void Update()
    {
        if (_fxTime >= 0f)
        {
            _fxTime -= Time.deltaTime;
            if (_fxTime < 0f) DotaQteCameraControl.instance.OnQteFinish();
            return;
        }
        if (!_isWaiting) return;
        _time += Time.deltaTime;
        _UpdateText();
        if (_isLive && _layout != null && _time >= _layout.leftTime) _Finish(_clickNum > 0);
    }

    private void _OnClickQte(GameObject go)
    {
        if (!_isWaiting || !_isLive) return;
        _clickNum++;
        if (_layout != null && btnQte != null) btnQte.transform.localScale = Vector3.one * (1f + _layout.fBtnScale * _clickNum);
        if (_layout != null && _clickNum >= Mathf.Max(1, _layout._iMaxClickNum)) _Finish(true);
    }

    private void _Finish(bool isSuccess)
    {
        if (_isFinished) return;
        _isWaiting = false;
        _isFinished = true;
        if (MatchManager.instance != null && MatchManager.instance.match != null) MatchManager.instance.match.PushQteMatchQteClickFinish(isSuccess);
    }

    private void _UpdateText()
    {
        if (_layout == null || _layout.textQte == null) return;
        _layout.textQte.text = Mathf.CeilToInt(Mathf.Max(0f, _layout.leftTime - _time)).ToString();
    }
}
