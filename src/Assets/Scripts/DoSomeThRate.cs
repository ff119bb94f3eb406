/*
 * Lazily created singleton holding fixed battle coefficients, the formulas that use them, and
 * random rolls. The map search rolls 0 to 100 and picks an outcome from cumulative thresholds.
 */
using Newtonsoft.Json.Bson;
using UnityEngine;

public class DoSomeThRate
{
    /// <summary>
    /// Plot formulas weight both sides by 0.5. The damage parameters are not used by any method
    /// here.
    /// </summary>
    float ourSidePlotPara = 0.5f,
        enemySidePlotPara = 0.5f,
        baseRate = 5.5f,
        ourSideDmgPara = 0.3f,
        enemySideDmgPara = 0.2f;
    int baseArmy = 5000;

    /// <summary>
    /// Cumulative upper bounds for searchBattleMap: 0–55 Enemy, 56–85 Rest, 86–90 Attack, 91–95
    /// Soldier, 96–100 Frc.
    /// </summary>
    int heroRate = 55,
        restRate = 85,
        attackRate = 90,
        soldierRate = 95,
        frcRate = 100;

    private static DoSomeThRate _Instance;
    private DoSomeThRate() { }

    public static DoSomeThRate share()
    {
        if (_Instance == null)
        {
            _Instance = new DoSomeThRate();
        }

        return _Instance;
    }

    public int PlotRate(int ourPara, int enemyPara)
    {
        // For example, with ourPara 10 and enemyPara 6: (5 − 3 + 5.5) × 10 = 75.
        return (int)(((ourSidePlotPara * ourPara) - (enemySidePlotPara * enemyPara) + baseRate) * 10);
    }

    public int PlotDamage(int ourPara, int enemyPara, float skillRate)
    {
        // With the same inputs and skillRate 1: (2 × 5000 + 5000) × 1 = 15000. If enemyPara is
        // high enough, the result goes negative.
        return (int)((((ourSidePlotPara * ourPara) - (enemySidePlotPara * enemyPara)) * baseArmy + baseArmy) * skillRate);
    }

    public int WarDamage(int ourTroops, int enemyTroops, float morale)
    {
        // enemyTroops is divided as a float by morale. For example, 1000 − 500 / 2 = 750.
        return (int)(ourTroops - (enemyTroops / morale));
    }

    public DoSomeThRate.MapResultEnum searchBattleMap()
    {
        int successNum = hitNum();
        if (successNum <= heroRate)
        {
            return MapResultEnum.Enemy;
        }
        else if (successNum <= restRate)
        {
            return MapResultEnum.Rest;
        }
        else if (successNum <= attackRate)
        {
            return MapResultEnum.Attack;
        }
        else if (successNum <= soldierRate)
        {
            return MapResultEnum.Soldier;
        }
        else if (successNum <= frcRate)
        {
            return MapResultEnum.Frc;
        }

        // Fallback for a roll above 100, which hitNum never produces.
        return MapResultEnum.Rest;
    }

    public bool isHit(int hitNum)
    {
        // The integer Range excludes its maximum, so the roll is 0–100. For example, hitNum 50
        // succeeds on 51 of 101 values.
        return Random.Range(0, 101) <= hitNum;
    }

    public bool isHit(float hitNum)
    {
        // The float overload rolls from 1 to 100 inclusive.
        return Random.Range(1f, 100f) <= hitNum;
    }

    public int hitNum()
    {
        return Random.Range(0, 101);
    }

    public enum MapResultEnum
    {
        Enemy,
        Rest,
        Soldier,
        Attack,
        Frc,

    }
}
