using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

// The QTE of a fight. A recorded MatchQteAction (Match) pauses the heroes and sets the attacker, its targets and the QTE;
// LookAtHero turns the camera to the QTE place (qteTransform) and opens the QTE panel; the panel's recorded button and
// finish records bring the end: MissQte, or the panel's OnClickFinish → OnQteFinish, which in a live fight records the
// QTE damage (MatchQteEffects) and uses up one QTE of the fight. Either way the heroes go on.
public class DotaQteCameraControl : MonoBehaviour
{
    private static DotaQteCameraControl _instance;
    public static DotaQteCameraControl instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("DotaQteCamera");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<DotaQteCameraControl>();
                go.SetActive(false);
            }
            return _instance;
        }
    }

    // the QTE used when the game runs in the simulator
    public int iTestQteId;

    private int _randomIndex;
    private Transform _qteTransform;
    private Hero _hero;
    private List<Hero> _targets = new List<Hero>();
    private int _qteId;
    private CameraState _state = CameraState.MissQte;
    private bool _isOnQte;

    public int randomIndex { get { return _randomIndex; } }
    public Hero hero { get { return _hero; } }
    public List<Hero> targets { get { return _targets; } }
    public int qteId { get { return _qteId; } }
    public CameraState state { get { return _state; } }
    public bool isOnQte { get { return _isOnQte; } }

    void Awake()
    {
        if (_instance == null) _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    public void SetQteTransform(Transform qteTransform)
    {
        _qteTransform = qteTransform;
    }

    public void SetTarget(Hero hero, List<Hero> targets)
    {
        _hero = hero;
        _targets = targets != null ? new List<Hero>(targets) : new List<Hero>();
        _randomIndex = (_randomIndex + 1) % 100;
    }

    public void SetQte(int id)
    {
        _qteId = id;
    }

    public void UpdateState(CameraState state)
    {
        _state = state;
        switch (state)
        {
            case CameraState.LookAtHero:
                _isOnQte = true;
                if (_qteTransform != null)
                {
                    transform.position = _qteTransform.position;
                    transform.rotation = _qteTransform.rotation;
                }
                Facade.Instance.SendNotification("SHOW_QTE_PANEL");
                break;
            case CameraState.MissQte:
                _End();
                break;
        }
    }

    // the QTE button was hit: the QTE damage goes to the targets
    public void OnQteFinish()
    {
        if (!_isOnQte) return;
        DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (proxy != null && !proxy.isReplay && _hero != null && MatchManager.instance != null && MatchManager.instance.match != null)
        {
            List<Hero> alive = _targets.FindAll(h => h != null && h.health > 0);
            MatchManager.instance.match.PushQteEffects(_hero, alive, _randomIndex, 0, proxy.qteHurt, proxy.qteSuperHurt);
            proxy.canDoQteTimes--;
            proxy.isQteFinish = true;
        }
        _End();
    }

    private void _End()
    {
        if (!_isOnQte) return;
        _isOnQte = false;
        Facade.Instance.SendNotification("HIDE_QTE_PANEL");
        if (MatchManager.instance != null && MatchManager.instance.match != null) Hero.PauseAllHero(false);
    }
}
