/*
 * Loads the battle tables from JSON files in StreamingAssets, resolves a battle string into three
 * enemy commanders, and settles a fight between the player and one enemy. loadAllBattleData starts
 * coroutines that fill battleList, battleHeroList, battleHeroSkillList and, once the battle list
 * has arrived, battleMapList, which is keyed by battle name. getBattleEnemy reads battleMapList,
 * so the map files must have loaded before it runs. 计算战斗 reads the player's stats from LifeManager
 * and HeroManager, simulates alternating rounds, then writes soldiers, loot and the result text
 * back to LifeManager and fires the result events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using System;
using System.IO;
using UnityEngine.Networking;
using System.Linq;
using GameFramework.Event;
using UnityGameFramework.Runtime;

/// <summary>
/// Holds the result text of the last fight and a type label that 计算战斗 sets to "战胜", "胜利" or "战败"
/// before storing it on LifeManager.
/// </summary>
[Serializable]
public class 战斗信息
{
    public string 描述 = "";
    public string 类型 = "";
}
public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the first instance. Other code in this class, such as the win branch, reads
    /// state through it.
    /// </summary>
    public static BattleManager share { get; private set; }
    public enum BattleStatus
    {
        Stop = 0,
        Start = 1,
        Battle = 2,
        FightOfWaitSkill = 3,
        BattleChoseSkill = 4,
        Lose = 5,
        Move = 6
    }

    /// <summary>
    /// Filled by loadBattleList. Each entry's num picks its map file, and its name becomes the key
    /// in battleMapList.
    /// </summary>
    public List<BattleData> battleList;
    public List<BattleHero> battleHeroList;
    public List<BattleHeroSkill> battleHeroSkillList;

    //战斗地图数据
    public Dictionary<string, List<BattleMap>> battleMapList = new Dictionary<string, List<BattleMap>>();
    //战斗敌人数据
    public List<BattleHero> fightBattleEnemy = new List<BattleHero>();

    /// <summary>
    /// Set by getBattleEnemy to the battle name taken from the battle string.
    /// </summary>
    public string 战场名称;
    /// <summary>
    /// Both strings are taken from the part of the battle string after the first ';', as
    /// "win,lose".
    /// </summary>
    public string 战斗胜利的事件字符 = "";
    public string 战斗失败的事件字符 = "";

    private EventComponent eventComponent;
    /// <summary>
    /// The first instance becomes share and survives scene loads. Any later copy destroys its own
    /// GameObject, so only one instance holds the loaded tables.
    /// </summary>
    private void Awake()
    {
        if (share == null)
        {
            share = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    void Update()
    {

    }
    #region 加载数据
    /// <summary>
    /// 加在战斗数据表格
    /// </summary>
    public void loadAllBattleData()
    {
        // A fresh dictionary is needed because the map callbacks use Add, which throws on a key
        // that is already present if the data is loaded twice.
        battleMapList = new Dictionary<string, List<BattleMap>>();
        // The three coroutines run side by side with no ordering between them, and nothing signals
        // when they finish.
        StartCoroutine(loadBattleList());
        StartCoroutine(loadBattleHeroList());
        StartCoroutine(loadBattleHeroSkillList());
    }
    public IEnumerator loadBattleList()
    {
        battleList = new List<BattleData>();
        // The streaming assets path is wrapped in a Uri so UnityWebRequest can read it. On Android
        // the folder sits inside the APK and can't be read with File.
        string path = System.IO.Path.Combine(Application.streamingAssetsPath, "zhanyi.json");
        UnityWebRequest www = UnityWebRequest.Get(new System.Uri(path));
        yield return www.SendWebRequest();
        // On failure the error is only logged: battleList stays the empty list from above and no
        // map files are requested.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<BattleData> list = JsonConvert.DeserializeObject<List<BattleData>>(www.downloadHandler.text);
            battleList = list;
            // Map loading has to wait for this point, because each map file name and key come from
            // a parsed battle entry.
            loadBattleMapList();
        }
        // Releases the request's native resources. Every loader does this after either branch.
        www.Dispose();
    }
    public IEnumerator loadBattleHeroList()
    {
        battleHeroList = new List<BattleHero>();
        string path = System.IO.Path.Combine(Application.streamingAssetsPath, "HeroList.json");
        UnityWebRequest www = UnityWebRequest.Get(new System.Uri(path));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<BattleHero> list = JsonConvert.DeserializeObject<List<BattleHero>>(www.downloadHandler.text);
            battleHeroList = list;
        }
        www.Dispose();
    }
    IEnumerator loadBattleHeroSkillList()
    {
        battleHeroSkillList = new List<BattleHeroSkill>();
        string path = System.IO.Path.Combine(Application.streamingAssetsPath, "skill.json");
        UnityWebRequest www = UnityWebRequest.Get(new System.Uri(path));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<BattleHeroSkill> list = JsonConvert.DeserializeObject<List<BattleHeroSkill>>(www.downloadHandler.text);
            battleHeroSkillList = list;
        }
        www.Dispose();
    }
    void loadBattleMapList()
    {
        // Starts one coroutine per battle. For example, num 3 reads "zhanyi-3.json" and stores it
        // under that battle's name. Two battles with the same name make Add throw on the second
        // callback.
        foreach(BattleData battle in battleList)
        {
            StartCoroutine(loadBattleMap("zhanyi-" + battle.num, (value) => {
                battleMapList.Add(battle.name, value);
            }));
        }
    }
    /// <summary>
    /// callBack runs only on success, so a missing or broken map file leaves its battle with no key
    /// in battleMapList.
    /// </summary>
    IEnumerator loadBattleMap(string mapName, System.Action<List<BattleMap>> callBack)
    {
        List<BattleMap> list = new List<BattleMap>();
        string path = System.IO.Path.Combine(Application.streamingAssetsPath, mapName + ".json");
        UnityWebRequest www = UnityWebRequest.Get(new System.Uri(path));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            list = JsonConvert.DeserializeObject<List<BattleMap>>(www.downloadHandler.text);
            callBack(list);
        }
        www.Dispose();
    }
    #endregion

    #region 选英雄
    public int draft()
    {
        // Integer arithmetic truncates at each division. For example, LOY 15 and MLT 2 give (100 *
        // 2 * 85) / 100 = 170. Random.Range(80, 120) adds 80 to 119, so the result is 250 to 289.
        return ((LifeManager.share.LOY + 85) * LifeManager.share.MLT * 85 / 100) + UnityEngine.Random.Range(80, 120);
    }
    #endregion

    #region 计算战斗
    //获取俘虏
    int getPrisoner(int soldierNum)
    {
        // The divisor is 5 with the 仁德 talent, 8 with the 归流阵 battle skill, and 10 otherwise. The
        // checks run in that order, so 仁德 wins if both apply. The offset is -20 to 19, so 1000
        // soldiers give 180 to 219 with 仁德, and very small armies can give a negative count.
        if (HeroManager.share.isHaveTalent("仁德"))
        {
            return soldierNum / 5 + UnityEngine.Random.Range(-20, 20);
        }
        if (LifeManager.share.battleSkillList.Find(x=>x.name== "归流阵") != null)
        {
            return soldierNum / 8 + UnityEngine.Random.Range(-20, 20);
        }
        return soldierNum / 10 + UnityEngine.Random.Range(-20, 20);
    }

    /// <summary>
    /// 获取敌方英雄，当打武将战斗时，会生成战斗队伍List
    /// </summary>
    /// <param name="battleString"></param>
    /// <returns></returns>
    public List<BattleHero> getBattleEnemy(string battleString)
    {
        // The expected form is "a:battleName:side;win,lose". For example, with "x:长坂:1;胜,败", index
        // is 长坂, side is "1", the win string is 胜 and the lose string is 败. Fewer fields throw
        // IndexOutOfRangeException.
        string index = battleString.Split(':')[1];
        Debug.Log(index);
        战场名称 = index;
        string battleHeroStr = battleString.Split(':')[2].Split(';')[0];
        战斗失败的事件字符 = battleString.Split(';')[1].Split(',')[1];
        战斗胜利的事件字符 = battleString.Split(';')[1].Split(',')[0];
        List<BattleMap> tempList = new List<BattleMap>();

        // Keeps every map entry whose side differs from the parsed side. int.Parse throws if that
        // field is not a number, and the key lookup throws if the battle's map never loaded.
        foreach (BattleMap battleMap in battleMapList[index])
        {
            if (battleMap.side != int.Parse(battleHeroStr))
            {
                Debug.Log(battleMap.name);
                tempList.Add(battleMap);
            }
        }

        List<BattleMap> tempList2 = new List<BattleMap>();

        // The filtered list must hold an entry with isBoss 1. Find takes the first such entry, and
        // it always becomes the first enemy.
        BattleMap battleMap1 = tempList.Find(x => x.isBoss == 1);
        tempList2.Add(battleMap1);
        tempList.Remove(battleMap1);

        // Two more entries are drawn at random without replacement. Random.Range's upper bound is
        // exclusive, so every remaining index can be drawn, but at least two non-boss entries must
        // be left.
        BattleMap battleMap2 = tempList[UnityEngine.Random.Range(0, tempList.Count)];
        tempList2.Add(battleMap2);
        tempList.Remove(battleMap2);

        BattleMap battleMap3 = tempList[UnityEngine.Random.Range(0, tempList.Count)];
        tempList2.Add(battleMap3);

        // The result always has three enemies, in the order boss, random, random, each built from
        // its map entry.
        List<BattleHero> battleHeroList = new List<BattleHero>();
        foreach (BattleMap battleMap in tempList2)
        {
            BattleHero battleHero = battleMap.生成战争敌人();
            battleHeroList.Add(battleHero);
        }
        return battleHeroList;
    }

    /// <summary>
    /// 计算能否逃跑，根据行动判断能否逃跑
    /// </summary>
    /// <param name="battleHero"></param>
    /// <returns></returns>
    public bool 计算能否逃跑(BattleHero battleHero)
    {
        // The chance is the player's lead in ITG plus their lead in FRC. For example, ITG 60 and
        // FRC 50 against 40 and 30 give 20 + 20 = 40. The 遁走 talent replaces this with 101. The
        // weapon retreat bonus is added in every case.
        int fightNum = 0;
        int frc = LifeManager.share.FRC - battleHero.frc;
        fightNum = (LifeManager.share.ITG - battleHero.itg) + frc;
        if (LifeManager.share.talents.Find(x => x.name == "遁走") != null)
        {
            fightNum = 101;
        }
        bool isHit = DoSomeThRate.share().isHit(fightNum + LifeManager.share.武器的战败撤退概率);
        return isHit;
    }
    /// <summary>
    /// 战斗计算
    /// </summary>
    /// <param name="battleHero"></param>
    public void 计算战斗(BattleHero battleHero)
    {
        //英雄属性
        float heroFRC = LifeManager.share.FRC;//武运
        float heroITG = LifeManager.share.ITG;//知谋
        float heroSoldiers = LifeManager.share.Soldiers;//英雄兵力
        float heroCombat = LifeManager.share.Combat;//英雄战斗力
        string heroType = LifeManager.share.heroData.Arms;//英雄兵种
        // The starting force is kept as an int so the win report can show losses after the loop
        // has spent heroSoldiers.
        int startSoldiers = LifeManager.share.Soldiers;


        //敌将属性
        float enemyFRC = battleHero.frc;//武运
        float enemyITG = battleHero.itg;//知谋
        float enemySoldiers = battleHero.solider;//英雄兵力
        float enemyCombat = battleHero.combat;//英雄战斗力
        string enemyType = battleHero.type;//英雄兵种

        // The player strikes first, then the sides take turns until one runs out of soldiers.
        bool heroAttacks = true;
        float actCombat = heroCombat;
        // The base is FRC / 10, so FRC 70 gives 7. Skill and equipment bonuses are flat additions
        // with no cap. This value is never rolled and only scales damage.
        float probability = heroFRC / 10;//概率

        #region 判断暴击
        if (HeroManager.share.isHaveSkillsSkill("强兵"))
        {
            probability += 5;
        }
        if (HeroManager.share.判断副将是否拥有该特技("精准"))
        {
            probability += 5;
        }
        if (HeroManager.share.判断副将是否拥有该特技("擒王"))
        {
            probability += 10;
        }
        if (HeroManager.share.判断副将是否拥有该特技("虎狼之兵"))
        {
            probability += 25;
        }
        if (HeroManager.share.isHaveSkillsSkill("勇战"))
        {
            probability += 5;
        }
        if (HeroManager.share.isHaveSkillsSkill("陷战"))
        {
            probability += 10;
        }
        if (HeroManager.share.isHaveSkillsSkill("奋战"))
        {
            probability += 15;
        }
        if (HeroManager.share.isHaveSkillsSkill("死战"))
        {
            probability += 20;
        }
        probability += LifeManager.share.装备的暴击概率;
        #endregion
        #region 判断闪避
        // Built like the crit chance: ITG / 10 plus formation skills, deputy skills, a flat 5 for
        // the 弩 type, and equipment.
        float evade = heroITG / 10;
        if (HeroManager.share.isHaveSkillsSkill("长蛇阵"))
        {
            evade += 5;
        }
        if (HeroManager.share.isHaveSkillsSkill("雁行阵"))
        {
            evade += 10;
        }
        if (HeroManager.share.isHaveSkillsSkill("阴阳阵"))
        {
            evade += 15;
        }
        if (HeroManager.share.isHaveSkillsSkill("奇门八卦阵"))
        {
            evade += 20;
        }
        if (heroType == "弩")
        {
            evade += 5;
        }
        if (HeroManager.share.判断副将是否拥有该特技("躲藏"))
        {
            evade += 5;
        }
        if (HeroManager.share.判断副将是否拥有该特技("机动"))
        {
            evade += 10;
        }
        if (HeroManager.share.判断副将是否拥有该特技("用兵有素"))
        {
            evade += 15;
        }
        evade += LifeManager.share.装备的闪避概率;
        #endregion

        #region 计算已方攻打伤害(战斗值+基础概率+克制关系额外概率+特技额外概率)
        // Both percentages act as multipliers, and evade counts double. For example, combat 100,
        // probability 20 and evade 10 give 100 * 1.2 * 1.2 = 144.
        actCombat = actCombat * (100 + probability) / 100 * (100 + evade * 2) / 100;
        // A counter match adds 10% on top, so 144 becomes 158.4.
        if (判断是否是克制关系(heroType,enemyType))
        {
            actCombat += actCombat * 0.1f;
        }
        #region 特技染色
        // Each type's checks form an else-if chain, so only the first skill the player has
        // applies. Holding both 熟练枪兵 and 精锐枪兵 gives only the 5% bonus.
        if (heroType == "枪")
        {
            if (HeroManager.share.isHaveSkillsSkill("熟练枪兵"))
            {
                actCombat += actCombat * 0.05f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("枪袭"))
            {
                actCombat += actCombat * 0.1f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("奇袭"))
            {
                actCombat += actCombat * 0.2f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("精锐枪兵"))
            {
                actCombat += actCombat * 0.45f;
            }
        }
        else if (heroType == "骑")
        {
            if (HeroManager.share.isHaveSkillsSkill("熟练骑兵"))
            {
                actCombat += actCombat * 0.05f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("饲养良马"))
            {
                actCombat += actCombat * 0.1f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("骑射"))
            {
                actCombat += actCombat * 0.2f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("精锐骑兵"))
            {
                actCombat += actCombat * 0.45f;
            }
        }
        else if (heroType == "戟")
        {
            if (HeroManager.share.isHaveSkillsSkill("熟练戟兵"))
            {
                actCombat += actCombat * 0.05f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("利戟"))
            {
                actCombat += actCombat * 0.1f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("箭盾"))
            {
                actCombat += actCombat * 0.2f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("精锐戟兵"))
            {
                actCombat += actCombat * 0.45f;
            }
        }
        else if (heroType == "弩")
        {
            if (HeroManager.share.isHaveSkillsSkill("熟练枪兵"))
            {
                actCombat += actCombat * 0.05f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("枪袭"))
            {
                actCombat += actCombat * 0.1f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("奇袭"))
            {
                actCombat += actCombat * 0.2f;
            }
            else if (HeroManager.share.isHaveSkillsSkill("精锐枪兵"))
            {
                actCombat += actCombat * 0.45f;
            }
        }
        #endregion
        #endregion
        #region 计算敌方的伤害
        // The enemy's damage only gets the 10% counter bonus. Crit, evade and skill bonuses apply
        // to the player alone.
        float enemyCombat2 = enemyCombat;
        if (判断是否是克制关系(enemyType, heroType))
        {
            enemyCombat2 += enemyCombat2 * 0.1f;
        }
        #endregion

        // In the player's round the enemy loses actCombat and the player loses a third of the
        // enemy's base combat. In the enemy's round the player loses enemyCombat2 and the enemy
        // loses a third of heroCombat. The loop ends only if these amounts are positive.
        while (heroSoldiers > 0 && enemySoldiers > 0)
        {
            //判断攻守
            if (heroAttacks)
            {
                //主角攻打
                enemySoldiers -= actCombat;
                heroSoldiers -= enemyCombat / 3;
            }
            else {
                heroSoldiers -= enemyCombat2;
                enemySoldiers -= heroCombat / 3;
            }
            heroAttacks = !heroAttacks;
        }
        Debug.Log("英雄兵力");
        Debug.Log(heroSoldiers);
        // Both sides lose soldiers in every round, so both can drop to zero or below together. Any
        // result where the player has no soldiers left counts as a loss.
        if (heroSoldiers > 0)
        {
            LifeManager.share.Soldiers = (int)heroSoldiers;
            // Loot tier comes from the enemy's base combat: below 40 is 1, 40 to 80 is 2, and
            // above 80 is 3.
            int preyLevel = 1;
            if (battleHero.combat >= 40 && battleHero.combat <= 80)
            {
                preyLevel = 2;
            }
            else if (battleHero.combat > 80)
            {
                preyLevel = 3;
            }
            BootyData bootyData = HeroManager.share.获取战利品(preyLevel);
            // Colours the loot name by its level. Other levels keep the plain name.
            if (bootyData.level == 1)
            {
                bootyData.name = StringColorPreprocess.colorRarePreprocess(bootyData.name);
            }
            else if (bootyData.level == 2)
            {
                bootyData.name = StringColorPreprocess.colorEpicPreprocess(bootyData.name);
            }
            else if (bootyData.level == 3)
            {
                bootyData.name = StringColorPreprocess.colorLegendPreprocess(bootyData.name);

            }
            string winStr = "【胜利】你战胜了" + battleHero.name + "军";
            // On a win the enemy's whole starting force is reported as lost, with none left. The
            // player's loss is the start minus what remains, truncated.
            winStr += string.Format("\n{0}军损失兵力:{1}", battleHero.name, battleHero.solider);
            winStr += string.Format("\n{0}军剩余兵力:{1}", battleHero.name, 0);
            winStr += string.Format("\n你军损失兵力:{0}", (int)(startSoldiers - heroSoldiers));
            winStr += "\n你大败" + battleHero.name + "军，大获全胜\n你打扫战场寻得战利品：";
            // Only one reward is applied, checked in this order: potion, merit, money, then
            // soldiers.
            if (bootyData.Danyao == 1)
            {
                Equipment equipment = HeroManager.share.炼制丹药成功();
                HeroManager.share.saveEquipment(equipment);
                winStr += "\n" + bootyData.name + "：" + equipment.name + "，已放入行囊";
            }
            else if (bootyData.ach != 0)
            {
                winStr += string.Format("\n{0}：功勋+{1}", bootyData.name, bootyData.ach);
                LifeManager.share.achNum += bootyData.ach;
            }
            else if (bootyData.money != 0)
            {
                winStr += string.Format("\n{0}：钱粮+{1}", bootyData.name, bootyData.money);
                GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(4));
                LifeManager.share.Money += bootyData.money;
            }
            else if (bootyData.soilders != 0)
            {
                winStr += string.Format("\n{0}：兵马+{1}", bootyData.name, bootyData.soilders);
                GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(6));
                LifeManager.share.Soldiers += bootyData.soilders;
            }
            EventData eventData = new EventData();
            eventData.desc = winStr;

            战斗信息 s = new 战斗信息();
            s.描述 = winStr;
            // The win type is "战胜" when fightBattleEnemy is empty and "胜利" otherwise.
            if (share.fightBattleEnemy.Count <= 0)
            {
                s.类型 = "战胜";
            }
            else
            {
                s.类型 = "胜利";
            }
                LifeManager.share.存储的战斗信息 = s;
            eventComponent = GameEntry.GetComponent<EventComponent>();
            eventComponent.Fire(this, PassYearEventArgs.Create(eventData));
        }
        else
        {
            string failStr = "【战败】你被" + battleHero.name + "军大败";
            // The enemy's loss is its starting force minus what remains, rounded. Its remaining
            // count is clamped at zero.
            failStr += string.Format("\n{0}军损失兵力:{1}", battleHero.name, (int)Math.Round(battleHero.solider - enemySoldiers, 0));
            failStr += string.Format("\n{0}军剩余兵力:{1}", battleHero.name, (int)Math.Round(Mathf.Max(0, enemySoldiers), 0));
            failStr += string.Format("\n你军损失兵力:{0}", LifeManager.share.Soldiers);
            EventData eventData = new EventData();
            eventData.desc = failStr;
            eventComponent = GameEntry.GetComponent<EventComponent>();
            eventComponent.Fire(this, PassYearEventArgs.Create(eventData));
            战斗信息 s = new 战斗信息();
            s.描述 = failStr;
            s.类型 = "战败";
            LifeManager.share.存储的战斗信息 = s;
            LifeManager.share.Soldiers = (int)Mathf.Max(0, heroSoldiers);
            // Only a loss clears the pending enemy list. A win leaves it as it was.
            fightBattleEnemy = new List<BattleHero>();

        }
    }
    /// <summary>
    /// 判断两个兵种的克制关系
    /// </summary>
    /// <param name="兵种"></param>
    /// <param name="对方兵种"></param>
    /// <returns></returns>
    public bool 判断是否是克制关系(String 兵种,String 对方兵种) {
        // 弩 neither counters nor is countered. Otherwise the cycle is 骑 over 戟, 戟 over 枪 and 枪
        // over 骑, and any other pair gives false.
        if (兵种 == "弩" || 对方兵种 == "弩") {
            //没有克制关系的时候
            return false;
        }
        if (兵种 == "骑" && 对方兵种 == "戟")
        {
            return true;
        }
        else if (兵种 == "戟" && 对方兵种 == "枪")
        {
            return true;
        }
        else if (兵种 == "枪" && 对方兵种 == "骑")
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断战败是否能逃脱
    /// </summary>
    /// <returns></returns>
    bool 判断战败是否能逃跑()
    {
        // FRC and ITG are added and divided as integers before the float conversion. For example,
        // 55 + 70 = 125 becomes 12, giving 52 plus the weapon retreat bonus.
        float percentage = 40 + (LifeManager.share.FRC + LifeManager.share.ITG) / 10;
        if (DoSomeThRate.share().isHit(percentage + LifeManager.share.武器的战败撤退概率))
        {
            return true;
        }
        return false;
    }
    #endregion
}
