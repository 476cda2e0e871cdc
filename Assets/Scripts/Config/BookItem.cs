/*
 * Kinds of book entries, and the base class that tags each entry's kind.
 */
namespace Config
{
    public enum BookItemType
    {
        None = 0,
        Home = 1,
        Chapters = 2,
        Turn = 3,
        End = 4,
    }

    public class BookItem
    {
        public BookItemType itemType;
    }
}
