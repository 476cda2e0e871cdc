// Stand-in for PureMVC's interfaces (PureMVC.Interfaces): only what the game's files use.
namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; set; }
        string Type { get; set; }
    }
}
