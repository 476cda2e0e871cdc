/*
 * Runs a click-the-star minigame with a sprite cursor. Awake finds the labels and sprites by child
 * name and hides the stars, cursor and combo image. Start builds a spawn rectangle from the
 * screen-fitted UI size and the first star's size, places and activates up to MAX_STAR_NUM stars,
 * and finds the hit effect and UI camera. _OnClick counts stars killed. Update clears the combo
 * after a pause in hits and moves the cursor. The static pool, spawn area, combo label and image
 * are filled by Awake and Start and then read by the static members.
 */
using UnityEngine;
using System;


public class HitStar : MonoBehaviour {

	/// <summary>
	/// Seconds allowed between hits before Update clears the combo. _OnClick resets the timer on
	/// each hit of an active star.
	/// </summary>
	private const float 	MAX_HIT_TIMTE	= 3f;
	private const string 	CURSOR_IDLE_NAME = "chuizi01";
	private const string 	CURSOR_HIT_NAME = "chuizi02";
	/// <summary>
	/// Only the first MAX_STAR_NUM pooled stars are placed and activated in Start, and a bomb hit
	/// sweeps only that same prefix; any extra pooled stars stay hidden.
	/// </summary>
	private const int 		MAX_STAR_NUM	= 7;

	private static StarSprite[] 	_starPool = null;
	private static UILabel 			_txtComboHit = null;

	private UILabel				_txtRank;
	private UILabel				_txtHitNum;
	private UISprite			_imgCursor;
	private static UISprite		_imgCombo = null;
	private static GUI_REFERENCES _reference = null;
	private Camera				_uiCamera;
	/// <summary>
	/// Spawn rectangle, filled once in Start and read by the static GetRandomPosition. Positions
	/// are only meaningful after Start has run.
	/// </summary>
	private static Rect			_rtBtnArea = new Rect(0f,0f,0f,0f);

	private ParticleSystem		_fxHit;
	private Transform			_cursorTrans;
	private bool				_isOnClickMouse;
	private float				_lastOnClickTime;
	private static int			_comboHitTimes = 0;

	private static int			_spriteWidth = 0;
	private static int			_spriteHeight = 0;

	private int hitNum;

	/// <summary>
	/// The setter needs the combo label and image found in Awake. It writes "+N" and shows the
	/// combo image when N is 1 or more.
	/// </summary>
	public static int comboHitTimes 
	{
		get 
		{
			return _comboHitTimes;
		}
		set
		{
			_comboHitTimes = value;
			_txtComboHit.text = "+" + _comboHitTimes.ToString();
            _UpdateComboBg(_comboHitTimes);
		}
	}
	#region ----- Method -----

	/// <summary>
	/// The label search skips inactive children and stops once all three labels are found. The
	/// sprite search includes inactive children and hides the stars, the cursor and the combo
	/// image.
	/// </summary>
	private void Awake()
	{
		UILabel[] labels = GetComponentsInChildren<UILabel>();
		for(int i=0; i<labels.Length; ++i)
		{
			if(labels[i].gameObject.name == "txtComboHit")
			{
				_txtComboHit = labels[i];
				_txtComboHit.text = string.Empty;
			}
			if(labels[i].gameObject.name == "txtRank")
			{
				_txtRank = labels[i];
				_txtRank.text = string.Empty;
			}
			if(labels[i].gameObject.name == "txtHitNum")
			{
				_txtHitNum = labels[i];
				_txtHitNum.text = string.Empty;
			}
			if(_txtRank != null && _txtComboHit != null && _txtHitNum != null)
				break;
		}
		UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
		for(int i=0; i<sprites.Length; ++i)
		{
			if(sprites[i].gameObject.name.StartsWith("star_"))
				sprites[i].gameObject.SetActive(false);
			else if(sprites[i].gameObject.name.Equals("imgCursor"))
			{
				_imgCursor = sprites[i];
				sprites[i].gameObject.SetActive(false);
			}
			else if(sprites[i].gameObject.name.Equals("imgCombo"))
			{
				_imgCombo = sprites[i];
				sprites[i].gameObject.SetActive(false);
			}
		}
	}

	private void Start()
	{
		_starPool = GetComponentsInChildren<StarSprite>();
		if(_starPool == null || _starPool.Length == 0)
		{
			Log.Error(" starPool is null ! in gameObje + " + gameObject.name);
			return;
		}
		// Every star is taken to share the first star's sprite size, and that size sets the
		// margins of the spawn area.
		_spriteWidth = _starPool[0].GetComponent<UISprite>().width;
		_spriteHeight = _starPool[0].GetComponent<UISprite>().height;

		// The area keeps a 1.5-sprite margin on the left, right and top and spans down 0.8 of the
		// height minus 3 sprites, so height is negative and the area extends downward from yMin.
		// With a 1137.8x640 size and 100x100 stars: xMin is -418.9 and width is 937.8, while yMin
		// is 170 and height is -212, so y runs from 170 to -42.
		Vector2 vec2 = _GetMaxSize();
		float xMin = -vec2.x*0.5f + _spriteWidth*1.5f;
		float yMin = vec2.y*0.5f - _spriteHeight*1.5f;
		
		float width = vec2.x - _spriteWidth*3;
		float height = -vec2.y*0.8f + _spriteHeight*3;

		_rtBtnArea.Set(xMin,yMin,width,height);
		
		for(int i=0; i<_starPool.Length; ++i)
		{
			if(i < MAX_STAR_NUM)
			{
				_starPool[i].tran.localPosition = GetRandomPosition();
				_starPool[i].UpdateState(StarSpriteState.Active);
			}
			else
				_starPool[i].gameObject.SetActive(false);
		}
		
		if(null == _fxHit)
		{
			ParticleSystem[] systems = gameObject.GetComponentsInChildren<ParticleSystem>();
			for(int i=0; i<systems.Length; ++i)
			{
				if(systems[i].gameObject.name.Equals( "fxHit" ))
				{
					_fxHit = systems[i];
					_fxHit.Stop(true);
				}
			}
		}
		if(_uiCamera == null)
		{
			_uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}

		// The sprite cursor replaces the system cursor from here until OnDestroy restores it.
		_imgCursor.gameObject.SetActive(true);
		_cursorTrans = _imgCursor.gameObject.transform;
		Screen.showCursor = false;
	}

	/// <summary>
	/// Only a click on an Active star counts; any other click just refreshes the label. A plain
	/// star is set to ToDeath. A bomb sets every active star in the placed prefix to ToDeath,
	/// itself included, adding one to hitNum per star.
	/// </summary>
	private void _OnClick(GameObject go)
	{
		StarSprite sprite = go.GetComponent<StarSprite>();
		if(null == sprite)
		{
			Log.Error(" StarSprite script no found in " + go.name);
			return;
		}
		
		if(sprite.state == StarSpriteState.Active)
		{
			//play star hit effect 
			_lastOnClickTime = 0f;
			// The effect is moved onto the star and stopped before playing, so rapid hits restart
			// it.
			_fxHit.gameObject.transform.localPosition = sprite.tran.localPosition;
			_fxHit.Stop(true);
			_fxHit.Play(true);
			
			if(sprite.starType == StarSpriteType.Star)
			{
				sprite.state = StarSpriteState.ToDeath;
				hitNum ++;
			}
			else
			{
				//bomb star hit should deal with all stars
				int loopTimes = Mathf.Min(HitStar.MAX_STAR_NUM, _starPool.Length);
				for(int i=0; i<loopTimes; ++i)
				{
					if(_starPool[i].state == StarSpriteState.Active)
					{
						_starPool[i].state = StarSpriteState.ToDeath;
						hitNum ++;
					}
				}
			}
		}
		_txtHitNum.text = hitNum.ToString();
	}
	
	/// <summary>
	/// Fits the design size to the screen aspect. The wider side grows and the other design axis is
	/// kept. Example with design 960x640 and a 1920x1080 screen: 1920*640 is greater than 1080*960,
	/// so the result is 640*1920/1080 ≈ 1137.8 by 640. A narrower screen keeps the width and
	/// stretches the height instead.
	/// </summary>
	protected Vector2 _GetMaxSize()
	{
		Vector2 vec2 = Vector2.zero;
		if(AspectUtility.screenWidth * GameConfig.UISIZE.y > AspectUtility.screenHeight * GameConfig.UISIZE.x)
		{
			vec2.x = GameConfig.UISIZE.y * AspectUtility.screenWidth / AspectUtility.screenHeight;
			vec2.y = GameConfig.UISIZE.y;
		}
		else
		{
			vec2.x = GameConfig.UISIZE.x;
			vec2.y = GameConfig.UISIZE.x * AspectUtility.screenHeight / AspectUtility.screenWidth;
		}
		return vec2;
	}
	
	public static Vector3 GetRandomPosition()
	{
		Vector3 vec = Vector3.zero;
		vec.x = UnityEngine.Random.Range(_rtBtnArea.xMin,_rtBtnArea.xMax);
		vec.y = UnityEngine.Random.Range(_rtBtnArea.yMin,_rtBtnArea.yMax);
		return vec;
	}

	/// <summary>
	/// True when any pooled star is an active bomb. Relies on Start having filled _starPool.
	/// </summary>
	public static bool HaveBomb()
	{
		return (Array.Exists<StarSprite>(_starPool, p=>{return p.starType == StarSpriteType.Bomb && p.state == StarSpriteState.Active;}));
	}

	private void Update()
	{
		// Once more than MAX_HIT_TIMTE seconds pass without a hit, the combo is cleared on every
		// frame until a hit resets the timer. This writes the field directly instead of going
		// through the comboHitTimes setter.
		_lastOnClickTime += Time.deltaTime;
		if(_lastOnClickTime > MAX_HIT_TIMTE)
		{
			_comboHitTimes = 0;
			_txtComboHit.text = string.Empty;
			_UpdateComboBg(_comboHitTimes);
		}

		if(Input.GetMouseButton(0))
		{
			_imgCursor.spriteName = CURSOR_HIT_NAME;
		}
		else
		{
			_imgCursor.spriteName = CURSOR_IDLE_NAME;
		}

		Vector3 mousePosition = Input.mousePosition;
		if(_uiCamera != null)
		{
			// Mouse pixels become viewport values from 0 to 1, clamped so the cursor stays on
			// screen, and are then mapped through the UI camera.
			mousePosition.x = Mathf.Clamp01(mousePosition.x / Screen.width);
			mousePosition.y = Mathf.Clamp01(mousePosition.y / Screen.height);
			_cursorTrans.position = _uiCamera.ViewportToWorldPoint(mousePosition);

			// With an orthographic camera, the local coordinates are rounded to whole units.
			if(_uiCamera.isOrthoGraphic)
			{
				Vector3 vec = _cursorTrans.localPosition;
				vec.x = Mathf.Round(vec.x);
				vec.y = Mathf.Round(vec.y);
				_cursorTrans.localPosition = vec;
			}
		}
		else
		{
			// Without a UI camera, screen pixels are shifted so the screen centre is the origin
			// and are then used directly as the local position.
			mousePosition.x -= Screen.width * 0.5f;
			mousePosition.y -= Screen.height * 0.5f;

			mousePosition.x = Mathf.Round(mousePosition.x);
			mousePosition.y = Mathf.Round(mousePosition.y);
			_cursorTrans.localPosition = mousePosition;
		}
	}

    /// <summary>
    /// Hides the combo image for counts below 1 and shows it otherwise. SetActive(true) is skipped
    /// when the image is already active.
    /// </summary>
    private static void _UpdateComboBg(int comboNum) 
    {
        if (comboNum < 1)
        {
            _imgCombo.gameObject.SetActive(false);
        }
        else
        {
            if (!_imgCombo.gameObject.activeSelf)
            {
                _imgCombo.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows the system cursor again, since Start hid it.
    /// </summary>
    private void OnDestroy()
    {
        Screen.showCursor = true;
    }
    #endregion
}
