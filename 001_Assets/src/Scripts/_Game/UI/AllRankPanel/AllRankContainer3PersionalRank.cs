/*
 * Shows the personal ranking of snatched resources. On Awake it caches child widgets, subscribes
 * to protocol 21003 and sends the request, and each successful reply goes to ShowRank. ShowRank
 * stores the rank-1 player's snatch_res in GuildManager as the shared maximum, fills the player's
 * own row against that maximum, then sorts the other entries by rank and passes them to the
 * AsynPhalanx list. The listener added in Awake is removed in OnDestroy.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using Basic;
using Basic.Managers;
using Basic.Net.Protocol;

using NetProtocol;
/// <summary>
/// Container3 All rank panel manager.
/// </summary>
public class AllRankContainer3PersionalRank : MonoBehaviour
{
    #region fields

    private UILabel _txtMyHurt;
    private UILabel _txtMyRank;
    private UILabel _txtMyLevel;
    private UILabel _txtMyName;
    private UISprite _imgMySpBest;
    private UISprite _imgMyPlayerIcon;
    private UISprite _imgFrame;
    private UISprite _imgBg;
    private ProgressAnimationPlayer _mySlider;
    private AsynPhalanx _phx3PersionalRank;

    private GuildPlayerRankItemInfo _firstRecord;

    #endregion

    #region Method

    void Awake()
    {
        // References are cached before the listener is set up, so _OnGuildPlayerRank never runs
        // against unset widget fields.
        _InitReference();
        _InitListener();
    }

    private void _InitListener()
    {
        // The handler is registered before the request goes out, so the 21003 reply has a receiver
        // whenever it is dispatched. OnDestroy must pass this same delegate to RemoveListener.
        ProtocolManager.AddListener<PtAction<Guild_player_rankDown>>(
            21003,
            _OnGuildPlayerRank);

        ProtocolManager.instance.SendMessage(
            21003,
            null);
    }

    void OnDestroy()
    {
        ProtocolManager.RemoveListener<PtAction<Guild_player_rankDown>>(
            21003,
            _OnGuildPlayerRank);
    }
    
    private void _InitReference()
    {
        // Passing true includes inactive children, so widgets that are hidden at Awake are still
        // found by name.
        var uiLabels = GetComponentsInChildren<UILabel>(true);

        _txtMyHurt = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtMyHurt");
        _txtMyRank = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtMyRank");
        _txtMyLevel = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtMyLevel");
        _txtMyName = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtMyName");

        var uiSprites = GetComponentsInChildren<UISprite>(true);

        _imgMySpBest = UIUtil.GetComponentByName<UISprite>(uiSprites, "imgMySpBest");
        _imgMyPlayerIcon = UIUtil.GetComponentByName<UISprite>(uiSprites, "imgMyPlayerIcon");
        _imgBg = UIUtil.GetComponentByName<UISprite>(uiSprites, "imgMyBg");

        var phalanx = GetComponentsInChildren<AsynPhalanx>(true);

        _phx3PersionalRank = UIUtil.GetComponentByName<AsynPhalanx>(phalanx, "phx3PersionalRank");

        var progress = GetComponentsInChildren<ProgressAnimationPlayer>(true);

        _mySlider = UIUtil.GetComponentByName<ProgressAnimationPlayer>(progress,"mySlider");
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "MyPlayerIcon_Frame", true);
    }

    public void UpdateContent()
    {

    }

    public void ShowRank(Guild_player_rankDown data)
    {
        if (data != null)
        {
            // The rank_index 1 entry is found by value rather than by position, so this works on
            // the unsorted array. When there is no such entry the shared maximum becomes 0, and
            // _UpdateMyInfo later replaces it with 100.
            var first = Array.Find(
                data.others,
                (a) =>
                {
                    return a.rank_index == 1;
                });

            GuildManager.instance.playerRankMaxRobbedRes = first == null ? 0 : first.snatch_res;
            // Runs after the maximum is stored, because the slider divides by it.
            _UpdateMyInfo(data);

            Array.Sort(
                data.others,
                (a, b) =>
                {
                    return a.rank_index.CompareTo(b.rank_index);
                });

            // An empty list skips Build and leaves whatever rows were shown before.
            if (data.others.Length > 0)
            {
                _phx3PersionalRank.Build<AllRankPanel3PersionalRankItem, GuildPlayerRankItemInfo>(
                    data.others.Length,
                    1,
                    data.others);
            }
        }
    }

    private void _UpdateMyInfo(Guild_player_rankDown data)
    {

        _txtMyHurt.text = data.myInfo.snatch_res.ToString();
        // Ranks 1 to 3 show a medal sprite instead of the number. Any other value, including 0 or
        // a negative rank, shows the label.
        if (data.myInfo.rank_index > 3 || data.myInfo.rank_index < 1)
        {
            _txtMyRank.gameObject.SetActive(true);
            _imgMySpBest.gameObject.SetActive(false);
        }
        else
        {
            _txtMyRank.gameObject.SetActive(false);
            _imgMySpBest.gameObject.SetActive(true);
        }
        switch (data.myInfo.rank_index)
        {
            case 1:
                _imgMySpBest.spriteName = "pt_di1";
                break;
            case 2:
                _imgMySpBest.spriteName = "pt_di2";
                break;
            case 3:
                _imgMySpBest.spriteName = "pt_di3";
                break;
            default:
                break;
        }
        // The label text is set even when the label is hidden. A rank of 0 or below reads the
        // localized guild_no text.
        _txtMyRank.text = data.myInfo.rank_index <= 0 ? OTManager.Get("guild_no") : data.myInfo.rank_index.ToString();
        _txtMyLevel.text = data.myInfo.player_level.ToString();
        _txtMyName.text = data.myInfo.nickname.ToString();
        _imgMyPlayerIcon.spriteName = data.myInfo.icon;
        _imgFrame.spriteName = ItemManager.instance.GetIconFromId(data.myInfo.frameId);
        if (GuildManager.instance.playerRankMaxRobbedRes == 0)
        {
            // 未报名排行榜
            GuildManager.instance.playerRankMaxRobbedRes = 100;
        }
        // The fill is the player's own snatch_res divided by the shared maximum. With a leader at
        // 500 and 200 of one's own, the slider gets 0.4. With no leader the divisor is 100, so 40
        // gives 0.4.
        _mySlider.SetValue((float)data.myInfo.snatch_res / (float)GuildManager.instance.playerRankMaxRobbedRes);
    }

    private void _OnGuildPlayerRank(int errCode, Guild_player_rankDown down)
    {
        // Non-zero error codes are ignored, and the previous content stays on screen.
        if (errCode == 0)
        {
            ShowRank(down);
        }
    }

    #endregion
}
