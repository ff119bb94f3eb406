/*
 * Shows one talent's name, rarity colour and description, and offers two ways to unlock it: paying
 * HeroManager.share.AchNum points or watching ads. OnInit loads an ad, builds the modal pane and
 * subscribes watchedAD. setInfo then finds the stored talent by name and hero, fills the labels
 * and wires the pay and ad buttons. A finished ad with reward 天赋观看 adds one watch through
 * HeroManager, redraws, hides and calls click with "1". A payment deducts the price, unlocks
 * through HeroManager, redraws and calls click with "2". checkWatchNum does the redraw and hides
 * the window once the talent is unlocked.
 */
using System;
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using UnityEngine;

public class TalentInfoWindow : Window
{
    AdManager adManager;
    public TalentInfoWindow()
    {

    }

    /// <summary>
    /// Called with "1" after a watched ad and "2" after a payment. It is invoked directly, so it
    /// must be assigned before either button can fire.
    /// </summary>
    public ClickAction click;
    public delegate void ClickAction(string type);

    private GButton payButton;
    private GButton adButton;
    private GTextField button_tips;
    /// <summary>
    /// Prices in AchNum for rareNum 1 to 4; for example, a rareNum 3 talent costs 2000.
    /// </summary>
    private int talentLevel1 = 400;
    private int talentLevel2 = 1000;
    private int talentLevel3 = 2000;
    private int talentLevel4 = 6000;

    /// <summary>
    /// talent starts as the record found in setInfo and is replaced by whatever HeroManager returns
    /// after each watch or unlock. finalTalent keeps the found record for hero and name lookups.
    /// </summary>
    public Talent talent = new Talent();
    public Talent finalTalent = new Talent();

    protected override void OnInit()
    {
        adManager = UnityEngine.Object.FindObjectOfType<AdManager>();
        adManager.LoadAd("默认");

        contentPane = UIPackage.CreateObject("Main", "TalentInfoWindow").asCom;
        this.modal = true;
        contentPane.GetChild("modal").asLoader.onClick.Add(() => { Hide(); });

        var eventComponent = GameEntry.GetComponent<EventComponent>();

        // Removed again in OnHide, and in Dispose if it is still registered.
        eventComponent.Subscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    private void watchedAD(object sender, GameEventArgs e)
    {
        var args = (广告观看完毕事件参数)e;
        if (args.奖励名称 == 奖励名称.天赋观看)
        {
            // addTalentWatchNum returns the updated talent, and checkWatchNum redraws the progress
            // from it and hides the window if the talent is now unlocked.
            talent = HeroManager.share.addTalentWatchNum(finalTalent);
            checkWatchNum();
            Hide();
            // The window hides before the owner is told, so the owner's callback re-reads the
            // stored talent to decide whether the talent is unlocked.
            click.Invoke("1");
        }

    }

    public void setInfo(Talent talent)
    {
        // Find returns null when no stored talent matches both name and hero, and the next line
        // would then throw. The talent must therefore be present in
        // HeroManager.share.getTalents().
        finalTalent = HeroManager.share.getTalents().Find(x => x.name == talent.name && x.hero == talent.hero);
        this.talent = finalTalent;
        var nameText = contentPane.GetChild("name").asTextField;

        nameText.text = finalTalent.name;

        // rareNum 1 to 4 picks the name colour; any other value keeps the template colour.
        if(finalTalent.rareNum == 1)
        {
            nameText.color = Color.black;
        }
        else if (finalTalent.rareNum == 2)
        {
            nameText.color = ColorPresets.colorRare();
        }
        else if (finalTalent.rareNum == 3)
        {
            nameText.color = ColorPresets.colorEpic();
        }
        else if (finalTalent.rareNum == 4)
        {
            nameText.color = ColorPresets.colorLegend();
        }


        contentPane.GetChild("desc").asTextField.text = finalTalent.desc;

        adButton = contentPane.GetChild("adButton").asButton;



        // These handlers are added on every setInfo call. TalentWindow creates a new window for
        // each click and calls setInfo once on it.
        adButton.onClick.Add(()=> { 
            adManager.ShowAd(奖励名称.天赋观看);
        });

        button_tips = contentPane.GetChild("button_tips").asTextField;
        payButton = contentPane.GetChild("payButton").asButton;
        payButton.onClick.Add(() => {
            int itemMoney = 0;

            // The price follows the current talent's rareNum; a value outside 1 to 4 leaves
            // itemMoney at 0.
            if (this.talent.rareNum == 1)
            {
                itemMoney = talentLevel1;
            }
            else if (this.talent.rareNum == 2)
            {
                itemMoney = talentLevel2;
            }
            else if (this.talent.rareNum == 3)
            {
                itemMoney = talentLevel3;
            }
            else if (this.talent.rareNum == 4)
            {
                itemMoney = talentLevel4;
            }

            // Too few points does nothing; for example, 700 points against a rareNum 2 price of
            // 1000.
            if (HeroManager.share.AchNum < itemMoney)
            {
                return;
            }

            HeroManager.share.AchNum -= itemMoney;
            // There is no explicit Hide here: checkWatchNum hides the window once the returned
            // talent has isUnlock set to 1.
            this.talent = HeroManager.share.unlockTalents(finalTalent.hero,finalTalent.name);
            checkWatchNum();

            click.Invoke("2");
        });

        // Each rarity shows its price, red when AchNum is short, and an ad progress of watchNum
        // out of rareNum. For rareNum 1 the label is always (0/1).
        if (finalTalent.rareNum == 1)
        {
            var text = payButton.GetChild("text").asTextField;
            text.text = talentLevel1.ToString();
            if (HeroManager.share.AchNum < talentLevel1)
            {
                text.color = ColorPresets.colorBad();
            }
            else
            {
                text.color = Color.black;
            }
            adButton.GetChild("text").asTextField.text = "（0/1）";
        }
        else if (finalTalent.rareNum == 2)
        {
            var text = payButton.GetChild("text").asTextField;
            text.text = talentLevel2.ToString();
            if (HeroManager.share.AchNum < talentLevel2)
            {
                text.color = ColorPresets.colorBad();
            }
            else
            {
                text.color = Color.black;
            }
            adButton.GetChild("text").asTextField.text = string.Format("（{0}/2）", finalTalent.watchNum);
        }
        else if (finalTalent.rareNum == 3)
        {
            var text = payButton.GetChild("text").asTextField;
            text.text = talentLevel3.ToString();
            if (HeroManager.share.AchNum < talentLevel3)
            {
                text.color = ColorPresets.colorBad();
            }
            else
            {
                text.color = Color.black;
            }
            adButton.GetChild("text").asTextField.text = string.Format("（{0}/3）", finalTalent.watchNum);
        }
        else if (finalTalent.rareNum == 4)
        {
            var text = payButton.GetChild("text").asTextField;
            text.text = talentLevel4.ToString();
            if (HeroManager.share.AchNum < talentLevel4)
            {
                text.color = ColorPresets.colorBad();
            }
            else
            {
                text.color = Color.black;
            }
            adButton.GetChild("text").asTextField.text = string.Format("（{0}/4）", finalTalent.watchNum);
        }
        
        // When checkTalentIsCanUnlock refuses, both buttons are disabled and hidden and
        // button_tips is shown instead.
        if(HeroManager.share.checkTalentIsCanUnlock(finalTalent))
        {
            payButton.enabled = true;
            adButton.enabled = true;
            payButton.alpha = 1;
            adButton.alpha = 1;
            button_tips.alpha = 0;
        }
        else
        {
            payButton.enabled = false;
            adButton.enabled = false;
            payButton.alpha = 0;
            adButton.alpha = 0;
            button_tips.alpha = 1;
        }
        

        // An already unlocked talent hides both buttons and the tips, overriding the block above.
        if (talent.isUnlock == 1)
        {
            payButton.enabled = false;
            adButton.enabled = false;
            payButton.alpha = 0;
            adButton.alpha = 0;
            button_tips.alpha = 0;
        }
    }

    /// <summary>
    /// Applies the unlocked state again on each show, so reopening an unlocked talent shows no
    /// buttons.
    /// </summary>
    protected override void OnShown()
    {
        base.OnShown();
        if(talent.name == "")
        {
            return;
        }
        button_tips = contentPane.GetChild("button_tips").asTextField;

        payButton = contentPane.GetChild("payButton").asButton;
       
        adButton = contentPane.GetChild("adButton").asButton;
        
        if (talent.isUnlock == 1)
        {
            payButton.enabled = false;
            adButton.enabled = false;
            payButton.alpha = 0;
            adButton.alpha = 0;
            button_tips.alpha = 0;
        }

    }

    /// <summary>
    /// Does the same drawing as setInfo, but reads talent, the value HeroManager last returned, so
    /// the progress count includes the newest watch.
    /// </summary>
    private void checkWatchNum()
    {
        if (talent.rareNum == 1)
        {
            var text = payButton.GetChild("text").asTextField;
            text.text = talentLevel1.ToString();
            if (HeroManager.share.AchNum < talentLevel1)
            {
                text.color = ColorPresets.colorBad();
            }
            else
            {
                text.color = Color.black;
            }
            adButton.GetChild("text").asTextField.text = "（0/1）";
        }
        else if (talent.rareNum == 2)
        {
            var text = payButton.GetChild("text").asTextField;
            text.text = talentLevel2.ToString();
            if (HeroManager.share.AchNum < talentLevel2)
            {
                text.color = ColorPresets.colorBad();
            }
            else
            {
                text.color = Color.black;
            }
            adButton.GetChild("text").asTextField.text = string.Format("（{0}/2）", talent.watchNum);
        }
        else if (talent.rareNum == 3)
        {
            var text = payButton.GetChild("text").asTextField;
            text.text = talentLevel3.ToString();
            if (HeroManager.share.AchNum < talentLevel3)
            {
                text.color = ColorPresets.colorBad();
            }
            else
            {
                text.color = Color.black;
            }
            adButton.GetChild("text").asTextField.text = string.Format("（{0}/3）", talent.watchNum);
        }
        else if (talent.rareNum == 4)
        {
            var text = payButton.GetChild("text").asTextField;
            text.text = talentLevel4.ToString();
            if (HeroManager.share.AchNum < talentLevel4)
            {
                text.color = ColorPresets.colorBad();
            }
            else
            {
                text.color = Color.black;
            }
            adButton.GetChild("text").asTextField.text = string.Format("（{0}/4）", talent.watchNum);
        }

        if (talent.isUnlock == 1)
        {
            // Hide runs first. The controls are still disabled and hidden afterwards, so they stay
            // that way if the window is shown again.
            Hide();
            payButton.enabled = false;
            adButton.enabled = false;
            payButton.alpha = 0;
            adButton.alpha = 0;
            button_tips.alpha = 0;
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    /// <summary>
    /// Unsubscribes only when Check still finds the handler, so a window that was hidden earlier is
    /// not unsubscribed twice.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        var eventComponent = GameEntry.GetComponent<EventComponent>();
        if (eventComponent.Check(广告观看完毕事件参数.EventId, watchedAD))
        {
            eventComponent.Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
        }
    }
}
