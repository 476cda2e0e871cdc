/*
 * A reusable row widget for the social lists that shows one friend or one message and turns its
 * button clicks into requests on the shared SocialProxy. The panel fills a row through
 * UpdateFriendData for friend and guild lists, or through one of the three news-row methods for
 * messages. Those methods store _playerId and _socialFriendType, which the click handlers read
 * later to build each request. The proxy's current socialFriendPanelType decides what btnRequest
 * and btnSend mean: outside News they send a friend request or a gift, and inside News they refuse
 * or accept one.
 */
using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class SocialFriendsItem : MonoBehaviour
{
	private Layout_SocialFriendsItem _mLayout;

	private UISprite _imgFrame;

	public UILabel txtReceiveAndSend;

	private UILabel _txtBtnReceive;

	private long _playerId;

	private SocialFriendType _socialFriendType = SocialFriendType.FaceBook;

	private string _txtReceive = string.Empty;

	private string _txtRefuse = string.Empty;

	private string _txtSend = string.Empty;

	private string _txtRequest = string.Empty;

	private string _txtReceiveAndSend = string.Empty;

	private string _txtAccept = string.Empty;

	/// <summary>
	/// Looked up once on first use and cached, so every button and label property below reads from
	/// the same layout component.
	/// </summary>
	private Layout_SocialFriendsItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = base.GetComponent<Layout_SocialFriendsItem>();
			}
			return _mLayout;
		}
	}

	public UIButton btnSend
	{
		get
		{
			return _layout.btnSend;
		}
	}

	public UILabel txtSend
	{
		get
		{
			return _layout.txtSend;
		}
	}

	public UIButton btnRequest
	{
		get
		{
			return _layout.btnRequest;
		}
	}

	public UILabel txtRequest
	{
		get
		{
			return _layout.txtRequest;
		}
	}

	public UIButton btnReceiveAndSend
	{
		get
		{
			return _layout.btnReceiveAndSend;
		}
	}

	public UIButton btnReceive
	{
		get
		{
			return _layout.btnReceive;
		}
	}

	public UISprite icon
	{
		get
		{
			return _layout.icon;
		}
	}

	public UILabel txtCloser
	{
		get
		{
			return _layout.txtCloser;
		}
	}

	public UILabel name
	{
		get
		{
			return _layout.name;
		}
	}

	public long playerId
	{
		set
		{
			_playerId = value;
		}
	}

	/// <summary>
	/// Fetched from the facade on every access rather than cached, so each read goes through
	/// RetrieveProxy.
	/// </summary>
	private SocialProxy _proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(SocialProxy.NAME) as SocialProxy;
		}
	}

	private void Awake()
	{
		if (null == _imgFrame)
		{
			_imgFrame = UIUtil.GetChildByName<UISprite>(base.gameObject, "IconBg");
		}
		if (null == txtReceiveAndSend)
		{
			txtReceiveAndSend = UIUtil.GetChildByName<UILabel>(base.gameObject, "txtReceiveAndSend");
		}
		if (null == _txtBtnReceive)
		{
			_txtBtnReceive = UIUtil.GetChildByName<UILabel>(base.gameObject, "txtBtnReceive");
		}
		// Localized captions are read once here, and the update methods put them on the button
		// labels later.
		_txtReceive = OTManager.Get("social_receive");
		_txtRefuse = OTManager.Get("social_refuse");
		_txtSend = OTManager.Get("social_send");
		_txtRequest = OTManager.Get("social_request");
		_txtReceiveAndSend = OTManager.Get("social_receive_and_send");
		_txtAccept = OTManager.Get("social_accept");
	}

	/// <summary>
	/// Handlers are added on enable and removed on disable, so a pooled row that is toggled on and
	/// off keeps exactly one subscription per button.
	/// </summary>
	private void OnEnable()
	{
		Pool.GetComponent<UIEventListener>(btnRequest).onClick += _OnClickBtnRequest;
		Pool.GetComponent<UIEventListener>(btnSend).onClick += _OnClickBtnSend;
		Pool.GetComponent<UIEventListener>(btnReceiveAndSend).onClick += _OnClickbtnRecieveAndSend;
		Pool.GetComponent<UIEventListener>(btnReceive).onClick += _OnClickbtnReceive;
	}

	private void OnDisable()
	{
		Pool.GetComponent<UIEventListener>(btnRequest).onClick -= _OnClickBtnRequest;
		Pool.GetComponent<UIEventListener>(btnSend).onClick -= _OnClickBtnSend;
		Pool.GetComponent<UIEventListener>(btnReceiveAndSend).onClick -= _OnClickbtnRecieveAndSend;
		Pool.GetComponent<UIEventListener>(btnReceive).onClick -= _OnClickbtnReceive;
	}

	private void _OnClickBtnRequest(GameObject go)
	{
		// In News mode this button is shown as "refuse" by UpdateNewsThirdRow, so the same click
		// discards a gift claim instead of sending a friend request.
		if (_proxy.socialFriendPanelType != SocialFriendPanelType.News)
		{
			Debug.Log("好友请求--------->" + _playerId);
			_proxy.RequestFromFriend(new RequestFromFriendsUp
			{
				friendId = _playerId,
				type = (byte)_socialFriendType
			});
			// Disabled rather than hidden, so the button stays visible but a second click cannot
			// repeat the request.
			btnRequest.isEnabled = false;
		}
		else
		{
			Debug.Log("信息拒绝--------->" + _playerId);
			_proxy.AbandonFriendGiftClaim(new AbandonFriendGiftClaimUp
			{
				friendId = _playerId,
				type = (byte)_socialFriendType
			});
			// After a refusal both choices are hidden, because the row has no further action.
			btnSend.gameObject.SetActive(false);
			btnRequest.gameObject.SetActive(false);
		}
	}

	private void _OnClickBtnSend(GameObject go)
	{
		if (_proxy.socialFriendPanelType != SocialFriendPanelType.News)
		{
			Debug.Log("好友赠送--------->" + _playerId);
			_proxy.SendToFriend(new SendToFriendsUp
			{
				friendId = _playerId,
				type = (byte)_socialFriendType
			});
			btnSend.isEnabled = false;
		}
		else
		{
			Debug.Log("信息接受--------->" + _playerId);
			// In News mode the accept action sends a gift back to the same player, then hides both
			// choices.
			_proxy.SendToFriend(new SendToFriendsUp
			{
				friendId = _playerId,
				type = (byte)_socialFriendType
			});
			btnRequest.gameObject.SetActive(false);
			btnSend.gameObject.SetActive(false);
		}
	}

	private void _OnClickbtnRecieveAndSend(GameObject go)
	{
		// Claims the gift first, then sends one back, using the same id and type for both
		// requests.
		_proxy.ExtractFriendGift(new ExtractFriendGiftUp
		{
			friendId = _playerId,
			type = (byte)_socialFriendType
		});
		_proxy.SendToFriend(new SendToFriendsUp
		{
			friendId = _playerId,
			type = (byte)_socialFriendType
		});
		btnReceiveAndSend.gameObject.SetActive(false);
	}

	private void _OnClickbtnReceive(GameObject go)
	{
		_proxy.ExtractFriendGift(new ExtractFriendGiftUp
		{
			friendId = _playerId,
			type = (byte)_socialFriendType
		});
		btnReceive.gameObject.SetActive(false);
	}

	public void AddFriendBarInfo(string Name, int iconId, int Closer, int frame)
	{
		// The sprite name is the decimal form of the id, so iconId 12 selects the sprite "12".
		icon.spriteName = iconId.ToString();
		_imgFrame.spriteName = ItemManager.instance.GetIconFromId(frame);
		name.text = Name;
		txtCloser.text = Closer.ToString();
	}

	public void UpdateFriendData(SocialInfoDown data)
	{
		// Stored first because the click handlers use it to address every later request from this
		// row.
		playerId = data.playerId;
		_socialFriendType = (SocialFriendType)data.type;
		// A button is enabled only when the proxy's check returns false, so a true result greys it
		// out.
		btnSend.isEnabled = !_proxy.isSendBtnShow(data);
		btnRequest.isEnabled = !_proxy.isRequestBtnShow(data);
		txtSend.text = _txtSend;
		txtRequest.text = _txtRequest;
		// Friend rows never show the news-only buttons, so a recycled news row is cleared here.
		btnReceiveAndSend.gameObject.SetActive(false);
		btnReceive.gameObject.SetActive(false);
		string text = string.Empty;
		// Facebook friends get a composed label from the "social_friend_name" template, filled
		// with their Facebook name and nickname; other types show the nickname alone.
		text = ((_socialFriendType != SocialFriendType.FaceBook) ? data.nickName : OTManager.Get("social_friend_name", FaceBookHelper.instance.GetGameFriendsName(data.userId), data.nickName));
		AddFriendBarInfo(text, data.icon, data.closer, data.frameId);
	}

	public void UpdataNewsFristRow(SocialInfoMsg item)
	{
		if (item.type == 1)
		{
			// For type 1 the name comes from the proxy, and a null lookup shows an empty string.
			name.text = ((_proxy.ShowMessageName(item.Id) == null) ? string.Empty : _proxy.ShowMessageName(item.Id));
		}
		else
		{
			name.text = item.nickName.ToString();
		}
		_playerId = item.Id;
		btnRequest.gameObject.SetActive(false);
		btnSend.gameObject.SetActive(false);
		btnReceive.gameObject.SetActive(false);
		btnReceiveAndSend.gameObject.SetActive(true);
		txtReceiveAndSend.text = _txtReceiveAndSend;
		// The type is set last, but no click can land before this method returns, so the handlers
		// still see the new value.
		_socialFriendType = (SocialFriendType)item.type;
	}

	public void UpdateNewsSecondRow(SocialInfoMsg item)
	{
		if (item.type == 1)
		{
			name.text = ((_proxy.ShowMessageName(item.Id) == null) ? string.Empty : _proxy.ShowMessageName(item.Id));
		}
		else
		{
			name.text = item.nickName.ToString();
		}
		_playerId = item.Id;
		btnRequest.gameObject.SetActive(false);
		btnSend.gameObject.SetActive(false);
		btnReceive.gameObject.SetActive(true);
		// This caption is looked up here on each call rather than cached in Awake.
		_txtBtnReceive.text = OTManager.Get("social_claim");
		btnReceiveAndSend.gameObject.SetActive(false);
		_socialFriendType = (SocialFriendType)item.type;
	}

	public void UpdateNewsThirdRow(SocialInfoMsg item)
	{
		if (item.type == 1)
		{
			name.text = ((_proxy.ShowMessageName(item.Id) == null) ? string.Empty : _proxy.ShowMessageName(item.Id));
		}
		else
		{
			name.text = item.nickName.ToString();
		}
		_playerId = item.Id;
		// The third row reuses btnRequest and btnSend as "refuse" and "accept" by changing only
		// their labels, and their click handlers branch on the News panel type.
		btnRequest.gameObject.SetActive(true);
		txtRequest.text = _txtRefuse;
		btnSend.gameObject.SetActive(true);
		txtSend.text = _txtAccept;
		btnReceive.gameObject.SetActive(false);
		btnReceiveAndSend.gameObject.SetActive(false);
		_socialFriendType = (SocialFriendType)item.type;
	}
}
