/*
 * Shows one Facebook friend in the invite list with a name, a downloaded avatar and a toggled
 * "invited" mark. Setting data redraws the row and clears the mark. Clicking the row flips the
 * mark, and isInvited exposes the mark to outside code.
 */
using System.Collections;
using UnityEngine;

public class SocialInviteItem : MonoBehaviour
{
	private UILabel _txtName;

	private UISprite _imgIsInvited;

	private UITexture _imgIcon;

	private string _faceBookUserId;

	private bool _isInvited;

	private GetFriendMsgDown _data;

	public bool isInvited
	{
		get
		{
			return _isInvited;
		}
		set
		{
			_isInvited = value;
		}
	}

	public GetFriendMsgDown data
	{
		get
		{
			return _data;
		}
		set
		{
			// The check compares references, so setting the same object again does nothing and
			// keeps the current invited mark.
			if (_data == null || (object)_data != (object)value)
			{
				_data = value;
				_isInvited = false;
				UpdateSocialInviteItem(_data);
			}
		}
	}

	private void Awake()
	{
		if (null == _txtName)
		{
			_txtName = UIUtil.GetChildByName<UILabel>(base.gameObject, "txtName");
		}
		if (null == _imgIsInvited)
		{
			_imgIsInvited = UIUtil.GetChildByName<UISprite>(base.gameObject, "imgIsInvited");
		}
		if (null == _imgIcon)
		{
			_imgIcon = UIUtil.GetChildByName<UITexture>(base.gameObject, "imgIcon");
		}
		_imgIsInvited.gameObject.SetActive(false);
	}

	public void UpdateSocialInviteItem(GetFriendMsgDown playerInfo)
	{
		Log.Debug("================== Update Social Invite item ============ ");
		_imgIsInvited.gameObject.SetActive(_isInvited);
		_faceBookUserId = playerInfo.userId;
		_txtName.text = playerInfo.name;
		StartCoroutine(_UpdateIcon(playerInfo.iconUrl));
	}

	private void OnEnable()
	{
		Pool.GetComponent<UIEventListener>(base.gameObject).onClick += _OnInviteBtnClick;
	}

	private void OnDisable()
	{
		Pool.GetComponent<UIEventListener>(base.gameObject).onClick -= _OnInviteBtnClick;
	}

	private void _OnInviteBtnClick(GameObject go)
	{
		_isInvited = !_isInvited;
		_imgIsInvited.gameObject.SetActive(_isInvited);
	}

	/// <summary>
	/// Downloads the avatar as a coroutine and sets the texture only after the request has
	/// finished.
	/// </summary>
	private IEnumerator _UpdateIcon(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		Texture2D icon = www.texture;
		_imgIcon.mainTexture = icon;
	}
}
