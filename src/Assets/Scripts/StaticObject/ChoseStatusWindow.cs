/*
 * Lets the player spread a pool of points over four stats of the hero held in LifeManager, choose
 * starting gear, and then start the run. OnInit reads the hero's base stats and adds positive
 * talent startNum values to the default pool of 15. It then wires reduce, add, all and name
 * buttons on four list rows; every change goes through refreshStatus, which shows base value plus
 * allocated points. Watching a rewarded ad adds 10 points, and the random button reallocates the
 * whole pool. Confirm writes the totals, the hero's event list and the companion list to
 * LifeManager and removes the chosen gear through HeroManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;

public class ChoseStatusWindow : Window
{
    GList heroList;
    /// <summary>
    /// Set once the extra-points ad reward arrives, so that the random button keeps the 10 extra
    /// points in the pool it deals out.
    /// </summary>
    bool 获取过额外的属性;

    GTextField leftStatusTF;
    /// <summary>
    /// Points not yet assigned. Each add or all button moves points from here onto one stat, and
    /// confirm refuses to go on while this is above 0.
    /// </summary>
    int leftNum;
    /// <summary>
    /// forceNum, mindNum, loyNum and mltNum count the points placed on each stat on top of its base
    /// value. Reduce never takes them below 0, so a base stat can't be lowered.
    /// </summary>
    int forceNum;
    int baseForceNum;
    int mindNum;
    int baseMindNum;
    int loyNum;
    int baseLoyNum;
    int mltNum;
    int baseMltNum;
    /// <summary>
    /// The four value fields, in the order they are added below; refreshStatus relies on that order
    /// to decide which total each field shows.
    /// </summary>
    List<GTextField> numTextField;
    GComponent forceStatusCom;
    GComponent itgStatusCom;
    GComponent loyStatusCom;
    GComponent mltStatusCom;
    public string country = "";
    /// <summary>
    /// Default pool size before talents are counted; dealWithTalent raises it.
    /// </summary>
    private int statusNum = 15;
    private EventComponent eventComponent;

    GList weaponList;

    protected override void OnInit()
    {
        string frcInfo = "武力增加作战时的威力\n武力有时决定人生走向";
        string itgInfo = "智力增加作战时的威力\n智力有时决定人生走向";
        string mltInfo = "统帅增加征兵数\n统帅有时决定人生走向";
        string loyInfo = "声望增加每年和每季的收入\n声望有时决定人生走向\n" +
            "声望增加副将自荐概率";

        // The ad is loaded here, and the reward button's handler later uses this same adManager to
        // show it.
        AdManager adManager = GameObject.FindObjectOfType<AdManager>();
        adManager.LoadAd("默认");

        contentPane = UIPackage.CreateObject("Main", "ChoseStatus").asCom;
        this.modal = true;
        contentPane.Center();
        contentPane.SetXY(0, 40);
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);
        eventComponent = GameEntry.GetComponent<EventComponent>();
        eventComponent.Subscribe(EquipmentEventArgs.EventId, refreshEquipment);

        contentPane.GetChild("goBack").asButton.onClick.Add(() =>
        {
            Hide();
        });

        SoundManager.share.PlayPage();

        // Base stats come from LifeManager.share.heroData, which has to be set before this window
        // is shown.
        baseForceNum = LifeManager.share.heroData.FRC;
        baseMindNum = LifeManager.share.heroData.ITG;
        baseLoyNum = LifeManager.share.heroData.LOY;
        baseMltNum = LifeManager.share.heroData.MLT;

        // This must run before leftNum is set so that talent bonuses are part of the starting
        // pool. For example, talents with startNum 3 and 0 give 15 + 3 = 18 points.
        dealWithTalent();
        leftNum = statusNum;

        GList list = contentPane.GetChild("list").asList;
        numTextField = new List<GTextField>();
        // Rows are taken by position 0 to 3 from the package's list. Each row repeats the same
        // layout: reduce, add, nameButton, all and a text field.
        forceStatusCom = list.GetChildAt(0).asCom;
        forceStatusCom.GetChild("reduce").asButton.onClick.Add(() =>
        {
            if (forceNum > 0)
            {
                leftNum += 1;
                forceNum -= 1;
                refreshStatus();
            }
        });
        forceStatusCom.GetChild("add").asButton.onClick.Add(() =>
        {
            // Adding stops at zero remaining points, so the allocated total never exceeds the
            // pool.
            if (leftNum <= 0) return;
            leftNum -= 1;
            forceNum += 1;
            refreshStatus();
        });
        var frcButton = forceStatusCom.GetChild("nameButton").asButton;
        frcButton.GetChild("name").asTextField.text = "武力:";
        frcButton.onClick.Add(() =>
        {
            // The flag is saved before 属性点击提示检查 runs, so this row's hint image is hidden from now
            // on, including in later sessions, because ES3 persists the value.
            ES3.Save<bool>("isFrcSigh", true);
            StatusTipWindow stWindow = new StatusTipWindow();
            stWindow.Show();
            stWindow.Center();
            stWindow.setInfo("武力", frcInfo);
            属性点击提示检查();
        });
        // Moves every remaining point onto this stat at once; with 0 points left it only redraws.
        forceStatusCom.GetChild("all").asButton.onClick.Add(() =>
        {
            forceNum += leftNum;
            leftNum = 0;
            refreshStatus();
        });
        var forceNumTF = forceStatusCom.GetChild("text").asTextField;
        numTextField.Add(forceNumTF);

        itgStatusCom = list.GetChildAt(1).asCom;
        var mindReduceBTN = itgStatusCom.GetChild("reduce").asButton;
        var ITGBtn = itgStatusCom.GetChild("nameButton").asButton;
        ITGBtn.GetChild("name").asTextField.text = "智力:";
        ITGBtn.onClick.Add(() =>
        {
            ES3.Save<bool>("isItgSigh", true);
            StatusTipWindow stWindow = new StatusTipWindow();
            stWindow.Show();
            stWindow.Center();
            stWindow.setInfo("智力", itgInfo);
            属性点击提示检查();
        });

        itgStatusCom.GetChild("all").asButton.onClick.Add(() =>
        {
            mindNum += leftNum;
            leftNum = 0;
            refreshStatus();
        });
        mindReduceBTN.onClick.Add(() =>
        {
            if (mindNum > 0)
            {
                leftNum += 1;
                mindNum -= 1;
                refreshStatus();
            }
        });
        itgStatusCom.GetChild("add").asButton.onClick.Add(() =>
        {
            if (leftNum <= 0) return;
            leftNum -= 1;
            mindNum += 1;
            refreshStatus();
        });
        var mindNumTF = itgStatusCom.GetChild("text").asTextField;
        numTextField.Add(mindNumTF);

        loyStatusCom = list.GetChildAt(2).asCom;
        var loyReduceBTN = loyStatusCom.GetChild("reduce").asButton;
        var loyNumNameBTN = loyStatusCom.GetChild("nameButton").asButton;
        loyNumNameBTN.GetChild("name").asTextField.text = "声望:";
        loyNumNameBTN.onClick.Add(() =>
        {
            ES3.Save<bool>("isLoySigh", true);
            StatusTipWindow stWindow = new StatusTipWindow();
            stWindow.Show();
            stWindow.Center();
            stWindow.setInfo("声望", loyInfo);
            属性点击提示检查();
        });

        loyReduceBTN.onClick.Add(() =>
       {
           if (loyNum > 0)
           {
               leftNum += 1;
               loyNum -= 1;
               refreshStatus();
           }
       });
        loyStatusCom.GetChild("add").asButton.onClick.Add(() =>
        {
            if (leftNum <= 0) return;
            leftNum -= 1;
            loyNum += 1;
            refreshStatus();
        });
        loyStatusCom.GetChild("all").asButton.onClick.Add(() =>
        {
            loyNum += leftNum;
            leftNum = 0;
            refreshStatus();
        });
        var loyNumTF = loyStatusCom.GetChild("text").asTextField;
        numTextField.Add(loyNumTF);


        mltStatusCom = list.GetChildAt(3).asCom;
        var mltReduceBTN = mltStatusCom.GetChild("reduce").asButton;
        var mltNameBTN = mltStatusCom.GetChild("nameButton").asButton;
        mltNameBTN.GetChild("name").asTextField.text = "统帅:";
        mltReduceBTN.onClick.Add(() =>
        {
            if (mltNum > 0)
            {
                leftNum += 1;
                mltNum -= 1;
                refreshStatus();
            }
        });
        mltNameBTN.onClick.Add(() =>
        {
            ES3.Save<bool>("isMltSigh", true);
            StatusTipWindow stWindow = new StatusTipWindow();
            stWindow.Show();
            stWindow.Center();
            stWindow.setInfo("统帅", mltInfo);
            属性点击提示检查();
        });
        mltStatusCom.GetChild("all").asButton.onClick.Add(() =>
        {
            mltNum += leftNum;
            leftNum = 0;
            refreshStatus();
        });
        mltStatusCom.GetChild("add").asButton.onClick.Add(() =>
        {
            if (leftNum <= 0) return;
            leftNum -= 1;
            mltNum += 1;
            refreshStatus();
        });
        var mltNumTF = mltStatusCom.GetChild("text").asTextField;
        numTextField.Add(mltNumTF);


        refreshList();

        contentPane.GetChild("confirm").asButton.onClick.Add(() =>
        {
            // Confirm goes on only when the pool is empty; otherwise it shows a message through
            // LifeManager.share.showInfo and stops.
            if (leftNum > 0)
            {
                LifeManager.share.showInfo("属性还未分配完");
                return;
            }
            // GameFramework's EventComponent.Fire queues the event for a later frame, so its
            // handlers see the stats, events and companions assigned below in this same click.
            eventComponent.Fire(this, 开始模拟事件参数.Create());
            LifeManager.share.FRC = forceNum + baseForceNum;
            LifeManager.share.ITG = mindNum + baseMindNum;
            LifeManager.share.LOY = loyNum + baseLoyNum;
            LifeManager.share.MLT = mltNum + baseMltNum;
            // The three pieces of equipment chosen for the run are taken out of HeroManager's
            // stock.
            HeroManager.share.removeEquipment(LifeManager.share.book);
            HeroManager.share.removeEquipment(LifeManager.share.weapon);
            HeroManager.share.removeEquipment(LifeManager.share.treasure);
            // After the totals are copied to LifeManager, the pool, the allocations and the base
            // values go back to their starting numbers.
            statusNum = 15;
            leftNum = 15;
            forceNum = 0;
            mindNum = 0;
            loyNum = 0;
            mltNum = 0;
            baseForceNum = 0;
            baseLoyNum = 0;
            baseMindNum = 0;
            baseMltNum = 0;
            LifeManager.share.AGE = 0;

            // The hero's event list is the entry in heroEventList whose first element has a desc
            // equal to the hero's name; Find returns null when no entry matches.
            var targetEvents = LifeManager.share.heroEventList.Find(x => x[0].desc == LifeManager.share.heroData.name);
            LifeManager.share.currentHeroEvents = targetEvents;

            // Companion candidates are the battle heroes from the chosen hero's country whose
            // level is below 4.
            List<BattleHero> optionalyFriend = BattleManager.share.battleHeroList.FindAll(x => x.country == LifeManager.share.heroData.country && x.level < 4);
            LifeManager.share.副将列表 = optionalyFriend;
        });
        contentPane.GetChild("randomStatus").asButton.onClick.Add(() =>
        {
            // The pool is rebuilt from statusNum, plus 10 if the ad reward was claimed, and all
            // earlier allocations are dropped. For example, a pool of 18 without the reward
            // becomes 28 with it.
            leftNum = statusNum;
            if (获取过额外的属性)
            {
                leftNum += 10;
            }
            var randNum = leftNum;
            forceNum = 0;
            mindNum = 0;
            loyNum = 0;
            mltNum = 0;
            for (int i = 0; i < randNum; i++)
            {
                leftNum -= 1;
                // Range with int arguments excludes the upper bound, so randInt is 0 to 3 and each
                // point lands on one of the four stats; leftNum ends at 0.
                var randInt = UnityEngine.Random.Range(0, 4);
                if (randInt == 0)
                {
                    forceNum += 1;
                }
                else if (randInt == 1)
                {
                    mindNum += 1;
                }
                else if (randInt == 2)
                {
                    loyNum += 1;
                }
                else if (randInt == 3)
                {
                    mltNum += 1;
                }
            }
            refreshStatus();
        });
        // leftStatusTF must be assigned before the first refreshStatus call, because that call
        // writes to it.
        leftStatusTF = contentPane.GetChild("leftStatus").asTextField;
        refreshStatus();

        weaponList = contentPane.GetChild("weapon_list").asList;

        // Slots 0, 1 and 2 open the bag with bagType 0, 1 and 2. refreshEquipment later fills the
        // same three slots from LifeManager's book, weapon and treasure, in that order.
        var 坐骑btn = this.weaponList.GetChildAt(0).asButton;
        坐骑btn.GetChild("name").asTextField.text = "请选择坐骑";
        坐骑btn.onClick.Add(() =>
        {
            BagSelectWindow bsWindow = new BagSelectWindow();
            bsWindow.bagType = 0;
            bsWindow.Show();
            bsWindow.Center();
        });

        var 武器Btn = this.weaponList.GetChildAt(1).asButton;
        武器Btn.GetChild("name").asTextField.text = "请选择武器";
        武器Btn.onClick.Add(() =>
        {
            BagSelectWindow bsWindow = new BagSelectWindow();
            bsWindow.bagType = 1;
            bsWindow.Show();
            bsWindow.Center();
        });

        var 宝物Btn = this.weaponList.GetChildAt(2).asButton;
        宝物Btn.GetChild("name").asTextField.text = "请选择宝物";
        宝物Btn.onClick.Add(() =>
        {
            BagSelectWindow bsWindow = new BagSelectWindow();
            bsWindow.bagType = 2;
            bsWindow.Show();
            bsWindow.Center();
        });



        var rewardBtn = this.contentPane.GetChild("reward").asButton;
        rewardBtn.GetChild("text").asTextField.text = "额外10点属性";
        rewardBtn.onClick.Add(() =>
        {
            adManager.ShowAd(奖励名称.额外属性);
        });
        // Subscribed after the reward button exists, since watchedAD hides that button.
        eventComponent.Subscribe(广告观看完毕事件参数.EventId, watchedAD);

        属性点击提示检查();
    }

    /// <summary>
    /// Reacts only to the 额外属性 reward. It adds 10 to the pool, records the reward for the random
    /// button, and makes the reward button invisible and disabled; events with other reward names
    /// change nothing.
    /// </summary>
    void watchedAD(object sender, GameEventArgs e)
    {
        广告观看完毕事件参数 ad = (广告观看完毕事件参数)e;
        if (ad.奖励名称 == 奖励名称.额外属性)
        {
            leftNum += 10;
            获取过额外的属性 = true;
            var rewardBtn = this.contentPane.GetChild("reward").asButton;
            rewardBtn.alpha = 0;
            rewardBtn.enabled = false;
            refreshStatus();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
        GameEntry.GetComponent<EventComponent>().Unsubscribe(EquipmentEventArgs.EventId, refreshEquipment);
    }
    public override void Dispose()
    {
        base.Dispose();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
        GameEntry.GetComponent<EventComponent>().Unsubscribe(EquipmentEventArgs.EventId, refreshEquipment);
    }

    /// <summary>
    /// For each stat row, the sigh image on the name button is hidden when ES3 holds true under
    /// that stat's key and shown otherwise. This runs at the end of OnInit and after each
    /// name-button click.
    /// </summary>
    void 属性点击提示检查()
    {
        GImage forceSigh = forceStatusCom.GetChild("nameButton").asButton.GetChild("sigh").asImage;
        GImage itgSigh = itgStatusCom.GetChild("nameButton").asButton.GetChild("sigh").asImage;
        GImage loySigh = loyStatusCom.GetChild("nameButton").asButton.GetChild("sigh").asImage;
        GImage mltSigh = mltStatusCom.GetChild("nameButton").asButton.GetChild("sigh").asImage;
        if (ES3.Load<bool>("isFrcSigh"))
        {
            forceSigh.alpha = 0;
        }
        else
        {
            forceSigh.alpha = 1;
        }
        if (ES3.Load<bool>("isItgSigh"))
        {
            itgSigh.alpha = 0;
        }
        else
        {
            itgSigh.alpha = 1;
        }
        if (ES3.Load<bool>("isLoySigh"))
        {
            loySigh.alpha = 0;
        }
        else
        {
            loySigh.alpha = 1;
        }
        if (ES3.Load<bool>("isMltSigh"))
        {
            mltSigh.alpha = 0;
        }
        else
        {
            mltSigh.alpha = 1;
        }
    }

    void dealWithTalent()
    {
        foreach (var talent in LifeManager.share.talents)
        {
            // Only positive startNum values count; a zero or negative value leaves the pool
            // unchanged.
            if (talent.startNum > 0)
            {
                statusNum += talent.startNum;
            }
        }
    }

    void refreshEquipment(object sender, GameEventArgs e)
    {
        // All three slots are redrawn from LifeManager on every EquipmentEventArgs, whichever slot
        // changed.
        SetGButton.setEquipment(this.weaponList.GetChildAt(0).asButton, LifeManager.share.book);
        SetGButton.setEquipment(this.weaponList.GetChildAt(1).asButton, LifeManager.share.weapon);
        SetGButton.setEquipment(this.weaponList.GetChildAt(2).asButton, LifeManager.share.treasure);
    }

    void refreshStatus()
    {
        // Shows the remaining points, then gives each field in numTextField its base value plus
        // allocated points by position. For example, a base FRC of 8 with 5 points allocated shows
        // 13.
        leftStatusTF.text = "剩余属性点：" + leftNum.ToString();
        int i = 0;
        foreach (var numtf in numTextField)
        {
            if (i == 0)
            {
                numtf.text = (forceNum + baseForceNum).ToString();
            }
            else if (i == 1)
            {
                numtf.text = (mindNum + baseMindNum).ToString();

            }
            else if (i == 2)
            {
                numtf.text = (loyNum + baseLoyNum).ToString();
            }
            else if (i == 3)
            {
                numtf.text = (mltNum + baseMltNum).ToString();
            }
            i += 1;
        }
    }
    void refreshList()
    {
    }
}
