/*
 * Keeps the hero, equipment, reward code, loot and talent data. Read-only catalogs are loaded from
 * JSON files in the streaming assets folder, and the player's own copies live in ES3 keys such as
 * "Heroes", "Equipment", "House", "Treasure", "Talents" and "AchievementPoints". The init
 * coroutines must finish before the pickers run, because makeEquipment, getShopRareItem, 获取战利品 and
 * the 丹药 helpers draw from the lists they fill. Most writers load a whole ES3 list, change it and
 * save it back. The skill, recruitment and conscription code changes player stats on
 * LifeManager.share and reports results through GameFramework events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameFramework.Event;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityGameFramework.Runtime;
using Random=UnityEngine.Random;

/// <summary>
/// Scene-persistent singleton reached through share: the first instance survives scene loads, and
/// Awake destroys any later one.
/// </summary>
public class HeroManager : MonoBehaviour
{
    /// <summary>
    /// Hero catalog from hero.json, replaced on each initHeroData call; the player's own hero list
    /// is kept under the "Heroes" key instead.
    /// </summary>
    public List<HeroData> heroDataes;
    public List<RewardCode> rewardCodes;
    public List<BootyData> bootyCodes;
    public List<Equipment> equipmentLvl0Data;
    /// <summary>
    /// Per-level buckets that initEquipmentData fills with catalog entries of level 1, 2, 3 and 4
    /// respectively.
    /// </summary>
    public List<Equipment> equipmentLvl1Data;
    public List<Equipment> equipmentLvl2Data;
    public List<Equipment> equipmentLvl3Data;
    public List<Equipment> equipmentLvl4Data;
    /// <summary>
    /// Full equipment catalog from zhuangbei.json, with entries of every level; the makeEquipment
    /// overloads pick from here.
    /// </summary>
    public List<Equipment> equipmentData;
    public List<Equipment> bookDataes;
    public List<Equipment> weaponDataes;
    public List<Equipment> treatureDataes;
    /// <summary>
    /// Set in Awake to the first instance; methods reach shared state through it, e.g.
    /// share.AchNum.
    /// </summary>
    public static HeroManager share { get; private set; }
    /// <summary>
    /// When true, the next getShopRareItem call rolls a new shop item, and that call resets it to
    /// false. It starts true, so the first call always rolls.
    /// </summary>
    public bool isBuySingleProduct = true;
    
    public int AchNum
    {
        get
        {
            // Reading creates the key at 0 when it is missing, so a fresh save reads 0 and the
            // Load below always finds the key.
            if (!ES3.KeyExists("AchievementPoints"))
            {
                ES3.Save("AchievementPoints",0);
            }

            return ES3.Load<int>("AchievementPoints");
        }
        set
        {
            ES3.Save("AchievementPoints",value);
            // Fired after the save, so listeners that read AchNum see the new value.
            GameEntry.GetComponent<EventComponent>().Fire(this,AchChangeEvent.Create());
        }
    }

    /// <summary>
    /// Centres for the random FRC and ITG of recruitable heroes of level 1, 2 and 3. 获取招募武将 draws
    /// from [centre - interval, centre + interval), so level 1 gives 5 to 14.
    /// </summary>
    public int generalLevel1Num = 10;
    public int generalLevel2Num = 50;
    public int generalLevel3Num = 80;
    public int interval = 5;
    /// <summary>
    /// Current shop item; getShopRareItem replaces it.
    /// </summary>
    public Equipment shopRareItem = new Equipment();

    /// <summary>
    /// Base cost of learning a skill, indexed by the skill's level (1 to 4) and the learn level it
    /// reaches (1 to 5). Each step is roughly 30% above the one before, e.g. 30, 39, 50, 65, 85 for
    /// level 1. 处理升级的技能数据 copies these into money before any discount.
    /// </summary>
    private int 等级1技能的1级消费 = 30;
    private int 等级1技能的2级消费 = 39;
    private int 等级1技能的3级消费 = 50;
    private int 等级1技能的4级消费 = 65;
    private int 等级1技能的5级消费 = 85;
    private int 等级2技能的1级消费 = 50;
    private int 等级2技能的2级消费 = 65;
    private int 等级2技能的3级消费 = 84;
    private int 等级2技能的4级消费 = 109;
    private int 等级2技能的5级消费 = 142;
    private int 等级3技能的1级消费 = 80;
    private int 等级3技能的2级消费 = 104;
    private int 等级3技能的3级消费 = 135;
    private int 等级3技能的4级消费 = 175;
    private int 等级3技能的5级消费 = 228;
    private int 等级4技能的1级消费 = 120;
    private int 等级4技能的2级消费 = 156;
    private int 等级4技能的3级消费 = 202;
    private int 等级4技能的4级消费 = 263;
    private int 等级4技能的5级消费 = 342;

    private void Awake()
    {
        // Any later instance is destroyed, so share and its loaded lists stay with the first one.
        if (share == null)
        {
            share = this;
            // DontDestroyOnLoad keeps the manager and its catalogs alive across scene changes.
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

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Loads the hero catalog and reconciles it with the saved hero list. A saved list stays as the
    /// player's data, and only each entry's unlockType is refreshed from the catalog entry with the
    /// same name. Catalog changes to unlockType therefore reach old saves while progress stays.
    /// Saved heroes with no catalog match are left as they are, and new catalog heroes are not
    /// added. Without a save, the catalog itself seeds "Heroes".
    /// </summary>
    public IEnumerator initHeroData()
    {
        heroDataes = new List<HeroData>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "hero.json");
        // UnityWebRequest with a file URI can read streaming assets on platforms where they sit
        // inside a packed archive and File APIs cannot reach them.
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        // On a request error the empty list assigned above stays, and "Heroes" is neither created
        // nor updated.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<HeroData> heroes = JsonConvert.DeserializeObject<List<HeroData>>(www.downloadHandler.text);
            heroDataes = heroes;
            List<HeroData> temps = new List<HeroData>();
            if (ES3.KeyExists("Heroes"))
            {
                temps = ES3.Load<List<HeroData>>("Heroes");
                //进行数据的整理，以便后续数据修改而玩家数据部分；
                foreach (var hero in temps)
                {
                    // Matching is by name, so renaming a hero in hero.json detaches it from its
                    // saved entry.
                    HeroData heroData = heroDataes.Find(x => x.name == hero.name);
                    if (heroData != null)
                    {
                        hero.unlockType = heroData.unlockType;
                    }
                }
            }
            else
            {
                foreach (HeroData heroData in heroDataes)
                {
                    temps.Add(heroData);
                }
            }
            // Starts one initHeroEvent coroutine per catalog hero, keyed "hero-" plus its num.
            // Each callback appends to LifeManager's heroEventList. These coroutines are started
            // but not awaited, so this coroutine can end before they finish.
            foreach (HeroData hero in HeroManager.share.heroDataes)
            {
                StartCoroutine(
                    LifeManager.share.initHeroEvent("hero-" + hero.num, value =>
                    {
                        LifeManager.share.heroEventList.Add(value);
                    })
                );
            }
            // Saved on both paths, so the unlockType refresh and a first-run seed both persist.
            ES3.Save("Heroes", temps);
        }
        // Dispose releases the request on the success path and on the error path alike.
        www.Dispose();
    }

    /// <summary>
    /// First makes sure the four player storage keys exist as empty lists, then loads the equipment
    /// catalog and sorts it into per-level buckets. The keys are created before the request, so
    /// getEquipments, saveEquipment and removeEquipment can load them even if the request fails.
    /// Entries whose level is outside 1 to 4, such as 0, stay only in equipmentData.
    /// </summary>
    public IEnumerator initEquipmentData()
    {
        if (!ES3.KeyExists("Equipment"))
        {
            List<Equipment> equipments = new List<Equipment>();
            ES3.Save("Equipment", equipments);
        }

        if (!ES3.KeyExists("House"))
        {
            List<Equipment> equipments = new List<Equipment>();
            ES3.Save("House", equipments);
        }

        if (!ES3.KeyExists("Treasure"))
        {
            List<Equipment> equipments = new List<Equipment>();
            ES3.Save("Treasure", equipments);
        }

        if (!ES3.KeyExists("Material"))
        {
            List<Equipment> equipments = new List<Equipment>();
            ES3.Save("Material", equipments);
        }

        equipmentData = new List<Equipment>();
        equipmentLvl1Data = new List<Equipment>();
        equipmentLvl2Data = new List<Equipment>();
        equipmentLvl3Data = new List<Equipment>();
        equipmentLvl4Data = new List<Equipment>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "zhuangbei.json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<Equipment> equipments = JsonConvert.DeserializeObject<List<Equipment>>(www.downloadHandler.text);
            equipmentData = equipments;
            // Each entry goes into at most one bucket, while equipmentData keeps all of them in
            // file order.
            foreach (Equipment equipment in equipments)
            {
                if (equipment.level == 1)
                {
                    equipmentLvl1Data.Add(equipment);
                }
                else if (equipment.level == 2)
                {
                    equipmentLvl2Data.Add(equipment);
                }
                else if (equipment.level == 3)
                {
                    equipmentLvl3Data.Add(equipment);
                }
                else if (equipment.level == 4)
                {
                    equipmentLvl4Data.Add(equipment);
                }
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Loads the redeemable codes and overwrites "Codes" on every run, so edits to code.json take
    /// effect at once. "UsedCodes" is only created when missing, so the redemption history survives
    /// restarts.
    /// </summary>
    public IEnumerator initCodeData()
    {
        rewardCodes = new List<RewardCode>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "code.json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<RewardCode> datas = JsonConvert.DeserializeObject<List<RewardCode>>(www.downloadHandler.text);
            rewardCodes = datas;
            ES3.Save("Codes",rewardCodes);
            if (!ES3.KeyExists("UsedCodes"))
            {
                ES3.Save("UsedCodes",new List<RewardCode>());
            }
        }
        www.Dispose();
    }
    /// <summary>
    /// Loads the loot table from zhanlipin.json and overwrites "Bootys", which 获取战利品 reads.
    /// </summary>
    public IEnumerator initBootyData()
    {
        bootyCodes = new List<BootyData>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "zhanlipin.json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<BootyData> datas = JsonConvert.DeserializeObject<List<BootyData>>(www.downloadHandler.text);
            bootyCodes = datas;
            ES3.Save("Bootys",bootyCodes);
        }
        www.Dispose();
    }
    //兑换礼包码
    public  void 验证礼包码(string code)
    {
        // Redeems a code at most once. The used list is checked first, then the current catalog,
        // and both failures show the same message. Matching is by the exact code string. On
        // success the reward goes through the AchNum setter, which saves and fires AchChangeEvent.
        // The whole RewardCode is then recorded in "UsedCodes".
        List<RewardCode> usedCodes = ES3.Load<List<RewardCode>>("UsedCodes");
        if (usedCodes.Find(x => x.code == code) != null)
        {
            LifeManager.share.showInfo("礼包码无效");
            return;
        }

        List<RewardCode> dataes = ES3.Load<List<RewardCode>>("Codes");
        if (dataes.Find(x => x.code == code) == null)
        {
            LifeManager.share.showInfo("礼包码无效");
            return;
        }

        RewardCode reward = dataes.Find(x => x.code == code);
        share.AchNum += reward.reward;
        LifeManager.share.showInfo($"你获得了{reward.reward}功勋");
        usedCodes.Add(reward);
        ES3.Save("UsedCodes",usedCodes);
    }
    /// <summary>
    /// Tells whether the saved hero list holds an entry with this num, whatever its isStart value.
    /// After a first run seeded from the catalog, every catalog hero is present.
    /// </summary>
    public bool judgeHero(int num)
    {
        List<HeroData> heroes = ES3.Load<List<HeroData>>("Heroes");
        bool hasHero = false;
        foreach (HeroData hero in heroes)
        {
            if (hero.num == num)
            {
                hasHero = true;
                break;
            }
        }

        return hasHero;
    }

    /// <summary>
    /// Changes made to the returned list reach storage only when it is saved back under "Heroes",
    /// as the save methods below do.
    /// </summary>
    public List<HeroData> getHeroDatas()
    {
        return ES3.Load<List<HeroData>>("Heroes");
    }
    
    /// <summary>
    /// Searches the catalog, not the saved list, so the result carries catalog values. A missing
    /// num yields a new default HeroData rather than null.
    /// </summary>
    public HeroData getHeroData(int heroNum)
    {
        HeroData hero = new HeroData();
        foreach (HeroData heroData in heroDataes)
        {
            if (heroData.num == heroNum)
            {
                hero = heroData;
                break;
            }
        }

        return hero;
    }

    /// <summary>
    /// Appends without checking for an existing entry with the same num or name, so two calls store
    /// the hero twice.
    /// </summary>
    public void saveHero(HeroData hero)
    {
        List<HeroData> heroes = ES3.Load<List<HeroData>>("Heroes");
        heroes.Add(hero);
        ES3.Save("Heroes", heroes);
    }

    /// <summary>
    /// Routes by type: "武器" to "Equipment", "坐骑" to "House", and any other type to "Treasure". The
    /// list is re-sorted on every add, highest level first and by name ascending within a level,
    /// e.g. levels and names [2 B, 4 A, 2 A] become [4 A, 2 A, 2 B].
    /// </summary>
    public void saveEquipment(Equipment equipment)
    {
        if (equipment.type == "武器")
        {
            List<Equipment> equipments = ES3.Load<List<Equipment>>("Equipment");
            equipments.Add(equipment);
            equipments = equipments.OrderByDescending(x => x.level).ThenBy(x => x.name).ToList();
            ES3.Save("Equipment", equipments);
        }
        else if (equipment.type == "坐骑")
        {
            List<Equipment> equipments = ES3.Load<List<Equipment>>("House");
            equipments.Add(equipment);
            equipments = equipments.OrderByDescending(x => x.level).ThenBy(x => x.name).ToList();
            ES3.Save("House", equipments);
        }
        else
        {
            List<Equipment> equipments = ES3.Load<List<Equipment>>("Treasure");
            equipments.Add(equipment);
            equipments = equipments.OrderByDescending(x => x.level).ThenBy(x => x.name).ToList();
            ES3.Save("Treasure", equipments);
        }
    }

    /// <summary>
    /// Reader matching saveEquipment's routing. "宝物除了丹药" returns "Treasure" without the entries
    /// whose secType is "丹药". Any other string, such as "宝物", returns all of "Treasure".
    /// </summary>
    public List<Equipment> getEquipments(string type)
    {
        if (type == "武器")
        {
            return ES3.Load<List<Equipment>>("Equipment");
        }
        else if (type == "坐骑")
        {
            return ES3.Load<List<Equipment>>("House");
        }
        else if (type == "宝物除了丹药")
        {
            return ES3.Load<List<Equipment>>("Treasure").FindAll(x => x.secType != "丹药");
        }
        else
        {
            return ES3.Load<List<Equipment>>("Treasure");
        }
    }

    /// <summary>
    /// Uniform pick over the whole catalog, including entries whose num is "0".
    /// </summary>
    Equipment makeRandomEquipment()
    {
        return equipmentData[Random.Range(0, equipmentData.Count)];
    }

    /// <summary>
    /// Picks uniformly among catalog entries of level rare, skipping those whose num is "0". If
    /// none match, Count is 0, Random.Range(0, 0) returns 0 and indexing the empty list throws. So
    /// rare must name a level present in zhuangbei.json.
    /// </summary>
    public Equipment makeEquipment(int rare)
    {
        List<Equipment> findRareEquipment = new List<Equipment>();
        foreach (Equipment equipment in equipmentData)
        {
            if (equipment.level == rare && equipment.num != "0")
            {
                findRareEquipment.Add(equipment);
            }
        }

        return findRareEquipment[Random.Range(0, findRareEquipment.Count)];
    }

    /// <summary>
    /// Any catalog entry whose secType is "丹药", of any level; compare 炼制丹药成功, which draws only from
    /// level 4.
    /// </summary>
    public Equipment 随机获取一个丹药()
    {
        List<Equipment> findRareEquipment = equipmentData.FindAll(x => x.secType == "丹药");
        return findRareEquipment[Random.Range(0, findRareEquipment.Count)];
    }

    /// <summary>
    /// With a non-empty secType, entries are filtered by level and secType and type is ignored;
    /// otherwise they are filtered by level and type. Entries with num "0" are skipped either way,
    /// and an empty match throws as in the overload above.
    /// </summary>
    public Equipment makeEquipment(int rare,string type,string secType="")
    {
        List<Equipment> findRareEquipment = new List<Equipment>();
        foreach (Equipment equipment in equipmentData)
        {
            if (secType != "")
            {
                if (equipment.level == rare && equipment.secType == secType && equipment.num != "0")
                {
                    findRareEquipment.Add(equipment);
                }
            }
            else if (equipment.level == rare && equipment.type == type && equipment.num != "0")
            {
                findRareEquipment.Add(equipment);
            }
        }

        return findRareEquipment[Random.Range(0, findRareEquipment.Count)];
    }

    /// <summary>
    /// Ten draws: nine random rolls plus a tenth item that is always level 2. Each roll tries rare
    /// (20) for level 1, then epic (10) for level 2, bans (3) for level 3 and legend (1.5) for
    /// level 4, and stops at the first hit. If none hits, it falls back to level 0. Every item goes
    /// through saveEquipment as soon as it is made, so the inventory holds all ten whatever the
    /// caller does with the list.
    /// </summary>
    public List<Equipment> getTenEquipments()
    {
        double legend = 1.5;
        int bans = 3;
        int epic = 10;
        int rare = 20;
        List<Equipment> equips = new List<Equipment>();
        for (int i = 0; i < 9; i++)
        {
            if (LifeManager.share.isBullsEye(rare))
            {
                Equipment equi = makeEquipment(1);
                saveEquipment(equi);
                equips.Add(equi);
            }
            else if (LifeManager.share.isBullsEye(epic))
            {
                Equipment equi = makeEquipment(2);
                saveEquipment(equi);
                equips.Add(equi);
            }
            else if (LifeManager.share.isBullsEye(bans))
            {
                Equipment equi = makeEquipment(3);
                saveEquipment(equi);
                equips.Add(equi);
            }
            else if (LifeManager.share.isBullsEye((float) legend))
            {
                Equipment equi = makeEquipment(4);
                saveEquipment(equi);
                equips.Add(equi);
            }
            else
            {
                Equipment equi = makeEquipment(0);
                saveEquipment(equi);
                equips.Add(equi);
            }
        }

        // Added after the loop, so it is always last in the returned list.
        Equipment equipment = makeEquipment(2);
        saveEquipment(equipment);
        equips.Add(equipment);
        return equips;
    }

    /// <summary>
    /// Draws one item of the given level and stores it at once.
    /// </summary>
    public Equipment getEquipment(int rare)
    {
        Equipment equipment = makeEquipment(rare);
        saveEquipment(equipment);
        return equipment;
    }

    /// <summary>
    /// Removes one stored item with the same name from the store chosen by type, using
    /// saveEquipment's routing. Only the first match is removed, so other copies with that name
    /// stay.
    /// </summary>
    public void removeEquipment(Equipment equipment)
    {
        if (equipment.type == "坐骑")
        {
            List<Equipment> equipments = getEquipments("坐骑");
            foreach (Equipment equipment1 in equipments)
            {
                if (equipment1.name == equipment.name)
                {
                    equipments.Remove(equipment1);
                    // The break is needed, because continuing the foreach after Remove would make
                    // the enumerator throw InvalidOperationException. If nothing matches, the list
                    // is saved back unchanged.
                    break;
                }
            }

            ES3.Save<List<Equipment>>("House", equipments);
        }
        else if (equipment.type == "武器")
        {
            List<Equipment> equipments = getEquipments("武器");
            foreach (Equipment equipment1 in equipments)
            {
                if (equipment1.name == equipment.name)
                {
                    equipments.Remove(equipment1);
                    break;
                }
            }

            ES3.Save<List<Equipment>>("Equipment", equipments);
        }
        else
        {
            List<Equipment> equipments = getEquipments("宝物");
            foreach (Equipment equipment1 in equipments)
            {
                if (equipment1.name == equipment.name)
                {
                    equipments.Remove(equipment1);
                    break;
                }
            }

            ES3.Save<List<Equipment>>("Treasure", equipments);
        }
    }

    /// <summary>
    /// Spends achievement points only if enough are held. With 50 points, a cost of 30 leaves 20
    /// and returns true; a cost of 60 returns false and changes nothing. It writes the key
    /// directly, so unlike the AchNum setter it fires no AchChangeEvent.
    /// </summary>
    public bool useHeroPoint(int point)
    {
        if (!ES3.KeyExists("AchievementPoints"))
        {
            ES3.Save<int>("AchievementPoints", 0);
        }

        int points = ES3.Load<int>("AchievementPoints");
        if (points < point)
        {
            return false;
        }

        ES3.Save<int>("AchievementPoints", points - point);
        return true;
    }

    /// <summary>
    /// Sets isStart to 1 on the saved hero with this num. The num must exist in "Heroes", because
    /// otherwise FirstOrDefault gives null, the assignment throws and nothing is saved.
    /// </summary>
    public void unlockHero(int heroNum)
    {
        List<HeroData> heroes = getHeroDatas();
        heroes.Where(c => c.num == heroNum).FirstOrDefault().isStart = 1;
        ES3.Save<List<HeroData>>("Heroes", heroes);
    }

    /// <summary>
    /// Adds frc to the saved hero's FRC, with the same lookup and precondition as unlockHero.
    /// saveHeroITG, saveHeroLOY and saveHeroMLT below follow the same load, change and save pattern
    /// for one stat each.
    /// </summary>
    public void saveHeroFRC(int heroNum, int frc)
    {
        List<HeroData> heroes = getHeroDatas();
        heroes.Where(c => c.num == heroNum).FirstOrDefault().FRC += frc;
        ES3.Save<List<HeroData>>("Heroes", heroes);
    }

    public void saveHeroITG(int heroNum, int itg)
    {
        List<HeroData> heroes = getHeroDatas();
        heroes.Where(c => c.num == heroNum).FirstOrDefault().ITG += itg;
        ES3.Save<List<HeroData>>("Heroes", heroes);
    }

    public void saveHeroLOY(int heroNum, int loy)
    {
        List<HeroData> heroes = getHeroDatas();
        heroes.Where(c => c.num == heroNum).FirstOrDefault().LOY += loy;
        ES3.Save<List<HeroData>>("Heroes", heroes);
    }

    public void saveHeroMLT(int heroNum, int mlt)
    {
        List<HeroData> heroes = getHeroDatas();
        heroes.Where(c => c.num == heroNum).FirstOrDefault().MLT += mlt;
        ES3.Save<List<HeroData>>("Heroes", heroes);
    }

    /// <summary>
    /// Unlike the int overload, this searches the saved list, so the result carries the player's
    /// stats and Merit. A missing name gives a new default HeroData.
    /// </summary>
    public HeroData getHeroData(string heroName)
    {
        List<HeroData> heroes = getHeroDatas();
        HeroData hero = new HeroData();
        foreach (HeroData heroData in heroes)
        {
            if (heroData.name == heroName)
            {
                hero = heroData;
                break;
            }
        }

        return hero;
    }

    /// <summary>
    /// Replaces the whole "Talents" list, so callers pass the complete list they loaded, not one
    /// hero's subset.
    /// </summary>
    public void saveTalents(List<Talent> talent)
    {
        ES3.Save<List<Talent>>("Talents", talent);
    }

    /// <summary>
    /// Creates "Talents" as an empty list on first use so the Load below finds the key; the two
    /// per-hero readers do the same.
    /// </summary>
    public List<Talent> getTalents()
    {
        if (!ES3.KeyExists("Talents"))
        {
            ES3.Save("Talents", new List<Talent>());
        }

        return ES3.Load<List<Talent>>("Talents");
    }

    /// <summary>
    /// Returns all talents whose hero equals heroName, locked or not, in stored order.
    /// </summary>
    public List<Talent> getHeroTalents(string heroName)
    {
        if (!ES3.KeyExists("Talents"))
        {
            ES3.Save("Talents", new List<Talent>());
        }

        List<Talent> talents = new List<Talent>();
        foreach (Talent talent in ES3.Load<List<Talent>>("Talents"))
        {
            if (talent.hero == heroName)
            {
                talents.Add(talent);
            }
        }

        return talents;
    }

    /// <summary>
    /// Same filter as getHeroTalents, plus isUnlock == 1.
    /// </summary>
    public List<Talent> getHeroUnLockTalents(string heroName)
    {
        if (!ES3.KeyExists("Talents"))
        {
            ES3.Save("Talents", new List<Talent>());
        }

        List<Talent> talents = new List<Talent>();
        foreach (Talent talent in ES3.Load<List<Talent>>("Talents"))
        {
            if (talent.hero == heroName)
            {
                if (talent.isUnlock == 1)
                    talents.Add(talent);
            }
        }

        return talents;
    }

    /// <summary>
    /// Marks the first talent matching both hero and name as unlocked, then saves the whole list
    /// back. Unlike the readers above, it loads "Talents" without creating the key first. When
    /// nothing matches, the list is saved unchanged and a new default Talent is returned instead of
    /// null.
    /// </summary>
    public Talent unlockTalents(string heroName, string talentName)
    {
        List<Talent> talents = ES3.Load<List<Talent>>("Talents");
        Talent retTalent = new Talent();
        foreach (var talent in talents)
        {
            if (talent.hero == heroName && talent.name == talentName)
            {
                talent.isUnlock = 1;
                retTalent = talent;
                break;
            }
        }

        saveTalents(talents);
        return retTalent;
    }

    /// <summary>
    /// Talents unlock in sequence. Num "1" is always allowed; any other num needs the same hero's
    /// talent numbered one lower to be unlocked, e.g. "3" needs "2". That predecessor must exist,
    /// because getLastTalent returns null when it does not, and reading isUnlock on null throws.
    /// </summary>
    public bool checkTalentIsCanUnlock(Talent talent)
    {
        if (talent.num == "1")
        {
            return true;
        }

        if (getLastTalent(talent).isUnlock == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts one more watch on the stored copy, matched by name and hero, and unlocks it once
    /// watchNum reaches rareNum; with rareNum 3, the third call unlocks. Nothing here locks it
    /// again, so later calls only raise watchNum. The stored copy is returned, not the argument.
    /// </summary>
    public Talent addTalentWatchNum(Talent talent)
    {
        List<Talent> talents = ES3.Load<List<Talent>>("Talents");
        Talent talent1 = talents.Find(x => x.name == talent.name && x.hero == talent.hero);
        talent1.watchNum += 1;
        if (talent1.watchNum >= talent1.rareNum)
        {
            talent1.isUnlock = 1;
        }

        saveTalents(talents);
        return talent1;
    }

    /// <summary>
    /// num is parsed as an integer, so talent numbers must be numeric strings. "4" looks up "3"
    /// among the same hero's talents.
    /// </summary>
    Talent getLastTalent(Talent talent)
    {
        int num = int.Parse(talent.num);
        int lastNum = num - 1;
        return getHeroTalents(talent.hero).Find(x => x.num == lastNum.ToString());
    }

    /// <summary>
    /// Adds num to the Merit of the saved hero with this name. The name must exist, because
    /// otherwise Find returns null and this throws before saving.
    /// </summary>
    public void addHeroMerit(int num, string heroName)
    {
        List<HeroData> heroes = getHeroDatas();
        heroes.Find(x => x.name == heroName).Merit += num;
        ES3.Save("Heroes",heroes);
    }

    /// <summary>
    /// Thresholds are strict and checked from the top. Merit 12801 gets the legend preset, 1601 the
    /// epic preset and 401 the rare preset, so exactly 1600 is rare and 400 or less is black.
    /// </summary>
    public Color getHeroPositionColor(HeroData heroData)
    {
        if (heroData.Merit > 12800)
        {
            return ColorPresets.colorLegend(default(Color));
        }

        if (heroData.Merit > 1600)
        {
            return ColorPresets.colorEpic(default(Color));
        }

        if (heroData.Merit > 400)
        {
            return ColorPresets.colorRare(default(Color));
        }

        return Color.black;
    }

    /// <summary>
    /// Checks the talents held in memory on LifeManager, not the saved "Talents" list. The loop
    /// does not stop at the first match, but the result is the same.
    /// </summary>
    public bool isHaveTalent(string talentName)
    {
        bool isHaveTalent = false;
        foreach (var talent in LifeManager.share.talents)
        {
            if (talent.name == talentName)
            {
                isHaveTalent = true;
            }
        }

        return isHaveTalent;
    }
    /// <summary>
    /// 改变商店稀有物品
    /// </summary>
    public void getShopRareItem()
    {
        // Rerolls when the last item was bought or the current item's name is empty; otherwise the
        // same item stays across calls. The flag is cleared here, so the next reroll needs
        // isBuySingleProduct set to true again.
        if (isBuySingleProduct||shopRareItem.name=="")
        {
            isBuySingleProduct = false;
            Equipment equipment = 随机获取一个丹药();
            shopRareItem = equipment;
        }
    }
    #region 技能抽取

    //抽取技能
    public List<BattleHeroSkill> getLearnSkill(bool 高级)
    {
        // Builds an offer of three distinct skills of type "计谋" from BattleManager's skill list,
        // each tagged with the learn level the player would reach. Each round tries tier 2, 3 and
        // 4 by their rates and falls back to tier 1. The loop repeats until three skills are
        // collected, and a round may add nothing.
        List<BattleHeroSkill> skills = new List<BattleHeroSkill>();
        List<BattleHeroSkill> battleHeroSkills =
            BattleManager.share.battleHeroSkillList.FindAll(x => x.type == "计谋");
        List<BattleHeroSkill> level1skills = battleHeroSkills.FindAll(x => x.level == 1);
        List<BattleHeroSkill> level2skills = battleHeroSkills.FindAll(x => x.level == 2);
        List<BattleHeroSkill> level3skills = battleHeroSkills.FindAll(x => x.level == 3);
        List<BattleHeroSkill> level4skills = battleHeroSkills.FindAll(x => x.level == 4);
        
        // Tier rates before bonuses. The four tier-4 bonuses are separate ifs, so they stack:
        // holding all of them gives 5 + 3 + 5 + 7 + 9 = 29.
        int level2Rate = 40;
        int level3Rate = 10;
        int level4Rate = 5;

        if (share.isHaveSkillsSkill("发财"))
        {
            level4Rate += 3;
        }
        if (share.isHaveSkillsSkill("见宝"))
        {
            level4Rate += 5;
        }
        if (share.isHaveSkillsSkill("寻宝"))
        {
            level4Rate += 7;
        }
        if (share.isHaveSkillsSkill("伯乐"))
        {
            level4Rate +=  9;
        }
        // The advanced draw sets tiers 2 and 3 to -1 and tier 4 to 100, replacing any bonuses
        // added above.
        if (高级)
        {
            level2Rate = -1;
            level3Rate = -1;
            level4Rate = 100;
        }
        // A tier can still give a skill if it has one that is not yet in this offer and is not at
        // learn level 5 for the player. It reads skills through the closure, so it sees picks from
        // earlier rounds. This check runs before each tier's while loop, so that loop never spins
        // on a tier with nothing left.
        bool 还有可抽的技能(List<BattleHeroSkill> levelSkills)
        {
            return levelSkills.Exists(x => skills.Find(y => y.name == x.name) == null && LifeManager.share.battleSkillList.Find(y => y.name == x.name && y.learnLevel == 5) == null);
        }
        do
        {
            if (DoSomeThRate.share().isHit(level2Rate) && 还有可抽的技能(level2skills))
            {
                BattleHeroSkill battleHeroSkill;
                while (true)
                {
                    // Picks by index until a candidate passes the same two checks. The work is
                    // done on the Clone() result, which gets learnLevel, desc and money set below.
                    battleHeroSkill = level2skills[Random.Range(0, level2skills.Count)].Clone() as BattleHeroSkill;
                  var  findSkill =  LifeManager.share.battleSkillList.Find(x => x.name == battleHeroSkill.name);
                    if (findSkill != null)
                    {
                       
                        if (findSkill.learnLevel == 5)
                        {
                            continue;
                        }
                    }
                    // The loop ends only on a candidate that is neither maxed nor already in this
                    // offer.
                    if (skills.Find(x => x.name == battleHeroSkill.name) == null)
                    {
                        break;
                    }
                }
                // The offer shows the next learn level: one above the player's current level for a
                // held skill, else 1. A skill held at level 2 is offered at level 3.
                BattleHeroSkill skill = LifeManager.share.battleSkillList.Find(x => x.name == battleHeroSkill.name);
                if (skill != null)
                {
                    battleHeroSkill.learnLevel = skill.learnLevel+1;
                }
                else
                {
                    battleHeroSkill.learnLevel = 1;
                }
                // desc and money are filled in for that learn level before the skill joins the
                // offer.
                skills.Add(处理升级的技能数据(battleHeroSkill));
            }
            else if (DoSomeThRate.share().isHit(level3Rate) && 还有可抽的技能(level3skills))
            {
                BattleHeroSkill battleHeroSkill;
                while (true)
                {
                    battleHeroSkill = level3skills[Random.Range(0, level3skills.Count)].Clone() as BattleHeroSkill;
                    var  findSkill =  LifeManager.share.battleSkillList.Find(x => x.name == battleHeroSkill.name);
                    if (findSkill != null)
                    {
                       
                        if (findSkill.learnLevel == 5)
                        {
                            continue;
                        }
                    }
                    if (skills.Find(x => x.name == battleHeroSkill.name) == null)
                    {
                        break;
                    }
                }
                BattleHeroSkill skill = LifeManager.share.battleSkillList.Find(x => x.name == battleHeroSkill.name);
                if (skill != null)
                {
                    battleHeroSkill.learnLevel = skill.learnLevel+1;
                }
                else
                {
                    battleHeroSkill.learnLevel = 1;
                }
                skills.Add(处理升级的技能数据(battleHeroSkill));
            }
            else if (DoSomeThRate.share().isHit(level4Rate) && 还有可抽的技能(level4skills))
            {
                BattleHeroSkill battleHeroSkill;
                while (true)
                {
                    battleHeroSkill = level4skills[Random.Range(0, level4skills.Count)].Clone() as BattleHeroSkill;
                    var  findSkill =  LifeManager.share.battleSkillList.Find(x => x.name == battleHeroSkill.name);
                    if (findSkill != null)
                    {
                       
                        if (findSkill.learnLevel == 5)
                        {
                            continue;
                        }
                    }
                    if (skills.Find(x => x.name == battleHeroSkill.name) == null)
                    {
                        break;
                    }
                }
                BattleHeroSkill skill = LifeManager.share.battleSkillList.Find(x => x.name == battleHeroSkill.name);
                if (skill != null)
                {
                    battleHeroSkill.learnLevel = skill.learnLevel+1;

                }
                else
                {
                    battleHeroSkill.learnLevel = 1;
                }
                skills.Add(处理升级的技能数据(battleHeroSkill));
            }
            else if (还有可抽的技能(level1skills))
            {
                BattleHeroSkill battleHeroSkill;
                while (true)
                {
                    battleHeroSkill = level1skills[Random.Range(0, level1skills.Count)].Clone() as BattleHeroSkill;
                    var  findSkill =  LifeManager.share.battleSkillList.Find(x => x.name == battleHeroSkill.name);
                    if (findSkill != null)
                    {
                       
                        if (findSkill.learnLevel == 5)
                        {
                            continue;
                        }
                    }
                    if (skills.Find(x => x.name == battleHeroSkill.name) == null)
                    {
                        break;
                    }
                }
                BattleHeroSkill skill = LifeManager.share.battleSkillList.Find(x => x.name == battleHeroSkill.name);
                if (skill != null)
                {
                    battleHeroSkill.learnLevel = skill.learnLevel+1;

                }
                else
                {
                    battleHeroSkill.learnLevel = 1;
                }
                skills.Add(处理升级的技能数据(battleHeroSkill));
            }
        } while (skills.Count < 3);

        return skills;
    }
    /// <summary>
    /// 处理升级的技能数据
    /// </summary>
    /// <returns></returns>
    BattleHeroSkill 处理升级的技能数据(BattleHeroSkill skill)
    {
        // Builds the offer's text and price. The stat line uses the first family whose level-1
        // value is not zero, in the order frc, itg, loy, mlt, soldier, combat, and shows that
        // family's value for learnLevel; frc1 = 0 and itg2 = 5 at learnLevel 2 gives "智力+5。". Then
        // the skill field is appended in brackets, and the text so far is colored by level 2, 3 or
        // 4. The description of the entry named by skill.skill is added after the coloring.
        if (skill.frc1 != 0)
        {
            if (skill.learnLevel == 1)
            {
                skill.desc = $"武力+{skill.frc1}。";
            }
            else if (skill.learnLevel == 2)
            {
                skill.desc = $"武力+{skill.frc2}。";
            }
            else if (skill.learnLevel == 3)
            {
                skill.desc = $"武力+{skill.frc3}。";
            }
            else if (skill.learnLevel == 4)
            {
                skill.desc = $"武力+{skill.frc4}。";
            }
            else if (skill.learnLevel == 5)
            {
                skill.desc = $"武力+{skill.frc5}。";
            }
        }
        else if (skill.itg1 != 0)
        {
            if (skill.learnLevel == 1)
            {
                skill.desc = $"智力+{skill.itg1}。";
            }
            else if (skill.learnLevel == 2)
            {
                skill.desc = $"智力+{skill.itg2}。";
            }
            else if (skill.learnLevel == 3)
            {
                skill.desc = $"智力+{skill.itg3}。";
            }
            else if (skill.learnLevel == 4)
            {
                skill.desc = $"智力+{skill.itg4}。";
            }
            else if (skill.learnLevel == 5)
            {
                skill.desc = $"智力+{skill.itg5}。";
            }
        }
        else if (skill.loy1 != 0)
        {
            if (skill.learnLevel == 1)
            {
                skill.desc = $"声望+{skill.loy1}。";
            }
            else if (skill.learnLevel == 2)
            {
                skill.desc = $"声望+{skill.loy2}。";
            }
            else if (skill.learnLevel == 3)
            {
                skill.desc = $"声望+{skill.loy3}。";
            }
            else if (skill.learnLevel == 4)
            {
                skill.desc = $"声望+{skill.loy4}。";
            }
            else if (skill.learnLevel == 5)
            {
                skill.desc = $"声望+{skill.loy5}。";
            }
        }
        else if (skill.mlt1 != 0)
        {
            if (skill.learnLevel == 1)
            {
                skill.desc = $"统帅+{skill.mlt1}。";
            }
            else if (skill.learnLevel == 2)
            {
                skill.desc = $"统帅+{skill.mlt2}。";
            }
            else if (skill.learnLevel == 3)
            {
                skill.desc = $"统帅+{skill.mlt3}。";
            }
            else if (skill.learnLevel == 4)
            {
                skill.desc = $"统帅+{skill.mlt4}。";
            }
            else if (skill.learnLevel == 5)
            {
                skill.desc = $"统帅+{skill.mlt5}。";
            }
        }
        else if (skill.soldier1 != 0)
        {
            if (skill.learnLevel == 1)
            {
                skill.desc = $"兵马+{skill.soldier1}。";
            }
            else if (skill.learnLevel == 2)
            {
                skill.desc = $"兵马+{skill.soldier2}。";
            }
            else if (skill.learnLevel == 3)
            {
                skill.desc = $"兵马+{skill.soldier3}。";
            }
            else if (skill.learnLevel == 4)
            {
                skill.desc = $"兵马+{skill.soldier4}。";
            }
            else if (skill.learnLevel == 5)
            {
                skill.desc = $"兵马+{skill.soldier5}。";
            }
        }
        else if (skill.combat1 != 0)
        {
            if (skill.learnLevel == 1)
            {
                skill.desc = $"战力+{skill.combat1}。";
            }
            else if (skill.learnLevel == 2)
            {
                skill.desc = $"战力+{skill.combat2}。";
            }
            else if (skill.learnLevel == 3)
            {
                skill.desc = $"战力+{skill.combat3}。";
            }
            else if (skill.learnLevel == 4)
            {
                skill.desc = $"战力+{skill.combat4}。";
            }
            else if (skill.learnLevel == 5)
            {
                skill.desc = $"战力+{skill.combat5}。";
            }
        }
        
        skill.desc += "\n【" + skill.skill + "】";
        if (skill.level == 2)
        {
            skill.desc = StringColorPreprocess.colorRarePreprocess(skill.desc);
        }
        else if (skill.level == 3)
        {
            skill.desc = StringColorPreprocess.colorEpicPreprocess(skill.desc);
        }
        else if (skill.level == 4)
        {
            skill.desc = StringColorPreprocess.colorLegendPreprocess(skill.desc);
        }

        // skill.skill must name an entry in battleHeroSkillList, because otherwise Find returns
        // null and reading desc throws.
        var skillDescContent = BattleManager.share.battleHeroSkillList.Find(x => x.name == skill.skill);
        skill.desc += "\n" + skillDescContent.desc;
        // The price comes from the cost table by skill level and learnLevel. Outside those ranges,
        // money keeps the value it already had.
        if (skill.level == 1)
        {
            if (skill.learnLevel == 1)
            {
                skill.money = 等级1技能的1级消费;
            }
            else if (skill.learnLevel == 2)
            {
                skill.money = 等级1技能的2级消费;
            }
            else if (skill.learnLevel == 3)
            {
                skill.money = 等级1技能的3级消费;
            }
            else if (skill.learnLevel == 4)
            {
                skill.money = 等级1技能的4级消费;
            }
            else if (skill.learnLevel == 5)
            {
                skill.money = 等级1技能的5级消费;
            }
        }
        else if (skill.level == 2)
        {
            if (skill.learnLevel == 1)
            {
                skill.money = 等级2技能的1级消费;
            }
            else if (skill.learnLevel == 2)
            {
                skill.money = 等级2技能的2级消费;
            }
            else if (skill.learnLevel == 3)
            {
                skill.money = 等级2技能的3级消费;
            }
            else if (skill.learnLevel == 4)
            {
                skill.money = 等级2技能的4级消费;
            }
            else if (skill.learnLevel == 5)
            {
                skill.money = 等级2技能的5级消费;
            }
        }
        else if (skill.level == 3)
        {
            if (skill.learnLevel == 1)
            {
                skill.money = 等级3技能的1级消费;
            }
            else if (skill.learnLevel == 2)
            {
                skill.money = 等级3技能的2级消费;
            }
            else if (skill.learnLevel == 3)
            {
                skill.money = 等级3技能的3级消费;
            }
            else if (skill.learnLevel == 4)
            {
                skill.money = 等级3技能的4级消费;
            }
            else if (skill.learnLevel == 5)
            {
                skill.money = 等级3技能的5级消费;
            }
        }
        else if (skill.level == 4)
        {
            if (skill.learnLevel == 1)
            {
                skill.money = 等级4技能的1级消费;
            }
            else if (skill.learnLevel == 2)
            {
                skill.money = 等级4技能的2级消费;
            }
            else if (skill.learnLevel == 3)
            {
                skill.money = 等级4技能的3级消费;
            }
            else if (skill.learnLevel == 4)
            {
                skill.money = 等级4技能的4级消费;
            }
            else if (skill.learnLevel == 5)
            {
                skill.money = 等级4技能的5级消费;
            }
        }
        // Only the first discount held applies, in the order 讨价 10%, 还价 15%, 折扣 20%, 免税 25%, and
        // the cut is at least 1. So 84 with 讨价 becomes 76, since 8.4 truncates to 8, and 342 with
        // 免税 becomes 257. 5 with 讨价 becomes 4, because 0.5 truncates to 0 and the minimum of 1
        // applies.
        if (share.isHaveSkillsSkill("讨价"))
        {
            skill.money -= Mathf.Max(1, (int)(skill.money * 0.10f));
        }
        else if (share.isHaveSkillsSkill("还价"))
        {
            skill.money -= Mathf.Max(1, (int)(skill.money * 0.15f));
        }
        else if (share.isHaveSkillsSkill("折扣"))
        {
            skill.money -= Mathf.Max(1, (int)(skill.money * 0.20f));
        }
        else if (share.isHaveSkillsSkill("免税"))
        {
            skill.money -= Mathf.Max(1, (int)(skill.money * 0.25f));
        }
        return skill;
    }



    //学习该技能
    public void LearnSkill(BattleHeroSkill skill)
    {
        // Applies a chosen offer to the player's stats. For a skill already held, the stored copy
        // takes the offer's desc, its learnLevel rises by one, and the stat gains only the
        // difference between the new and previous level values. The total thus matches the current
        // level: frc1 = 2 and frc2 = 5 give +2 when first learned and +3 on reaching level 2. A
        // new skill adds its level-1 value, and the offered object itself joins battleSkillList.
        BattleHeroSkill skill1 =
            LifeManager.share.battleSkillList.Find(x => x.name == skill.name);
        if (skill1 != null)
        {
            skill1.desc = skill.desc;
            skill1.learnLevel++;
            
            // The FRC family reads the held copy. The other families read learnLevel from the
            // offer, which getLearnSkill set to the held level plus one, the same value the held
            // copy has after the increment.
            if (skill1.frc1 != 0)
            {
                if (skill1.learnLevel == 1)
                {
                    LifeManager.share.FRC += skill1.frc1;
                }
                else if (skill1.learnLevel == 2)
                {
                    LifeManager.share.FRC += (skill.frc2 - skill.frc1);
                }
                else if (skill1.learnLevel == 3)
                {
                    LifeManager.share.FRC += (skill.frc3 - skill.frc2);
                }
                else if (skill1.learnLevel == 4)
                {
                    LifeManager.share.FRC += (skill.frc4 - skill.frc3);
                }
                else if (skill1.learnLevel == 5)
                {
                    LifeManager.share.FRC += (skill.frc5 - skill.frc4);
                }
            }
            else if (skill.itg1 != 0)
            {
                if (skill.learnLevel == 1)
                {
                    LifeManager.share.ITG += skill.itg1;
                }
                else if (skill.learnLevel == 2)
                {
                    LifeManager.share.ITG += (skill.itg2 - skill.itg1);
                }
                else if (skill.learnLevel == 3)
                {
                    LifeManager.share.ITG += (skill.itg3 - skill.itg2);
                }
                else if (skill.learnLevel == 4)
                {
                    LifeManager.share.ITG += (skill.itg4 - skill.itg3);
                }
                else if (skill.learnLevel == 5)
                {
                    LifeManager.share.ITG += (skill.itg5 - skill.itg4);
                }
            }
            else if (skill.loy1 != 0)
            {
                if (skill.learnLevel == 1)
                {
                    LifeManager.share.LOY += skill.loy1;
                }
                else if (skill.learnLevel == 2)
                {
                    LifeManager.share.LOY += (skill.loy2 - skill.loy1);
                }
                else if (skill.learnLevel == 3)
                {
                    LifeManager.share.LOY += (skill.loy3 - skill.loy2);
                }
                else if (skill.learnLevel == 4)
                {
                    LifeManager.share.LOY += (skill.loy4 - skill.loy3);
                }
                else if (skill.learnLevel == 5)
                {
                    LifeManager.share.LOY += (skill.loy5 - skill.loy4);
                }
            }
            else if (skill.mlt1 != 0)
            {
                if (skill.learnLevel == 1)
                {
                    LifeManager.share.MLT += skill.mlt1;
                }
                else if (skill.learnLevel == 2)
                {
                    LifeManager.share.MLT += (skill.mlt2 - skill.mlt1);
                }
                else if (skill.learnLevel == 3)
                {
                    LifeManager.share.MLT += (skill.mlt3 - skill.mlt2);
                }
                else if (skill.learnLevel == 4)
                {
                    LifeManager.share.MLT += (skill.mlt4 - skill.mlt3);
                }
                else if (skill.learnLevel == 5)
                {
                    LifeManager.share.MLT += (skill.mlt5 - skill.mlt4);
                }
            }
            else if (skill.soldier1 != 0)
            {
                if (skill.learnLevel == 1)
                {
                    LifeManager.share.Soldiers += skill.soldier1;
                }
                else if (skill.learnLevel == 2)
                {
                    LifeManager.share.Soldiers += (skill.soldier2 - skill.soldier1);
                }
                else if (skill.learnLevel == 3)
                {
                    LifeManager.share.Soldiers += (skill.soldier3 - skill.soldier2);
                }
                else if (skill.learnLevel == 4)
                {
                    LifeManager.share.Soldiers += (skill.soldier4 - skill.soldier3);
                }
                else if (skill.learnLevel == 5)
                {
                    LifeManager.share.Soldiers += (skill.soldier5 - skill.soldier4);
                }
            }
            else if (skill.combat1 != 0)
            {
                if (skill.learnLevel == 1)
                {
                    LifeManager.share.Combat += skill.combat1;
                }
                else if (skill.learnLevel == 2)
                {
                    LifeManager.share.Combat += (skill.combat2 - skill.combat1);
                }
                else if (skill.learnLevel == 3)
                {
                    LifeManager.share.Combat += (skill.combat3 - skill.combat2);
                }
                else if (skill.learnLevel == 4)
                {
                    LifeManager.share.Combat += (skill.combat4 - skill.combat3);
                }
                else if (skill.learnLevel == 5)
                {
                    LifeManager.share.Combat += (skill.combat5 - skill.combat4);
                }
            }
        }
        else
        {
            if (skill.frc1 != 0)
            {
                LifeManager.share.FRC += skill.frc1;
            }
            else if (skill.itg1 != 0)
            {
                LifeManager.share.ITG += skill.itg1;
            }
            else if (skill.loy1 != 0)
            {
                LifeManager.share.LOY += skill.loy1;
            }
            else if (skill.mlt1 != 0)
            {
                LifeManager.share.MLT += skill.mlt1;
            }
            else if (skill.soldier1 != 0)
            {
                LifeManager.share.Soldiers += skill.soldier1;
            }
            else if (skill.combat1 != 0)
            {
                LifeManager.share.Combat += skill.combat1;
            }

            // Stored as offered, with the learnLevel, desc and money the offer gave it.
            LifeManager.share.battleSkillList.Add(skill);
        }

        // Fired on both paths, after the stat changes.
        GameEntry.GetComponent<EventComponent>().Fire(this, SkillChangeEventArgs.Create());
    }

    /// <summary>
    /// Matches the skill field of learned skills, not their name. The discount, rate and
    /// conscription bonuses all check through this.
    /// </summary>
    public bool isHaveSkillsSkill(string skillName)
    {
        if (LifeManager.share.battleSkillList.Find(x => x.skill == skillName) != null)
        {
            return true;
        }

        return false;
    }

    #endregion

    #region 征兵

    /// <summary>
    /// 征兵
    /// </summary>
    public void 征兵(int money)
    {
        // Turns money into soldiers. The base yield is 0.3 soldiers per unit of money plus 0.01
        // per MLT point. Percentage bonuses multiply first and flat bonuses add afterwards, so
        // flat bonuses are not scaled; 天下归心 adds 30 more. Example: MLT 20 and 100 money give 50;
        // with 号召民众 that is 52.5, and with 乡勇 as well 57.5, truncated to 57.
        float baseRate = 0.3f;
        float mltRate = LifeManager.share.MLT * 0.01f;
        baseRate += mltRate;
        float numRate = money * baseRate;
        //技能加成
        if (share.isHaveSkillsSkill("号召民众"))
        {
            numRate *= 1.05f;
        }
        if (share.isHaveSkillsSkill("征集乡勇"))
        {
            numRate *= 1.10f;
        }
        if (share.isHaveSkillsSkill("招募义兵"))
        {
            numRate *= 1.15f;
        }
        if (share.isHaveSkillsSkill("号召全国"))
        {
            numRate *= 1.20f;
        }
        if (share.isHaveSkillsSkill("乡勇"))
        {
            numRate += 5;
        }
        if (share.isHaveSkillsSkill("义兵"))
        {
            numRate += 10;
        }
        if (share.isHaveSkillsSkill("勇士"))
        {
            numRate += 15;
        }
        if (share.isHaveSkillsSkill("全国之众"))
        {
            numRate += 20;
        }
        //特技加成
        if (LifeManager.share.talents.Find(x => x.name == "天下归心") != null)
        {
            numRate += 30;
        }
        LifeManager.share.Money -= money;
        LifeManager.share.Soldiers += (int)numRate;
        EventData eventData = new EventData();
        eventData.desc = $"你征集了{(int)numRate}兵力";
        // The result text goes out in the EventData of a PassYearEventArgs.
        GameEntry.GetComponent<EventComponent>().Fire(this,PassYearEventArgs.Create(eventData));
    }
    #endregion
    #region 招兵买马

    //武将单挑
    public void 单挑(BattleHero hero)
    {
        // The rate passed to isHit depends on how far the hero's FRC is above the player's. A
        // difference of 10 or more gives 1, 5 to 9 gives 10 and 1 to 4 gives 30. A difference of 0
        // gives 50, -1 to -4 gives 75, -5 to -9 gives 80 and -10 or less gives 100. The branches
        // cover every integer, so rate is never left at -1. Winning recruits the hero, and losing
        // costs the player 2 FRC.
        int rate = -1;
        int num = hero.frc - LifeManager.share.FRC;
        if (num>=10)
        {
            rate = 1;
        }
        else if (num>=5)
        {
            rate = 10;
        }else if (num>0)
        {
            rate = 30;
        }else if (num==0)
        {
            rate = 50;
        }else if (num<=-10)
        {
            rate = 100;
        }else if (num<=-5)
        {
            rate = 80;
        }else if (num<0)
        {
            rate = 75;
        }
        if (DoSomeThRate.share().isHit(rate))
        {
            EventData eventData = new EventData();
            eventData.desc = $"你与{hero.name}切磋武艺数回合，{hero.name}不敌你的武艺。\n{hero.name}愿意随军听令。";
            GameEntry.GetComponent<EventComponent>().Fire(this,PassYearEventArgs.Create(eventData));
            招募(hero);
        }
        else
        {
            EventData eventData = new EventData();
            eventData.desc = $"你与{hero.name}切磋武艺数回合，你不敌{hero.name}的武艺。\n你在切磋中被{hero.name}所伤。\n(武力-2)";
            LifeManager.share.FRC -= 2;
            GameEntry.GetComponent<EventComponent>().Fire(this,PassYearEventArgs.Create(eventData));
        }
    }
    //武将舌战
    public void 舌战(BattleHero hero)
    {
        // Same table as 单挑 but on ITG, except that a deficit of 1 to 4 gives 60 instead of 75.
        // Here 招募 runs before the win message fires, the reverse of 单挑, and losing costs 2 ITG.
        int rate = -1;
        int num = hero.itg - LifeManager.share.ITG;
        if (num>=10)
        {
            rate = 1;
        }
        else if (num>=5)
        {
            rate = 10;
        }else if (num>0)
        {
            rate = 30;
        }else if (num==0)
        {
            rate = 50;
        }else if (num<=-10)
        {
            rate = 100;
        }else if (num<=-5)
        {
            rate = 80;
        }else if (num<0)
        {
            rate = 60;
        }
        if (DoSomeThRate.share().isHit(rate))
        {
            EventData eventData = new EventData();
            eventData.desc = $"你与{hero.name}辩理论道数个时辰，{hero.name}被你的理论折服。\n{hero.name}愿意随军听令。";
            招募(hero);
            GameEntry.GetComponent<EventComponent>().Fire(this,PassYearEventArgs.Create(eventData));
        }
        else
        {
            EventData eventData = new EventData();
            eventData.desc = $"你与{hero.name}辩理论道数个时辰，你被{hero.name}辩的哑口无言。\n你被{hero.name}的才智镇住了，开始自我怀疑智商问题。\n(智力-2)";
            LifeManager.share.ITG -= 2;
            GameEntry.GetComponent<EventComponent>().Fire(this,PassYearEventArgs.Create(eventData));
        }
    }
    //招募武将
    public void 招募(BattleHero hero)
    {
        // Adds the hero as a 副将 and applies its one-time bonuses. Combat rises by hero level (8,
        // 13 or 20 for levels 1 to 3, nothing for other levels). At most one bonus comes from the
        // skill string, because those checks form a single else-if chain. 属性改变特效事件参数 fires first
        // with argument 4, and GeneralSkillChangeEventArgs fires last, after every stat has
        // changed.
        EventComponent eventComponent = GameEntry.GetComponent<EventComponent>();
            eventComponent.Fire(this,属性改变特效事件参数.Create(4));
        LifeManager.share.General += 1;
        LifeManager.share.副将.Add(hero);
        if (hero.level == 1)
        {
            LifeManager.share.Combat += 8;
        }
        else if (hero.level == 2)
        {
            LifeManager.share.Combat += 13;
        }
        else if (hero.level == 3)
        {
            LifeManager.share.Combat += 20;
        }

        // Bonus steps per stat: Soldiers 5, 15, 25; FRC, ITG, MLT and LOY 5, 10, 25; Combat 5, 15,
        // 25 on top of the level bonus; Money 20, 50, 100. Any other skill string adds nothing.
        if (hero.skill == "随从众多")
        {
            LifeManager.share.Soldiers += 5;
        }else if (hero.skill == "门客如云")
        {
            LifeManager.share.Soldiers += 15;
        }else if (hero.skill == "万众归心")
        {
            LifeManager.share.Soldiers += 25;
        }else if (hero.skill == "匹夫之勇")
        {
            LifeManager.share.FRC += 5;
        }else if (hero.skill == "奋勇当先")
        {
            LifeManager.share.FRC += 10;
        }else if (hero.skill == "肝胆过人")
        {
            LifeManager.share.FRC += 25;
        }else if (hero.skill == "睿智")
        {
            LifeManager.share.ITG += 5;
        }else if (hero.skill == "多谋")
        {
            LifeManager.share.ITG += 10;
        }else if (hero.skill == "竭忠尽智")
        {
            LifeManager.share.ITG += 25;
        }else if (hero.skill == "精练")
        {
            LifeManager.share.Combat += 5;
        }else if (hero.skill == "训兵有方")
        {
            LifeManager.share.Combat += 15;
        }else if (hero.skill == "精锐")
        {
            LifeManager.share.Combat += 25;
        }else if (hero.skill == "号召")
        {
            LifeManager.share.MLT += 5;
        }else if (hero.skill == "熟读兵法")
        {
            LifeManager.share.MLT += 10;
        }else if (hero.skill == "兵王")
        {
            LifeManager.share.MLT += 25;
        }else if (hero.skill == "商贩")
        {
            LifeManager.share.Money += 20;
        }else if (hero.skill == "商贾")
        {
            LifeManager.share.Money += 50;
        }else if (hero.skill == "大商贾")
        {
            LifeManager.share.Money += 100;
        }else if (hero.skill == "孝顺")
        {
            LifeManager.share.LOY += 5;
        }else if (hero.skill == "远近闻名")
        {
            LifeManager.share.LOY += 10;
        }else if (hero.skill == "天下贤士")
        {
            LifeManager.share.LOY += 25;
        }
        
        eventComponent.Fire(this,GeneralSkillChangeEventArgs.Create());
    }
    /// <summary>
    /// 随机获取一个武将
    /// </summary>
    /// <returns></returns>
    public BattleHero 获取招募武将()
    {
        // Takes a random hero out of 副将列表, so each is offered only once. It rolls FRC and ITG
        // independently around the centre for the hero's level. Random.Range with ints excludes
        // the upper bound, so level 2 gives 45 to 54 and level 3 gives 75 to 84. Other levels get
        // 0 for both. The pool must not be empty, or indexing throws.
        Debug.Log(LifeManager.share.副将列表.Count);
        BattleHero battleHero = LifeManager.share.副将列表[Random.Range(0,LifeManager.share.副将列表.Count)];
        LifeManager.share.副将列表.Remove(battleHero);
        int frc = 0, itg = 0;
        if (battleHero.level == 1)
        {
            frc = Random.Range(generalLevel1Num - interval, generalLevel1Num + interval);
            itg = Random.Range(generalLevel1Num - interval, generalLevel1Num + interval);
        }
        else if (battleHero.level == 2)
        {
            frc = Random.Range(generalLevel2Num - interval, generalLevel2Num + interval);
            itg = Random.Range(generalLevel2Num - interval, generalLevel2Num + interval);
        }
        else if (battleHero.level == 3)
        {
            frc = Random.Range(generalLevel3Num - interval, generalLevel3Num + interval);
            itg = Random.Range(generalLevel3Num - interval, generalLevel3Num + interval);
        }

        // These writes change the removed pool object itself, which is also the returned hero.
        battleHero.frc = frc;
        battleHero.itg = itg;
        return battleHero;
    }

    /// <summary>
    /// True when any recruited 副将 has exactly this skill string.
    /// </summary>
    public bool 判断副将是否拥有该特技(string skillName)
    {
        if (LifeManager.share.副将.Find(x => x.skill == skillName) != null)
        {
            return true;
        }

        return false;
    }
    #endregion
    #region 装备神料

    /// <summary>
    /// 炼制丹药成功
    /// </summary>
    /// <returns></returns>
    public Equipment 炼制丹药成功()
    {
        // Draws only from the level-4 bucket filtered to secType "丹药". An empty match throws on
        // indexing.
        List<Equipment> findRareEquipment = equipmentLvl4Data.FindAll(x => x.secType == "丹药");
        return findRareEquipment[Random.Range(0, findRareEquipment.Count)];
    }
    /// <summary>
    /// 切磋获得稀有装备
    /// </summary>
    public void 发现稀有物品()
    {
        // Picks any level-4 catalog item and hands it to a new TreatureGetWindow after the window
        // is shown and centred.
        Equipment resultEquipment = equipmentLvl4Data[Random.Range(0, equipmentLvl4Data.Count)];
        TreatureGetWindow treatureGetWindow = new TreatureGetWindow();
        treatureGetWindow.Show();
        treatureGetWindow.Center();
        treatureGetWindow.setInfo(resultEquipment);
    }

    #endregion

    #region 服用丹药

    /// <summary>
    /// Offline minutes from OfflineTimeManager, counted in whole 30-minute units by integer
    /// division, so 95 minutes give 3.
    /// </summary>
    public int 获取离线的时辰()
    {
        int offLineTime = OfflineTimeManager.Instance.GetOfflineTimeToInt(TimeType.Minute);
        return offLineTime / 30;
    }
    /// <summary>
    /// 使用丹药
    /// </summary>
    /// <param name="equipment"></param>
    /// <param name="hero"></param>
    public void 服用丹药(Equipment equipment,HeroData hero)
    {
        // Consumes the item first, removing one stored entry with that name. Then one saved stat
        // of the hero rises by 1, chosen by the item's name; any other name is still consumed but
        // changes no stat. Each stat write loads and saves "Heroes" on its own, and the event
        // fires after both writes.
        removeEquipment(equipment);
        if (equipment.name == "青鸾丹")
        {
            saveHeroITG(hero.num,1);
        }else if (equipment.name == "天龙丹")
        {
            saveHeroMLT(hero.num,1);
        }else if (equipment.name == "彩凤丹")
        {
            saveHeroLOY(hero.num,1);
        }else if (equipment.name == "玄猿丹")
        {
            saveHeroFRC(hero.num,1);
        }
        GameEntry.GetComponent<EventComponent>().Fire(this,服用丹药事件.Create());
    }

    #endregion

    #region 战利品

    /// <summary>
    /// Rolls a loot entry from the saved "Bootys" list. The first held skill among 制药, 练丹, 配药师 and
    /// 炼丹师 sets a chance of 3, 5, 7 or 9, otherwise -1. On a hit, the first entry with Danyao 1 is
    /// returned, which is null if there is none. Otherwise the requested level maps to a loot
    /// level. Level 1 gives 3 on a 10 roll, else 2 on a 30 roll, else 1. Level 2 gives 3 on a 30
    /// roll, else 1; level 3 always gives 3; any other gives 1.
    /// </summary>
    public BootyData 获取战利品(int level)
    {
        List<BootyData> bootys = ES3.Load<List<BootyData>>("Bootys");
        int danyaoRate = -1;
        if (share.isHaveSkillsSkill("制药"))
        {
            danyaoRate = 3;
        }else if (share.isHaveSkillsSkill("练丹"))
        {
            danyaoRate = 5;
        }else if (share.isHaveSkillsSkill("配药师"))
        {
            danyaoRate = 7;
        }else if (share.isHaveSkillsSkill("炼丹师"))
        {
            danyaoRate = 9;
        }

        if (DoSomeThRate.share().isHit(danyaoRate))
        {
            return bootys.Find(x => x.Danyao == 1);
        }
        int finalLevel = 1;
        if (level == 1)
        {
            if (DoSomeThRate.share().isHit(10))
            {
                finalLevel = 3;
            }
            else if(DoSomeThRate.share().isHit(30))
            {
                finalLevel = 2;
            }
        }else if (level == 2)
        {
            if (DoSomeThRate.share().isHit(30))
            {
                finalLevel = 3;
            }
        }else if (level == 3)
        {
            finalLevel = 3;
        }

        // Uniform pick among entries of the final level. The table must hold at least one entry
        // per level that can be chosen, or indexing throws.
        List<BootyData> finalBootys = bootys.FindAll(x => x.level == finalLevel);
        
        return finalBootys[Random.Range(0, finalBootys.Count)];
    }
    #endregion
}
