/*
 * Panel that lists heroes from HeroProxy for applying an item. UpdateContent records the item id
 * and lays out the filtered heroes in the PhalanxBox. It gives each cell's GetHeroItemChose this
 * panel, its hero and its index. usedNum and usedDict are public so choices can be recorded
 * against the panel. On close, one use_goods notification is sent per hero in usedDict, then the
 * panel asks to be hidden.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HeroChosePanel : Panel
{
    private Layout_HeroChosePanel _mLayout;

    //已经选择的数量
    private int _usedNum;

    //英雄类型
    private HeroProxy.FilterType _filterType;

    //选中物品的id
    private int _usingItemId;

    //已经选中的英雄的字典 key是英雄的id  value是选中数量
    private Dictionary<int, int> _usedDict = new Dictionary<int, int>();

    private Layout_HeroChosePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HeroChosePanel>();
            }

            return _mLayout;
        }
    }

    public PhalanxBox heros
    {
        get { return _layout.heros; }
    }

    public UIButton closeBtn
    {
        get { return _layout.closeBtn; }
    }

    private HeroProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }

    public int usedNum
    {
        get { return _usedNum; }
        set
        {
            _usedNum = value;
        }
    }

    public Dictionary<int, int> usedDict
    {
        get { return _usedDict; }
        set
        {
            _usedDict = value;
        }
    }

    public int usingItemId
    {
        get { return _usingItemId; }
        private set { _usingItemId = value; }
    }

    protected override void _Init()
    {
        base._Init();
        usedNum = 0;
        // A fresh dictionary replaces choices from any earlier use.
        usedDict = new Dictionary<int, int>();
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        base._Dispose();
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickClose;
    }

    public void UpdateContent(int goodsId)
    {
        List<HeroData> heroList = proxy.GetFilterHeroes(_filterType);
        usingItemId = goodsId;
        // The first argument is the hero count halved and rounded up, paired with 2 and the full
        // count. For example, 5 heroes give Reset(3, 2, 5), and items 0 to 4 are then filled.
        heros.Reset(Mathf.CeilToInt(heroList.Count / 2f), 2, heroList.Count);
        for (int i = 0; i < heroList.Count; i++)
        {
            GetHeroItemChose item = Pool.GetComponent<GetHeroItemChose>(heros.items[i]);
            item.Init(this, heroList[i]);
            item.index = i;
        }
        // Resets the scroll view after refilling so the list starts at its initial position.
        GetComponentInChildren<UIScrollView>().ResetPosition();
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        // Payload order is hero id, item id, chosen count. Nothing is sent when no hero was
        // chosen.
        foreach (var heroId in usedDict.Keys)
        {
            Facade.Instance.SendNotification("use_goods", new int[3] { heroId, usingItemId, usedDict[heroId] });
        }
        Facade.Instance.SendNotification("BACKPACK_HIDE_CHOSE_HERO_PANEL");

    }
}
