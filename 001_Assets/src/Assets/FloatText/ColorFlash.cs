/*
 * Pulses a UISprite's color back and forth between the color it had when Play was called and a
 * target color, until Stop puts the original back.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class ColorFlash : MonoBehaviour
{
    private float _time = 1f;
    private Color _to = Color.white;
    private Color _orgColor = Color.white;
    private float _passed;
    private UISprite _sp;

    private UISprite mSp
    {
        get
        {
            if (_sp == null)
            {
                _sp = GetComponent<UISprite>();
            }
            return _sp;
        }
    }
	
	public void Play(Color to, float time=1f)
    {
        // The original is read from the sprite now, so calling Play again mid-flash stores the
        // blended color as the new original.
        _orgColor = mSp.color;
        _to = to;
        _time = time;
        _passed = 0f;
        enabled = true;
	}

    public void Stop()
    {
        enabled = false;
        mSp.color = _orgColor;
        _to = _orgColor;
    }
    
    void Update()
	{
        _passed += Time.deltaTime;
        // Wraps the cycle. With time 1, passed 0 to 1 blends toward the target, 1 to 2 blends
        // back, then the cycle restarts at 0.
        if (_passed > 2f * _time)
        {
            _passed = 0f;
        }
        if (_passed > _time)
        {
            mSp.color = Color.Lerp(_to, _orgColor, (_passed - _time) / _time);
        }
        else
        {
            mSp.color = Color.Lerp(_orgColor, _to, _passed / _time);
        }
	}
}
