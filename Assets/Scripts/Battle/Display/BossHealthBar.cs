using UnityEngine;

// The boss's health bar at the top of the fight (TeamCopy and Prediction boss orders).
public class BossHealthBar : MonoBehaviour
{
    public UISlider barHealth;
    public UILabel txtHealth;

    void Update()
    {
        Hero boss = MatchManager.instance != null ? MatchManager.instance.boss : null;
        if (boss == null) return;
        if (barHealth == null) barHealth = GetComponentInChildren<UISlider>();
        if (barHealth != null) barHealth.value = boss.maxHealth > 0 ? Mathf.Clamp01((float)boss.health / boss.maxHealth) : 0f;
        if (txtHealth != null) txtHealth.text = Mathf.Max(0, boss.health) + "/" + boss.maxHealth;
    }
}
