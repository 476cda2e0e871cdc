/*
 * Battle HUD panel whose state comes from DotaProxy, looked up on every access, and from
 * MatchManager. _Init looks up named children, subscribes to the proxy's timeout event and to
 * button events, then shows or hides the stop, auto, reward, replay, guild, boss and tutorial
 * elements by proxy.type, isReplay and isQuickMatch; later checks override earlier ones. It ends
 * by starting the music coroutine and a loop that every 0.2 seconds refreshes the countdown and,
 * in auto mode, tries to move on to the next order. _Dispose undoes the subscriptions and stops
 * that loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Basic.Managers;
using PureMVC.Patterns;

public class DotaUI : Panel 
{	
	Layout_DotaUI _mLayout;
	bool isCountdowning;
	UISprite _imgPlayerIcon_Frame1;
	UISprite _imgPlayerIcon_Frame2;
	Transform _trsBoss;
	Vector3 _heroPosition;
	UILabel _txtTimeOut;
	float _updateTime;

	Layout_DotaUI _layout{ get { if(_mLayout == null){ _mLayout = GetComponent<Layout_DotaUI>(); } return _mLayout; } }
	public Phalanx phalanx { 
		get { return _layout.phalanx; } 
	}
	public GameObject goTimeParent {
		get { return _layout.goTimeParent; }
	}
	public UILabel txtCountdown { 
		get { return _layout.txtCountdown; } 
	}
	
	public GameObject goIsRePlay {
		get { return _layout.goIsRePlay; }
	}

	public UIButton btnStop {
		get { return _layout.btnStop; }
	}
	public UIButton btnAuto {
		get { return _layout.btnAuto;}
	}
	public UISprite lockIcon {
		get { return _layout.lockIcon;}
	}
	public UILabel txtCoin { 
		get { return _layout.txtCoin; } 
	}
	public UILabel txtReward {
		get { return _layout.txtReward; } 
	}
	public UILabel txtAutoFight {
		get { return _layout.txtAutoFight; }
	}
	public Transform rewardParentPos {
		get { return _layout.rewardParentPos; }
	}
	public Transform itemPickupPos {
		get { return _layout.itemPickupPos; }
	}
	public Transform coinPickupPos {
		get { return _layout.coinPickupPos; }
	}
	public Transform itemCountPos {
		get { return _layout.itemCountPos; }
	}
	public Transform coinCountPos {
		get { return _layout.coinCountPos; }
	}
	public GameObject goRewardParent {
		get { return _layout.goRewardParent; }
	}
	public UISprite goNextTip {
		get { return _layout.goNextTip; }
	}
	
	public UILabel turnCount {
		get { return _layout.turnCount; }
	}
	public GameObject objReplayInfor {
		get { return _layout.objReplayInfor; }
	}
	public GameObject goGuildTeamInfos {
		get { return _layout.goGuildTeamInfos; }
	}
	public UILabel guildTeamName1Label {
		get { return _layout.guildTeamName1Label; }
	}
	public UILabel guildTeamName2Label {
		get { return _layout.guildTeamName2Label; }
	}
	public UILabel guildName1 {
		get { return _layout.guildName1; }
	}
	public UILabel guildName2 {
		get { return _layout.guildName2; }
	}
	public UISprite teamIcon1 {
		get { return _layout.teamIcon1; }
	}
	public UISprite teamIcon2 {
		get { return _layout.teamIcon2; }
	}
	public UILabel txtTeamName1 {
		get { return _layout.txtTeamName1; }
	}
	public UILabel txtTeamName2 {
		get { return _layout.txtTeamName2; }
	}
	public GameObject goTooltip {
		get { return _layout.goTooltip; }
	}
	public GameObject goToturialTip {
		get { return _layout.goToturialTip; }
	}
	public GameObject objLeftTime {
		get { return _layout.objLeftTime; }
	}
	public Vector3 leftTimeOffset {
		get { return _layout.leftTimeOffset; }
	}
	public GameObject barrageObj {
		get {return _layout.barrageObj; }
	}

	/// <summary>
	/// Not cached; every use fetches the proxy from the facade again.
	/// </summary>
	public DotaProxy proxy {
		get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;}
	}

	public void UpdatePickup() {
		txtCoin.text = proxy.pickupedCoin.ToString();
		txtReward.text = proxy.pickupedItem.ToString();
	}

	protected void Awake()
	{
		base.Awake();
		// The phalanx position from the layout is saved once, so InitHeroes always centres from
		// the same base and offsets never add up.
		_heroPosition = phalanx.transform.localPosition;
	}

	protected override void _Init()
	{
		_trsBoss = UIUtil.GetChildByName<Transform>(gameObject, "trsBoss");
		_imgPlayerIcon_Frame1 = UIUtil.GetChildByName<UISprite>(gameObject,"PlayerIcon_Frame1",true);
		_imgPlayerIcon_Frame2 = UIUtil.GetChildByName<UISprite>(gameObject,"PlayerIcon_Frame2",true);
		_txtTimeOut = UIUtil.GetChildByName<UILabel>(gameObject,"txtTimeOut",true);
		// Paired with the removal in _Dispose.
		proxy.onDotaTimeOut += _ShowTimeOut;
		CheckBossOrder();

		txtAutoFight.text = OTManager.Get("public_auto_fight");
		txtCoin.text = proxy.pickupedCoin.ToString();
		txtReward.text = proxy.pickupedItem.ToString();
		goNextTip.gameObject.SetActive(false);
		// The replay marker appears only for replays that are not quick matches.
		goIsRePlay.SetActive(proxy.isReplay && !proxy.isQuickMatch);
		goTooltip.SetActive(false);
		if (goToturialTip!=null) goToturialTip.SetActive(false);
		barrageObj.SetActive(proxy.type != DotaType.Toturial);
		Pool.GetComponent<UIEventListener>(goNextTip).onClick += _OnClickGoOnTip;
		Pool.GetComponent<UIEventListener>(btnStop).onClick += _OnBtnStopClick;
		// The condition comes down to any quick match or a TeamCopy battle; in those cases the
		// stop button is hidden and the time display moves by leftTimeOffset.
		if((proxy.isQuickMatch && proxy.isReplay) || (proxy.isQuickMatch && !proxy.isReplay) || proxy.type == DotaType.TeamCopy) {
			btnStop.gameObject.SetActive(false);
			objLeftTime.transform.localPosition+=leftTimeOffset;
		}
		else btnStop.gameObject.SetActive(true);

		// In replays and in forced auto or manual battles, the auto button is shown only in quick
		// match, fixed on the an_zidong_2 sprite, which is the sprite used for auto on; otherwise
		// the button toggles and shows the current isAuto state.
		if(proxy.isReplay || proxy.onlyAuto || proxy.onlyManul)
		{
			if(proxy.isQuickMatch)
			{
				btnAuto.gameObject.SetActive(true);
				UIUtil.SetButtonSpriteName(btnAuto, "an_zidong_2");
			}
			else btnAuto.gameObject.SetActive(false);
		}
		else
		{
			btnAuto.gameObject.SetActive(true);
			if(proxy.isAuto)
			{
				UIUtil.SetButtonSpriteName(btnAuto, "an_zidong_2");
			}
			else
			{
				UIUtil.SetButtonSpriteName(btnAuto, "an_zidong_1");
			}
		}

		// A non-quick replay shows both players' names, icons and frames in place of guild info,
		// and hides rewards and time; icon sprite names are the icon numbers as strings.
		if(proxy.isReplay && !proxy.isQuickMatch) {
			goGuildTeamInfos.SetActive(false);
			objReplayInfor.SetActive(true);
			if(proxy.data!=null)
			{
				txtTeamName1.text = proxy.data.playerName1;
				txtTeamName2.text = proxy.data.playerName2;

				teamIcon1.spriteName = proxy.data.playerIcon1.ToString();
				teamIcon2.spriteName = proxy.data.playerIcon2.ToString();

				
				_imgPlayerIcon_Frame1.spriteName = ItemManager.instance.GetIconFromId(proxy.data.playerFrame1);
				_imgPlayerIcon_Frame2.spriteName = ItemManager.instance.GetIconFromId(proxy.data.playerFrame2);
			}
			goRewardParent.SetActive(false);
			goTimeParent.SetActive(false);
		}
		else {
			// PVP, GuildDota and Expedition battles show no reward area.
			if(proxy.type == DotaType.PVP || proxy.type == DotaType.GuildDota || proxy.type == DotaType.Expedition) goRewardParent.SetActive(false);
			else goRewardParent.SetActive(true);
			objReplayInfor.SetActive(false);
			goTimeParent.SetActive(true);

			if(proxy.type == DotaType.GuildDota)
			{
				goGuildTeamInfos.SetActive(true);

				guildTeamName1Label.text = proxy.data.playerName1;
				guildTeamName2Label.text = proxy.data.playerName2;

				guildName1.text = proxy.data.guildName1;
				guildName2.text = proxy.data.guildName2;
			} else
			{
				goGuildTeamInfos.SetActive(false);
			}
		}

		// The tutorial block comes after the general setup so that its hiding wins over anything
		// shown above.
		if(proxy.type == DotaType.Toturial)
		{
			txtCoin.enabled = false;
			txtReward.enabled = false;
			goNextTip.gameObject.SetActive(false);
			goIsRePlay.SetActive(false);
			turnCount.gameObject.SetActive(false);
			btnStop.gameObject.SetActive(false);
			btnAuto.gameObject.SetActive(false);
			objReplayInfor.SetActive(false);
			txtCountdown.enabled = false;
		}

		if(proxy.type == DotaType.Snatch)//夺宝战斗隐藏按钮
		{
			btnStop.gameObject.SetActive(false);
		}

		// The lock icon marks the same types for which pressing auto shows a tooltip rather than
		// toggling.
		if(proxy.type == DotaType.PVP || proxy.type == DotaType.GuildDota)
			lockIcon.enabled = true;
		else lockIcon.enabled = false;

		Pool.GetComponent<UIEventListener>(btnAuto).onPress += _OnBtnAutoPress;
		// Both coroutines are started by name because _Dispose stops _DoUpdate by name, and
		// Unity's StopCoroutine with a string only stops coroutines started that way.
		StartCoroutine("_PlayMusic");
		StartCoroutine("_DoUpdate");
	}

	void _ShowTimeOut()
	{
		// The timeout label appears only in TeamCopy; _Dispose hides it again.
		if(proxy.type == DotaType.TeamCopy)
		{
			_txtTimeOut.gameObject.SetActive(true);
		}
	}

	IEnumerator _PlayMusic()
	{
		Audio.PlayClip("ClickFight");
		// The fight music waits popOutTime after the click sound.
		yield return new WaitForSeconds(popOutTime);
		Audio.PlayFightBGM();
	}

	IEnumerator _DoUpdate()
	{
		while(true)
		{
			yield return new WaitForSeconds(.2f);
			if(proxy.isAuto) _CheckGoOn();
			_CheckCountdown();
		}
	}
	
	void _OnBtnAutoPress(GameObject go, bool isPress)
	{
		// For PVP and GuildDota, pressing shows the tooltip and releasing hides it. For other
		// types, pressing toggles auto and swaps the sprite, and releasing only hides the tooltip.
		if(isPress)
		{
			if(proxy.type == DotaType.PVP || proxy.type == DotaType.GuildDota) goTooltip.SetActive(true);
			else 
			{				
				proxy.isAuto = !proxy.isAuto;
				if(proxy.isAuto)
				{
					UIUtil.SetButtonSpriteName(btnAuto, "an_zidong_2");
				}
				else
				{
					UIUtil.SetButtonSpriteName(btnAuto, "an_zidong_1");
				}
			}
		}
		else
		{
			goTooltip.SetActive(false);
		}
	}

	void SetAutoBtnColor(Color color)
	{
		btnAuto.defaultColor = color;
		btnAuto.pressed = color;
		btnAuto.hover = color;
		btnAuto.disabledColor = color;
		btnAuto.tweenTarget.GetComponent<UISprite>().color = color;
	}
	
	protected override void _Dispose()
	{
		_txtTimeOut.gameObject.SetActive(false);
		proxy.onDotaTimeOut -= _ShowTimeOut;
		Pool.GetComponent<UIEventListener>(goNextTip).onClick -= _OnClickGoOnTip;
		Pool.GetComponent<UIEventListener>(btnStop).onClick -= _OnBtnStopClick;
		Pool.GetComponent<UIEventListener>(btnAuto).onPress -= _OnBtnAutoPress;
		StopCoroutine("_DoUpdate");
		if(Audio.Instance != null)Audio.StopMusic();
	}

	void _OnBtnStopPress(GameObject go, bool state)
	{
	}

	void _CheckCountdown()
	{
		// Once the current order is over, the last shown value stays put.
		if(proxy.isCurrentOrderOver) return;
		// Remaining seconds, cut to whole seconds and never below zero. For example, maxTime 125
		// and match time 3.4 give 121, shown as "02:01".
		int time = Mathf.Max(0, (int)(proxy.maxTime - MatchManager.instance.time));
		int minute = time / 60;
		time %= 60;
		txtCountdown.text = minute.ToString().PadLeft(2, '0') + ":" + time.ToString().PadLeft(2, '0');
	}

	public void SetTurnCount()
	{
		if(proxy.type == DotaType.TeamCopy)
		{
			// For TeamCopy the wave number comes from the orders left. For example, 3 opponents,
			// orderCount 3 and order 1 give 3 - 2 + 1 = 2, shown as "2/3".
			int randAddNum = proxy.data.oppDatas.Count-(proxy.orderCount - proxy.order) + 1 ;
			turnCount.text = (randAddNum).ToString()+"/" + proxy.data.oppDatas.Count;
			return;
		}
		// Other types show order+1 out of the opponent count, and the counter is hidden when there
		// is only one opponent.
		if(proxy.data.dotaOppData.Count > 1) turnCount.text = (proxy.order+1).ToString()+"/" + proxy.data.dotaOppData.Count;
		else turnCount.gameObject.SetActive(false);
	}

	public void InitHeroes()
	{
		List<Hero>heroes = MatchManager.instance.myHeroes;
		phalanx.Reset(1, heroes.Count, heroes.Count);
		Vector3 p = _heroPosition; 
		// The row is shifted left by half its total width so it sits centred on the saved
		// position. For example, 5 heroes with spacing 100 move it 200 to the left.
		p.x -= phalanx.spacing * (heroes.Count - 1) / 2;
		phalanx.transform.localPosition = p;

		for(int i = 0; i < phalanx.items.Count; i ++)
		{
			// Heroes go in reverse: slot 0 gets the last hero in MatchManager's list, and the slot
			// index is passed along.
			phalanx.Get<HeroSkillItem>(i).InitHero(heroes[phalanx.items.Count - 1 - i], i);
		}
	}
	
	public void SetHeroEnergyAndBloodDisable(){
		for(int i = 0; i < phalanx.items.Count; i ++){
			if(phalanx!=null && phalanx.items[i]!=null)
				phalanx.Get<HeroSkillItem>(i).SetEnergyAndBloodDisable();
		}
	}
	
	public void TurnOverEnergyAndEnergyChange(){
		for(int i = 0; i < phalanx.items.Count; i ++){
			if(phalanx!=null && phalanx.items[i]!=null)
				phalanx.Get<HeroSkillItem>(i).TurnOverHealthChange();
		}
	}

	public void CheckBossOrder()
	{
		// TeamCopy and Prediction battles with a boss show the boss bar in place of the turn
		// counter.
		if((proxy.type == DotaType.TeamCopy || proxy.type == DotaType.Prediction) 
		   && MatchManager.instance.boss!=null)
		{
			Pool.GetComponent<BossHealthBar>(_trsBoss);
			_trsBoss.gameObject.SetActive(true);
			turnCount.gameObject.SetActive(false);
		}
		else
		{
			_trsBoss.gameObject.SetActive(false);
			// Without a boss, the turn counter shows for types other than PVP, Expedition and
			// GuildDota, unless the battle is a non-quick replay.
			if(proxy.type != DotaType.PVP && proxy.type != DotaType.Expedition && proxy.type != DotaType.GuildDota)
				turnCount.gameObject.SetActive(!proxy.isReplay || proxy.isQuickMatch);
			else turnCount.gameObject.SetActive(false);
		}
	}

	public void ShowHeroBar()
	{
		ShowNoNeedComponent(true);
	}

	public void HideHeroBar()
	{
	}

	void _OnClickGoOnTip(GameObject go)
	{
		// Clicks move on only in manual mode; in auto mode the _DoUpdate loop calls _CheckGoOn
		// itself.
		if(!proxy.isAuto) _CheckGoOn();
	}

	void _CheckGoOn()
	{
		// The visible next tip acts as a gate: moving on happens only after _ShowGoNextTip has
		// shown it, once the order is over, outside replays and before game over. The tip and HUD
		// parts are hidden before ExitOut.
		if(proxy.isCurrentOrderOver && !proxy.isReplay && !proxy.isGameOver && goNextTip.gameObject.activeSelf)
		{
			goNextTip.gameObject.SetActive(false);
			ShowNoNeedComponent(false);
			MatchManager.instance.ExitOut();
		}
	}

	void _OnBtnStopClick(GameObject go)
	{
		// Pause opens only while the game is not over.
		if(!proxy.isGameOver) Pool.GetUI("GUI_DotaPause");
	}
	
	public void ShowNoNeedComponent(bool isShow, bool isQte = false) {
		// Whole parent containers are toggled, not the controls themselves; for PVP, GuildDota and
		// replays the reward container keeps its state.
		btnStop.transform.parent.gameObject.SetActive(isShow);
		if(proxy.type != DotaType.PVP && proxy.type != DotaType.GuildDota && !proxy.isReplay){
			txtReward.transform.parent.gameObject.SetActive(isShow);
		}
		turnCount.gameObject.transform.parent.gameObject.SetActive(isShow);
		btnAuto.gameObject.transform.parent.gameObject.SetActive(isShow);
	}

	public void SetHeroPhoto(bool enable)
	{
		phalanx.transform.parent.gameObject.SetActive(enable);
	}

	public void PickAll()
	{
		// The delay is 0.2 seconds per pending pickup plus popOutTime, counted before PickUpAll.
		// For example, 5 pickups with a popOutTime of 0.3 give 1.3 seconds.
		float time = ItemRewardDroper.GetPickUpNum() * 0.2f + popOutTime;
		ItemRewardDroper.PickUpAll();
		StartCoroutine(_ShowGoNextTip(time));
	}

	/// <summary>
	/// Adds up frame deltaTime until the delay is reached, then shows the next tip. When isAutoGoOn
	/// is set it tries to move on at once; PickAll leaves it false, so in that case auto mode
	/// relies on the polling loop.
	/// </summary>
	IEnumerator _ShowGoNextTip(float delayTime, bool isAutoGoOn = false)
	{
		float time = 0;
		while(true)
		{
			if(time < delayTime)
			{
				time += Time.deltaTime;
				yield return null;
			}
			else
			{
				if(goNextTip != null) goNextTip.gameObject.SetActive(true);
				if(isAutoGoOn) _CheckGoOn();
				yield break;
			}
		}
		
	}
}
