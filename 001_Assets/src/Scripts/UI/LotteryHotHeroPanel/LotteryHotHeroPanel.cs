/*
 * Pop-up panel listing hot heroes in a grid of up to five columns. On _Init it collects hero goods
 * ids from the lottery reward pools and replaces the default heroArr with them. It then sizes the
 * grid and assigns one id to each LotteryHero cell. Clicking the mask sends a hide notification.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class LotteryHotHeroPanel : Panel {
    private const int HREO_TYPE = 6;
    private PhalanxBox _phaHeros;

    private int _maxColumns = 5;
    /// <summary>
    /// Default list, overwritten by GetGoodsId before the grid is built.
    /// </summary>
    private int[] heroArr = { 10001, 10002, 10003, 10004, 10005, 10006, 10007, 10008, 10009, 10010, 10011, 10012, 10013 };

    void Awake() {
        if (null == _phaHeros) {
            _phaHeros = UIUtil.GetChildByName<PhalanxBox>(this.gameObject, "Child", true);
        }
    }

    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
        GetGoodsId();
        UpdateHeroData();
    }

    private void GetGoodsId() {
        List<int> poolIds = new List<int>();
        poolIds.AddRange(LotteryGoodsManager.Instance.GetPoolIds(3));
        poolIds.AddRange(LotteryGoodsManager.Instance.GetPoolIds(4));
        LotteryRewardPoolTplItem[] pools = TPLManager.instance.lotteryRewardPoolTplItem;
        List<int> heroId = new List<int>();
        foreach (int poolId in poolIds) {
            LotteryRewardPoolTplItem pool = Array.Find<LotteryRewardPoolTplItem>(pools, delegate(LotteryRewardPoolTplItem a) { return a.id == poolId; });
            // Zero entries are dropped. The rest are kept only if their goods type is the hero
            // type and the id is not already collected, so ids keep their order of first
            // appearance.
            int[] goodsId = Array.FindAll<int>(pool.goodsId, delegate(int a) { return a != 0; });
            foreach (var goodId in goodsId) {
                GoodsEntity data = ItemManager.instance.GetGoodsEntity(goodId);
                if (data != null && data.type == HREO_TYPE && !heroId.Contains(goodId)) {
                    heroId.Add(goodId);
                }
            }
        }
        heroArr = heroId.ToArray();
    }

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
    }

    private void _OnMaskClick(GameObject go) {
        Facade.Instance.SendNotification("HIDE_LOTTERY_HOT_HERO");
    }

    private void UpdateHeroData() {
        // With no hero ids the grid is left as it is.
        if (heroArr.Length <= 0) {
            return;
        }
        // Rounds up: 13 ids with 5 columns give 12/5+1 = 3 rows, the last holding 3 cells.
        int row = (heroArr.Length - 1) / _maxColumns + 1;
        _phaHeros.Reset(row, _maxColumns, heroArr.Length);
        for (int i = 0; i < _phaHeros.items.Count; i++) {
            Pool.GetComponent<LotteryHero>(_phaHeros.items[i]).lotteryHeroId = heroArr[i];
        }
    }
}
