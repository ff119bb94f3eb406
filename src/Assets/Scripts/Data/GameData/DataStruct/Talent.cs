/// <summary>
/// Holds one talent's table row: identifying text, several count numbers, stat, combat, crit and
/// dodge values, and hero, icon, unlock and money fields, with no behavior.
/// </summary>
public class Talent 
{
    public int index;

    public string num = "";

    public string name="";

    public string desc="";

    public int rareNum;

    public int startNum;

    public int randomNum;

    public int allNum;

    public int FRC;

    public int ITG;

    public int LOY;

    public int MLT;

    public int combat;

    public int soldierNum;

    public int ach;

    public int crit = 0;//暴击
    public int dodge = 0;//闪避

    public string hero="";

    public string icon="";

    public int isUnlock;

    public int money;

    public int watchNum;
};
