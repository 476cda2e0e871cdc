using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

// The fight's pause (view GUI_DotaPause, opened by DotaUI's stop button): the match stands still while it is open;
// keep on resumes it, exit gives the fight up (it ends lost, as the fight's own end does), the sound button switches
// the music and effects on or off.
public class PauseControl : Panel
{
    private Layout_PauseControl _mLayout;
    private Layout_PauseControl _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_PauseControl>(); } return _mLayout; } }

    protected override void _Init()
    {
        if (MatchManager.instance != null) MatchManager.instance.Pause();
        Pool.GetComponent<UIEventListener>(_layout.m_btnExit).onClick += _OnClickExit;
        Pool.GetComponent<UIEventListener>(_layout.m_btnKeepOn).onClick += _OnClickKeepOn;
        Pool.GetComponent<UIEventListener>(_layout.m_btnSound).onClick += _OnClickSound;
        _UpdateSound();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.m_btnExit).onClick -= _OnClickExit;
        Pool.GetComponent<UIEventListener>(_layout.m_btnKeepOn).onClick -= _OnClickKeepOn;
        Pool.GetComponent<UIEventListener>(_layout.m_btnSound).onClick -= _OnClickSound;
    }

    private void _OnClickKeepOn(GameObject go)
    {
        Audio.PlayClickOk();
        if (MatchManager.instance != null) MatchManager.instance.Resume();
        Pool.Recycle(gameObject);
    }

    private void _OnClickExit(GameObject go)
    {
        Audio.PlayClickOk();
        if (MatchManager.instance != null) MatchManager.instance.Resume();
        Pool.Recycle(gameObject);
        DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (proxy != null && !proxy.isGameOver) proxy.GameOver(false);
    }

    private void _OnClickSound(GameObject go)
    {
        bool on = !(Audio.musicActive || Audio.sfxActive);
        Audio.musicActive = on;
        Audio.sfxActive = on;
        _UpdateSound();
    }

    private void _UpdateSound()
    {
        bool on = Audio.musicActive || Audio.sfxActive;
        _layout.m_spSound.spriteName = on ? "sound_on" : "sound_off";
        _layout.m_labSound.text = OTManager.Get(on ? "dota_pause_sound_on" : "dota_pause_sound_off");
    }
}
