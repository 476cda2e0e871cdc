/*
 * Shows a shield bar above a hero. The bar follows the hero's HUD anchor and fills with the sum of
 * magic, physical and other shield values divided by _maxArmor. Each setter stores one component
 * and calls Refrssh, which destroys the bar when the total is zero or less or the hero is dead.
 * Update repositions the bar, refreshes the fill and destroys it when the hero dies, is out or
 * enters SPREE. The hero's own health bar is shown or hidden to match.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class ArmorBar : MonoBehaviour
{
    //护盾条
    public float begin = 0;
    private GUI_HEALTHBAR _ui;
    //血条的最大值
    public int _maxArmor = 0;
    //当前护盾的数值
    public float _curMagicArmor = 0;
    public float _curPhyArmor = 0;
    public float _curOtherArmor = 0;
    public float _curArmor = 0;
    //血条的最后一击值
    public float _lastArmor = 1;
    //跟随的角色
    public Hero hero;
    public float value;

    public Transform FollowTransform;
    public Vector3 SelfVector3;


    private void Awake()
    {
        _ui = GetComponentInChildren<GUI_HEALTHBAR>();
        // Both fills start full until real values arrive.
        _ui.highSpeedBar.value = 1;
        _ui.slowSpeedBar.value = 1;
    }

    public Vector3 offect = new Vector3(0, -70, 0);
    public float timer = 20000;

    private float _time = 1;
    private void Start()
    {
        if (hero != null)
        {
            _ui.highSpeedBar.foregroundWidget.color = _ui.ArmorColor;
            _ui.slowSpeedBar.foregroundWidget.color = Color.black;

            DHero tp = DisplayManager.instance.GetHero(hero);
            if (tp != null)
            {
                FollowTransform = tp.unitHUDAnchor;
                // The bar takes the anchor's world position, then the offset is added in local
                // space.
                transform.position = FollowTransform.position;
                transform.localPosition += offect;
            }

            Vector3 sc = transform.localScale;
            // Bars for heroes that are not the player's are mirrored horizontally.
            if (!hero.isRealMine)
            {
                sc.x *= -1;
            }
            transform.localScale = sc;
            ShowHealthBar(true);
        }
    }
    public void SlerpArmorBar()
    {

    }
    public void MyDestroy()
    {
        // Clearing the hero's reference stops it from pointing at a destroyed bar.
        if (hero != null && hero.ArmorBar != null)
        {
            hero.ArmorBar = null;
        }
        ShowHealthBar(false);
        Destroy(gameObject);
        hero = null;
    }
    //改变护盾条
    public void ChangeArmor(float mvalue)
    {

        // Only the slow bar is set here; Update sets the fast bar from the shield totals.
        _ui.slowSpeedBar.value = mvalue;
        value = mvalue;
    }
    //每桢
    void Update()
    {
        if (FollowTransform != null && hero != null)
        {
            transform.position = FollowTransform.position;
            transform.localPosition += offect;
            gameObject.SetActive(true);
            // Example: magic 30, physical 20, other 0 and max 100 give a fill of 0.5. _maxArmor
            // must be set before this runs.
            _curArmor = _curMagicArmor + _curPhyArmor + _curOtherArmor;
            _ui.highSpeedBar.value = _curArmor / _maxArmor;
            ShowHealthBar(gameObject.activeInHierarchy);
            begin += Time.deltaTime;
            if (hero.state == HeroState.DEAD || hero.isOut || hero.state == HeroState.SPREE)
            {
                MyDestroy();
            }
        }
        else
        {
            MyDestroy();
        }
    }

    public void Refrssh(bool isShow = true)
    {
        begin = 0;
        gameObject.SetActive(isShow);
        ShowHealthBar(isShow);
        if (hero != null)
        {
            //当当前值不大于0或者被销毁了的时候要删除血条
            if (_curMagicArmor + _curPhyArmor + _curOtherArmor <= 0 || hero.state == HeroState.DEAD)
            {
                hero.ArmorBar = null;
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Each setter replaces one component, not adds to it, and may destroy the bar through Refrssh.
    /// </summary>
    public void setMagicArmor(int magic)
    {
        _curMagicArmor = magic;
        Refrssh();
    }

    public void setPhysic(int physic)
    {
        _curPhyArmor = physic;
        Refrssh();
    }

    public void setOtherArmor(int other)
    {
        _curOtherArmor = other;
        Refrssh();
    }



    public void ShowHealthBar(bool isShow)
    {
        if (hero != null)
        {
            DHero tp = DisplayManager.instance.GetHero(hero);
            if (tp != null && tp._healthBar != null)
            {
                tp._healthBar.gameObject.SetActive(isShow);
                tp._healthBar.followTransform = tp.unitHUDAnchor;
                tp._healthBar.transform.position = tp.unitHUDAnchor.position;
            }
        }

    }
}
