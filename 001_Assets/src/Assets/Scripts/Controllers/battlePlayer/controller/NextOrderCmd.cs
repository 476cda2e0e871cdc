/*
 * Moves the battle to its next order only when it is not paused for a QTE and no living,
 * non-partner hero of the player's own side remains in the left half of the field. Before calling
 * proxy.NextOrder, it resets outing on every living own hero.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class NextOrderCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

        if (MatchManager.instance.match.isQtePause)
            return;

        bool has = Hero.allHeros.Exists(
            h =>
            {
                return h.isRealMine &&
                    h.state != HeroState.hs_dead &&
                    h.position.x < GameConfig.BATTLE_WIDTH / 2 &&
                    !h.isPartner;
            }
        );

        if (has)
            return;

        // Unlike the check above, partners are included here.
        for (int i = 0; i < Hero.allHeros.Count; i++)
        {
            if (Hero.allHeros[i].isRealMine &&
                Hero.allHeros[i].state != HeroState.hs_dead)
            {
                Hero.allHeros[i].GetComponent<HeroAI>().ResetOuting();
            }
        }

        proxy.NextOrder();
    }
}
