/*
 * Builds random arena opponents: picks up to MaxHeroNum hero ids from a pool, then rolls a level,
 * grade, star and skill levels for each hero under a step budget. GetRandomHeroDate draws a level,
 * uses GetMaxGradeByLevel to cap the grade, and then spends whatever budget is left on the star.
 * GetSkillNumByGrade turns that grade into the number of skills that get a level.
 */
using UnityEngine;
using System.Collections.Generic;

public class DotaRandomHeroData : MonoBehaviour {
    //玩家每个英雄都有固定等级,如果一个英雄的固定等级不超过技能1的最大等级,则将2,3的级别固定进行减少
    public int SKILL_MAX_LEVEL_0 = 80;
    public int SKILL_MAX_LEVEL_1 = 80;
    public int SKILL_MAX_LEVEL_2 = 60;
    public int SKILL_MAX_LEVEL_3 = 40;

    public int GRADE_0 = 1;
    public int GRADE_1 = 3;
    public int GRADE_2 = 6;
    public int GRADE_3 = 10;
    
    public int MaxLevel = 80;//公式计算最大等级
    public int MaxGrade = 10;//公式计算最大阶级
    public int MaxStar = 5;//公式计算最大星级
    public int MaxHeroNum = 5;//竞技场一次出5个英雄
    
    //公式计算战力值基本系数
    public int gradeCoefficient = 1; //阶级系数
    public int starCoefficient = 1; //星级系数
    public int levelCoefficient = 1; //等级系数
    /// <summary>
    /// 获取一个随机英雄列表
    /// </summary>
    /// <param name="ownHeroId"></param>
    /// <returns></returns>
    public List<int> GetRandomHeroIdList(List<int> ownHeroId)
    {
        int heroNum = ownHeroId.Count;//获取可分配的英雄总数
        if (ownHeroId.Count <= MaxHeroNum)
        {
            // This returns the caller's own list instance, not a copy.
            return ownHeroId;
        }
        List<int> ownHeroIdTemp = new List<int>();
        // The draw works on a copy, so removing entries never changes the caller's list.
        ownHeroIdTemp.AddRange(ownHeroId);

        //第一步随机筛选英雄
        List<int> randomIndex = new List<int>();
        int tempIndex;
        int k = 0;
        int counter = 0; //随机数
        while (k < MaxHeroNum)
        {
            // The upper bound is exclusive, and heroNum shrinks with each removal, so the index
            // always stays inside the remaining pool and no id is drawn twice.
            counter = Random.Range(0, heroNum);
            tempIndex = ownHeroIdTemp[counter];
            ownHeroIdTemp.RemoveAt(counter); //把取出的值从备份队列中删除
            randomIndex.Add(tempIndex); //存入随机Key队列中
            k++;
            heroNum--;
            if (heroNum == 0)
                break; //如果说分离英雄列表需求大于初始英雄列表数,就死循环了.是BUG,英雄数量不够就全部分配
        }

        return randomIndex;
    }
    /// <summary>
    /// 通过等级获取最大级别
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetMaxGradeByLevel(int level)
    {
        if (level > MaxLevel)
        {
            return 1;
        }
        else
        {
            if (level > 10)
            {
                // The grade cap rises by one per ten levels: level 35 gives 5, and level 80 gives
                // 10.
                return (level / 10) + 2;
            }
            else
            {
                if (level == 1)
                   return 1;

                if (level == 2)
                    return 2;

                // Levels 3 to 10 cap at 3, and so do zero and negative levels.
                return 3;
            }
        }
    }
    /// <summary>
    /// 通过级别获取技能个数
    /// </summary>
    /// <param name="gradeLevel"></param>
    /// <returns></returns>
    public int GetSkillNumByGrade(int gradeLevel)
    {
        // Thresholds are checked from the highest down: grade 7 meets GRADE_2 (6) and gives 3
        // skills.
        if (gradeLevel >= GRADE_3)
        {
            return 4;
        }
        else if (gradeLevel >= GRADE_2)
        {
            return 3;
        }
        else if (gradeLevel >= GRADE_1)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }

    public HeroDynamicData GetRandomHeroDate(int step)
    {
        HeroDynamicData heroDynamic = new HeroDynamicData();

        //避免变量的复用出现Bug,所有的变量都要第一次的拷贝
        int level=Random.Range(1, MaxLevel+1);
        int grade = 1;
        int star = 1;

        //级别超出限制范围时的规则
        if (level * levelCoefficient > step)
        {
            if (levelCoefficient > step)//如果说等级步数小于级别步数需求,则按最小来
            {
                // Level 1 is the floor even when the step cannot pay for it. Grade and star stay
                // at 1 on this branch.
                level = 1;
            }
            else
            {
        
                // With levelCoefficient 1, step 30 and a rolled level of 50, the level becomes 30.
                level = step / levelCoefficient;
            }
        }
        //级别没有超出限制范围
        else
        {
            int tempGradeByLevel = GetMaxGradeByLevel(level);
            grade = Random.Range(1, tempGradeByLevel + 1);

            // This is the budget left for the star. For example, step 50, level 40 and grade 5
            // leave 5.
            int tempStep = step - (level * levelCoefficient) -(grade*gradeCoefficient);
            if (tempStep > 0)
            {
                star = Random.Range(1, MaxStar + 1);

                //如果星级步数小于星级值需求
                if (tempStep < (star * starCoefficient))
                {
                    // With 2 steps left and a rolled star of 4, the star drops to 2.
                    star = (tempStep) / (starCoefficient);
                    //避免StarLevel超出星级下限
                    if (star == 0)
                    {
                        star = 1;
                    }
                }
            }
            else
            {
              
                // The budget cannot cover the grade, so the grade shrinks to what is left: step 42
                // with level 40 gives grade 2.
                grade = (step-(level * levelCoefficient)) / gradeCoefficient;
                
                //避免出现为0的阶级
                if (grade == 0)
                {
                    grade = 1;
                }
            }
            
        }

        int skillNumLevel = GetSkillNumByGrade(grade);
        
        // All slots are cleared first, so skills beyond skillNumLevel stay at 0.
        for (int i = 0; i < heroDynamic.skillLvs.Length; i++)
        {
           heroDynamic.skillLvs[i] = 0;
        }

        //设置固定技能数量
        for(int i=0;i<skillNumLevel;i++)
        {
            switch(i)
            {
                case 1:
                    heroDynamic.skillLvs[i] = Random.Range(1, level + 1);
                    break;
                case 2:
                    // Each offset is SKILL_MAX_LEVEL_0 minus that skill's cap. With the defaults,
                    // skill 2 is drawn from up to 20 below the level and skill 3 from up to 40
                    // below.
                    heroDynamic.skillLvs[i] = Random.Range(1, level + 1 - (SKILL_MAX_LEVEL_0 - SKILL_MAX_LEVEL_2));
                    break;
                case 3:
                    heroDynamic.skillLvs[i] = Random.Range(1, level + 1 - (SKILL_MAX_LEVEL_0 - SKILL_MAX_LEVEL_3));
                    break;
                default:
                    heroDynamic.skillLvs[i] = Random.Range(1, level + 1);

                    break;
            }
        }


        heroDynamic.level = level;
        heroDynamic.grade = grade;
        heroDynamic.star = star;
        return heroDynamic;


    }
}
