/*
 * A book entry listing the chapters of one copy type; the constructor tags it Chapters.
 */
using System.Collections.Generic;

namespace Config
{
    public class BookChapters : BookItem
    {
        public DotaType type;
        public List<BookChapter> chapters = new List<BookChapter>();

        public BookChapters()
        {
            itemType = BookItemType.Chapters;
        }
    }
}
