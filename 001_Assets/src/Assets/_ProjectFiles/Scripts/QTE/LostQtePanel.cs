/*
 * A swipeable carousel of QTE entries built from the QTE template table. The entry nearest the
 * panel centre is scaled largest, becomes the selection and is the only clickable one. Selection
 * drives the name, description and rule labels and the effects shown on it and its two neighbours.
 * QTEManager.IsDrag is shared state: a drag sets it, and while it is true UpdateScale runs every
 * frame. It is cleared 0.5 s after centring finishes. Opening or ReOpen recentres once and
 * schedules a scale pass 0.2 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;

public class LostQtePanel : MonoBehaviour
{
    private Layout_LostQtePanel _mLayout;
    private Layout_LostQtePanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_LostQtePanel>();
            return _mLayout;
        }
    }

    public UILabel _qteDesc { get { return _layout._qteDesc; } }
    public UILabel _qteName { get { return _layout._qteName; } }
    public UIButton btnRule { get { return _layout.btnRule; } }
    public UIButton btnHelp { get { return _layout.btnHelp; } }
    public UILabel txtRule { get { return _layout.txtRule; } }
    public UILabel txtLocked { get { return _layout.txtLocked; } }
    public GameObject objDrag { get { return _layout.objDrag; } }
    public UICenterOnChild m_UICenterOnChild { get { return _layout.m_UICenterOnChild; } }
    /// <summary>
    /// Built once from the layout's objects via Pool.GetComponent and then cached.
    /// </summary>
    public List<LostQteItem> qteItemList
    {
        get
        {
            if (_qteItemList == null) _qteItemList = _layout._qteItemList.ConvertAll<LostQteItem>((it) => { return Pool.GetComponent<LostQteItem>(it); });
            return _qteItemList;
        }
    }
    public float m_fItemSpacing { get { return _layout.m_fItemSpacing; } }
    public float m_fOffsetScale { get { return _layout.m_fOffsetScale; } }

    private LostQteProxy proxy { get { return (Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy); } }

    private bool _open = true;

    private UIPanel _scollViewPanel;
    private Transform _transform;
    private int _qteCount;

    /// <summary>
    /// A value of -1 means nothing is selected; Update then centres on entry 0.
    /// </summary>
    private int _selectQteIndex;

    private List<LostQteItem> _qteItemList;

    private void Awake()
    {
        // Set before _InitLostQte, because UpdateQTEMsg may replace it with a locked entry's
        // index.
        _selectQteIndex = -1;
        _InitLostQte();
        _qteCount = qteItemList.Count;

        // The container panel and its transform are what GetPanelCenter measures against.
        _scollViewPanel = NGUITools.FindInParents<UIPanel>(m_UICenterOnChild.gameObject);
        _transform = m_UICenterOnChild.gameObject.transform;

        Pool.GetComponent<UIEventListener>(objDrag).onDrag += this._OnDrag;
        Pool.GetComponent<UIEventListener>(btnRule).onClick += this._OnClickBtnRule;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick += this._OnClickBtnHelp;
        m_UICenterOnChild.onMoveFinished += this._OnMoveFinished;
        QTEManager.Instance.IsDrag = false;

        _open = true;
    }

    public void ReOpen()
    {
        _open = true;
        UpdateQTEMsg();
    }
  
    private void Update()
    {
        // Runs once per open. UpdateScale is scheduled 0.2 s later instead of running now.
        if (_open)
        {
            if (_selectQteIndex != -1)
            {
                m_UICenterOnChild.CenterOn(qteItemList[_selectQteIndex].transform);
            }
            else if (_selectQteIndex == -1)
            {
                m_UICenterOnChild.CenterOn(qteItemList[0].transform);
            }

            Invoke("UpdateScale", 0.2f);
            _open = false;
        }

        if (QTEManager.Instance.IsDrag)
            UpdateScale();
    }

    // 求出panel中心在指定centerTransform下的位置  
    private Vector3 GetPanelCenter()
    {
        // 获得panel四个角的世界坐标  
        Vector3[] wcs = _scollViewPanel.worldCorners;
        // Converts all four corners into the container's local space. Corners 0 and 2 are
        // opposite, so their midpoint is the panel centre.
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = wcs[i];
            v = _transform.InverseTransformPoint(v);
            wcs[i] = v;
        }
        return Vector3.Lerp(wcs[0], wcs[2], 0.5f);
    }   

    private void UpdateScale()
    {
        Vector3 panelCenter = GetPanelCenter();
       	int index = -1;
       	int closestDx = -1;
        // The loop tracks the entry with the smallest distance. When entry 0 stays closest, index
        // remains -1 and is set to 0 below. Distances are truncated to int.
        for (int i = 0, imax = _qteCount; i < imax; i++)
        {
        	qteItemList[i].canClick = false;
            Vector3 pos = qteItemList[i].gameObject.transform.localPosition;
            float dx = pos.x - panelCenter.x;

            if (i == 0) closestDx = (int)Mathf.Abs(dx);
            else if (closestDx > Mathf.Abs(dx))
            {
                closestDx = (int)Mathf.Abs(dx);
                index = i;
            }

            // Scale falls off linearly with distance. For example, with 5 entries and a spacing of
            // 200, a distance of 100 gives 1 − 100/1000 = 0.9, and a distance of 1000 gives 0.
            float scale = 1 - Mathf.Abs(dx) / (_qteCount * m_fItemSpacing);
            qteItemList[i].gameObject.transform.localScale = new Vector3(scale, scale, scale);
        }
        if (index == -1) index = 0;
        qteItemList[index].canClick = true;
        // The panel text is refreshed only when the selection actually changes.
        if (index != _selectQteIndex)
        {
            _selectQteIndex = index;
            UpdateQTEPanel(_selectQteIndex);
        }
    }

    private void _InitLostQte()
    {
        var items = TPLManager.instance.qteTplItems;
        // Templates are assigned by index, so the layout must hold at least as many entries as
        // there are templates.
        for (int i = 0; i < items.Length; i++)
        {
            qteItemList[i].qteTplItem = items[i];
        }

        UpdateQTEMsg();
    }

    public void UpdateQTEMsg()
    {
        for (int i = 0; i < qteItemList.Count; i++)
        {
            // Entries that pass JudgeQTEId are fully opaque and the rest are dimmed to 0.4. If
            // several entries are locked, the last one wins the selection.
            if (QTEManager.Instance.JudgeQTEId((byte)qteItemList[i].qteTplItem.id))
            {
                qteItemList[i].QteIcon.alpha = 1;
                if (QTEManager.Instance.IsLockedQTEId(qteItemList[i].qteTplItem.id))
                {
                    _selectQteIndex = i;
                }
            }
            else
                qteItemList[i].QteIcon.alpha = 0.4f;
        }

        if (_selectQteIndex != -1)
            UpdateQTEPanel(_selectQteIndex);
        else
            UpdateQTEPanel(0);
    }

    public void HideQTEFX()
    {
        for (int i = 0; i < qteItemList.Count; i++)
        {
            qteItemList[i].QteFX.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Re-renders the current selection and schedules another scale pass.
    /// </summary>
    public void UpdateQTEPanel()
    {
        UpdateQTEPanel(_selectQteIndex);
        Invoke("UpdateScale", 0.2f);
    }

    private void UpdateQTEPanel(int index)
    {
        if (QTEManager.Instance.IsQTECanUse(qteItemList[index].qteTplItem.id))
        {
            txtRule.text = OTManager.Get("Locked");
        }
        else
        {
            txtRule.text = OTManager.Get("ActiveCondition");
        }

        if (QTEManager.Instance.IsLockedQTEId(qteItemList[index].qteTplItem.id))
        {
            txtLocked.gameObject.SetActive(true);
        }
        else
        {
            txtLocked.gameObject.SetActive(false);
        }
        int count = qteItemList.Count;
        for (int i = 0; i < qteItemList.Count; i++)
        {
            qteItemList[i].QteFX.gameObject.SetActive(true);
            // Effects stay on only for the selection and its two neighbours, wrapping at the ends.
            // For example, with count 5 and index 0, entries 0, 1 and 4 keep their effects.
            if ((i != index) && (i != (index + 1) % count) && (i != (index + count - 1) % count)) qteItemList[i].QteFX.gameObject.SetActive(false);
        }

        _qteDesc.text = qteItemList[index].qteTplItem.str_desc;
        _qteName.text = qteItemList[index].qteTplItem.str_qte_name;
    }

    #region 事件处理

    private void _OnDrag(GameObject go, Vector2 delta)
    {
        if (!QTEManager.Instance.IsDrag)
            QTEManager.Instance.IsDrag = true;
    }

    private void _OnClickBtnRule(GameObject go)
    {
        // A usable QTE is sent to the proxy with its id as a byte. Otherwise the description label
        // shows the gain rule instead.
        if (QTEManager.Instance.IsQTECanUse(qteItemList[_selectQteIndex].qteTplItem.id))
        {
            proxy.SetQTESkill((byte)qteItemList[_selectQteIndex].qteTplItem.id);
        }
        else
        {
            _qteDesc.text = qteItemList[_selectQteIndex].qteTplItem.str_gain_rule;
        }
    }

    private void _OnClickBtnHelp(GameObject go)
    {
        Facade.Instance.SendNotification(LostQteNotes.SHOW_HELP_PANEL, false);
    }

    private void _OnMoveFinished()
    {
        // The timer is stopped before it is started, so only the latest move resets IsDrag.
        StopCoroutine("ResetDragState");
        StartCoroutine("ResetDragState");
    }

    IEnumerator ResetDragState()
    {
        yield return new WaitForSeconds(0.5f);
        QTEManager.Instance.IsDrag = false;
    }

    /// <summary>
    /// Detaches the three UIEventListener handlers attached in Awake.
    /// </summary>
    private void Destroy()
    {
        Pool.GetComponent<UIEventListener>(objDrag).onDrag -= this._OnDrag;
        Pool.GetComponent<UIEventListener>(btnRule).onClick -= this._OnClickBtnRule;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick -= this._OnClickBtnHelp;
    }

    #endregion
}
