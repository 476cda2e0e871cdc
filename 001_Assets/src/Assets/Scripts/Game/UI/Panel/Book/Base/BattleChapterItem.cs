/*
 * One cell in an asynchronous phalanx list of book chapters. Assigning data either rebuilds the
 * cell's layout or only refreshes it. A different chapter recycles the old layout and builds a
 * pooled prefab chosen by chapter type and index, delayed by buildIndex tenths of a second when
 * the object is active. The same chapter only copies arrow, turn and parent, then refreshes.
 * Refreshing hands the data to the layout's chapter panel component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using GameEntrance.GameState.StateCommand;
using Config;


public class BattleChapterItem : MonoBehaviour,IAsynPhalanxItem<BattleChapterItem.Data>
{
    public class Data
    {
        // 书章
        public BookChapter chapter;
        public BattleChapterPanel.ArrowType arrowType;
        // 轮序
        public int turnId;
        // 所属Panel
        public BattlePanel parent;
        // 实际布局位置
        public int chapterIndex;
        public int buildIndex;
    }

    private Data _data;
    public Data data 
    {
        set
        {
            // The chapter reference alone decides rebuild versus refresh; when the chapter is
            // unchanged, the new value's chapterIndex and buildIndex are ignored.
            if (_data == null || _data.chapter != value.chapter)
            {
                _data = value;
                // Only x is set, to 0.94; y and z keep their current values.
                transform.localScale = new Vector3() { x = 0.94f, y = transform.localScale.y, z = transform.localScale.z };
                _OnChapterReset();
            }
            else
            {
                _data.arrowType = value.arrowType;
                _data.turnId = value.turnId;
                _data.parent = value.parent;
                _OnChapterUpdate();
            }
        }
        get
        {
            return _data;
        }
    }

    private GameObject _layout;
    void _OnChapterReset()
    {
        // 释放层 
        if (_layout != null)
        {
            Pool.Recycle(_layout);
            _layout = null;
        }

        // A cell with buildIndex 3 waits 0.3 seconds; buildIndex 0 or an inactive object builds at
        // once, since a coroutine can't start on an inactive GameObject.
        if (_data.buildIndex > 0 && gameObject.activeSelf)
        {
            StartCoroutine(_AsynBuildLayout(_data));
        }
        else
        {
            _BuildLayout(data);
        }

    }



    #region 异步生成机制（解决快速切换面板卡顿
    /// <summary>
    /// Staggered delays spread layout creation over several frames.
    /// </summary>
    IEnumerator _AsynBuildLayout(Data data)
    {
        
        yield return new WaitForSeconds(data.buildIndex * 0.1f);
        _BuildLayout(data);
    }

    void _BuildLayout(Data data)
    {
        //相等表示当前物件未被回收
        if (data == _data)
        {
            //生成新层
            if (data.chapter.type == DotaType.Normal)
            {
                // If data was reassigned during the delay, this build is skipped and the newer
                // assignment handles its own layout.
                _layout = Pool.Get("GUI_Battle_" + data.chapterIndex, transform);
            }
            else if (data.chapter.type == DotaType.Elite)
            {
                _layout = Pool.Get("GUI_Battle_Elite_" + data.chapterIndex, transform);
            }
            else if (data.chapter.type == DotaType.TeamCopy)
            {
                // Team copy prefab names are offset by 6, so chapterIndex 0 loads
                // "GUI_Battle_Team_6".
                _layout = Pool.Get("GUI_Battle_Team_" + (data.chapterIndex + 6), transform);
            }
            
            // A chapter type other than these three leaves _layout null, and the update below then
            // does nothing.
            _OnChapterUpdate();
        }
    }
    #endregion


    #region Count not more than 5
    public void _OnChapterUpdate()
    {
        if (null != _layout)
        {
            BattleChapterPanel panel = null;
            // The parent's dotaType, not the chapter's own type, chooses which panel component is
            // looked up.
            if (data.parent.dotaType == DotaType.TeamCopy)
            {
                panel = Pool.GetComponent<TeamBattleChapterPanel>(_layout);
            }
            else
            {
                panel = Pool.GetComponent<BattleChapterPanel>(_layout);
            }
            
            if (null != panel)
            {
                panel.UpdateBattleChapterPanel(data);
            }
        }
    }
    #endregion




}
