/*
 * A turn entry of the book that links back to its chapter; the constructor tags it Turn.
 */
namespace Config
{
    public class BookTurn : BookItem
    {
        public int id;
        public DotaType type;
        public Turn turn;
        public BookChapter chapter;

        public BookTurn()
        {
            itemType = BookItemType.Turn;
        }
    }
}
