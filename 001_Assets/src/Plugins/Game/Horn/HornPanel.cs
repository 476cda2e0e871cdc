/*
 * Drives a horn bar and a pooled barrage. Each frame Update scrolls one notice label to the left
 * and hides its background once the label leaves the view. When the label is well off screen,
 * Update advances index through HornProxy.txtSave and restarts the label near the right edge.
 * UpdateBarrage then places queued proxy.barrageTxts strings on free labels from a fixed pool
 * built in Awake and scrolls the active ones. HornMediator reaches this panel through the static
 * reference that Awake stores. Bit 4 of the player's jpushFlag switches the barrage, and finished
 * labels are hidden for reuse rather than destroyed.
 */
using UnityEngine;
using Wx;
using PureMVC.Patterns;
using System.Collections.Generic;
using Basic.Managers;

public class HornPanel : MonoBehaviour {
	private Layout_HornPanel _mLayout;
	
	public float MOVE_WAIT = 2f;
	
	public float Speed{
		get { return _layout.Speed; }
	}

    public float minSpeed {
        get { return _layout.minSpeed; }
    }

    public float maxSpeed {
        get { return _layout.maxSpeed; }
    }

    public UILabel Labtxt {
		get{ return _layout.Labtxt; }
	}
	
	public UIPanel drog{
		get { return _layout.drog; }
	}
	
	public UISprite bg {
		get { return _layout.bg; }
	}
	
	public UILabel barrageTxt {
		get { return _layout.barrageTxt; }
	}
	
	private Layout_HornPanel _layout
    {
        get
        {
            // Caches the Layout_HornPanel component on first access; every public property above
            // reads through it.
            return _mLayout = (_mLayout == null) ? GetComponent<Layout_HornPanel>() : _mLayout;
        }
    }
    private float _barragePos;
	/// <summary>
	/// Position in proxy.txtSave of the notice currently shown.
	/// </summary>
	private int index;//发送index

    private float _labPosition;
    private List<UILabel> barrageList = new List<UILabel>();
    private Dictionary<UILabel, float> labelSpeedDic = new Dictionary<UILabel, float>();//label对应速度
    

    void Awake () {
		index = 0;
		Labtxt.text = GetHorn(index);
        HornMediator._hornPanel = gameObject.GetComponent<HornPanel>();
        // Clips the scrolling area to a strip as wide as the screen and 28 units high.
        drog.baseClipRegion = new Vector4(0, 0, Screen.width, 28f);
        _GetBitValue(4, PlayerManager.me.jpushFlag);
        InitBarrageList();
	}

    /// <summary>
    /// 获取locltion=1/0
    /// </summary>
    private bool _GetBitValue(int Pos, int Num) {
        int j = 1 << (Pos - 1);
        if ((j & Num) == 0) {
            return true;
        }
        return false;
    }
	void Update () {
		_labPosition = Labtxt.transform.localPosition.x + Labtxt.width;
		// An empty label is treated as far off screen (-250) so the next notice loads right away.
		if (string.IsNullOrEmpty (Labtxt.text)) {
			_labPosition = -250;
		}
        // Below -20 the background is hidden, at or beyond Screen.width it is shown, and in
        // between it keeps its last state.
        if (_labPosition < -20) {
            bg.gameObject.SetActive(false);
        }
        else if (_labPosition >= Screen.width) {
            bg.gameObject.SetActive(true);
        }
        if (_labPosition < -200f) {
			// With zero or one saved notice, index stays put and a single notice repeats;
			// otherwise it wraps to 0 after the last entry.
			if(proxy.txtSave.Count>1){
				index = index +1 ;
				if(index >= proxy.txtSave.Count ){
					index=0;
				}
			}

			Labtxt.text = GetHorn(index);
			// Restarts the label 300 units to the left of the screen width.
			Labtxt.transform.localPosition =new Vector3(Screen.width-300 , Labtxt.transform.localPosition.y ,Labtxt.transform.localPosition.z );
		} else
            Labtxt.transform.localPosition = new Vector3(Labtxt.transform.localPosition.x - Speed, Labtxt.transform.localPosition.y, Labtxt.transform.localPosition.z);
        UpdateBarrage();

    }

    private void InitBarrageList() {
        // Builds a pool of 17 hidden labels, one per row at y = 10, 40, … 490, all at the
        // template's x.
        for (int i =10; i < 500; i += 30) {
            UILabel lab = Instantiate(barrageTxt) as UILabel;
            lab.transform.parent = barrageTxt.transform.parent;
            lab.transform.localScale = Vector3.one;
            lab.transform.localPosition = new Vector3(barrageTxt.transform.localPosition.x, i, barrageTxt.transform.localPosition.z);
            lab.gameObject.SetActive(false);
            barrageList.Add(lab);
        }
    }

    /// <summary>
    /// 弹幕
    /// </summary>
    private void UpdateBarrage() {
        // The barrage shows only while bit 4 of jpushFlag is clear; otherwise every pool label is
        // hidden and the queued strings stay in the proxy.
        if (!_GetBitValue(4, PlayerManager.me.jpushFlag))
        {
            for (int i = 0; i < barrageList.Count; i++) {
                UILabel lab = barrageList[i] as UILabel;
                lab.gameObject.SetActive(false);
            }
            return;
        }
        for (int j = 0; j < proxy.barrageTxts.Count;j++ ) {
            // Only inactive labels are candidates, so when every label is busy the string stays
            // queued for a later frame.
            List<UILabel> tempList = barrageList.FindAll(a => a.gameObject.activeSelf == false);
            if(tempList.Count > 0) {
                UILabel temptxt = tempList[Random.Range(0, tempList.Count - 1)];
                temptxt.transform.localPosition =new Vector3(barrageTxt.transform.localPosition.x,
                    temptxt.transform.localPosition.y,
                    barrageTxt.transform.localPosition.z);
                temptxt.gameObject.SetActive(true);
                temptxt.text = proxy.barrageTxts[j];
                // The string leaves the queue once it is placed, so it is shown only once.
                proxy.barrageTxts.RemoveAt(j);
                labelSpeedDic[temptxt] = Random.Range(minSpeed, maxSpeed);
            }   
        }
        for (int i = 0; i < barrageList.Count; i++) {
            UILabel lab = barrageList[i] as UILabel;
            if (lab.gameObject.activeSelf) {
                _barragePos = lab.transform.localPosition.x + lab.width;
                // When the right edge is more than 100 units past the left side, the label is
                // hidden and its speed entry dropped, which returns it to the pool.
                if (_barragePos < -100) {
                    lab.gameObject.SetActive(false);
                    labelSpeedDic.Remove(lab);
                    continue;
                }
                lab.transform.localPosition = new Vector3(lab.transform.localPosition.x - labelSpeedDic[lab],
                    lab.transform.localPosition.y,
                    lab.transform.localPosition.z);
            }
        }
    }
	
	private HornProxy proxy{
		get{
			return Facade.Instance.RetrieveProxy (HornProxy.NAME) as HornProxy;
		}
	}
	
	private string GetHorn(int index){
		if (proxy.txtSave.Count > 0) {
			// A null entry shows as empty, and with no saved notices the label is cleared.
			return proxy.txtSave [index] == null ? string.Empty : proxy.txtSave [index];
		} else {
			return string.Empty;
		}
	}

	public void UpdateContent(){

		Labtxt.text = GetHorn(index);
	}

	/// <summary>
	/// Only sets which notice the next reload shows; the label text changes when the current notice
	/// scrolls off or UpdateContent runs.
	/// </summary>
	public void UpdateIndex(int sum){
		index = sum;
	}
}
