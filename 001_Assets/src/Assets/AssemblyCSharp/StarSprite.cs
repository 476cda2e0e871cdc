/*
 * Runs one reusable tappable sprite through Active, ToDeath and Death, where Death at once moves
 * it to a new HitStar position and returns it to Active. ToDeath is a coroutine that fades the
 * sprite, and raises it if it is a star, before chaining into Death. Update wobbles active stars
 * and, while isAutoDeath is on, respawns the sprite without the fade after a random lifetime. Each
 * return to Active rerolls whether it is a star or a bomb.
 */
using UnityEngine;
using System.Collections;

public class StarSprite : MonoBehaviour
{
	private const string STAR_SPRITE_NAME = "xiaoyang50";
	private const string STAR_DIE_SPRITE_NAME = "siwang50";
	private const string BOMB_SPRITE_NAME = "shandian50_50";
	private const float MAX_AUTO_DEATH_TIME = 5.0f;
	private const float MIN_AUTO_DEATH_TIME = 3.0f;
	private StarSpriteType _starType;
	private StarSpriteState _state;
	private UISprite _imgSprite;
	private Transform _tran;
	private float _autoDeathTime;
	private float _dieDelayTime = 0.5f;
	private float _moveSpeed = 80.0f;
	private bool _isAutoDeath = true;
	/// <summary>
	/// Starts at 3 s, then every death rerolls it to a float between 3 and 5 s.
	/// </summary>
	private float _maxAutoDeathTime = 3.0f;
	private float _rotateSpeed = 3.0f;
	private int _updateTime;

	public Transform tran {
		set {
			_tran = value;
		}
		get {
			return _tran;
		}
	}

	public bool isAutoDeath {
		set {
			_isAutoDeath = value;
		}
		get {
			return _isAutoDeath;
		}
	}

	public StarSpriteType starType {
		set {
			_starType = value; 
			_UpdateStarType (_starType);
		}
		get {
			return _starType;
		}
	}
	
	public StarSpriteState state {
		set {
			// Only a change of state runs the transition; UpdateState itself does no such check.
			if (_state != value) {
				_state = value; 
				UpdateState (_state);
			}
		}
		get {
			return _state;
		}
	}
	
	public UISprite imgSprite {
		set {
			_imgSprite = value;
		}
		get {
			return _imgSprite;
		}
	}
	
	private void Awake ()
	{
		_tran = gameObject.transform;
		_imgSprite = GetComponent<UISprite> ();
		if (_imgSprite == null) {
			Log.Error (" _imgSprite no found in " + gameObject.name);
		}
		// These fields are set directly, so neither setter's logic runs on spawn.
		_starType = StarSpriteType.Star;
		_state = StarSpriteState.Active;
		_imgSprite.spriteName = STAR_SPRITE_NAME;
	}

	private void _UpdateStarType (StarSpriteType type)
	{
		switch (type) {
		case StarSpriteType.Star:
			_imgSprite.spriteName = STAR_SPRITE_NAME;
			break;
		case StarSpriteType.Bomb:
			_imgSprite.spriteName = BOMB_SPRITE_NAME;
			break;
		default:
			break;
		}
	}

	public void UpdateState (StarSpriteState newState)
	{
		_state = newState;
		switch (newState) {
		case StarSpriteState.Active:
			_ExecuteActive ();
			break;
		case StarSpriteState.ToDeath:
			StartCoroutine (_ExecuteToDeath ());
			break;
		case StarSpriteState.Death:
			_ExecuteDeath ();
			break;
		default:
			break;
		}
	}

	private IEnumerator _ExecuteToDeath ()
	{
		if (starType == StarSpriteType.Star) {
			HitStar.comboHitTimes++;
			_imgSprite.spriteName = STAR_DIE_SPRITE_NAME;
		}
		
		Quaternion tempRo = new Quaternion ();
		tempRo.eulerAngles = Vector3.zero;
		// Slerp clamps t to 1, so this snaps straight to the identity rotation and clears any
		// wobble.
		_tran.rotation = Quaternion.Slerp (_tran.rotation, tempRo, 1000.0f);

		float dieTime = 0.0f;
		while (true) {
			yield return null;
			dieTime += Time.deltaTime;
			if (dieTime < _dieDelayTime) {
				// Alpha falls linearly from 1 to 0 over the 0.5 s delay; at a dieTime of 0.25 it
				// is 0.5.
				_imgSprite.alpha = Mathf.Lerp (0.0f, 1.0f, 1.0f - (dieTime / _dieDelayTime));
				if (starType == StarSpriteType.Star) {
					_tran.localPosition = new Vector3 (_tran.localPosition.x, _tran.localPosition.y + _moveSpeed * Time.deltaTime, _tran.localPosition.z);
				}
			} else {
				_imgSprite.gameObject.SetActive (false);
				// Death chains straight back to Active, which re-enables the object hidden on the
				// line above.
				UpdateState (StarSpriteState.Death);
				break;
			}
		}
	}

	private void _ExecuteActive ()
	{
		// The int Random.Range gives 1 to 99, and only 1 to 10 makes a bomb, so about 10 in 99
		// respawns are bombs, and none while HitStar.HaveBomb() is true.
		if (HitStar.HaveBomb () || Random.Range (1, 100) > 10) {
			starType = StarSpriteType.Star;
		} else {
			starType = StarSpriteType.Bomb;
		}
		_imgSprite.gameObject.SetActive (true);
		_imgSprite.alpha = 1.0f;
		Quaternion tempRo = new Quaternion ();
		tempRo.eulerAngles = Vector3.zero;
		_tran.rotation = Quaternion.Slerp (_tran.rotation, tempRo, 1000.0f);
	}

	private void _ExecuteDeath ()
	{
		_tran.localPosition = HitStar.GetRandomPosition ();
		_maxAutoDeathTime = Random.Range (MIN_AUTO_DEATH_TIME, MAX_AUTO_DEATH_TIME);
		UpdateState (StarSpriteState.Active);
		_updateTime = 0;
	}

	private void Update ()
	{
		if (_isAutoDeath) {
			_autoDeathTime += Time.deltaTime;
			if (_autoDeathTime > _maxAutoDeathTime) {
				_autoDeathTime = 0.0f;
				// Calling this directly skips ToDeath, so there is no fade and no combo increment.
				_ExecuteDeath ();
			}
		}
		if (_state == StarSpriteState.Active && _starType == StarSpriteType.Star) {
			// The wobble counts frames: +3° for frames 0–4, −3° for 5–14 and +3° for 15–19,
			// swinging to +15°, then to −15° and back to 0 before the reset at frame 20.
			if (_updateTime < 5) {
				_tran.Rotate (Vector3.forward, _rotateSpeed);
				_updateTime++;
			} else if (_updateTime < 15) {
				_tran.Rotate (Vector3.forward, -_rotateSpeed);
				_updateTime++;
			} else {
				_tran.Rotate (Vector3.forward, _rotateSpeed);
				_updateTime++;
				if (_updateTime >= 20) {
					_updateTime = 0;
					Quaternion tempRo = new Quaternion ();
					tempRo.eulerAngles = Vector3.zero;
					_tran.rotation = Quaternion.Slerp (_tran.rotation, tempRo, 1000.0f);
				}
			}
		}
	}

}
