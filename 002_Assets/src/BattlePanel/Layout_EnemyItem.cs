/*
 * Inspector-assigned references for one enemy entry: a star object list, grade and icon sprites, a
 * boss marker and a grade label.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_EnemyItem: MonoBehaviour
{
    public List<GameObject> goStartList;

    public UISprite pngGrade;

    public UISprite pngIcon;

    public GameObject goIsBoss;

    public UILabel txtGradeLevel;
}
