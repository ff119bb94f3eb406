/*
 * Runs the life simulation for one hero as a scene-persistent singleton: it holds the stats,
 * equipment, skills and the history of events that have already happened. startAge is the step
 * function. Each call first handles one pending item: a queued UI event, unfinished battle info, a
 * pending enemy, or a learn, draft or recruit prompt. If none is pending, it advances the season,
 * applies one age-specific hero event or one random event for the age band, and grows the age.
 * Results reach the UI only through EventComponent events such as PassYearEventArgs and
 * RefreshStatusEvent. loadAllData must finish its coroutines first, so the age-band pools exist
 * before startAge draws from them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Linq;
using System;
using UnityEngine.Events;
using UnityGameFramework.Runtime;
using System.Collections;
using GameFramework.Event;
using Newtonsoft.Json;
using UnityEngine.Networking;

public class LifeManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this once, to the first instance that wakes. Any later instance destroys its own
    /// GameObject, so other classes always reach the surviving instance through this property.
    /// </summary>
    public static LifeManager share
    {
        get;
        private set;
    }
    /// <summary>
    /// startAge keeps opening an EventRunWindow for this info while its 描述 is non-empty and its 类型
    /// is not 胜利. This class never changes it after construction.
    /// </summary>
    public 战斗信息 存储的战斗信息 = new 战斗信息();

    /// <summary>
    /// History of applied events, used to stop repeats. Hero events are matched by desc and random
    /// events by num. reloadLife replaces it with an empty list.
    /// </summary>
    public List<EventData> eventDatas;

    public List<List<EventData>> heroEventList;

    public HeroData heroData;

    /// <summary>
    /// Rebuilt on every startAge as a filtered copy of currentHeroEvents, so removing entries here
    /// never shrinks currentHeroEvents.
    /// </summary>
    public List<EventData> ageHeroEvent;

    public string deathReason = "";

    /// <summary>
    /// 武器
    /// </summary>
    public Equipment weapon = new Equipment();

    /// <summary>
    /// 兵书
    /// </summary>
    public Equipment book = new Equipment();

    /// <summary>
    /// 特珍
    /// </summary>
    public Equipment treasure = new Equipment();

    private EventComponent eventComponent;

    public List<FacilityData> facActionList;

    /// <summary>
    /// While true, startAge returns at once and the simulation stalls. This class only reads the
    /// flag.
    /// </summary>
    public bool 有分支没有选择;

    private List<string> tempEvents;

    private List<string> tempHeroEvents;

    /// <summary>
    /// Holds "" until seasons start, then "无" for one step after the grown-up notice, then cycles
    /// 春→夏→秋→冬→春.
    /// </summary>
    public string 季节 = "";

    /// <summary>
    /// Below this age each startAge call adds a full year. From this age on, a year passes only
    /// when the season turns to 春, so four calls make one year.
    /// </summary>
    public int 开始四季的年龄 = 19;

    private bool 学习计谋触发;

    private bool 征兵技能触发;

    private bool 招募武将触发;

    private bool 是否炼制丹药;

    private bool 是否寻获物品;

    private float tickTime = 1f;

    private float spaceTime = 1f;

    /// <summary>
    /// Counts calls to 检查能否学习技能. A learn-strategy prompt is raised when this count equals 学习技能的基数.
    /// </summary>
    private int 学习技能的计数;

    private int 学习技能的基数 = 10;

    private int 学习技能的系数 = 7;

    private int statusLvlUpBaseValue = 5;

    /// <summary>
    /// 存储的事件，用于在战斗后继续产生事件，保证流程完整
    /// </summary>
    private List<EventData> 存储的事件 = new List<EventData>();

    public string 文件路径 = Application.streamingAssetsPath;

    public List<BattleHeroSkill> battleSkillList = new List<BattleHeroSkill>();

    public List<BattleHeroSkill> heroUsedSkills = new List<BattleHeroSkill>();

    public List<BattleHero> 副将列表 = new List<BattleHero>();

    public List<Talent> talents = new List<Talent>();

    public List<BattleHero> 副将 = new List<BattleHero>();

    /// <summary>
    /// 幼年随机事件json列表
    /// </summary>
    private List<EventData> babyHoodEventList;

    /// <summary>
    /// 童年随机事件json列表
    /// </summary>
    private List<EventData> childHoodEventList;

    /// <summary>
    /// 少年随机事件json列表
    /// </summary>
    private List<EventData> juvenileEventList;

    /// <summary>
    /// 青年随机事件json列表
    /// </summary>
    private List<EventData> adultEventList;

    /// <summary>
    /// 中年随机事件json列表
    /// </summary>
    private List<EventData> middleAgeEventList;

    /// <summary>
    /// 老年随机事件json列表
    /// </summary>
    private List<EventData> elderlyEventList;

    /// <summary>
    /// 整个事件列表
    /// </summary>
    private List<EventData> allEventList;

    public List<Position> JunPositions;

    public List<Position> WuPositions;

    public List<Position> WenPositions;

    /// <summary>
    /// Pool of hero-specific events. For these entries tips holds the age, as a string, at which
    /// the event may fire.
    /// </summary>
    public List<EventData> currentHeroEvents;

    public int achNum;

    public int LIF;

    private int frc;

    private int itg;

    private int loy;

    private int mlt;

    public int AGE;

    public List<string> TLTs;

    public List<string> EQPs;

    #region 数据
    private int money;

    private int combat;

    private int soldiers;

    private int general;

    public int armyAttack;

    public int draftNumber;

    /// <summary>
    /// All eight stat properties work the same way: negative results are clamped to 0 and every set
    /// fires RefreshStatusEvent. They need eventComponent from Start, so setting them earlier
    /// fails. Example: FRC is 3 and FRCChange is -5, so FRC becomes 0, not -2.
    /// </summary>
    public int FRC
    {
        get => frc;
        set
        {
            frc = Math.Max(0, value);
            eventComponent.Fire(this, RefreshStatusEvent.Create());
        }
    }
    public int ITG
    {
        get => itg;
        set
        {
            itg = Math.Max(0, value);
            eventComponent.Fire(this, RefreshStatusEvent.Create());
        }
    }
    public int LOY
    {
        get => loy;
        set
        {
            loy = Math.Max(0, value);
            eventComponent.Fire(this, RefreshStatusEvent.Create());
        }
    }
    public int MLT
    {
        get => mlt;
        set
        {
            mlt = Math.Max(0, value);
            eventComponent.Fire(this, RefreshStatusEvent.Create());
        }
    }
    public int Money
    {
        get => money;
        set
        {
            money = Math.Max(0, value);
            eventComponent.Fire(this, RefreshStatusEvent.Create());
        }
    }
    public int Combat
    {
        get => combat;
        set
        {
            combat = Math.Max(0, value);
            eventComponent.Fire(this, RefreshStatusEvent.Create());
        }
    }
    public int Soldiers
    {
        get => soldiers;
        set
        {
            soldiers = Math.Max(0, value);
            eventComponent.Fire(this, RefreshStatusEvent.Create());
        }
    }
    public int General
    {
        get => general;
        set
        {
            general = Math.Max(0, value);
            eventComponent.Fire(this, RefreshStatusEvent.Create());
        }
    }
    #endregion

    public int 武器的战败撤退概率;
    public int 装备的死亡功勋数;
    public int 装备的暴击概率;
    public int 装备的闪避概率;
    public int 装备的初始钱粮;

    /// <summary>
    /// Only the first instance initialises the lists and survives scene loads. The singleton check
    /// must run in Awake, before any Start, so duplicates are gone before they subscribe to events.
    /// </summary>
    private void Awake()
    {
        if (share == null)
        {
            share = this;
            DontDestroyOnLoad(gameObject);
            EQPs = new List<string>();
            TLTs = new List<string>();
            currentHeroEvents = new List<EventData>();
            AGE = 0;
            babyHoodEventList = new List<EventData>();
            childHoodEventList = new List<EventData>();
            juvenileEventList = new List<EventData>();
            adultEventList = new List<EventData>();
            middleAgeEventList = new List<EventData>();
            elderlyEventList = new List<EventData>();
            allEventList = new List<EventData>();
            heroEventList = new List<List<EventData>>();
            facActionList = new List<FacilityData>();
            eventDatas = new List<EventData>();
            ageHeroEvent = new List<EventData>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
        // Subscribes both UI handlers. Without this, queued page actions never reach 存储的事件, and
        // every stat setter has no EventComponent to fire on.
        eventComponent = GameEntry.GetComponent<EventComponent>();
        eventComponent.Subscribe(SendActionEventArgs.EventId, 处理从页面发送过来的事件);
        eventComponent.Subscribe(SendActionWithShowEventArgs.EventId, 处理从页面发送过来的事件并且显示);
    }

    /// <summary>
    /// Queues the page's event without advancing. A later startAge call consumes it, one per call
    /// in arrival order.
    /// </summary>
    private void 处理从页面发送过来的事件(object sender, GameEventArgs e)
    {
        EventData eventData = (e as SendActionEventArgs).events;
        存储的事件.Add(eventData);
    }

    private void 处理从页面发送过来的事件并且显示(object sender, GameEventArgs e)
    {
        EventData eventData = (e as SendActionEventArgs).events;
        存储的事件.Add(eventData);
        startAge();
    }

    /// <summary>
    /// Applies a queued event's deltas the same way random events are applied, but without the stat
    /// effect indicators and without setting a season before PassYearEventArgs is fired.
    /// </summary>
    private void 处理存储的事件(EventData eventData)
    {
        FRC += eventData.FRCChange;
        ITG += eventData.ITGChange;
        LOY += eventData.LOYChange;
        MLT += eventData.MLTChange;
        Money += eventData.钱粮Change;
        Soldiers += eventData.兵马Change;
        Combat += eventData.战力Change;
        General += eventData.将领Change;

        LIF += eventData.lifeChange;
        achNum += eventData.ach;
        eventDatas.Add(eventData);
        eventComponent.Fire(this, PassYearEventArgs.Create(eventData));
    }

    /// <summary>
    /// Resets for a new life. It writes through the stat properties, so eight RefreshStatusEvents
    /// fire. It also restores the skill-learning schedule to base 10 and step 7, and clears the
    /// enemies queued in BattleManager.
    /// </summary>
    public void reloadLife()
    {
        LIF = 0;
        AGE = 0;
        achNum = 0;
        FRC = 0;
        ITG = 0;
        MLT = 0;
        LOY = 0;
        Money = 0;
        Combat = 0;
        Soldiers = 0;
        General = 0;
        TLTs = new List<string>();
        weapon = new Equipment();
        book = new Equipment();
        treasure = new Equipment();
        facActionList = new List<FacilityData>();
        battleSkillList = new List<BattleHeroSkill>();
        BattleManager.share.fightBattleEnemy = new List<BattleHero>();
        学习技能的基数 = 10;
        学习技能的系数 = 7;
        学习技能的计数 = 0;
        talents = new List<Talent>();
        副将 = new List<BattleHero>();
        武器的战败撤退概率 = 0;
        装备的初始钱粮 = 0;
        装备的暴击概率 = 0;
        装备的死亡功勋数 = 0;
        装备的闪避概率 = 0;
        PeopleManager.share.显示幼年();
        学习计谋触发 = false;
        征兵技能触发 = false;
        招募武将触发 = false;
        是否炼制丹药 = false;
        是否寻获物品 = false;
        eventDatas = new List<EventData>();
        季节 = "";
    }



    /// <summary>
    /// Looks the number up in the hero pool or the combined pool and returns a clone, so callers
    /// can change it without touching the pool. If nothing matches, a blank EventData is returned
    /// instead of null.
    /// </summary>
    public EventData dealWithEvent(string eventNum, bool isHero)
    {
        EventData result = new EventData();
        if (isHero)
        {
            foreach (EventData next in currentHeroEvents)
            {
                if (next.num == eventNum)
                {
                    result = (next.Clone() as EventData);
                    result.英雄事件 = true;
                    break;
                }
            }
        }
        else
        {
            foreach (EventData next2 in allEventList)
            {
                if (next2.num == eventNum)
                {
                    result = (next2.Clone() as EventData);
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Advances the life by one step. Each call handles at most one of the pending items below and
    /// then returns; the season, event and age logic runs only when none of them is pending.
    /// </summary>
    public void startAge()
    {
        // A negative LIF ends the life, so further calls do nothing.
        if (LIF < 0)
        {
            return;
        }
        if (有分支没有选择)
        {
            return;
        }
        // The first call at age 19 or later while the season is still "" only fires the grown-up
        // notice and sets 季节 to 无. It does not advance the age, and the next call starts the
        // seasons.
        if (开始四季的年龄 <= AGE && 季节 == "")
        {
            EventData eventData = new EventData();
            eventData.desc = "你已经长大，感觉时间过的很慢";
            eventData.tips = "1";
            eventComponent.Fire(this, PassYearEventArgs.Create(eventData));
            季节 = "无";
            return;
        }
        // Picks the portrait by age: 0–12 uses 幼年, 13–26 青年, 27–50 中年, and above 50 老年.
        if (AGE > 12 && AGE <= 26)
        {
            PeopleManager.share.显示青年();
        }
        else if (AGE > 26 && AGE <= 50)
        {
            PeopleManager.share.显示中年();
        }
        else if (AGE > 50)
        {
            PeopleManager.share.显示老年();
        }
        else
        {
            PeopleManager.share.显示幼年();
        }
        // Queued page events take priority. One is applied per call in arrival order, and the call
        // ends there.
        if (存储的事件.Count > 0)
        {
            EventData eventData2 = 存储的事件.First();
            处理存储的事件(eventData2);
            存储的事件.Remove(eventData2);
            return;
        }
        // An unfinished battle blocks the year. The window reopens on every call until 存储的战斗信息
        // changes.
        if (存储的战斗信息.描述 != "" && 存储的战斗信息.类型 != "胜利")
        {
            EventRunWindow eventRunWindow = new EventRunWindow();
            eventRunWindow.Show();
            eventRunWindow.Center();
            eventRunWindow.setHeroInfo(存储的战斗信息);
            return;
        }
        // Pending enemies are taken from the end of the list, last added first, and each one uses
        // up a call.
        if (BattleManager.share.fightBattleEnemy.Count > 0)
        {
            BattleHero battleHero = BattleManager.share.fightBattleEnemy[BattleManager.share.fightBattleEnemy.Count - 1];
            BattleManager.share.fightBattleEnemy.RemoveAt(BattleManager.share.fightBattleEnemy.Count - 1);
            EventShowWindow eventShowWindow = new EventShowWindow();
            eventShowWindow.Show();
            eventShowWindow.Center();
            eventShowWindow.setBattleInfo(battleHero);
            return;
        }
        // Each flag is cleared before its prompt shows, so every trigger shows exactly once. They
        // are checked in this order: learn, draft, recruit.
        if (学习计谋触发)
        {
            学习计谋触发 = false;
            EventData eventData2 = new EventData();
            eventData2.season = "";
            eventData2.desc = "你的悟性大增，是否研习经纶";
            eventData2.branch = "choice?学习-1;不学习-1";
            eventComponent.Fire(this, PassYearEventArgs.Create(eventData2));
            return;
        }
        if (征兵技能触发)
        {
            征兵技能触发 = false;
            EventShowWindow eventShowWindow2 = new EventShowWindow();
            eventShowWindow2.Show();
            eventShowWindow2.Center();
            eventShowWindow2.显示征兵信息();
            return;
        }
        if (招募武将触发)
        {
            招募武将触发 = false;
            BattleHero hero = HeroManager.share.获取招募武将();
            EventShowWindow eventShowWindow3 = new EventShowWindow();
            eventShowWindow3.Show();
            eventShowWindow3.Center();
            eventShowWindow3.显示招募的武将(hero);
            return;
        }
        // The yearly checks run before the season advances, so they see the season of the previous
        // step.
        每年的辅助事件获取();
        // From 无 the season goes to 春, so the very next call also adds a year. Example: at age 19
        // the season moves 无→春 and AGE becomes 20.
        if (季节 == "无")
        {
            季节 = "春";
        }
        else if (季节 == "春")
        {
            季节 = "夏";
        }
        else if (季节 == "夏")
        {
            季节 = "秋";
        }
        else if (季节 == "秋")
        {
            季节 = "冬";
        }
        else if (季节 == "冬")
        {
            季节 = "春";
        }
        // Takes the hero events tagged with the current age, matched by comparing tips with AGE as
        // a string.
        ageHeroEvent = currentHeroEvents.FindAll(x => x.tips == AGE.ToString());
        bool 已触发英雄事件 = false;
        // Keeps drawing until one hero event applies or the candidates run out. Events already in
        // the history (same desc) are removed with every duplicate of that desc, and the draw is
        // repeated.
        while (ageHeroEvent.Count > 0)
        {
            // checkEvent removes entries that fail their condition from ageHeroEvent itself. If it
            // empties the list, it returns a blank event, and the Count check on the next line
            // then throws that result away.
            var eventData2 = checkEvent(ageHeroEvent).Clone() as EventData;
            if (ageHeroEvent.Count == 0 || eventDatas.Find(x => x.desc == eventData2.desc) != null)
            {
                ageHeroEvent.RemoveAll(x => x.desc == eventData2.desc);
            }
            else
            {
                FRC += eventData2.FRCChange;
                ITG += eventData2.ITGChange;
                LOY += eventData2.LOYChange;
                MLT += eventData2.MLTChange;
                Money += eventData2.钱粮Change;
                Soldiers += eventData2.兵马Change;
                Combat += eventData2.战力Change;
                General += eventData2.将领Change;
                LIF += eventData2.lifeChange;
                achNum += eventData2.ach;
                // A gain-effect index is fired only for positive deltas. Indexes 0–7 are FRC, ITG,
                // LOY, MLT, 钱粮, 战力, 兵马, 将领; note that 战力 is 5 and 兵马 is 6.
                if (eventData2.FRCChange > 0)
                {
                    eventComponent.Fire(this, 属性改变特效事件参数.Create(0));
                }
                if (eventData2.ITGChange > 0)
                {
                    eventComponent.Fire(this, 属性改变特效事件参数.Create(1));
                }
                if (eventData2.LOYChange > 0)
                {
                    eventComponent.Fire(this, 属性改变特效事件参数.Create(2));
                }
                if (eventData2.MLTChange > 0)
                {
                    eventComponent.Fire(this, 属性改变特效事件参数.Create(3));
                }
                if (eventData2.钱粮Change > 0)
                {
                    eventComponent.Fire(this, 属性改变特效事件参数.Create(4));
                }
                if (eventData2.战力Change > 0)
                {
                    eventComponent.Fire(this, 属性改变特效事件参数.Create(5));
                }
                if (eventData2.兵马Change > 0)
                {
                    eventComponent.Fire(this, 属性改变特效事件参数.Create(6));
                }
                if (eventData2.将领Change > 0)
                {
                    eventComponent.Fire(this, 属性改变特效事件参数.Create(7));
                }
                // The season is set after the event is added to the history. It is the same
                // object, so the stored entry carries the season too.
                eventData2.英雄事件 = true;
                eventDatas.Add(eventData2);
                eventData2.season = 季节;
                eventComponent.Fire(this, PassYearEventArgs.Create(eventData2));
                已触发英雄事件 = true;
                break;
            }
        }
        if (!已触发英雄事件)
        {
            var list = new List<EventData>();
            // Picks the random pool by age: ≤5 幼年, ≤10 童年, ≤18 少年, ≤30 青年, ≤50 中年, ≤100 老年. Above
            // 100 the list stays empty.
            if (AGE <= 5)
            {
                list = babyHoodEventList;
            }
            else if (AGE <= 10)
            {
                list = childHoodEventList;
            }
            else if (AGE <= 18)
            {
                list = juvenileEventList;
            }
            else if (AGE <= 30)
            {
                list = adultEventList;
            }
            else if (AGE <= 50)
            {
                list = middleAgeEventList;
            }
            else if (AGE <= 100)
            {
                list = elderlyEventList;
            }
            // Draws at most 10000 times. A draw is accepted if tips is not "1", its condition
            // holds and its num is not yet in the history. If no draw passes, the last one drawn
            // is used anyway.
            int num = 0;
            EventData tempEvent;
            do
            {
                num++;
                tempEvent = list[UnityEngine.Random.Range(0, list.Count)];
                if (tempEvent.tips != "1" && tempEvent.checkCondition() && eventDatas.Find(x => x.num == tempEvent.num) == null)
                {
                    break;
                }
            }
            while (num <= 9999);
            var eventData = tempEvent.Clone() as EventData;
            FRC += eventData.FRCChange;
            ITG += eventData.ITGChange;
            LOY += eventData.LOYChange;
            MLT += eventData.MLTChange;
            LIF += eventData.lifeChange;
            Money += eventData.钱粮Change;
            Soldiers += eventData.兵马Change;
            Combat += eventData.战力Change;
            General += eventData.将领Change;
            // The achievement count goes up by chance for random events. Their ach field is not
            // added, unlike hero and queued events.
            if (DoSomeThRate.share().isHit(50))
            {
                achNum++;
            }
            if (eventData.FRCChange > 0)
            {
                eventComponent.Fire(this, 属性改变特效事件参数.Create(0));
            }
            if (eventData.ITGChange > 0)
            {
                eventComponent.Fire(this, 属性改变特效事件参数.Create(1));
            }
            if (eventData.LOYChange > 0)
            {
                eventComponent.Fire(this, 属性改变特效事件参数.Create(2));
            }
            if (eventData.MLTChange > 0)
            {
                eventComponent.Fire(this, 属性改变特效事件参数.Create(3));
            }
            if (eventData.钱粮Change > 0)
            {
                eventComponent.Fire(this, 属性改变特效事件参数.Create(4));
            }
            if (eventData.战力Change > 0)
            {
                eventComponent.Fire(this, 属性改变特效事件参数.Create(5));
            }
            if (eventData.兵马Change > 0)
            {
                eventComponent.Fire(this, 属性改变特效事件参数.Create(6));
            }
            if (eventData.将领Change > 0)
            {
                eventComponent.Fire(this, 属性改变特效事件参数.Create(7));
            }
            // Events with item "1" are left out of the history, so the num check above lets them
            // repeat.
            if (eventData.item != "1")
            {
                eventDatas.Add(eventData);
            }
            eventData.season = 季节;
            eventComponent.Fire(this, PassYearEventArgs.Create(eventData));
        }
        // Money is added on every step, so from age 19 this happens four times a year, once per
        // season.
        每年增加钱粮();
        // Below the season age, each call is a full year. After that, AGE and heroData.age rise
        // only on the step that turns the season to 春.
        if (开始四季的年龄 > AGE)
        {
            AGE++;
            heroData.age++;
            return;
        }
        if (季节 == "春")
        {
            AGE++;
            heroData.age++;
            return;
        }
    }

    /// <summary>
    /// Draws random entries until one passes checkCondition. Each entry that fails is removed from
    /// the list the caller passed in. The result is a clone of the match, or a blank EventData once
    /// the list is empty, so callers must also check the list's Count.
    /// </summary>
    private EventData checkEvent(List<EventData> eventDatas)
    {
        bool flag = true;
        EventData eventData = new EventData();
        while (flag)
        {
            if (eventDatas.Count == 0)
            {
                flag = false;
                break;
            }
            int index = UnityEngine.Random.Range(0, eventDatas.Count);
            eventData = (eventDatas[index].Clone() as EventData);
            if (eventData.checkCondition())
            {
                flag = false;
            }
            else
            {
                eventDatas.RemoveAt(index);
            }
        }
        return eventData;
    }

    /// <summary>
    /// Income is LOY × 0.2 + 5, cut down to a whole number. Example: LOY 23 gives 9.6, so 9 is
    /// added. The 钱粮 effect fires even though the amount is always at least 5.
    /// </summary>
    private void 每年增加钱粮()
    {
        float num = LOY * 0.2f + 5f;
        Money += (int)num;
        eventComponent.Fire(this, 属性改变特效事件参数.Create(4));
    }

    /// <summary>
    /// The chance starts at -1 and becomes 4 with the 练丹制药 skill, then goes to isHit. Only the
    /// 是否炼制丹药 flag is set here.
    /// </summary>
    public void 炼制丹药()
    {
        int num = -1;
        if (HeroManager.share.isHaveSkillsSkill("练丹制药"))
        {
            num += 5;
        }
        if (DoSomeThRate.share().isHit(num))
        {
            是否炼制丹药 = true;
        }
    }

    public void 发现稀有物品()
    {
        if (DoSomeThRate.share().isHit(1))
        {
            HeroManager.share.发现稀有物品();
        }
    }

    /// <summary>
    /// Runs once per step, before the season changes.
    /// </summary>
    private void 每年的辅助事件获取()
    {
        检查能否学习技能();
        检查能否征兵();
        检查能否招募武将();
    }

    /// <summary>
    /// The counter goes up once per call. On the first call the 天妒 talent moves the first trigger
    /// to 8, or else 卧龙 moves it to 6. Because the counter also takes an extra step after each
    /// trigger, later triggers come 6 calls apart, not 7. Example with base 10: triggers on calls
    /// 10, 16, 22.
    /// </summary>
    private void 检查能否学习技能()
    {
        学习技能的计数++;
        if (学习技能的计数 == 1 && LifeManager.share.talents.Find(x => x.name == "天妒") != null)
        {
            学习技能的基数 = 8;
        }
        else if (学习技能的计数 == 1 && LifeManager.share.talents.Find(x => x.name == "卧龙") != null)
        {
            学习技能的基数 = 6;
        }
        if (学习技能的计数 == 学习技能的基数)
        {
            学习计谋触发 = true;
            学习技能的基数 += 学习技能的系数;
            学习技能的计数++;
        }
    }

    /// <summary>
    /// Requires an age that is a nonzero multiple of 10 and the season 春, as it stood before this
    /// step's advance.
    /// </summary>
    private void 检查能否征兵()
    {
        if (AGE % 10 == 0 && AGE != 0 && 季节 == "春")
        {
            征兵技能触发 = true;
        }
    }

    /// <summary>
    /// Only from age 21. The base chance is 2 + LOY/3 up to LOY 20, then 6 + LOY/10. Example: LOY
    /// 15 gives 7, LOY 40 gives 10. Bonuses from deputies' special skills and from the hero's own
    /// skills are added on top.
    /// </summary>
    private void 检查能否招募武将()
    {
        if (AGE <= 20)
        {
            return;
        }
        float num = 2f;
        if (LOY <= 20)
        {
            num += LOY / 3f;
        }
        else
        {
            num = 6f + LOY / 10f;
        }
        if (HeroManager.share.判断副将是否拥有该特技("眼力"))
        {
            num += 1.5f;
        }
        if (HeroManager.share.判断副将是否拥有该特技("推贤"))
        {
            num += 2.5f;
        }
        if (HeroManager.share.判断副将是否拥有该特技("举士"))
        {
            num += 3.5f;
        }
        if (HeroManager.share.isHaveSkillsSkill("眼力"))
        {
            num += 1.5f;
        }
        if (HeroManager.share.isHaveSkillsSkill("推贤"))
        {
            num += 2.5f;
        }
        if (HeroManager.share.isHaveSkillsSkill("举士"))
        {
            num += 3.5f;
        }
        if (HeroManager.share.isHaveSkillsSkill("善任"))
        {
            num += 4.5f;
        }
        if (DoSomeThRate.share().isHit(num))
        {
            List<BattleHero> list = LifeManager.share.副将列表;
            Debug.Log(LifeManager.share.副将列表.Count);
            // A hit with no candidates in 副将列表 clears the flag, so startAge never asks HeroManager
            // for a recruit from an empty list.
            if (list.Count == 0)
            {
                招募武将触发 = false;
                return;
            }
            招募武将触发 = true;
        }
    }

    /// <summary>
    /// Random.Range(0, 101) with int arguments gives 0–100 inclusive, so the chance is (hitNum +
    /// 1)/101. Example: 50 hits 51 times in 101.
    /// </summary>
    public bool isBullsEye(int hitNum)
    {
        return UnityEngine.Random.Range(0, 101) <= hitNum;
    }

    /// <summary>
    /// Still an integer draw from 0–100, only compared with a float. Example: 2.5 hits on 0, 1 and
    /// 2, a chance of 3/101.
    /// </summary>
    public bool isBullsEye(float hitNum)
    {
        return UnityEngine.Random.Range(0, 101) <= hitNum;
    }

    /// <summary>
    /// Handles only the first slot that has a num, in the order weapon, book, treasure, then
    /// returns. The entry is removed from the list loaded from ES3 under that slot's key:
    /// Equipment, House or Treasure.
    /// </summary>
    public void clearWeapon()
    {
        if (weapon.num != "")
        {
            List<Equipment> list = ES3.Load<List<Equipment>>("Equipment");
            Equipment equipment = new Equipment();
            foreach (Equipment next in list)
            {
                if (next.num == weapon.num)
                {
                    equipment = next;
                    break;
                }
            }
            list.Remove(equipment);
            return;
        }
        if (book.num != "")
        {
            List<Equipment> list2 = ES3.Load<List<Equipment>>("House");
            Equipment equipment2 = new Equipment();
            foreach (Equipment next2 in list2)
            {
                if (next2.num == book.num)
                {
                    equipment2 = next2;
                    break;
                }
            }
            list2.Remove(equipment2);
            return;
        }
        if (treasure.num != "")
        {
            List<Equipment> list3 = ES3.Load<List<Equipment>>("Treasure");
            Equipment equipment3 = new Equipment();
            foreach (Equipment next3 in list3)
            {
                if (next3.num == treasure.num)
                {
                    equipment3 = next3;
                    break;
                }
            }
            list3.Remove(equipment3);
        }
    }

    public void showInfo(string info)
    {
        TipsWindow tipsWindow = new TipsWindow();
        tipsWindow.Show();
        tipsWindow.Center();
        tipsWindow.setInfo(info);
    }

    /// <summary>
    /// Returns true if any learned battle skill has type 必杀技. The loop still checks every entry,
    /// but the result is the same.
    /// </summary>
    public bool isHaveFightSkills()
    {
        bool result = false;
        foreach (BattleHeroSkill next in battleSkillList)
        {
            if (next.type == "必杀技")
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// All loads run as parallel coroutines, so allEventList fills in the order they complete, not
    /// the order they are started. startAge must not run before the age-band pools have arrived.
    /// </summary>
    public void loadAllData()
    {
        StartCoroutine(HeroManager.share.initHeroData());
        StartCoroutine(loadBabyhoodEvent());
        StartCoroutine(loadChildhoodEvent());
        StartCoroutine(loadJuvenileEvent());
        StartCoroutine(loadAdultEvent());
        StartCoroutine(loadMiddleAgedEvent());
        StartCoroutine(loadElderlyEvent());
        StartCoroutine(TalentManager.share.loadTalent());
        StartCoroutine(HeroManager.share.initEquipmentData());
        StartCoroutine(HeroManager.share.initCodeData());
        StartCoroutine(HeroManager.share.initBootyData());
        BattleManager.share.loadAllBattleData();
    }

    /// <summary>
    /// Loads from streaming assets through UnityWebRequest, not File IO, so the same code can read
    /// assets packed inside an archive on some platforms.
    /// </summary>
    public IEnumerator ReadOutTxt<T>(string fileName)
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, fileName + ".json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonConvert.DeserializeObject<T>(www.downloadHandler.text);
        }
        www.Dispose();
    }

    private IEnumerator loadBabyhoodEvent()
    {
        // The band list is reset before the request. On a failed request it stays empty, and the
        // error is only logged.
        babyHoodEventList = new List<EventData>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "younian.json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<EventData> list = JsonConvert.DeserializeObject<List<EventData>>(www.downloadHandler.text);
            babyHoodEventList = list;
            foreach (EventData item in list)
            {
                // Every loader adds to allEventList and none of them clears it, so dealWithEvent
                // searches every band that loaded.
                allEventList.Add(item);
            }
        }
        www.Dispose();
    }

    private IEnumerator loadChildhoodEvent()
    {
        childHoodEventList = new List<EventData>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "tongnian.json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<EventData> list = JsonConvert.DeserializeObject<List<EventData>>(www.downloadHandler.text);
            childHoodEventList = list;
            foreach (EventData item in list)
            {
                allEventList.Add(item);
            }
        }
        www.Dispose();
    }

    private IEnumerator loadJuvenileEvent()
    {
        juvenileEventList = new List<EventData>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "shaonian.json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<EventData> list = JsonConvert.DeserializeObject<List<EventData>>(www.downloadHandler.text);
            juvenileEventList = list;
            foreach (EventData item in list)
            {
                allEventList.Add(item);
            }
        }
        www.Dispose();
    }

    private IEnumerator loadAdultEvent()
    {
        adultEventList = new List<EventData>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "chengnian.json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<EventData> list = JsonConvert.DeserializeObject<List<EventData>>(www.downloadHandler.text);
            adultEventList = list;
            foreach (EventData item in list)
            {
                allEventList.Add(item);
            }
        }
        www.Dispose();
    }

    private IEnumerator loadMiddleAgedEvent()
    {
        middleAgeEventList = new List<EventData>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "zhongnian.json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<EventData> list = JsonConvert.DeserializeObject<List<EventData>>(www.downloadHandler.text);
            middleAgeEventList = list;
            foreach (EventData item in list)
            {
                allEventList.Add(item);
            }
        }
        www.Dispose();
    }

    private IEnumerator loadElderlyEvent()
    {
        elderlyEventList = new List<EventData>();
        string filePath = Path.Combine(Application.streamingAssetsPath, "laonian.json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            List<EventData> list = JsonConvert.DeserializeObject<List<EventData>>(www.downloadHandler.text);
            elderlyEventList = list;
            foreach (EventData item in list)
            {
                allEventList.Add(item);
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Loads a hero's event file named after the hero. The callback runs only on success, so a
    /// failed load never calls it back.
    /// </summary>
    public IEnumerator initHeroEvent(string heroName, Action<List<EventData>> taskCompletedCallBack)
    {
        var list = new List<EventData>();
        string filePath = Path.Combine(Application.streamingAssetsPath, heroName + ".json");
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            list = JsonConvert.DeserializeObject<List<EventData>>(www.downloadHandler.text);
            taskCompletedCallBack(list);
        }
        www.Dispose();
    }
}
