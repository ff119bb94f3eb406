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

    private BattleHero 招募的英雄 = new BattleHero();

    protected override void OnInit() {
        adManager = UnityEngine.Object.FindObjectOfType<AdManager>();
        adManager.LoadAd(奖励名称.默认.ToString());
        contentPane = UIPackage.CreateObject("Main", "EventShowWindow").asCom;
        modal = true;
        eventComponent = GameEntry.GetComponent<EventComponent>();
        eventComponent.Subscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    public void 显示头部战争名称() {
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
        GList controller1 = contentPane.GetChild("choseList").asList;
        string[] options = eventData.branch.Split('?')[1].Split(';');
        int id = 0;
        foreach (string choice in options) {
            id++;
            var controller2 = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
            GTextField controller3 = controller2.GetChild("num").asTextField;

            if (id == 1) {
                controller3.text = "一";
            }
            else if (id == 2) {
                controller3.text = "二";
            }
            else if (id == 3) {
                controller3.text = "三";
            }
            else if (id == 4) {
                controller3.text = "四";
            }
            else if (id == 5) {
                controller3.text = "五";
            }
            else if (id == 6) {
                controller3.text = "六";
            }

            controller2.GetChild("text").asTextField.text = choice.Split('-')[0];
            controller2.onClick.Add(() => { onClickItem(choice.Split('-')[1], eventData.英雄事件); });
            controller1.AddChild(controller2);
        }

        controller1.height = options.Length * 94;

        checkTheAge();
    }

    public void setBattleInfo(BattleHero heroData) {
        显示头部战争名称();
        contentPane.GetChild("title").asTextField.text = BattleManager.share.战场名称;
        GList controller = contentPane.GetChild("choseList").asList;
        contentPane.GetChild("text").asTextField.text =
            $"{heroData.name}领军来犯\n【战力{heroData.combat}，兵马{heroData.solider}】\n【兵种:{heroData.type}】";
        var controller1 = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField controller2 = controller1.GetChild("num").asTextField;
        controller.AddChild(controller1);
        controller2.text = "一";
        controller1.GetChild("text").asTextField.text = "进攻";
        controller1.onClick.Add(() => {
            BattleManager.share.计算战斗(heroData);
            Hide();
        });
        controller.height = 94;

        contentPane.GetChild("img").asLoader.url = "ui://Main/scene_4";
    }

    public void 显示征兵信息() {
        显示头部战争名称();
        GTextField tips = contentPane.GetChild("tips").asTextField;
        tips.text = "每十年征兵一次";
        tips.alpha = 1;
        GTextField title = contentPane.GetChild("title").asTextField;
        title.text = "征兵";

        GList controller = contentPane.GetChild("choseList").asList;
        contentPane.GetChild("text").asTextField.text = "钱粮充足，可招募义兵，以图大事。";
        var controller1 = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField controller2 = controller1.GetChild("num").asTextField;
        controller.AddChild(controller1);
        controller2.text = "一";
        controller1.GetChild("text").asTextField.text = "全部钱粮征兵";
        controller1.onClick.Add(() => {
            eventComponent.Fire(this, 属性改变特效事件参数.Create(4));
            全部钱粮征兵();
            Hide();
        });
        var controller3 = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField controller4 = controller3.GetChild("num").asTextField;
        controller.AddChild(controller3);
        controller4.text = "二";
        controller3.GetChild("text").asTextField.text = "一半钱粮征兵";
        controller3.onClick.Add(() => {
            eventComponent.Fire(this, 属性改变特效事件参数.Create(4));
            钱粮一半征兵();
            Hide();
        });
        var controller5 = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField controller6 = controller5.GetChild("num").asTextField;
        controller.AddChild(controller5);
        controller6.text = "三";
        controller5.GetChild("text").asTextField.text = "不征兵";
        controller5.onClick.Add(() => { Hide(); });
        controller.height = 282;

        checkTheAge();
    }

    public void 显示招募的武将(BattleHero hero) {
        招募的英雄 = hero;
        GTextField title = contentPane.GetChild("title").asTextField;
        title.text = "招募";
        GList controller = contentPane.GetChild("choseList").asList;
        GTextField text = contentPane.GetChild("text").asTextField;
        text.text = "有人向你引荐一位人才：";
        text.text += $"\n{hero.name}【武力:{hero.frc}，智力:{hero.itg}】\n特技:" +
                     StringColorPreprocess.colorPreprocess("【" + hero.skill + "】");
        if (hero.frc > hero.itg) {
            text.text += "\n若你与他【单挑】获胜，他愿从军听令。";
        }
        else {
            text.text += "\n若你与他【舌战】获胜，他愿从军听令。";
        }

        var controller1 = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField controller2 = controller1.GetChild("num").asTextField;
        controller.AddChild(controller1);
        controller2.text = "一";
        GTextField controller3 = controller1.GetChild("text").asTextField;
        if (hero.frc > hero.itg) {
            eventComponent.Fire(this, 属性改变特效事件参数.Create(4));
            controller3.text = "单挑";
        }
        else {
            controller3.text = "舌战";
        }

        controller1.onClick.Add(() => {
            if (hero.frc > hero.itg) {
                HeroManager.share.单挑(hero);
            }
            else {
                HeroManager.share.舌战(hero);
            }

            Hide();
        });
        var controller4 = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
        GTextField controller5 = controller4.GetChild("num").asTextField;
        controller.AddChild(controller4);
        controller5.text = "二";
        controller4.GetChild("text").asTextField.text = "拒绝";
        controller4.onClick.Add(() => { Hide(); });
        var controller6 = UIPackage.CreateObject("Main", "EventAdSeletButton").asButton;
        GTextField controller7 = controller6.GetChild("num").asTextField;
        controller.AddChild(controller6);
        controller7.text = "三";
        controller6.GetChild("text").asTextField.text = "直接招募";
        controller6.onClick.Add(() => {
            //观看广告
            adManager.ShowAd(奖励名称.招募副将);
        });
        controller.height = 282;

        checkTheAge();
    }

    private void checkTheAge() {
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
        HeroManager.share.征兵(LifeManager.share.Money / 2);
    }

    private void 全部钱粮征兵() {
        HeroManager.share.征兵(LifeManager.share.Money);
    }

    private void onClickItem(string eventString, bool ishero) {
        EventData back = LifeManager.share.dealWithEvent(eventString, ishero);
        eventComponent.Fire(this, PassYearEventArgs.Create(back));
        Hide();
    }

    protected override void OnHide() {
        base.OnHide();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    public override void Dispose() {
        base.Dispose();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    private void watchedAD(object sender, GameEventArgs e) {
        广告观看完毕事件参数 args = (广告观看完毕事件参数)e;
        if (args.奖励名称 == 奖励名称.招募副将) {
            HeroManager.share.招募(招募的英雄);
            Hide();
        }
    }
}
