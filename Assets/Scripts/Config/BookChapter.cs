/*
 * A chapter of the book with its turns; its itemType stays None unless it is set.
 */
using System.Collections.Generic;

namespace Config
{
    public class BookChapter : BookItem
    {
        public int id;
        public DotaType type;
        public TurnChapter chapter;
        public List<BookTurn> turns = new List<BookTurn>();
    }
}
