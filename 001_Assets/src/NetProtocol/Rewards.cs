/*
 * Defines Rewards, an empty class with no fields in the NetProtocol namespace.
 */
namespace NetProtocol
{
    public class Rewards
    {
    }
}
