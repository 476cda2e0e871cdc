/*
 * Shows one entry of the hero recommendation list. Assigning data fills the labels, starts the
 * hero's animated preview and lists the partner heroes, and the button jumps to where the hero is
 * obtained. Awake finds the child labels, button, partner box and preview camera by name, and
 * shows the camera's render texture in the hero icon. Data must therefore be set only after Awake
 * has run.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;

public class RecommondItem : MonoBehaviour, IAsynPhalanxItem<RecommodHeroTplItem> 
{
    private GameObject _heroAnimation;
    private UILabel _txtHeroName;
    private UILabel _txtDropPlace;
    private UILabel _txtAbility;
    private UILabel _txtIntro;
    private UILabel _txtSituation;
    private UILabel _txtPartner;
    private UIButton goToBtn;

    private RecommodHeroTplItem _data;
	private UITexture _texture;
	private HeroAnimationCamera _heroWatcher;
	private PhalanxBox _partnerBox;
	
	public HeroTplItem heroData;

    /// <summary>
    /// Setting the value redraws the whole item immediately.
    /// </summary>
    public RecommodHeroTplItem data
    {
        get { return _data; }
        set
        {
            _data = value;
            _UpdateContent();
        }
    }

    private void Awake()
    {
        UILabel[] txt = GetComponentsInChildren<UILabel>(true);
        _txtHeroName = UIUtil.GetComponentByName<UILabel>(txt, "txtName");
        _txtDropPlace = UIUtil.GetComponentByName<UILabel>(txt, "txtOrigin");
        _txtAbility = UIUtil.GetComponentByName<UILabel>(txt, "txtAbility");
        _txtIntro = UIUtil.GetComponentByName<UILabel>(txt, "txtIntro");
        _txtSituation = UIUtil.GetComponentByName<UILabel>(txt, "txtSituation");
        _txtPartner = UIUtil.GetComponentByName<UILabel>(txt, "txtPartner");

        UIButton[] btn = GetComponentsInChildren<UIButton>(true);
        goToBtn = UIUtil.GetComponentByName<UIButton>(btn, "goToBtn");

		_partnerBox = UIUtil.GetChildByName<PhalanxBox>(gameObject, "objPartner");
		
		_heroAnimation = UIUtil.GetChildByName<Transform>(gameObject, "heroIcon").gameObject;
		_texture = _heroAnimation.GetComponent<UITexture>();
		_heroWatcher = Pool.GetComponent<HeroAnimationCamera>(UIUtil.GetChildByName<Transform>(_texture.gameObject, "HeroAnimation"));
		// The icon displays whatever the preview camera renders into its target texture.
		_texture.mainTexture = _heroWatcher.heroCamera.targetTexture;
		
        Pool.GetComponent<UIEventListener>(goToBtn).onClick += _OnClickGoToBtn;
    }

    private void _UpdateContent()
    {
		heroData = HeroManager.instance.GetHeroTplItem(_data.heroId);
		
        _txtHeroName.text = heroData.name;
        // Origin, ability, intro and situation hold text keys that are looked up through
        // OTManager, and the last three are prefixed by a localized heading.
        _txtDropPlace.text = OTManager.Get(_data.origin);
        _txtAbility.text = OTManager.Get("gui_ability") + OTManager.Get(_data.ability);
        _txtIntro.text = OTManager.Get("gui_intro") + OTManager.Get(_data.intro);
        _txtSituation.text = OTManager.Get("gui_situation") + OTManager.Get(_data.situation);
		
		_texture.gameObject.SetActive(true);
		// The preview camera reloads only when this hero id differs from the one it already shows.
		_heroWatcher.CreateAnimationHero(_data.heroId);
		
		// The box is reset to the partner count, and each of its items then receives the matching
		// partner id through its LotteryHero component.
		_partnerBox.Reset(1, _data.partner.Length, _data.partner.Length);
		for ( int i = 0; i < _partnerBox.items.Count; ++i )
		{
			Pool.GetComponent<LotteryHero>(_partnerBox.items[i]).lotteryHeroId = _data.partner[i];
		}
    }
	
	private void _OnClickGoToBtn(GameObject go)
	{
		// realOrigin picks the destination. Values 1 and 2 open the lottery with lotteryTag set, 3
		// to 5 open the arena, guild and normal shops, and 6 enters the book at the elite battle
		// panel. Any other value does nothing.
		switch ( _data.realOrigin )
		{
			case 1:
				PlayerManager.instance.lotteryTag = true;
				Facade.Instance.SendNotification("SHOW_LOTTERY");
				break;
			case 2:
				PlayerManager.instance.lotteryTag = true;
				Facade.Instance.SendNotification("SHOW_LOTTERY");
				break;
			case 3:
				Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.ARENA);
				break;
			case 4:
				Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.GUILD);
				break;
			case 5:
				Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.NORMAL);
				break;
			case 6:
				BookModule.EnterIn(true);
				Facade.Instance.SendNotification("SHOW_BATTLE_PANEL", DotaType.Elite);
				break;
		}
	}
}
