// Stand-in for iTween and the iTweenExtensions helpers (EaseType): real movement over time. Each tween is an iTween
// component on the target that eases its position or scale in Update and removes itself at the end; a new tween of the
// same kind replaces a running one, as iTween does.
using UnityEngine;

public enum EaseType
{
    easeInQuad,
    easeOutQuad,
    easeOutExpo
}

public class iTween : MonoBehaviour
{
    private bool _scale;
    private bool _byAmount;
    private Vector3 _from;
    private Vector3 _to;
    private Vector3 _amount;
    private float _time;
    private float _delay;
    private float _elapsed;
    private bool _running;
    private EaseType _easeType;

    /// <summary>
    /// iTween's Hashtable overloads and their callbacks (oncomplete and the like) do not exist in
    /// this stub.
    /// </summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Launch(target, false, false, position, time, 0f, EaseType.easeOutExpo);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, true, false, scale, time, 0f, EaseType.easeOutExpo);
    }

    internal static void Launch(GameObject target, bool scale, bool byAmount, Vector3 value, float time, float delay, EaseType easeType)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running._scale == scale) Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween._scale = scale;
        tween._byAmount = byAmount;
        if (byAmount) tween._amount = value;
        else tween._to = value;
        tween._time = time;
        tween._delay = delay;
        tween._easeType = easeType;
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        if (!_running)
        {
            if (_elapsed < _delay) return;
            _elapsed -= _delay;
            _running = true;
            _from = _scale ? transform.localScale : transform.position;
            if (_byAmount) _to = _scale ? _from + _amount : _from + transform.rotation * _amount;
        }
        float t = _time <= 0f ? 1f : Mathf.Clamp01(_elapsed / _time);
        float e = Ease(_easeType, t);
        Vector3 value = _from + (_to - _from) * e;
        if (_scale) transform.localScale = value;
        else transform.position = value;
        if (t >= 1f) Destroy(this);
    }

    private static float Ease(EaseType easeType, float t)
    {
        switch (easeType)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2f);
            default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
        }
    }
}

public static class iTweenExtensions
{
    public static void MoveBy(this GameObject target, Vector3 amount, float time, float delay, EaseType easeType)
    {
        iTween.Launch(target, false, true, amount, time, delay, easeType);
    }

    public static void ScaleTo(this GameObject target, Vector3 scale, float time, float delay, EaseType easeType = EaseType.easeOutExpo)
    {
        iTween.Launch(target, true, false, scale, time, delay, easeType);
    }

    // shakes the position by up to amount, fading out over time, then puts it back
    public static void ShakePosition(this GameObject target, Vector3 amount, float time)
    {
        iTweenShake shake = target.AddComponent<iTweenShake>();
        shake.amount = amount;
        shake.time = time;
    }

    public static void ScaleFrom(this GameObject target, Vector3 scale, float time, float delay, EaseType easeType)
    {
        Vector3 current = target.transform.localScale;
        target.transform.localScale = scale;
        iTween.Launch(target, true, false, current, time, delay, easeType);
    }
}

public class iTweenShake : MonoBehaviour
{
    public Vector3 amount;
    public float time;
    float _elapsed;
    Vector3 _origin;

    void Start() { _origin = transform.localPosition; }

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed >= time)
        {
            transform.localPosition = _origin;
            Destroy(this);
            return;
        }
        float fade = 1f - _elapsed / time;
        transform.localPosition = _origin + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z)) * fade;
    }
}
