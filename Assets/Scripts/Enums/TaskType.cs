public enum TaskType
{
    Social = 5,
}
