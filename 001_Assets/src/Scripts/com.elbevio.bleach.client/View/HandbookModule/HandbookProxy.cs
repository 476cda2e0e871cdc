/*
 * Registers under the name "HandbookProxy" and holds no data. Registering and removing it add
 * nothing further.
 */
using PureMVC.Patterns;

public class HandbookProxy : Proxy 
{
    public HandbookProxy()
        : base(NAME)
    {
	
    }

    public new static string NAME = "HandbookProxy";

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}
