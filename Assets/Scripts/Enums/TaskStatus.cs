/// <summary>
/// Task states in order, valued 0 to 2; the default is OnGoing.
/// </summary>
public enum TaskStatus
{
    OnGoing = 0,
    Finished = 1,
    ReceivedAward = 2,
}
