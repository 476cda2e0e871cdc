/*
 * Skill panel for one hero. It shows four skills, each lit or dark by grade, and a skill point
 * counter with the time left until the next point. A coroutine polls SkillTimeManager every half
 * second for the point count and remaining seconds, and it is restarted whenever the panel is
 * enabled. _Init plays the opening tweens and subscribes to UPDATE_PLAYER, which redraws the last
 * hero shown. _Dispose unsubscribes and calls HeroProxy.UploadPushSkills.
 */
using UnityEngine;
using System.Collections;
using Wx;
using Basic.Managers;
using PureMVC.Patterns;
using System;

public class SkillItemPanel : Panel
{
	private Layout_SkillItemPanel _mLayout;
	private UILabel txtSkillPointName;


	private Layout_SkillItemPanel _layout {
		get {
			return _mLayout = (_mLayout == null) ? GetComponent<Layout_SkillItemPanel> () : _mLayout;
		}
	}
		
	public PhalanxTeam phalanx {
		get { return _layout.phalanx;}
	}
		
	public UILabel ableAdd {
		get { return _layout.ableAdd;}
	}
		
	public UILabel surplusTime {
		get { return _layout.surplusTime;}
	}
	
	public int point;
	
	private int _difftime;
	
	public HeroProxy proxy{
		get{
			return Facade.Instance.RetrieveProxy (HeroProxy.NAME) as HeroProxy;
		}
	}
	
	/// <summary>
	/// Template id of the hero last drawn; 0 means none, and then player updates redraw nothing.
	/// </summary>
	private int _heroid;

    protected override void _Init() {
        _heroid = 0;
        // Tweens are rewound before playing so each opening replays the fade and slide from the
        // start.
        GetComponent<TweenAlpha>().ResetToBeginning();
        GetComponent<TweenPosition>().ResetToBeginning();
        GetComponent<TweenPosition>().PlayForward();
        GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(Surpuls());
        EventManager.AddListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate);

        // Caption label found as the child named 名字 under Background; UpdateContentMercenary hides
        // it.
        txtSkillPointName = UIUtil.GetChildByName<UILabel>(UIUtil.GetChildByName<Component>(gameObject, "Background").gameObject, "名字");
    }

	internal void UpdatePoint(){
		point  = SkillTimeManager.instance.skill.point;
	}
	
	
	void OnEnable ()
	{
		base.OnEnable ();

		StopCoroutine ("Surpuls");
		// Restarts the polling loop whenever the panel becomes active again, because Unity stops a
		// behaviour's coroutines when its GameObject is deactivated.
		StartCoroutine (Surpuls ());
	}

	void OnDisable ()
	{
		base.OnDisable ();
		//hero 将要变化tween有问题，先强制使为0 
		
		TweenPosition tp = transform.GetComponent<TweenPosition> ();
		if (null != tp) {
			tp.ResetToBeginning ();
			tp.enabled = true;
		}
		
	}
	
	
	private IEnumerator Surpuls(){
		
		while (true) {
			_difftime=  SkillTimeManager.instance.GetTime ();

			point  = SkillTimeManager.instance.skillPoint;
			ableAdd.text = point.ToString ();
			
			// At the VIP level's max_skill_pots the timer shows the full message instead of a
			// countdown.
			if (point == TPLManager.instance.vipTplItems [(int)PlayerManager.me.playerVipLevel].max_skill_pots) {

				_difftime = 0;
				surplusTime.text = OTManager.Get ("Hero_skill_point_full");
			} else {
				// TimeSpan.ToString gives hh:mm:ss and Substring(3) drops the hours, so 125
				// seconds becomes 00:02:05 and then 02:05.
				surplusTime.text = TimeSpan.FromSeconds (_difftime).ToString ().Substring (3);
			}
			
			if (point < TPLManager.instance.vipTplItems [(int)PlayerManager.me.playerVipLevel].max_skill_pots && _difftime <= 0) {
				_difftime = TPLManager.instance.vipTplItems [(int)PlayerManager.me.playerVipLevel].max_skill_pots;
			}
			
			yield return new WaitForSeconds (0.5f);
		}
	}
	
	public void Updatetent (int id) {
		var hd = HeroManager.instance.GetHeroByPetid (id);
		Updatetent (hd);
	}
	
	public void Updatetent(HeroData hd){
		if (hd != null) {
			_heroid = hd.tplID;
			phalanx.Reset (4,1,4);
			bool isLight=false;
			// Slots light at gradeIndex 0, 1, 3 and 6; with gradeIndex 3 the first three skills
			// are lit and the fourth is dark.
			for (int i=0; i<4; i++) {
				if(i== 0 && hd.dynamicData.gradeIndex >=0){
					isLight = true;
				}
				
				if(i== 1 && hd.dynamicData.gradeIndex >=1){
					isLight = true;
				}
				
				if(i== 2 && hd.dynamicData.gradeIndex >=3){
					isLight = true;
				}
				
				if(i== 3 && hd.dynamicData.gradeIndex >=6){
					isLight = true;
				}
				
				Pool.GetComponent<SkillInfo>(phalanx.items[i]).UpdateItem(hd.skills[i],hd,isLight, i);
				// Reset after each slot so every slot's lit state depends only on its own
				// threshold.
				isLight = false;
			}
		}
	}

    /// <summary>
    /// Hides the point counter, timer and caption, then draws the skills with the same lighting
    /// rule through UpdateItemMercenary.
    /// </summary>
    public void UpdateContentMercenary(HeroData hd)
    {
        surplusTime.gameObject.SetActive(false);
        txtSkillPointName.gameObject.SetActive(false);
        ableAdd.gameObject.SetActive(false);
        if (hd != null)
        {
            _heroid = hd.tplID;
            phalanx.Reset(4, 1, 4);
            bool isLight = false;
            for (int i = 0; i < 4; i++)
            {
                if (i == 0 && hd.dynamicData.gradeIndex >= 0)
                {
                    isLight = true;
                }

                if (i == 1 && hd.dynamicData.gradeIndex >= 1)
                {
                    isLight = true;
                }

                if (i == 2 && hd.dynamicData.gradeIndex >= 3)
                {
                    isLight = true;
                }

                if (i == 3 && hd.dynamicData.gradeIndex >= 6)
                {
                    isLight = true;
                }

                Pool.GetComponent<SkillInfo>(phalanx.items[i]).UpdateItemMercenary(hd.skills[i], hd, isLight, i);
                isLight = false;
            }
        }
    }

    protected override void _Dispose() {
		_heroid = 0;
		EventManager.RemoveListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate);
		// The HeroProxy upload runs on every dispose, after the listener has been removed.
		proxy.UploadPushSkills ();
	}
	
	private void _OnPlayerInfoUpdate(){
		if (_heroid != 0) {
			// Redraws through the int overload, which looks the hero up with GetHeroByPetid.
			Updatetent(_heroid);
		}
	}

}
