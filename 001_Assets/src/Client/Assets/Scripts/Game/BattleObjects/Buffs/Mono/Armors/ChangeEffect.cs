/*
 * Shows an fx on actor and leaves every health change as it is. When lifeTime is positive it calls
 * MyDestroy after that time, which removes the component and sends frame data that ends the fx by
 * its id.
 */
using UnityEngine;

public class ChangeEffect : DefendEffect
{


    public Hero attacker;
    public Hero actor;
    public string Fx;
    public float lifeTime;
    public float rate;
    private int _fxID;

    public string armorFX;

    public EffectPos effectPos;

    public bool influentPhy = true;
    public bool influentMagic = true;



    protected override void _Start()
    {
        base._Start();
        _fxID =  actor.AddHeroFX(Fx,effectPos,attacker);
        if (lifeTime > 0)
        {
            WaitForSuperAction.Do(this, lifeTime, MyDestroy);
        }
    }

    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        return deltaHealth;
    }

    public void MyDestroy()
    {
        actor = null;
        MatchBehavior.Destroy(this);
        MatchManager.instance.PushFrameData(new FFXDie(_fxID));
    }
}
