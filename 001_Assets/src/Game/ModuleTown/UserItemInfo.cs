/*
 * Exposes the user info panel's logo sprite, name label, frame sprite and bound-account hint, all
 * read from a Layout_UserItemInfo component on the same object that is looked up on first access
 * and then cached.
 */
using UnityEngine;

public class UserItemInfo : Panel
{
	private Layout_UserItemInfo _mlayout;

	private Layout_UserItemInfo _layout {
		get {
			if (_mlayout == null) {
				_mlayout = GetComponent<Layout_UserItemInfo> ();
			}
			return _mlayout;
		}
	}

	public UISprite platformLogo {//平台logo
		get { return _layout.platformLogo; }
	}

	public UILabel userName {//玩家名字
		get { return _layout.userName; }
	}

	public UISprite frame {
		get { return _layout.frmae; }
	}

	public UILabel otherAccount {//绑定其他账号的提示
		get { return _layout.otherAccount; }
	}
}
