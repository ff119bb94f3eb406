/*
 * Presents a modal choice window for life events, battles, conscription and hero recruitment. Each
 * entry point fills the shared title, text, choice list and scene image before the player picks a
 * button. Choice handlers call into LifeManager, HeroManager or BattleManager and then hide the
 * window. OnInit loads an ad and subscribes watchedAD to the ad-finished event. The recruitment
 * entry stores the offered hero in 招募的英雄 so that watchedAD can recruit that hero when an ad with
 * the 招募副将 reward completes; hiding or disposing the window removes the subscription.
 */
using System;
using FairyGUI;
using GameFramework.Event;
using UnityEngine;
using UnityGameFramework.Runtime;

public class EventShowWindow : Window {
    public delegate void ClickAction();

    public ClickAction click;

    public ClickAction cancelClick;

    private EventComponent eventComponent;

    private AdManager adManager;

    /// <summary>
    /// Holds the hero offered by 显示招募的武将 until an ad completes; it starts as a new BattleHero
    /// rather than null.
    /// </summary>
    private BattleHero 招募的英雄 = new BattleHero();

    protected override void OnInit() {
        adManager = UnityEngine.Object.FindObjectOfType<AdManager>();
        adManager.LoadAd(奖励名称.默认.ToString());
        contentPane = UIPackage.CreateObject("Main", "EventShowWindow").asCom;
        modal = true;
        eventComponent = GameEntry.GetComponent<EventComponent>();
        // watchedAD receives every ad-finished event and filters on the reward name itself.
        eventComponent.Subscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    public void 显示头部战争名称() {
        // The title bar is shown and hidden through alpha alone, so the objects and their text
        // stay in place between uses.
        contentPane.GetChild("title").asTextField.alpha = 1;
        contentPane.GetChild("titleBack").asImage.alpha = 1;
    }

    public void 隐藏头部战争名称() {
        contentPane.GetChild("title").asTextField.alpha = 0;
        contentPane.GetChild("titleBack").asImage.alpha = 0;
    }

    public void setInfo(EventData eventData) {
        隐藏头部战争名称();
        contentPane.GetChild("text").asTextField.text = eventData.desc;
        GList choseList = contentPane.GetChild("choseList").asList;
        // branch is read as a prefix, a '?', then ';'-separated options of the form label-payload;
        // for example "x?Fight-a;Flee-b" gives two options. Without a '?' the [1] index throws
        // IndexOutOfRangeException.
        string[] options = eventData.branch.Split('?')[1].Split(';');
        int id = 0;
        foreach (string choice in options) {
            id++;
            var choiceButton = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
            GTextField numText = choiceButton.GetChild("num").asTextField;

            // id is 1-based and only 1 to 6 get a numeral; a seventh option keeps whatever num
            // text the prefab holds.
            if (id == 1) {
                numText.text = "一";
            }
            else if (id == 2) {
                numText.text = "二";
            }
            else if (id == 3) {
                numText.text = "三";
            }
            else if (id == 4) {
                numText.text = "四";
            }
            else if (id == 5) {
                numText.text = "五";
            }
            else if (id == 6) {
                numText.text = "六";
            }

            choiceButton.GetChild("text").asTextField.text = choice.Split('-')[0];
            // Each lambda captures its own choice, so a click on "Fight-a" passes payload "a" to
            // onClickItem, together with the event's 英雄事件 flag.
            choiceButton.onClick.Add(() => { onClickItem(choice.Split('-')[1], eventData.英雄事件); });
            choseList.AddChild(choiceButton);
        }

        // Each option row is 94 units tall, so two options give a 188-unit list.
        choseList.height = options.Length * 94;

        checkTheAge();
    }

    public void setBattleInfo(BattleHero heroData) {
        显示头部战争名称();
        contentPane.GetChild("title").asTextField.text = BattleManager.share.战场名称;
        GList choseList = contentPane.GetChild("choseList").asList;
        contentPane.GetChild("text").asTextField.text =
            $"{heroData.name}领军来犯\n【战力{heroData.combat}，兵马{heroData.solider}】\n【兵种:{heroData.type}】";
        var attackButton = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField attackNum = attackButton.GetChild("num").asTextField;
        choseList.AddChild(attackButton);
        attackNum.text = "一";
        attackButton.GetChild("text").asTextField.text = "进攻";
        // Only one attack choice is offered; clicking it hands the attacking hero to
        // BattleManager's 计算战斗 before hiding.
        attackButton.onClick.Add(() => {
            BattleManager.share.计算战斗(heroData);
            Hide();
        });
        choseList.height = 94;

        // Battles always use scene_4 and skip checkTheAge.
        contentPane.GetChild("img").asLoader.url = "ui://Main/scene_4";
    }

    public void 显示征兵信息() {
        显示头部战争名称();
        GTextField tips = contentPane.GetChild("tips").asTextField;
        tips.text = "每十年征兵一次";
        tips.alpha = 1;
        GTextField title = contentPane.GetChild("title").asTextField;
        title.text = "征兵";

        GList choseList = contentPane.GetChild("choseList").asList;
        contentPane.GetChild("text").asTextField.text = "钱粮充足，可招募义兵，以图大事。";
        var allButton = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField allNum = allButton.GetChild("num").asTextField;
        choseList.AddChild(allButton);
        allNum.text = "一";
        allButton.GetChild("text").asTextField.text = "全部钱粮征兵";
        // Both spending buttons fire the same 属性改变特效事件参数 with 4 before conscription runs, then
        // hide.
        allButton.onClick.Add(() => {
            eventComponent.Fire(this, 属性改变特效事件参数.Create(4));
            全部钱粮征兵();
            Hide();
        });
        var halfButton = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField halfNum = halfButton.GetChild("num").asTextField;
        choseList.AddChild(halfButton);
        halfNum.text = "二";
        halfButton.GetChild("text").asTextField.text = "一半钱粮征兵";
        halfButton.onClick.Add(() => {
            eventComponent.Fire(this, 属性改变特效事件参数.Create(4));
            钱粮一半征兵();
            Hide();
        });
        var noneButton = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField noneNum = noneButton.GetChild("num").asTextField;
        choseList.AddChild(noneButton);
        noneNum.text = "三";
        noneButton.GetChild("text").asTextField.text = "不征兵";
        noneButton.onClick.Add(() => { Hide(); });
        // Three rows of 94 units give 282.
        choseList.height = 282;

        checkTheAge();
    }

    public void 显示招募的武将(BattleHero hero) {
        // Stored so that watchedAD can recruit this same hero if the player takes the ad route.
        招募的英雄 = hero;
        GTextField title = contentPane.GetChild("title").asTextField;
        title.text = "招募";
        GList choseList = contentPane.GetChild("choseList").asList;
        GTextField text = contentPane.GetChild("text").asTextField;
        text.text = "有人向你引荐一位人才：";
        text.text += $"\n{hero.name}【武力:{hero.frc}，智力:{hero.itg}】\n特技:" +
                     StringColorPreprocess.colorPreprocess("【" + hero.skill + "】");
        // The larger of frc and itg decides the challenge: frc greater than itg means 单挑, and a
        // tie or a higher itg means 舌战. For example, frc 80 and itg 80 give 舌战.
        if (hero.frc > hero.itg) {
            text.text += "\n若你与他【单挑】获胜，他愿从军听令。";
        }
        else {
            text.text += "\n若你与他【舌战】获胜，他愿从军听令。";
        }

        var recruitButton = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField recruitNum = recruitButton.GetChild("num").asTextField;
        choseList.AddChild(recruitButton);
        recruitNum.text = "一";
        GTextField recruitText = recruitButton.GetChild("text").asTextField;
        if (hero.frc > hero.itg) {
            eventComponent.Fire(this, 属性改变特效事件参数.Create(4));
            recruitText.text = "单挑";
        }
        else {
            recruitText.text = "舌战";
        }

        recruitButton.onClick.Add(() => {
            if (hero.frc > hero.itg) {
                HeroManager.share.单挑(hero);
            }
            else {
                HeroManager.share.舌战(hero);
            }

            Hide();
        });
        var refuseButton = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField refuseNum = refuseButton.GetChild("num").asTextField;
        choseList.AddChild(refuseButton);
        refuseNum.text = "二";
        refuseButton.GetChild("text").asTextField.text = "拒绝";
        refuseButton.onClick.Add(() => { Hide(); });
        var adButton = UIPackage.CreateObject("Main", "EventAdSeletButton").asButton;
        GTextField adNum = adButton.GetChild("num").asTextField;
        choseList.AddChild(adButton);
        adNum.text = "三";
        adButton.GetChild("text").asTextField.text = "直接招募";
        // The ad route does not recruit here; watchedAD does it once the ad-finished event arrives
        // with 招募副将.
        adButton.onClick.Add(() => {
            //观看广告
            adManager.ShowAd(奖励名称.招募副将);
        });
        choseList.height = 282;

        checkTheAge();
    }

    private void checkTheAge() {
        // Ages below 15 use scene_1, ages 15 to 49 use scene_2, and 50 and above use scene_3; for
        // example, AGE 30 shows scene_2.
        if (LifeManager.share.AGE < 15) {
            contentPane.GetChild("img").asLoader.url = "ui://Main/scene_1";
        }
        else if (LifeManager.share.AGE < 50) {
            contentPane.GetChild("img").asLoader.url = "ui://Main/scene_2";
        }
        else if (LifeManager.share.AGE >= 50) {
            contentPane.GetChild("img").asLoader.url = "ui://Main/scene_3";
        }
    }

    private void 钱粮一半征兵() {
        // Spends half of the current Money on conscription, while the other button passes all of
        // it.
        HeroManager.share.征兵(LifeManager.share.Money / 2);
    }

    private void 全部钱粮征兵() {
        HeroManager.share.征兵(LifeManager.share.Money);
    }

    private void onClickItem(string eventString, bool ishero) {
        // dealWithEvent turns the chosen payload into the resulting EventData, which is broadcast
        // to PassYearEventArgs subscribers before the window hides.
        EventData back = LifeManager.share.dealWithEvent(eventString, ishero);
        eventComponent.Fire(this, PassYearEventArgs.Create(back));
        Hide();
    }

    protected override void OnHide() {
        base.OnHide();
        // Unsubscribing on hide as well as on dispose keeps a hidden window from recruiting when a
        // later ad completes.
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    public override void Dispose() {
        base.Dispose();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    private void watchedAD(object sender, GameEventArgs e) {
        广告观看完毕事件参数 args = (广告观看完毕事件参数)e;
        // Events for other rewards, such as 解锁英雄, are ignored here.
        if (args.奖励名称 == 奖励名称.招募副将) {
            HeroManager.share.招募(招募的英雄);
            Hide();
        }
    }
}
