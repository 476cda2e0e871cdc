/*
 * Groups a drop HP value with its drops; the list starts empty rather than null.
 */
using System.Collections.Generic;

public class TurnEnemyDropItem
{
    public int dropHp;
    public List<DropItem> dropItems = new List<DropItem>();
}
