/*
 * Shows the sweep reward popup. UpdateContent reads the sweep results from the expedition proxy,
 * builds one list row per result, and gives each row the rewards of its matching chapter. A
 * coroutine then reveals the rows one by one with a scale-up and scrolls to each. _Init subscribes
 * the close button and _Dispose removes that same handler; closing only sends a hide notification,
 * and whoever handles it does the teardown.
 */
using Basic.Managers;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExpeditionWipeRewardPanel : Panel
{
    #region Variables, Properties and Constructor 

    Layout_ExpeditionWipeRewardPanel _mLayout;

    Layout_ExpeditionWipeRewardPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditionWipeRewardPanel>();
            }
            return _mLayout;
        }
    }

    UILabel _lableTitle;

    #endregion




    public ExpeditionProxy proxy
    {
        get
        {
            // Fetched from the facade on every access, so it always reflects whichever proxy is
            // registered at that moment.
            return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }

    public Phalanx phalanxwipe
    {
        get
        {
            return _layout.phalanxwipe;
        }
    }

    public UIScrollView uiScrollView
    {
        get
        {
            return _layout.scrollview;
        }
    }

    public UICenterOnChild uiCenterOnChild
    {
        get
        {
            return _layout.centerChild;
        }
    }

    public UILabel lableTitle
    {
        get
        {
            if (null == _lableTitle)
            {
                _lableTitle = UIUtil.GetChildByName<UILabel>(gameObject, "txt_title");
            }
            return _lableTitle;
        }
        set
        {
            _lableTitle = value;
        }
    }


    #region Panel override
    protected override void _Init()
    {
        lableTitle.text = OTManager.Get("gui_CWR01_title");
        Audio.PlayClip("OpenReward");
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;

        uiScrollView.ResetPosition();

        phalanxwipe.items.ForEach(item => { item.SetActive(true); });

    }

    protected override void _Dispose()
    {
        // Removes exactly the handler that _Init added, so a pooled panel that is reused does not
        // collect a second close handler.
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        uiScrollView.ResetPosition();
        base._Dispose();
    }

    #endregion

    #region Event

    private void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification(ExpeditionNote.HIDE_WIPE_EXPEDITION_REWARD_PANEL);
    }
    public void UpdateContent()
    {
        // When the proxy holds no sweep results, nothing is built or animated.
        if (proxy.getWipeExpeditionRewardDown != null)
        {
            int currentindex = 0;
            int currentlv = proxy.getWipeExpeditionRewardDown.Length;
            NetProtocol.WipeExpeditionFightResultDown[] item = proxy.getWipeExpeditionRewardDown;

            // The list has one column and one row per result, so three results give a 3x1 list.
            phalanxwipe.Reset(currentlv, 1, currentlv);
            phalanxwipe.items.ForEach(wipe => { wipe.SetActive(true); });
            currentindex = 0;
            for (; currentindex < currentlv; currentindex++)
            {
                ExpeditionWipeGetRewardItem expeditionWipeGetRewardItem = phalanxwipe.Get<ExpeditionWipeGetRewardItem>(currentindex);
                for (int i = 0; i < item.Length; i++)
                {
                    // Slot k is filled by the result whose ExpeditionCopyid equals k + 1, so copy
                    // ids are expected to run from 1 to N. A slot with no matching id keeps
                    // whatever it showed before.
                    if (item[i].ExpeditionCopyid == currentindex + 1)
                    {
                        expeditionWipeGetRewardItem.UpdateContent(item[i].items,currentindex + 1);
                    }
                }

            }
            StartCoroutine(_showWipeReward());
        }
    }

    /// <summary>
    /// First hides every row. After 0.1 s each row is shown and scaled from 0.001 to full size over
    /// 0.4 s. From the second row on, the loop waits 0.4 s, centers the scroll view on that row
    /// over 0.5 s, waits another 0.4 s, and then pre-starts the next row's scale. With three rows
    /// the loop ends near 2.1 s; centering is then switched off, and one second later the scroll
    /// view is clamped to the panel.
    /// </summary>
    IEnumerator _showWipeReward()
    {
        for (int i = 0; i < phalanxwipe.items.Count; i++)
        {
            phalanxwipe.items[i].SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < phalanxwipe.items.Count; i++)
        {
            phalanxwipe.items[i].SetActive(true);
            phalanxwipe.items[i].transform.localScale = Vector3.one * 0.001f;
            iTween.ScaleTo(phalanxwipe.items[i].gameObject, Vector3.one, 0.4f);
            if (i != 0)
            {
                yield return new WaitForSeconds(0.4f);
            }
            if (i >= 1)
            {
                uiCenterOnChild.enabled = true;
                uiCenterOnChild.CenterOnCustom(phalanxwipe.items[i].transform, 0.5f);

            }
            yield return new WaitForSeconds(0.4f);
            if (i + 1 < phalanxwipe.items.Count)
            {
                phalanxwipe.items[i + 1].transform.localScale = Vector3.one * 0.001f;
                iTween.ScaleTo(phalanxwipe.items[i + 1].gameObject, Vector3.one, 0.4f);
            }
          
           
           
        }

        uiCenterOnChild.enabled = false;
        yield return new WaitForSeconds(1.0f);
        uiScrollView.restrictWithinPanel = true;
    }

    #endregion
}
