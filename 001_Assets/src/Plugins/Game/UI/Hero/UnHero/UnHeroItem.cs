/*
 * List item for a hero the player has not unlocked yet. Assigning data fills in the icon, name,
 * type badge and star row, plus a progress bar of owned soulstones against the number needed.
 * Clicking the item sends SHOW_HERO_SOULSTONE_SOURCE with the hero's template id and false. Awake
 * records where the star row starts and hooks the click, and OnDestroy unhooks it.
 */
using UnityEngine;

public class UnHeroItem : MonoBehaviour, IAsynPhalanxItem<HeroData> {
    private float maxPower = 100;
	private Layout_UnHeroItem _mLayout;

    private float power;
    private Vector3 pos;
    private float _maxWidth ;
    private bool isGet = false;
    private HeroData _hd;

	private Layout_UnHeroItem _layout
	{
		get
		{
			return _mLayout = (_mLayout == null) ? GetComponent<Layout_UnHeroItem>() : _mLayout;
		}
	}
	public Phalanx ph
	{
		get { return _layout.ph; }
	}
	
	
	public UISprite bg
	{
		get { return _layout.bg; }
	}
	
	public UILabel sum_text
	{
		get { return _layout.sum_text; }
	}
	
	
	public ProgressAnimationPlayer _powSlider
	{
		get { return _layout._powSlider; }
	}
	
	public UILabel name
	{
		get { return _layout.name; }
	}
	
	public UISprite imgItem
	{
		get { return _layout.imgItem; }
	}

    public UISprite herokind
    {
        get { return _layout.herokind; }
    }

    private bool isSet = false;



    public HeroData data {
        get {
            return _hd;
        }
        set {
            // The setter refreshes the view on every non-null assignment, even when the same
            // HeroData is assigned again.
            if (_hd != value) {
                _hd = value;
            }
            if (_hd != null) {
                UpdateItem(_hd);
            }
        }
    }

    void Awake() {
        // Base position of the star row; UpdateItem offsets from this stored value each time, so
        // repeated updates do not drift.
        pos = ph.transform.localPosition;
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickBtnRead;
    }

	private void _OnClickBtnRead(GameObject go)
	{
        //显示获得界面
        PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_HERO_SOULSTONE_SOURCE", new object[] { _hd.tplID,false });
		Audio.PlayClickOk();
	}
    public void UpdateItem(HeroData itemdata=null) {
        if (null != itemdata) {
            _hd = itemdata;
                imgItem.spriteName = itemdata.icon;
                name.text = itemdata.name;
            // A type outside these three keeps the previous badge sprite.
            switch (itemdata.type)
            {
                case HeroType.AGILITY:
                herokind.spriteName = "Agility";
                    break;
                case HeroType.INTELLIGENCE:
                herokind.spriteName = "Intelligence";
                    break;
                case HeroType.STRENGTH:
                herokind.spriteName = "Strength";
                    break;
            }
			ph.Reset(1, itemdata.baseStar, 5);
            // Shifts the row left by half the width of the extra stars to center it; for example 3
            // stars with spacing 40 move it 40 units left.
            ph.transform.localPosition = new Vector3(pos.x - ph.spacing * (itemdata.baseStar - 1) / 2, pos.y, pos.z);

			UpdateSum(ItemManager.instance.GetGoodsNum(itemdata.tplID), itemdata.birthSoulStone);
        }
    }

    /// <summary>
    /// The parameters shadow the fields of the same names. The count from
    /// GetAllPowerfulSoulStoneNum is added to the hero's own stones. For example, 30 owned, 10
    /// extra and 50 needed fill the bar to 0.8 and read 30(+10)/50. Any total at or above the need
    /// fills the bar completely.
    /// </summary>
    private void UpdateSum(float power, float maxPower) {
        float value;
        int allSoulstone = ItemManager.instance.GetAllPowerfulSoulStoneNum();
        float allPower = power + allSoulstone;
        if (allPower < maxPower) {
            value = allPower / maxPower;
        }
        else {
            isGet = true;
            value = 1;
        }
        _powSlider.SetValue(value, 0);
        if (allSoulstone > 0)
        {
            sum_text.text = string.Format("{0}/{1}", power + "(+" + allSoulstone + ")", maxPower);
        }
        else
        {
            sum_text.text = string.Format("{0}/{1}", power, maxPower);
        }
    }

    void OnDestroy() {
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickBtnRead;
    }
}
