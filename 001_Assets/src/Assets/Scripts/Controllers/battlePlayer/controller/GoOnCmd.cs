/*
 * Resumes the battle by calling ExitOut on every hero's HeroAI and then GoOn on every round
 * effect; each hero in Hero.allHeros must carry a HeroAI.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GoOnCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

        Hero.allHeros.ForEach(
            (h) =>
            {
                h.GetComponent<HeroAI>().ExitOut();
            }
        );

        RoundEffect.allEffects.ForEach(
            (e) =>
            {
                e.GoOn();
            }
        );
    }
}
