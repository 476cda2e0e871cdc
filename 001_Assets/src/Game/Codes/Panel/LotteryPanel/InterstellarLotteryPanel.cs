/*
 * Shows the interstellar lottery shop, with a boss character who speaks and a grid of lottery
 * goods. _Init finds and caches the child widgets, hooks the close and boss clicks, starts the
 * shop timer and subscribes to the UPDATE_INTERSTELLAR_LOTTERY event. It then asks for the lottery
 * data. Each update event rebuilds the grid from the templates whose superType is 2. The boss
 * speaks on its own only on the first update after opening. _Dispose removes every handler that
 * _Init added and resets that first-open flag.
 */
using System;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Object = System.Object;

public class InterstellarLotteryPanel : Panel
{
    private UIButton _btnClose;
    private UIButton _btnWebClose;
    private UISprite _imgBoss;
    private AsynPhalanx _asynPhalanx;
    private GameObject _objSpeak;
    private UpdateMystreyShopTime _updateShopTime;
    private ShopBossSpeakControl _bossSpeakControl;
    private bool _isFirstOpen = true; //只有第一次进界面的时候对话

    protected override void _PreStart()
    {
        isPopup = false;
        hasMask = true;
    }

    protected override void _Init()
    {
        // Each lookup runs only while its field is null, so a panel that is initialized again
        // reuses the references it already found.
        if (null == _imgBoss)
        {
            _imgBoss = UIUtil.GetChildByName<UISprite>(gameObject, "imgBoss");
        }
        if (null == _asynPhalanx)
        {
            _asynPhalanx = UIUtil.GetChildByName<AsynPhalanx>(gameObject, "Container");
        }
        if (null == _btnWebClose)
        {
            _btnWebClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnWebClose");
        }
        if (null == _btnClose)
        {
            _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        }
        if (null == _objSpeak)
        {
            _objSpeak = UIUtil.GetChildByName<Transform>(gameObject, "Speak").gameObject;
        }
        _btnWebClose.gameObject.SetActive(false);
        // These handlers are removed in _Dispose, so each _Init must be paired with a _Dispose or
        // one click would fire the handler twice.
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(_imgBoss).onClick += _OnClickBoss;

        GameObject obj = UIUtil.GetChildByName<Transform>(gameObject, "Speak").gameObject;
        if (null == _bossSpeakControl)
        {
            _bossSpeakControl = Pool.GetComponent<ShopBossSpeakControl>(obj);
        }
        if (null == _updateShopTime)
        {
            _updateShopTime = Pool.GetComponent<UpdateMystreyShopTime>(gameObject);
        }
        
        _updateShopTime.Init(ShopCommodity.ShopType.INTERSTELLAR_LOTTERY);

        // The listener is added before the request is sent, so an update raised in response to the
        // request is not missed.
        EventManager.AddListener<Action>(LotteryGoodsManager.Instance, "UPDATE_INTERSTELLAR_LOTTERY", _OnInterstellarLotteryUpdate);

        // The grid is not built here; it is built only when the update event above fires.
        Facade.Instance.SendNotification("GET_INTERSTELLAR_LOTTERY_DATE");

    }

    void _OnInterstellarLotteryUpdate()
    {
        UpdateInterstellarLotteryPanel();
    }

    

    void _OnClickBoss(GameObject go)
    {
        ShowBossSpeaking(ShopBossSpeakManager.SpeakType.NORMAL);
    }


    public void ShowBossSpeaking(ShopBossSpeakManager.SpeakType speakType)
    {
        _objSpeak.SetActive(true);

        // The only difference between the branches is the last Reset argument: it is true when the
        // player's VIP level is at least showHideShopVipLevel, and false otherwise.
        if (PlayerManager.me.playerVipLevel >= PlayerManager.instance.showHideShopVipLevel)
        {
            _bossSpeakControl.Reset(ShopCommodity.ShopType.INTERSTELLAR_LOTTERY, speakType, true);
        }
        else
        {
            _bossSpeakControl.Reset(ShopCommodity.ShopType.INTERSTELLAR_LOTTERY, speakType, false);
        }
    }


    void _OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_INTERSTELLAR_LOTTERY");
    }

    public void UpdateInterstellarLotteryPanel()
    {
        // Only the first update after opening makes the boss speak. Later updates only rebuild the
        // grid.
        if (_isFirstOpen)
        {
            ShowBossSpeaking(ShopBossSpeakManager.SpeakType.NORMAL);
            _isFirstOpen = false;
        }
      
          // Keeps only the templates with superType 2, and their count becomes the number of cells
          // Build creates.
          LotteryGoodsTplItem[] goodstplItems = Array.FindAll(TPLManager.instance.lotteryGoodsTplItems, p => { return p.superType == 2;});
            _asynPhalanx.Build<InterstellarLotteryItem, LotteryGoodsTplItem>(1, goodstplItems.Length, goodstplItems);

            
    
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(_imgBoss).onClick -= _OnClickBoss;
        EventManager.RemoveListener<Action>(LotteryGoodsManager.Instance, "UPDATE_INTERSTELLAR_LOTTERY", _OnInterstellarLotteryUpdate);

        // Resetting the flag makes the boss speak again on the first update after the next open.
        _isFirstOpen = true;
    }
}
