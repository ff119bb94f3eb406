/*
 * Shows a modal list of skills the player can buy with LifeManager.share.Money, and fires events
 * when a skill is learned or the choice is skipped. OnInit loads an ad, subscribes watchedAD to
 * the ad-finished event and wires the close, ad and paid refresh buttons; the list stays empty
 * until setSkill runs. A paid refresh rebuilds with setSkill(false), and a finished ad with reward
 * 高级刷新 rebuilds with setSkill(true). OnHide drops the ad subscription.
 */
using System;
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using UnityEngine;

public class SkillLearnWindow : Window
{
    AdManager adManager;

    public SkillLearnWindow()
    {

    }
    protected override void OnInit()
    {
        // FindObjectOfType returns null when no AdManager is in the scene, so one must exist
        // before this window is shown.
        adManager = UnityEngine.Object.FindObjectOfType<AdManager>();
        adManager.LoadAd("默认");

        var eventComponent = GameEntry.GetComponent<EventComponent>();
        eventComponent.Subscribe(广告观看完毕事件参数.EventId, watchedAD);
        contentPane = UIPackage.CreateObject("Main", "SkillLearnWindow").asCom;
        this.modal = true;
        // Closing does not hide the window at once: it opens a SipSkillWindow, and only that
        // prompt's click callback fires the skip event and hides this window.
        contentPane.GetChild("close").asButton.onClick.Add(() =>
        {
            SipSkillWindow skillWindow = new SipSkillWindow();
            skillWindow.Show();
            skillWindow.Center();
            skillWindow.click = () =>
            {
                EventData eventData = new EventData();
                eventData.desc = "你没学习";
                eventComponent.Fire(this, PassYearEventArgs.Create(eventData));
                this.Hide();
            };
        });

        var adRefreshButton = contentPane.GetChild("ad_btn").asButton;

        adRefreshButton.onClick.Add(()=> { 

            adManager.ShowAd(奖励名称.高级刷新);
        });
        adRefreshButton.GetChild("text").asTextField.text = "高级刷新";

        // A paid refresh needs at least 10 money: 25 drops to 15 and the list is rebuilt, while 9
        // leaves everything unchanged.
        contentPane.GetChild("refresh").asButton.onClick.Add(() =>
        {
            if (LifeManager.share.Money < 10)
            {
                return;
            }
            LifeManager.share.Money -= 10;
            // setSkill only appends, so the old buttons go back to the pool first; watchedAD does
            // the same.
            contentPane.GetChild("list").asList.RemoveChildrenToPool();
            setSkill(false);
        });
    }
    /// <summary>
    /// Builds one SkillLearnButton for each entry from HeroManager.share.getLearnSkill(advance) and
    /// appends it to the list.
    /// </summary>
    public void setSkill(bool advance = false)
    {
        var learnList = HeroManager.share.getLearnSkill(advance);

        GList list = contentPane.GetChild("list").asList;

        foreach (var skill in learnList)
        {
            GButton skillButton = UIPackage.CreateObject("Main", "SkillLearnButton").asButton;

            GButton header = skillButton.GetChild("header").asButton;

            GLoader icon = header.GetChild("item").asButton.GetChild("item_img").asLoader;

            // Numbers above 12 wrap modulo 12, so "20" gives skill_8 and "24" gives skill_0, while
            // "45" and "46" keep their own number. int.Parse throws if num is not an integer.
            int iconNum = 0;

            if (int.Parse(skill.num) > 12)
            {
                iconNum = int.Parse(skill.num) % 12;
            }
            else
            {
                iconNum = int.Parse(skill.num);
            }

            if(skill.num == "45" || skill.num == "46")
            {
                iconNum = int.Parse(skill.num);
            }

            icon.url = "ui://Main/skill_" + iconNum.ToString();

            var back = header.GetChild("back").asLoader;

            back.url = "ui://Main/itemBack_" + (skill.level).ToString();

            var name = header.GetChild("name").asTextField;

            name.text = skill.name;

            var desc = skillButton.GetChild("desc").asTextField;

            desc.text = skill.desc;

            var starList = skillButton.GetChild("star_list").asList;

            if (skill.learnLevel > 1)
            {
                skillButton.GetChild("upgrade").asImage.alpha = 1;
            }
            else
            {
                skillButton.GetChild("upgrade").asImage.alpha = 0;
            }

            var rareText = skillButton.GetChild("rare").asTextField;

            // Levels 1 to 4 get a rarity label; any other level keeps the template text.
            if (skill.level == 1)
            {
                rareText.text = "普通";
            }
            else if (skill.level == 2)
            {
                rareText.text = StringColorPreprocess.colorRarePreprocess("罕见");
            }
            else if (skill.level == 3)
            {
                rareText.text = StringColorPreprocess.colorEpicPreprocess("珍宝");
            }
            else if (skill.level == 4)
            {
                rareText.text = StringColorPreprocess.colorLegendPreprocess("传说");
            }

            // Adds one star per learnLevel; a learnLevel of 0 or less adds none.
            for (int i = 0; i < skill.learnLevel; i++)
            {
                GImage starItem = UIPackage.CreateObject("Main", "star").asImage;
                starList.AddChild(starItem);
            }

            var moneyText = skillButton.GetChild("money").asTextField;

            // The red price reflects money when the list is built; the click handler checks the
            // amount again at click time.
            if (LifeManager.share.Money < skill.money)
            {
                moneyText.text = StringColorPreprocess.colorBadPreprocess("钱粮" + skill.money.ToString());
            }
            else
            {
                moneyText.text = "钱粮" + skill.money.ToString();
            }

            skillButton.onClick.Add(() =>
            {
                if (LifeManager.share.Money < skill.money)
                {
                    return;
                }
                // With eight or more battle skills, only a skill whose name is already in
                // battleSkillList can still be bought. A new skill shows a message and costs
                // nothing.
                if (LifeManager.share.battleSkillList.Count >= 8)
                {
                    if (LifeManager.share.battleSkillList.Find(x => x.name == skill.name) == null)
                    {
                        LifeManager.share.showInfo("最多学习八本经纶。");
                        return;
                    }
                }
                // Money is deducted and the skill learned before the window hides. 技能学习事件参数 is
                // fired first, then PassYearEventArgs.
                LifeManager.share.Money -= skill.money;
                HeroManager.share.LearnSkill(skill);
                this.Hide();
                GameEntry.GetComponent<EventComponent>().Fire(this, 技能学习事件参数.Create(skill));
                var eventComponent = GameEntry.GetComponent<EventComponent>();
                EventData eventData = new EventData();
                eventData.desc = "你学习了【" + skill.name + "】";
                eventComponent.Fire(this, PassYearEventArgs.Create(eventData));
            });

            list.AddChild(skillButton);
        }
    }

    /// <summary>
    /// The ad-finished event is shared, so only the 高级刷新 reward rebuilds the list, and it does so
    /// with advance set to true.
    /// </summary>
    private void watchedAD(object sender, GameEventArgs e)
    {
        var args = (广告观看完毕事件参数)e;
        if(args.奖励名称 == 奖励名称.高级刷新)
        {
            contentPane.GetChild("list").asList.RemoveChildrenToPool();
            setSkill(true);
        }

    }

    protected override void OnHide()
    {
        base.OnHide();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }
}
