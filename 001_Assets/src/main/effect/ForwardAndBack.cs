/// <summary>
/// An empty move effect that adds nothing to its MoveEffect base.
/// </summary>
public class ForwardAndBack : MoveEffect {
}
