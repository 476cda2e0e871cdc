/*
 * Hosts the lottery carousel. On init it requests lottery data, pushes a town UI state that
 * _Dispose pops, and listens for background drags and the centring scroll's move-finished event.
 * While LotteryGoodsManager.isDrag is set, Update rescales each LotteryItem by its distance from
 * the scroll panel's centre and makes only the nearest one clickable. Half a second after a snap
 * the flag is cleared and scaling stops. UpdateLottery pushes fresh data into the items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using Basic.Net.Protocol;
using NetProtocol;
public class LotteryPanel : Panel {

    #region


    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(m_objBg).onDrag += _OnDrag;

        // The clipping UIPanel above the centring grid provides the visible area; the grid's
        // transform is the space in which item positions are compared.
        m_ScollViewPanel = NGUITools.FindInParents<UIPanel>(m_UICenterOnChild.gameObject);
        m_Transform = m_UICenterOnChild.gameObject.transform;

        this.m_UICenterOnChild.onMoveFinished += _OnMoveFinished;
        // Forces one scale pass on the first Update even when nothing is dragged.
        m_bOpen = true;

        LotteryGoodsManager.Instance.isDrag = false;

        Facade.Instance.SendNotification("GET_LOTTERY_DATA");

        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

        // The bool cast on a Unity object is its existence check, so an unassigned btnWebClose is
        // simply skipped.
        if ((bool)btnWebClose) {
            btnWebClose.gameObject.SetActive(false);
        }

        btnClose.gameObject.SetActive(true);
    }

    void _OnMoveFinished()
    {
        // Stopping by name first means repeated move-finished events restart the 0.5 s wait
        // instead of stacking coroutines.
        StopCoroutine("ResetDragState");

        StartCoroutine("ResetDragState");
    }

    System.Collections.IEnumerator ResetDragState()
    {
        yield return new WaitForSeconds(0.5f);

        LotteryGoodsManager.Instance.isDrag = false;
    }

    private void _OnDrag(GameObject go, Vector2 delta)
    {
        if (!LotteryGoodsManager.Instance.isDrag)
        {
            LotteryGoodsManager.Instance.isDrag = true;
        }
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClip("Close");

        Facade.Instance.SendNotification("HIDE_LOTTERY");
    }

    protected override void _Dispose()
    {
        // Pops the same state _Init pushed, keeping the town UI state stack balanced.
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(m_objBg).onDrag -= _OnDrag;
        this.m_UICenterOnChild.onMoveFinished -= _OnMoveFinished;
    }

    #endregion

    #region public

    public UIButton btnClose;
    public UIButton btnWebClose;
    public GameObject m_objBg;

    public UICenterOnChild m_UICenterOnChild;

    #region Elements

    public List<LotteryItem> m_LotteryItemList;
    public float m_fItemSpacing;
    public float m_fOffsetScale;
    public Vector3 m_vec3Offset;

    #endregion

    #endregion

    #region Privates

    UIPanel m_ScollViewPanel;
    Transform m_Transform;
    private bool m_bOpen = true;

    #endregion

    void Update()
    {
        if (m_bOpen)
        {
            UpdateScale();
            m_bOpen = false;
        }

        if (LotteryGoodsManager.Instance.isDrag)
        {
            UpdateScale();
        }
    }

    /// <summary>
    /// Converts the panel's world corners into grid-local space and takes the midpoint of two
    /// opposite corners as the centre.
    /// </summary>
    Vector3 _GetPanelCenter()
    {
        Vector3[] corners = m_ScollViewPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = m_Transform.InverseTransformPoint(v);
            corners[i] = v;
        }
        return Vector3.Lerp(corners[0], corners[2], 0.5f);
    }

    /// <summary>
    /// Scale is 1 − |dx| / (count × spacing); e.g. 5 items, spacing 300, dx 300 gives 1 − 300/1500
    /// = 0.8. The nearest item uses truncated integer distances, and ties keep the earlier index.
    /// The list must hold at least one item.
    /// </summary>
    public void UpdateScale()
    {
        Vector3 vCenter = _GetPanelCenter();
        int count = m_LotteryItemList.Count;
        int targetIndex = 0;
        int disTanceTarget = -1;
        for (int i = 0; i < count; ++i)
        {
            m_LotteryItemList[i].CanClick = false;

            Vector3 vPos = m_LotteryItemList[i].gameObject.transform.localPosition;
            float disTanceX = vPos.x - vCenter.x;
            if (i == 0)
            {
                disTanceTarget = (int)Mathf.Abs(disTanceX);
            }
            else
            {
                if (disTanceTarget > (int)Mathf.Abs(disTanceX))
                {
                    disTanceTarget = (int)(Mathf.Abs(disTanceX));
                    targetIndex = i;
                }
            }

            float scale = 1f - (Mathf.Abs(disTanceX) / (count * m_fItemSpacing));
            m_LotteryItemList[i].gameObject.transform.localScale = new Vector3(scale, scale, scale);
        }
        m_LotteryItemList[targetIndex].CanClick = true;
    }

    /// <summary>
    /// Only the first min(items, template rows) cards are refreshed; extra cards keep their old
    /// data.
    /// </summary>
    public void UpdateLottery()
    {
        LotteryGoodsTplItem[] goodsArray = TPLManager.instance.lotteryGoodsTplItems;
        for (int i = 0; i < Mathf.Min(m_LotteryItemList.Count, goodsArray.Length); i++)
        {
            m_LotteryItemList[i].UpdateItemData();
        }
    }
}
