/*
 * Holds the chapters of one DotaType, cast from the given int; the constructor adds no chapters.
 */
using System.Collections.Generic;

public class TurnChapters
{
    public DotaType type;
    public string name;
    public List<TurnChapter> chapters = new List<TurnChapter>();

    public TurnChapters(int type, string name)
    {
        this.type = (DotaType)type;
        this.name = name;
    }
}
