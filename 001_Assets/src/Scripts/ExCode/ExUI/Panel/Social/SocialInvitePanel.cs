/*
 * Shows the invitable friends list for the invite tab, ten friends per page, filtered by the
 * search text when it is non-empty, and sends invitations for the checked friends or for all
 * listed friends. The page index lives on the shared SocialProxy, so it persists between calls.
 * UpdateSocialInvitePanel clamps that index, takes the page from FaceBookHelper's invitable friend
 * list, sets the page label and arrow buttons, and then fills the rows through _UpdateInvitePanel.
 * The search and paging clicks call UpdateSocialInvitePanel again. The invite buttons read the
 * SocialInviteItem on each row, skip friends the proxy already lists as invited, and pass the
 * remaining ids to FaceBookHelper and the proxy.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using Basic;

using System.Collections.Generic;

public class SocialInvitePanel : MonoBehaviour
{
    Layout_SocialInvitePanel _mLayout;

    /// <summary>
    /// These paging and choose controls are not exposed by the layout component, so Awake finds
    /// them by child name.
    /// </summary>
    UIButton _btnInvitePageUp;
    UIButton _btnInvitePageDown;
    UIButton _btnInviteChoose;
    UILabel _txtInvitePageNum;

    /// <summary>
    /// Holds only the friends on the current page and is rebuilt by each UpdateSocialInvitePanel
    /// call; _UpdateInvitePanel reads it, so that update must run first.
    /// </summary>
    List<GetFriendMsgDown> _invitable = null;

    int _nowMaxFriendNum = 0;
    /// <summary>
    /// Page count from the last UpdateSocialInvitePanel call; _OnClickInvitePageUp uses it as its
    /// upper bound, so the value is 0 until the first update.
    /// </summary>
    int _maxPageNum = 0;
    /// <summary>
    /// Set only when the search box is non-empty; the FindAll filter reads it.
    /// </summary>
    private string _oldSeachStr = string.Empty;     // 保存搜索之前的文本

    private UIScrollView _scrollView;

    Layout_SocialInvitePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SocialInvitePanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnInviteAll { get { return _layout.btnInviteAll; } }
    public UIButton btnSend { get { return _layout.btnSend; } }
    public UIButton btnSearch { get { return _layout.btnSearch; } }

    public UIInput iptSearch { get { return _layout.iptSearch; } }
    public UILabel txtSearch { get { return _layout.txtSearch; } }
    public Phalanx ph { get { return _layout.ph; } }

    /// <summary>
    /// Fetched from the PureMVC facade on every access; the page index, the selected social tab and
    /// the invited list are kept there and shared with other code.
    /// </summary>
    protected SocialProxy _proxy { get { return Facade.Instance.RetrieveProxy(SocialProxy.NAME) as SocialProxy; } }


    /// <summary>
    /// Looks up each control by child name only if it is not already set, hides the paging arrows
    /// and label until UpdateSocialInvitePanel decides them, and subscribes the click handlers that
    /// OnDestroy removes.
    /// </summary>
    void Awake()
    {
        if (null == _btnInvitePageUp)
        {
            _btnInvitePageUp = UIUtil.GetChildByName<UIButton>(gameObject, "btnInvitePageUp", true);
        }

        if (null == _btnInvitePageDown)
        {
            _btnInvitePageDown = UIUtil.GetChildByName<UIButton>(gameObject, "btnInvitePageDown", true);
        }
        if (null == _btnInviteChoose)
        {
            _btnInviteChoose = UIUtil.GetChildByName<UIButton>(gameObject, "btnInviteChoose", true);
        }

        if(null == _txtInvitePageNum)
        {
            _txtInvitePageNum = UIUtil.GetChildByName<UILabel>(gameObject, "txtInvitePageNum", true);
        }

        _btnInvitePageUp.gameObject.SetActive(false);
        _btnInvitePageDown.gameObject.SetActive(false);
        _txtInvitePageNum.text = string.Empty;

        if (null == _scrollView)
        {
            _scrollView = UIUtil.GetChildByName<UIScrollView>(gameObject, "InviteFriendList", true);
        }

        Pool.GetComponent<UIEventListener>(btnInviteAll).onClick             += _OnClickBtnInviteAll;
        Pool.GetComponent<UIEventListener>(btnSearch).onClick                += _OnClickBtnSearch;

        Pool.GetComponent<UIEventListener>(_btnInvitePageUp).onClick           += _OnClickInvitePageUp;
        Pool.GetComponent<UIEventListener>(_btnInvitePageDown).onClick         += _OnClickInvitePageDown;
        Pool.GetComponent<UIEventListener>(_btnInviteChoose).onClick += _OnClickInviteChoose;
    }
    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btnInviteAll).onClick -= _OnClickBtnInviteAll;
        Pool.GetComponent<UIEventListener>(btnSearch).onClick -= _OnClickBtnSearch;
        Pool.GetComponent<UIEventListener>(_btnInvitePageUp).onClick -= _OnClickInvitePageUp;
        Pool.GetComponent<UIEventListener>(_btnInvitePageDown).onClick -= _OnClickInvitePageDown;

        Pool.GetComponent<UIEventListener>(_btnInviteChoose).onClick -= _OnClickInviteChoose;
    }

    void _OnClickInviteChoose(GameObject go)
    {
        // Passing true limits the invite to rows whose isInvited flag is set; the invite-all
        // handler passes false to take every listed row.
        _InviteFriend(true);
    }
    
    void _OnClickBtnInviteAll(GameObject go)
    {
        _InviteFriend(false);
    }

    void _OnClickBtnSearch(GameObject go)
    {
        UpdateSocialInvitePanel();
    }

    void _OnClickInvitePageDown(GameObject go)
    {
        // Goes to the previous page and stops at index 0; the scroll position is reset before the
        // list is refilled.
        if (_proxy.invitePageIndex > 0)
        {
            _proxy.invitePageIndex--;
            _scrollView.ResetPosition();
            UpdateSocialInvitePanel();
        }
    }
    void _OnClickInvitePageUp(GameObject go)
    {
        // Goes to the next page while index < _maxPageNum - 1; with 3 pages the index stops at 2.
        if (_proxy.invitePageIndex < _maxPageNum - 1)
        {
            _proxy.invitePageIndex++;
            _scrollView.ResetPosition();
            UpdateSocialInvitePanel();
        }
    }

    /// <summary>
    /// Reads the SocialInviteItem on each row object in ph.items, whether the row is active or
    /// hidden.
    /// </summary>
    void _InviteFriend(bool isChoose)
    {
        if (ph.items.Count > 0)         // 当前列表中有数据
        {
            List<string> invitableFriendsId = new List<string>();
            for (int i = 0; i < ph.items.Count; ++i)
            {
                var temp = ph.items[i].GetComponent<SocialInviteItem>();
                // 是否在当前页  已经邀请过的 玩家
                if (!_proxy.invitedFriendDown.Exists(p => p.userName.Equals(temp.data.name)))
                {
                    // With isChoose false this test is always true, so every friend not yet
                    // invited is taken; with true, only rows whose isInvited flag is set are
                    // taken.
                    if (temp.isInvited == isChoose || isChoose == false)
                    {
                        invitableFriendsId.Add(temp.data.userId);
                    }
                }
            }

            // The same id list goes to the Facebook invite call and to the proxy's BeginInvite.
            FaceBookHelper.instance.BtnInviteFriend(invitableFriendsId.ToArray());
            _proxy.BeginInvite(invitableFriendsId);
        }
        else            // 当前列表中没有数据
        {
            Hint.Show(OTManager.Get("YouhaveNofriends"));
        }
    }

    public void UpdateSocialInvitePanel()
    {
        // Refreshes only while the invite tab is selected, so search and paging clicks do nothing
        // on the other tabs.
        if (_proxy.socialType != SocialType.Invite)
        {
            return;
        }

        _maxPageNum = 0;

        if (!string.IsNullOrEmpty(txtSearch.text))              // 搜索非空
        {
            _oldSeachStr = txtSearch.text;      // 保存文本

            List<GetFriendMsgDown> allFriend = FaceBookHelper.instance.InvitableFriendsMsgList;
            _invitable = allFriend.FindAll(it => it.name.Length >= _oldSeachStr.Length && it.name.Contains(_oldSeachStr));       // 搜索满足条件的好友

            // Ceiling division by the page size of 10: 23 matches give (23+9)/10 = 3 pages, and 0
            // matches give 0 pages.
            _maxPageNum = (_invitable.Count + 10 - 1) / 10;
            if (_proxy.invitePageIndex >= _maxPageNum)
            {
                // Clamps an out-of-range index to the last page, or to 0 when there are no pages;
                // for example, index 5 with 3 pages becomes 2.
                _proxy.invitePageIndex = Mathf.Max(0, _maxPageNum - 1);
            }

            int start = _proxy.invitePageIndex * 10;
            // Rows on this page, from 0 to 10: with 23 matches and index 2, start is 20 and nCount
            // is min(3, 10) = 3; the outer Max keeps the count from going negative.
            int nCount = Mathf.Max(0, Mathf.Min(_invitable.Count - start, 10));
            _invitable = _invitable.GetRange(start, nCount);
        }
        else
        {
            // Without search text, the page count comes from FaceBookHelper.maxInvitablePageNum
            // rather than from the list length, and the page is sliced from a copy of the list.
            List<GetFriendMsgDown> allFriend = new List<GetFriendMsgDown>(FaceBookHelper.instance.InvitableFriendsMsgList);

            _maxPageNum = FaceBookHelper.instance.maxInvitablePageNum;
            if (_proxy.invitePageIndex >= _maxPageNum)
            {
                _proxy.invitePageIndex = Mathf.Max(0, FaceBookHelper.instance.maxInvitablePageNum - 1);
            }

            int start = _proxy.invitePageIndex * 10;
            int nCount = Mathf.Max(0, Mathf.Min(allFriend.Count - start, 10));
            _invitable = allFriend.GetRange(start, nCount);
        }

        // With no pages, both arrows are hidden and the label is cleared; otherwise the label gets
        // the 1-based index, so index 0 of 3 pages passes "1" and "3".
        if (_maxPageNum <= 0)
        {
            _txtInvitePageNum.text = string.Empty;
            _btnInvitePageDown.gameObject.SetActive(false);
            _btnInvitePageUp.gameObject.SetActive(false);
        }
        else
        {
            _txtInvitePageNum.text = OTManager.Get("social_page_index", (_proxy.invitePageIndex + 1).ToString(), _maxPageNum.ToString());

            // The next-page arrow hides on the last page and the previous-page arrow hides on the
            // first page, matching the guards in the click handlers.
            if (_proxy.invitePageIndex >= _maxPageNum - 1)
            {
                _btnInvitePageUp.gameObject.SetActive(false);
            }
            else
            {
                _btnInvitePageUp.gameObject.SetActive(true);
            }
            
            if (_proxy.invitePageIndex <= 0)
            {
                _btnInvitePageDown.gameObject.SetActive(false);
            }
            else
            {
                _btnInvitePageDown.gameObject.SetActive(true);
            }
        }

        _UpdateInvitePanel();
    }

    /// <summary>
    /// Fills the rows from _invitable, which UpdateSocialInvitePanel must set first; row i gets
    /// friend i and is made active again in case HideInviteItems hid it.
    /// </summary>
    void _UpdateInvitePanel()
    {
        // 每次重置 邀请界面中  n人已经邀请过该游戏
        _proxy.ResetInvite();

        int nCount = _invitable.Count;
        ph.Reset(nCount, 1, nCount);
        for (int i = 0; i < nCount; ++i)
        {
            Pool.GetComponent<SocialInviteItem>(ph.items[i]).data = _invitable[i];
            if (!ph.items[i].activeSelf)
            {
                ph.items[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides one row without changing _invitable; index must be within ph.items, and the next
    /// _UpdateInvitePanel call shows the row again.
    /// </summary>
    public void HideInviteItems(int index)
    {
        ph.items[index].SetActive(false);
    }
}
