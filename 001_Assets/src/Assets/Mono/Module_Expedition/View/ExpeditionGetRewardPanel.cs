/*
 * Shows the rewards collected through GetExpeditionReward and may offer to share them when the
 * panel closes. UpdateExpeditionGetRewardPanel, which the mediator calls right after creation,
 * lays out one ExpeditionGetRewardItem per cached reward in a PhalanxBox. The close button sends
 * the HIDE note back to the mediator. On one platform it also builds a share prompt from the same
 * cached rewards. _Init and _Dispose add and remove the close handler as a pair.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;
using System.Collections.Generic;

public class ExpeditionGetRewardPanel : Panel {

    private Layout_ExpeditionGetRewardPanel _mLayout;
    private Layout_ExpeditionGetRewardPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = this.GetComponent<Layout_ExpeditionGetRewardPanel>();
            }
            return _mLayout;
        }
    }

    public ExpeditionProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy; }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    public PhalanxBox phalanxBox
    {
        get { return _layout.phalanxBox; }
    }

    public Vector2 vec2InitPosition
    {
        get { return _layout.vec2InitPosition; }
    }

    public Vector2 vec2Spacing
    {
        get { return _layout.vec2Spacing; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnCloseBtnClick;
        Audio.PlayClip("OpenReward");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnCloseBtnClick;
    }

    private void _OnCloseBtnClick(GameObject go)
    {
        // Sent first, so the mediator closes the panel and drops its reference while the rest of
        // this method builds the share prompt.
        Facade.Instance.SendNotification(ExpeditionNote.HIDE_GET_EXPEDITION_REWARD_PANEL);
        // 分享到Facebook
       if((int)GameConfig.PLATFORM == 20000000)
        {
            int len = proxy.getExpeditionRewardDown.Length;
            List<string> shareContext = new List<string>();
           HeroData rewardHeroData = null;
            // Only type 3 rewards feed the share text. Goods of type 6 map to a hero through their
            // subtype and add their name, and other goods add their name only at quality 4. If
            // several heroes appear, the last one found is kept.
            for (int i = 0; i < len ; i++ )
            {
                byte type = proxy.getExpeditionRewardDown[i].type;
                switch(type)
                {
                    case 3:
                        GoodsEntity info = ItemManager.instance.GetGoodsEntity(proxy.getExpeditionRewardDown[i].itemTplId);
                        if (info.type == 6)
                        {
                            rewardHeroData = HeroManager.instance.GetAllHeroByPetid( info.subtype );
                            shareContext.Add(info.goods_name);
                        }
                        // 装备
                        else if (info.quality == 4)
                        {
                            shareContext.Add(info.goods_name);
                        }
                        break;
                }
            }

           if(shareContext.Count > 0)
           {
               // The hero prompt needs a non-empty picture url other than "[]". Otherwise the
               // prompt lists all collected names joined by commas, such as "Sword,Shield".
               if(rewardHeroData != null && !string.IsNullOrEmpty(rewardHeroData.faceBookHeroPicUrl) && rewardHeroData.faceBookHeroPicUrl != "[]")
               {
                   Alert __alert = Pool.GetUI<Alert>("GUI_Alert");
                   __alert.SetAlertInfo(OTManager.Get("share_facebook_expedition_reward", new string[] { rewardHeroData.name }),
                       () =>
                       {
                           FaceBookHelper.instance.ShowFacebookShare(FacebookShareType.WeekReward, rewardHeroData.faceBookHeroDes , rewardHeroData.faceBookHeroPicUrl);
                       },
                       null);
               }
               else
               {
                   Alert __alert = Pool.GetUI<Alert>("GUI_Alert");
                   __alert.SetAlertInfo(OTManager.Get("share_facebook_expedition_reward", new string[] { string.Join(",", shareContext.ToArray()) }),
                       () =>
                       {
                           FaceBookHelper.instance.ShowFacebookShare(FacebookShareType.WeekReward, string.Join(",", shareContext.ToArray()),string.Empty);
                       },
                       null);
               }
           }
        }
    }

    public void UpdateExpeditionGetRewardPanel()
    {
        if(proxy.getExpeditionRewardDown != null)
        {
            int len = proxy.getExpeditionRewardDown.Length;
            phalanxBox.Reset(1, len, len);
            for (int i = 0; i < len; i++)
            {
                // Items are filled in cache order, which the proxy sorted by descending reward
                // type.
                Pool.GetComponent<ExpeditionGetRewardItem>(phalanxBox.items[i]).UpdateExpeditionGetRewardItem(proxy.getExpeditionRewardDown[i]);
            }
            int itemCount = phalanxBox.items.Count;
            Vector2 vec2Adjust = Vector2.zero;
            // itemCount comes from phalanxBox.items, not from len. With vec2InitPosition.x 10,
            // vec2Spacing.x 100 and 3 items, vec2Adjust.x = 10 - 1 * 100 = -90, and the x passed
            // on is 10 + (-90) = -80.
            vec2Adjust.x = vec2InitPosition.x - (itemCount - 1) / 2f * vec2Spacing.x;
            phalanxBox.ResetPosition(vec2InitPosition + vec2Adjust, vec2Spacing);
        }
    }
}
