public class Equipment
{
    /// <summary>
    /// Unlike the int num in BootyData and HeroData, this key is a string and is empty by default.
    /// </summary>
    public string num = "";

    public string name = "";

    public string desc = "";

    public string story = "";

    public string type = "";

    public string secType = "";

    public int level;

    public int FRC = 0;//武力
    public int ITG = 0;//智力
    public int LOY = 0;//忠心
    public int MLT = 0;//功绩

    public int combat = 0;//战力
    public int soldier = 0;//兵马

    public int skill = 0;//额外技能
    public int deathAch = 0;//死亡获得成就点数
    public int runChance = 0;//逃跑几率

    public int crit = 0;//暴击
    public int dodge = 0;//闪避

    public int money = 0;
}
