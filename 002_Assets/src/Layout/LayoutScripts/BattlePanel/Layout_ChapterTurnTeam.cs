/*
 * Extends Layout_ChapterTurn with a single progress animation player reference.
 */
using UnityEngine;

public class Layout_ChapterTurnTeam : Layout_ChapterTurn 
{
    public ProgressAnimationPlayer progress;
}
