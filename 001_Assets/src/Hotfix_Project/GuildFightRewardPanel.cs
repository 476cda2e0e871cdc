/*
 * Result panel shown after a guild-fight battle. SetResult records the gained resources, chooses
 * an animation by whether any were gained, fills the enemy item from GuildProxy's fighting
 * snapshot and totals the team's health from the battle data. It then plays the item's change
 * animation toward an adjusted clone of that snapshot. Clicking OK runs _Exit. When resources were
 * gained, _Exit shows the gain animation and plays looping sound for 1.5 seconds before _DoExit;
 * otherwise _DoExit runs at once. _DoExit recycles the panel, returns the camera to the city,
 * removes the battle module and refreshes the guild fight state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using elsabex;
using PureMVC.Patterns;
using Basic.Managers;
using Basic;

public class GuildFightRewardPanel : Panel
{
    public UIButton btnOK;
    public UILabel resourcePointsLabel;
    public GameObject goAnimationWithBlood;
    public GameObject goAnimationWithoutBlood;
    public GameObject goAnimationGetResources;
    public GuildFightEnemyItem itemRed;
    public GuildFightEnemyItem itemOthers;

    /// <summary>
    /// Set by SetResult and read by _Exit and _DoExit to decide whether the gain animation, its
    /// sound and the delay run.
    /// </summary>
    int _gotResources = 0;
    public int gotResources
    {
        get { return _gotResources; }
        private set { _gotResources = value; }
    }

    MutualDotaData _data;

    protected override void _PreStart()
    {
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
    }

    void _InitReference()
    {
        // Each reference is looked up by child name only when it was not already assigned.
        if (null == goAnimationWithBlood)
            goAnimationWithBlood = UIUtil.GetChildByName<Transform>(gameObject, "jianxue", true).gameObject;
        if (null == goAnimationWithoutBlood)
            goAnimationWithoutBlood = UIUtil.GetChildByName<Transform>(gameObject, "jianxue_without_blood", true).gameObject;
        if (null == goAnimationGetResources)
            goAnimationGetResources = UIUtil.GetChildByName<Transform>(gameObject, "get", true).gameObject;
        if (null == btnOK)
            btnOK = UIUtil.GetChildByName<UIButton>(gameObject, "Button", true);
        if (null == resourcePointsLabel)
            resourcePointsLabel = UIUtil.GetChildByName<UILabel>(gameObject, "resValue", true);
        if (null == itemRed)
            itemRed = Pool.GetComponent<GuildFightEnemyItem>(UIUtil.GetChildByName<Transform>(gameObject, "enemyRed", true));
        if (null == itemOthers)
            itemOthers = Pool.GetComponent<GuildFightEnemyItem>(UIUtil.GetChildByName<Transform>(gameObject, "enemyBlue", true));

    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
    }

    void _OnClickBtnOK(GameObject go)
    {
        _Exit();
    }

    public void SetResult(byte star, MutualDotaData data, int resource)
    {
        gotResources = resource;

        // SetResult can run before _Init has resolved the references, so they are resolved here
        // when itemRed is still missing.
        if (null == itemRed)
            _InitReference();
        itemRed.gameObject.SetActive(false);
        itemOthers.gameObject.SetActive(false);

        // The gain animation starts hidden and is only shown by _Exit.
        goAnimationGetResources.SetActive(false);

        // Both branches play the same hit sound; only the visible animation differs.
        if (0 < resource)
        {/*没死人*/
            goAnimationWithoutBlood.gameObject.SetActive(true);
            goAnimationWithBlood.gameObject.SetActive(false);
            Audio.Play("hit03", false);
        }
        else
        {/*死人了*/
            goAnimationWithoutBlood.gameObject.SetActive(false);
            goAnimationWithBlood.gameObject.SetActive(true);
            Audio.Play("hit03", false);
        }

        _data = data;

        GuildProxy guildProxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        GuildFightEnemyItem item = null;

        // 初始化敌人信息items
        if (guildProxy.fightingGuildFightPromtingEnemySnapshot.promotingType == GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_HEALTH)
        {
            item = itemRed;
        }
        else
        {
            item = itemOthers;
        }

        item.EnemyItemInfo(item, guildProxy.fightingGuildFightPromtingEnemySnapshot, false);

        var oppDatas = data.oppDatas;
        int hp = 0;
        int maxHp = 0;
        // For each hero id in the snapshot team, the current and max hp from the battle data are
        // added up; a hero not found in the data adds 0 to both.
        for (int oppDatasIndex = 0; oppDatasIndex < guildProxy.fightingGuildFightPromtingEnemySnapshot.heroIdsInTeam.Count; oppDatasIndex++)
        {
            var kv = _GetHealth(oppDatas, guildProxy.fightingGuildFightPromtingEnemySnapshot.heroIdsInTeam[oppDatasIndex]);
            hp += kv.Key;
            maxHp += kv.Value;
        }

        // Adds the max health of heroes already dead before this fight, so maxHp covers the whole
        // team.
        maxHp += guildProxy.fightingGuildFightPromtingEnemySnapshot.maxHealthOfDeadHeros;

        // Scales the previous slider by the health now left. Example: slider 0.8, hp 300 and a
        // previous health.Key of 600 give 0.8 * 300 / 600 = 0.4. When health.Key is 0 or less,
        // maxHp is the divisor instead.
        float healthSliderValue = guildProxy.fightingGuildFightPromtingEnemySnapshot.healthSliderValue * hp / ((guildProxy.fightingGuildFightPromtingEnemySnapshot.health.Key <= 0) ? maxHp : guildProxy.fightingGuildFightPromtingEnemySnapshot.health.Key);
        // Shrinks the resource slider in proportion to the resources taken. Example: slider 0.5,
        // hasResources 1000 and resource 200 give 0.5 * 800 / 1000 = 0.4.
        float hasResourcesSliderValue = (guildProxy.fightingGuildFightPromtingEnemySnapshot.hasResourcesSliderValue * (guildProxy.fightingGuildFightPromtingEnemySnapshot.hasResources - resource)) / (guildProxy.fightingGuildFightPromtingEnemySnapshot.hasResources);

        // The new health, sliders and resources are set on the value returned by Clone, and the
        // item animates toward it.
        var to = guildProxy.fightingGuildFightPromtingEnemySnapshot.Clone();

        to.health = new KeyValuePair<int, int>(hp, maxHp);
        to.healthSliderValue = healthSliderValue;
        to.hasResources -= resource;
        to.hasResourcesSliderValue = hasResourcesSliderValue;

        item.gameObject.SetActive(true);
        item.PlayChangedAnimation(to);

        resourcePointsLabel.text = resource.ToString();
    }

    /// <summary>
    /// Searches every non-null inner list and returns the first hero whose tplID matches, as (hp,
    /// maxHp); returns (0, 0) when none matches.
    /// </summary>
    KeyValuePair<int, int> _GetHealth(List<List<HeroData>> data, int heroId)
    {
        for (var i = 0; i < data.Count; i++)
        {
            if (data[i] != null)
            {
                for (int j = 0; j < data[i].Count; j++)
                {
                    if (heroId == data[i][j].tplID)
                    {
                        return new KeyValuePair<int, int>(data[i][j].dynamicData.other.hp, data[i][j].dynamicData.other.maxHp);
                    }
                }
            }
        }
        return new KeyValuePair<int, int>(0, 0);
    }

    void _OnClickBtnClose(GameObject go)
    {
        _Exit();
    }

    /// <summary>
    /// Shows a random number padded to 9 digits every 0.05 seconds until about 2 seconds have
    /// passed, then shows the real amount padded to 9 digits.
    /// </summary>
    IEnumerator _IntervalResourceShow(int resource)
    {
        float passedSeconds = 0f;
        while (passedSeconds <= 2f)
        {
            resourcePointsLabel.text = resourcePointsLabel.text = UnityEngine.Random.Range(0, 999999999).ToString().PadLeft(9, '0');
            yield return new WaitForSeconds(0.05f);
            passedSeconds += 0.05f;
        }
        resourcePointsLabel.text = resourcePointsLabel.text = resource.ToString().PadLeft(9, '0');
    }

    void _Exit()
    {
        // Only a positive gain gets the gain animation, the looping sound and the 1.5 second wait;
        // otherwise the panel exits at once.
        if (gotResources > 0)
        {
            goAnimationGetResources.SetActive(true);
            AudioClip ac = Audio.GetClip("SaleGood", true);
            if (ac != null)
            {
                Audio.PlayThree(ac, true);
            }
            StartCoroutine(_ExitCoroutine());
        }
        else
        {
            _DoExit();
        }
    }

    IEnumerator _ExitCoroutine()
    {
        yield return new WaitForSeconds(1.5f);
        _DoExit();
    }

    void _DoExit()
    {
        goAnimationGetResources.SetActive(false);
        // The looping sound is stopped only when _Exit could have started it, that is, when
        // resources were gained.
        if (gotResources > 0)
        {
            Audio.StopThree();
        }
        Pool.Recycle(gameObject);
        CameraControl.instance.Change(CameraData.Type.City);
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));

        //重置公会战数据
        if (GuildManager.instance.oneselfData != null)
        {
            // With the player's own guild data present, notifications end the fight and request
            // fight info with 0; without it, an own-info update event is dispatched.
            Facade.Instance.SendNotification("AFTER_GUILD_FIGHT");
            Facade.Instance.SendNotification("GUILD_FIGHT_INFO", (byte)0);
        }
        else
        {
            EventManager.instance.DispatchEvent(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO");
        }

        CameraControl.instance.Change(CameraData.Type.City);
    }
}
