/*
 * A PureMVC proxy that keeps the hero lists for screens and handles hero network messages.
 * OnRegister adds listeners for six protocol ids and OnRemove takes them off. Responses are turned
 * into notifications, EventManager events or UI chains, and request methods send the matching
 * messages. The filtered list methods rebuild lists from HeroManager, and GetFilterCanCallHeroes
 * also leaves the non-callable heroes in _notOwnHeros for GetFilterNotOwnHeroes. Skill upgrades
 * can be queued with PushSkill and sent as one batch by UploadPushSkills, with a flag blocking
 * overlapping uploads until the 64009 reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using filiaonlinedemo;
using Basic.Managers;
using Basic.Net.Protocol;
using Basic;
using NetProtocol;
using filiaonlineserver;
using HeroSkill;

/// <summary>
/// @brief 英雄管理
/// </summary>
/// 
public class HeroProxy : Proxy
{
    public static new string NAME = "HeroProxy";

    /// <summary>
    /// Compared with a hero's queue divided by 10000, so queue 20005 matches Middle.
    /// </summary>
    public enum FilterType
    {
        All = 0,
        Front = 1,
        Middle,
        Back
    }

    private List<HeroData> _heros = new List<HeroData>();
    public List<HeroData> heros { get { return _heros; } }

    private List<HeroData> _notOwnHeros = new List<HeroData>();
    public List<HeroData> notOwnHeros { get { return _notOwnHeros; } }

    /// <summary>
    ///  升阶商品信息
    ///  就是升阶英雄和需要消耗的英雄材料列表
    /// </summary>
    private NetProtocol.Advance_Good_Info _advance_Good_Info;
    public NetProtocol.Advance_Good_Info advance_Good_Info
    { get { return _advance_Good_Info; } }
    /// <summary>
    /// 待推送的技能
    /// </summary>
    private Dictionary<int, int> _pushSkill = new Dictionary<int, int>();

    private int _pushHeroID;
    private bool _isUploadingSkill;
    

    public HeroProxy()
        : base(NAME)
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();
        ProtocolManager.AddListener<PtAction<Update_heroDown[]>>(64001, _OnUpdateHeroCompelete);
        ProtocolManager.AddListener<PtAction<Update_BuyDown>>(64015, _OnUpdateBuyCompelete);
        ProtocolManager.AddListener<PtAction<ApplyForEvolution>>(64011, _OnEvolutionDown);
        ProtocolManager.AddListener<PtAction<NetProtocol.Advance_Good_Info>>(64010, _OnAdvanceDown);
        ProtocolManager.AddListener<PtAction<Get_heroDown>>(64013, _OnGetNewHero);
        ProtocolManager.AddListener<PtAction>(64009, _UpdateSkill);
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<Update_heroDown[]>>(64001, _OnUpdateHeroCompelete);
        ProtocolManager.RemoveListener<PtAction<Update_BuyDown>>(64015, _OnUpdateBuyCompelete);
        ProtocolManager.RemoveListener<PtAction<ApplyForEvolution>>(64011, _OnEvolutionDown);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Advance_Good_Info>>(64010, _OnAdvanceDown);
        ProtocolManager.RemoveListener<PtAction<Get_heroDown>>(64013, _OnGetNewHero);
        ProtocolManager.RemoveListener<PtAction>(64009, _UpdateSkill);
        base.OnRemove();
    }

    /// <summary>
    /// Refreshes hero and skill views whatever the error code is.
    /// </summary>
    private void _OnUpdateHeroCompelete(int errorCode, Update_heroDown[] args = null)
    {       
        SendNotification("UPDATE_HERO_CONTENT");
        SendNotification("UPDATE_SKILL_CONTENT");

    }
    private void _OnUpdateBuyCompelete(int errorCode, Update_BuyDown args = null)
    {
        if (errorCode == 0)
        {
            SkillTimeManager.instance.skill.point = args.points;
            SkillTimeManager.instance.BuyTimes = args.times;
            SendNotification("HIDE_COIN_EXCHANGE");
        }
    }

    private void _OnEvolutionDown(int errorCode, ApplyForEvolution args = null)
    {
        if (errorCode == 0)
        {
            Log.Debug("进化成功" + args.id);
            EventManager.instance.DispatchEvent(EventManager.instance, "FX_EVOLUTION", args.id);
        }
    }

    private void _OnAdvanceDown(int errorCode, NetProtocol.Advance_Good_Info args = null)
    {
        if(errorCode == 0)
        {
            _advance_Good_Info = args;
            EventManager.instance.DispatchEvent(EventManager.instance, "FX_ADVANCE", args.id);
        }
        else
        {
            // On failure, touch input is switched back on so the screen is not left unresponsive.
            UICamera.disableTouch = false;
        }
    }

    private void _OnGetNewHero(int errorCode, Get_heroDown args = null)
    {
        if (errorCode == 0)
        {
            // Only the first returned id is shown. The voice plays at once, then the card loads,
            // the new-hero panel opens, the animation panel follows and the share prompt comes
            // last, each step starting in the previous step's callback.
            if (args.id.Length > 0)
            {
                HeroData _newHero = HeroManager.instance.GetHeroByPetid(args.id[0]);
                string _info = OTManager.Get("Hero_get_single_new_hero", _newHero.name);

                HeroAudioUtil.PlayBirthVoice(_newHero.tplID);

                VersionHelper.instance.LoadHeroCard(_newHero.tplID, () =>
                {
                    Pool.GetUI<GetNewHeroPanel>("GUI_GetNewHeroPanel").UpdateGetNewHeroPanel(_newHero.tplID, _info, () =>
                    {
                        Pool.GetUI<NewHeroAnimationPanel>("GUI_NewHeroAnimationPanel").SetHeroInfo(_newHero.tplID, true, true, () =>
                        {
                            _ShareNewHero(_newHero);
                        });
                    });
                }, false);
            }
        }
    }

    private void _ShareNewHero(HeroData heroData)
    {
        // Heroes listed in the player-init template are the starting heroes. Only heroes not in
        // that list trigger the share prompt.
        GuideHeroIdTPlItem[] ownHeros = Resourcer.Get<GuideHeroIdTPl>("TPL", "data_player_init").tpls;
        bool ifOwnHero = false;
        for (int i = 0; i < ownHeros.Length; i++)
        {
            if (heroData.tplID == ownHeros[i].id)
            {
                ifOwnHero = true;
                break;
            }
        }

        if (GameConfig.PLATFORM == Platform.Facebook && !ifOwnHero)
        { 
            string titleStr = OTManager.Get("share_single_hero", heroData.name);
            string contentStr = OTManager.Get("share_single_hero_content",heroData.name);
            Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(titleStr, ()=>{
                FaceBookHelper.instance.ShowFacebookShare(FacebookShareType.HeroCard,heroData.name,string.Empty);
            });            
        }
    }

    /// <summary>
    /// Copies the unowned heroes, applies the tutorial adjustment and sorts by owned soul stones,
    /// most first. A hero is callable if the player owns at least one of its stones and those
    /// stones plus the universal ones reach birthSoulStone, e.g. 30 own + 20 universal against 50.
    /// Callable heroes are removed from _notOwnHeros, so GetFilterNotOwnHeroes shows the rest only
    /// after this runs. The returned list follows the order of unmercenaries, not the sorted order.
    /// </summary>
    public List<HeroData> GetFilterCanCallHeroes(FilterType filterType)
    {
        //GC Alloc
        _notOwnHeros = HeroManager.instance.unmercenaries.GetRange(0, HeroManager.instance.unmercenaries.Count);

        _notOwnHeros = HeroManager.instance.AddHeroByToturial(_notOwnHeros);
     
        _notOwnHeros.Sort((a, b) => ItemManager.instance.GetGoodsNum(b.tplID).CompareTo(ItemManager.instance.GetGoodsNum(a.tplID)));

        List<HeroData> tmpList = new List<HeroData>();
        int powerfulNum = ItemManager.instance.GetAllPowerfulSoulStoneNum();

        for (int i = 0; i < HeroManager.instance.unmercenaries.Count; i++)
        {
            int num = ItemManager.instance.GetGoodsNum(HeroManager.instance.unmercenaries[i].tplID);
            if (num > 0 && num + powerfulNum >= HeroManager.instance.unmercenaries[i].birthSoulStone)
            {
                HeroData hero = HeroManager.instance.unmercenaries[i];
                tmpList.Add(hero);
                _notOwnHeros.Remove(HeroManager.instance.unmercenaries[i]);
            }
        }

        if (filterType == FilterType.All)
            return tmpList;
        else
            return tmpList.FindAll(h => h.queue / 10000 == (int)filterType);
    }

    public List<HeroData> GetFilterHeroes(FilterType filterType)
    {
        // Rebuilds _heros from the hired heroes on every call, sorted by level descending and then
        // power descending.
        _heros = HeroManager.instance.mercenaries.GetRange(0, HeroManager.instance.mercenaries.Count);
        
        _heros = HeroManager.instance.SubHeroByToturial(_heros);
        _heros.Sort((a, b) => (a.dynamicData.level == b.dynamicData.level) ? b.power.CompareTo(a.power) : b.dynamicData.level.CompareTo(a.dynamicData.level));
        if (filterType == FilterType.All)
            return heros;
        else
            return heros.FindAll(h => h.queue / 10000 == (int)filterType);
    }

    public List<HeroData> GetFilterNotOwnHeroes(FilterType filterType)
    {
        // For All this returns the internal list itself, not a copy.
        if (filterType == FilterType.All)
            return _notOwnHeros;
        else
            return _notOwnHeros.FindAll(h => h.queue / 10000 == (int)filterType);
    }

    public void HeroUpdate(int Id)
    {

        ProtocolManager.Send(64013,new Get_heroUp(){id = Id});

    }

    public void ApplyEvolution(object heroId)
    {

        Log.Debug("发送进化请求");
        ProtocolManager.Send(64011, new ApplyForEvolution() { id = (int)heroId });


    }

    public void ApplyAdvance(object heroId)
    {
        Log.Debug("发送进阶请求");
        ProtocolManager.Send(64010, new ApplyForAdvanceUp() { id = (int)heroId });

    }

    public void UpdateSkill(int index)
    {
        // The UI uses 0-based skill indexes while the message is 1-based.
        ProtocolManager.Send(64009, new Update_SkillUp { id = HeroMediator.currentHeroTplID, index = (byte)(index + 1) });
    }


    public void SendBuySkill()
    {
        ProtocolManager.instance.SendMessage(64015,null);
    }

    /// <summary>
    /// Each call adds one pending upgrade for the skill. Only the last hero id is kept, so every
    /// pending upgrade is sent for that hero.
    /// </summary>
    public void PushSkill(int index, int heroId)
    {
        _pushHeroID = heroId;
        int realIndex = index + 1;
        if (!_pushSkill.ContainsKey(realIndex))
        {
            _pushSkill.Add(realIndex, 1);
        }
        else
        {
            int num = _pushSkill[realIndex] + 1;
            _pushSkill[realIndex] = num;
        }
    }

    public void UploadPushSkills()
    {
        // Returns without sending while a previous upload awaits its 64009 reply or when nothing
        // is queued.
        if (_isUploadingSkill || _pushSkill.Count == 0)
            return;

        _isUploadingSkill = true;
        Upload_SkillUpItem[] skillItems = new Upload_SkillUpItem[_pushSkill.Count];
        int i = 0;
        foreach(int index in _pushSkill.Keys)
        {
            Upload_SkillUpItem item = new Upload_SkillUpItem
            {
                index = (byte)index,
                count = (byte)_pushSkill[index]
            };
            skillItems[i++] = item;
        }

        Update_SkillUp2 skillUp2 = new Update_SkillUp2
        {
            id = _pushHeroID,
            skills = skillItems,
        };
        // The queue is cleared before sending, so pushes made during the upload go into the next
        // batch.
        _pushSkill.Clear();

        ProtocolManager.Send(64009, skillUp2);
    }

    /// <summary>
    /// Any 64009 reply, success or not, allows the next upload.
    /// </summary>
    private void _UpdateSkill(int errCode)
    {
        _isUploadingSkill = false;
    }
}
