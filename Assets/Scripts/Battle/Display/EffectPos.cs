// Where a hero effect is placed: at the hero's top, center or feet, and whether it follows the hero (…InHero); the
// other names are the callers' spellings. Same members as the enum in the stale first-commit FXFliper.cs, which
// has to stay out for good (its FXFliper class needs the old MoveEffect API): this is the copy the build uses.
public enum EffectPos
{
    Top,
    Center,
    Bottom,
    TopInHero,
    CenterInHero,
    BottomInHero,
    /// <summary>
    /// Aliases share their values, so a switch takes only one label per value and ToString may give
    /// any name of it.
    /// </summary>
    HEAD = Top, CENTER = Center, MID = Center, chest = Center, afterCenter = Center, START = Center, HurtPointB = Center, Hand = Center,
    ON_BODY = CenterInHero, FOLLOW = CenterInHero,
    feet = Bottom, root = Bottom, GROUND = Bottom, ORIGIN = Bottom,
}
