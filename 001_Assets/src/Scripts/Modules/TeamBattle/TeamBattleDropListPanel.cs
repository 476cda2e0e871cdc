/*
 * Shows the list of items a team copy chapter can drop, as a masked popup that closes from its
 * close button or a tap on the mask. `UpdateContent` looks up the chapter's drop message by id,
 * fills the item box with one icon per good id and widens the popup when there are more than six
 * items. The widening always starts from positions and a width captured once during the first
 * init, so reopening the pooled panel never adds to an earlier offset.
 */
using UnityEngine;

public class TeamBattleDropListPanel : Panel
{
    UIButton _btnClose;
    Component _goContent;
    PhalanxBox _phxItems;
    UILabel _txtChapterName;
    UISprite _imgBG;
    Vector3 _contentBasePos;
    Vector3 _closeBasePos;
    int _bgBaseWidth;
    bool _basesSaved;

    public TeamBattleDropListPanel() { }

    protected override void _PreStart()
    {
        hasMask = true;
    }
    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    void _InitReference()
    {
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose", true);
        _goContent = UIUtil.GetChildByName<Component>(gameObject, "goContent", true);
        _phxItems = UIUtil.GetChildByName<PhalanxBox>(gameObject, "phxItems", true);
        _txtChapterName = UIUtil.GetChildByName<UILabel>(gameObject, "txtChapterName", true);
        _imgBG = UIUtil.GetChildByName<UISprite>(gameObject, "imgBG", true);
        // The base layout is captured only the first time, so a later init of a reused panel does
        // not record an already shifted position as the base.
        if (!_basesSaved)
        {
            _basesSaved = true;
            _contentBasePos = _goContent.transform.localPosition;
            _closeBasePos = _btnClose.transform.localPosition;
            _bgBaseWidth = _imgBG.width;
        }
    }

    void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickBtnClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickBtnClose;
    }

    void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickOk();
        // Closing hands the panel back to the pool rather than destroying it, which is why the
        // saved base layout has to survive reuse.
        Pool.Recycle(gameObject);
    }

    public void UpdateContent(TeamBattleEntryItemData data)
    {
        // A chapter with no drop message, or with no good ids, leaves the panel's earlier content
        // in place.
        TeamCopyDropMsg config = BookManager.instance.GetTeamCopyDropMsg().Find(it => it.chapterId == data.chapterId);
        if (config != null)
        {
            _txtChapterName.text = config.chapterName;

            if (config.goodIds != null && config.goodIds.Length > 0)
            {
                _phxItems.Reset(1, config.goodIds.Length, config.goodIds.Length);
                // Indexes `goodIds` up to the box's item count, so the box must not report more
                // slots than there are ids.
                for (int i = 0; i < _phxItems.maxItemCount; i++)
                {
                    Pool.GetComponent<ImageIcon>(_phxItems.items[i]).UpdateContent(config.goodIds[i], 0);
                }

                // Resets to the saved base before applying any offset, so repeated updates never
                // stack widening.
                _goContent.transform.localPosition = _contentBasePos;
                _btnClose.transform.localPosition = _closeBasePos;
                _imgBG.width = _bgBaseWidth;
                if (_phxItems.maxItemCount > 6)
                {
                    // Spreads the extra width over both sides: with 8 items and a spacing of 100,
                    // the offset is (8 − 6) × 100 / 2 = 100, so the content moves left 100, the
                    // close button moves right 100 and the background grows by 200.
                    Vector3 offset = new Vector3(
                        (_phxItems.maxItemCount - 6) * _phxItems.m_Spacing.x / 2,
                        0 ,0
                    );
                    _goContent.transform.localPosition -= offset;
                    _btnClose.transform.localPosition += offset;
                    _imgBG.width += (int)(offset.x * 2);
                }
            }
        }
    }
}
