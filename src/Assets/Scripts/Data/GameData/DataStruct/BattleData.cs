/// <summary>
/// Plain battle records, among which BattleMap can build an enemy: 生成战争敌人 clones the BattleHero
/// with a matching name from BattleManager.share.battleHeroList and rerolls its stats around the
/// map's standard value. BattleHero and BattleHeroSkill give shallow copies through Clone.
/// </summary>
public class BattleData
{
    public string num = "";

    public string name = "";

    public int age;
}

public class BattleHero : System.ICloneable
{
    public string num = "";
    public string name = "";
    public string country = "";
    public string type = "骑";//骑 武 军师 谋士
    public string skill = "";

    public int level;

    public int frc;
    public int itg;
    public int combat;
    public int solider;

    /// <summary>
    /// MemberwiseClone copies strings and ints only, so a copy can be rerolled without changing the
    /// source hero.
    /// </summary>
    public System.Object Clone()
    {
        return this.MemberwiseClone();
    }
}

public class BattleHeroLevel
{
    public string num = "";

    public int level;

    public int merit;

    public int mlt;

    public int status;
}


public class FacilityData
{
    public string num = "";

    public string name = "";

    public string action = "";

    public string desc = "";

    public string actionDesc = "";

    public int level;

    public int canUnlock;
}

/// <summary>
/// Skill row with five numbered slots for each stat and for the other text; Clone gives a shallow
/// copy.
/// </summary>
public class BattleHeroSkill
{
    public string num = "";

    public string name = "";

    public string desc = "";

    public string type = "";
    //武 兵 计 心
    public string other1 = "";
    public string other2 = "";
    public string other3 = "";
    public string other4 = "";
    public string other5 = "";

    public string skill = "";

    public int level;

    public int frc1 = 0;
    public int frc2 = 0;
    public int frc3 = 0;
    public int frc4 = 0;
    public int frc5 = 0;

    public int itg1 = 0;
    public int itg2 = 0;
    public int itg3 = 0;
    public int itg4 = 0;
    public int itg5 = 0;

    public int loy1 = 0;
    public int loy2 = 0;
    public int loy3 = 0;
    public int loy4 = 0;
    public int loy5 = 0;

    public int mlt1 = 0;
    public int mlt2 = 0;
    public int mlt3 = 0;
    public int mlt4 = 0;
    public int mlt5 = 0;

    public int combat1 = 0;
    public int combat2 = 0;
    public int combat3 = 0;
    public int combat4 = 0;
    public int combat5 = 0;

    public int soldier1 = 0;
    public int soldier2 = 0;
    public int soldier3 = 0;
    public int soldier4 = 0;
    public int soldier5 = 0;

    public int money = 0;
    public int learnLevel = 0;
    public int releaseRate = 0;

    public System.Object Clone()
    {
        return this.MemberwiseClone();
    }
}

public class BattleEvent
{
    public string num = "";

    public string desc = "";

    public string type = "";

    public string action = "";

    public int value;

    public string leftResult = "";
    public string rightResult = "";
}

public class BattleMap
{
    public string num = "";

    public string name = "";

    public int level;

    public int isBoss;

    public int standard;

    public int side = 0;

    /// <summary>
    /// Builds an enemy from the template with this map's name. UnityEngine.Random.Range on ints
    /// excludes its upper bound, so with standard 20 each of frc, itg and combat lands in 15 to 24,
    /// and solider is an even number from 30 to 48. When isBoss is 1, frc and itg gain 10, combat
    /// is multiplied by 1.5 and truncated (21 becomes 31), and solider doubles.
    /// </summary>
    public BattleHero 生成战争敌人()
    {
        // Cloning keeps the shared template unchanged; a name with no entry in battleHeroList
        // makes Find return null, and the Clone call then throws.
        var data = BattleManager.share.battleHeroList.Find(x=>x.name == name).Clone() as BattleHero;
        data.frc = UnityEngine.Random.Range(standard - 5, standard + 5);
        data.itg = UnityEngine.Random.Range(standard - 5, standard + 5);
        data.combat = UnityEngine.Random.Range(standard - 5, standard + 5);
        data.solider = UnityEngine.Random.Range(standard - 5, standard + 5) * 2;
        if(isBoss == 1)
        {
            data.frc += 10;
            data.itg += 10;
            data.combat = (int)(data.combat * 1.5f);
            data.solider = data.solider * 2;
        }
        return data;
    }
};
