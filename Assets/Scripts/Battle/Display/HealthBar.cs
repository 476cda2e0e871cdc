using UnityEngine;

// The bars over a hero in the fight (view GUI_HeroUnitHUD): follows the hero's HUD anchor, shows health and energy,
// hides when the hero is dead; a hero whose match was cleared (its data gone) is left as it was.
public class HealthBar : MonoBehaviour
{
    public Hero hero;
    public Transform followTransform;
    public UISlider barHealth;
    public UISlider barEnergy;

    void Update()
    {
        if (followTransform != null) transform.position = followTransform.position;
        if (hero == null || hero.baseData == null) return;
        if (barHealth != null)
        {
            barHealth.value = hero.maxHealth > 0 ? Mathf.Clamp01((float)hero.health / hero.maxHealth) : 0f;
            barHealth.gameObject.SetActive(hero.health > 0);
        }
        if (barEnergy != null)
        {
            barEnergy.value = hero.maxEnergy > 0 ? Mathf.Clamp01((float)hero.energy / hero.maxEnergy) : 0f;
            barEnergy.gameObject.SetActive(hero.health > 0);
        }
    }
}
