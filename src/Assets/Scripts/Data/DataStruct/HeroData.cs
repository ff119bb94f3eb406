/*
 * Holds one hero row: identity and position text, stat, merit and unlock numbers, arms and base
 * combat values, and a heroSkills list that stays null until something assigns it.
 */
using System.Collections.Generic;
public class HeroData
{
    public int num;

    public string name = "";

    public int isStart;

    public string country = "";

    public int age;

    public string PositionType = "";

    public string Position = "";
    public int FRC;
    public int ITG;
    public int LOY;
    public int MLT;
    public int POT;

    public int Merit;

    public int unlockType;

    public string Arms = "";

    public int baseAttack;

    public int baseDefense;

    public int soldiers;

    public List<BattleHeroSkill> heroSkills;
}
