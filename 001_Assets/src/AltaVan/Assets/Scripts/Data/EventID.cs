/// <summary>
/// Nested enum numbers action event IDs consecutively, Action1 = 4000 through Action14 = 4013.
/// </summary>
public class EventID
{
	public enum EventIDAction
	{
		Action1 = 4000,
		Action2,
		Action3,
		Action4,
		Action5,
		Action6,
		Action7,
		Action8,
		Action9,
		Action10,
		Action11,
		Action12,
		Action13,
		Action14
	}
}
