// Tasklist.type kinds (Social from SocialRewardPanel; Activity = the daily activity tasks, value unconfirmed)
public enum TaskType
{
    Activity = 2,
    Social = 5,
}
