/*
 * Shows a hero's achievement-point total and seven talent slots, t1 to t7, each with an icon, a
 * rarity frame and a lock state, and opens a TalentInfoWindow when a slot is clicked. OnInit
 * builds the modal pane, shows HeroManager.share.AchNum and subscribes achChange to
 * AchChangeEvent, which keeps the total current until OnHide unsubscribes. loadTalentBtn fetches
 * the hero's talents, finds each one by num "1" to "7" and wires its slot. Each slot passes the
 * detail window a click callback that marks the local Talent unlocked and clears the lock image
 * when the detail window reports an unlock.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using UnityEngine;
using GameFramework;

public class TalentWindow : Window
{
    private string heroName = "";

    public TalentWindow()
    {

    }
    protected override void OnInit()
    {

        contentPane = UIPackage.CreateObject("Main", "TalentWindow").asCom;
        this.modal = true;
        contentPane.GetChild("modal").asLoader.onClick.Add(() => { Hide(); });

        // Shows the total once at init; achChange keeps it current after that.
        contentPane.GetChild("ach_num").asTextField.text = HeroManager.share.AchNum.ToString();
        GameEntry.GetComponent<EventComponent>().Subscribe(AchChangeEvent.EventId, achChange);
    }

    /// <summary>
    /// Ignores its arguments and re-reads HeroManager.share.AchNum on every AchChangeEvent while
    /// subscribed.
    /// </summary>
    private void achChange(object sender, GameEventArgs e)
    {
        contentPane.GetChild("ach_num").asTextField.text = HeroManager.share.AchNum.ToString();
    }

    protected override void OnHide()
    {
        base.OnHide();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(AchChangeEvent.EventId, achChange);
    }

    /// <summary>
    /// Reads contentPane children, so it runs after OnInit has built the pane. Talents with num "1"
    /// to "7" must all exist for heroName; otherwise Find returns null and reading rareNum throws.
    /// Every call adds another click handler to each slot.
    /// </summary>
    public void loadTalentBtn(string heroName)
    {
        this.heroName = heroName;

        List<Talent> talents = HeroManager.share.getHeroTalents(heroName);
        GButton t1Button = contentPane.GetChild("t1").asButton;
        // Talent nums are strings, so the match is on "1" rather than the number 1.
        Talent talent1 = talents.Find(x => x.num == "1");

        t1Button.GetChild("img").asButton.GetChild("hero_img").asLoader.url = "ui://Main/talent_1";
        // The frame image follows rarity; for example, rareNum 3 loads itemBack_3.
        t1Button.GetChild("back").asLoader.url = "ui://Main/itemBack_" + talent1.rareNum.ToString();
        // Locked slots show the lock image and a half-transparent icon; unlocked slots hide the
        // lock and show the icon at full opacity.
        if (talent1.isUnlock == 1)
        {
            t1Button.GetChild("lock_img").asImage.alpha = 0.0f;
            t1Button.GetChild("img").asButton.alpha = 1.0f;
        }
        else
        {
            t1Button.GetChild("lock_img").asImage.alpha = 1.0f;
            t1Button.GetChild("img").asButton.alpha = 0.5f;
        }

        // Each click builds a new TalentInfoWindow, and each one subscribes its own ad handler in
        // its OnInit.
        t1Button.onClick.Add(() => {
            var tw = new TalentInfoWindow();
            // talent is set before Show, so OnShown already has it. setInfo comes after Show
            // because contentPane is created in OnInit.
            tw.talent = talent1;
            tw.Show();
            tw.Center();
            tw.setInfo(talent1);
            // "1" means an ad was watched: the stored record is re-read and the slot unlocks only
            // when watchNum has reached rareNum, so a rareNum 3 talent needs its third watch. Any
            // other type, which is "2" after a payment, unlocks at once.
            tw.click = (type) => {
                if(type == "1")
                {
                    // Slot 1 matches the stored record by name and hero; slots 2 to 7 match by num
                    // and hero.
                    var saved = HeroManager.share.getTalents().Find(x => x.name == talent1.name && x.hero == talent1.hero);
                    if (saved.watchNum >= saved.rareNum)
                    {
                        // Only this slot's Talent object and images change here; the watch count
                        // and unlock are recorded through HeroManager by the detail window.
                        talent1.isUnlock = 1;
                        t1Button.GetChild("lock_img").asImage.alpha = 0.0f;
                        t1Button.GetChild("img").asButton.alpha = 1.0f;
                    }
                }
                else
                {
                    talent1.isUnlock = 1;
                    t1Button.GetChild("lock_img").asImage.alpha = 0.0f;
                    t1Button.GetChild("img").asButton.alpha = 1.0f;
                }
            };


        });

        // Slot 2 repeats the slot 1 pattern with num "2" and talent_2.
        GButton t2Button = contentPane.GetChild("t2").asButton;

        Talent talent2 = talents.Find(x => x.num == "2");

        t2Button.GetChild("img").asButton.GetChild("hero_img").asLoader.url = "ui://Main/talent_2";
        t2Button.GetChild("back").asLoader.url = "ui://Main/itemBack_" + talent2.rareNum.ToString();
        if (talent2.isUnlock == 1)
        {
            t2Button.GetChild("lock_img").asImage.alpha = 0.0f;
            t2Button.GetChild("img").asButton.alpha = 1.0f;
        }
        else
        {
            t2Button.GetChild("lock_img").asImage.alpha = 1.0f;
            t2Button.GetChild("img").asButton.alpha = 0.5f;
        }

        t2Button.onClick.Add(() => {
            var tw = new TalentInfoWindow();
            tw.talent = talent2;
            tw.Show();
            tw.Center();
            tw.setInfo(talent2);
            tw.click = (type) => {
                if (type == "1")
                {
                    // Looked up by num rather than name, with the same unlock rule as slot 1.
                    var saved = HeroManager.share.getTalents().Find(x => x.num == talent2.num && x.hero == talent2.hero);
                    if (saved.watchNum >= saved.rareNum)
                    {
                        talent2.isUnlock = 1;
                        t2Button.GetChild("lock_img").asImage.alpha = 0.0f;
                        t2Button.GetChild("img").asButton.alpha = 1.0f;
                    }
                }
                else
                {
                    talent2.isUnlock = 1;
                    t2Button.GetChild("lock_img").asImage.alpha = 0.0f;
                    t2Button.GetChild("img").asButton.alpha = 1.0f;
                }
            };
        });

        // Slot 3. The icon URL is set before the Find, which makes no difference to the result.
        GButton t3Button = contentPane.GetChild("t3").asButton;

        t3Button.GetChild("img").asButton.GetChild("hero_img").asLoader.url = "ui://Main/talent_3";
        Talent talent3 = talents.Find(x => x.num == "3");
        t3Button.GetChild("back").asLoader.url = "ui://Main/itemBack_" + talent3.rareNum.ToString();
        if (talent3.isUnlock == 1)
        {
            t3Button.GetChild("lock_img").asImage.alpha = 0.0f;
            t3Button.GetChild("img").asButton.alpha = 1.0f;
        }
        else
        {
            t3Button.GetChild("lock_img").asImage.alpha = 1.0f;
            t3Button.GetChild("img").asButton.alpha = 0.5f;
        }

        t3Button.onClick.Add(() => {
            var tw = new TalentInfoWindow();
            tw.talent = talent3;
            tw.Show();
            tw.Center();
            tw.setInfo(talent3);
            tw.click = (type) => {
                if (type == "1")
                {
                    var saved = HeroManager.share.getTalents().Find(x => x.num == talent3.num && x.hero == talent3.hero);
                    if (saved.watchNum >= saved.rareNum)
                    {
                        talent3.isUnlock = 1;
                        t3Button.GetChild("lock_img").asImage.alpha = 0.0f;
                        t3Button.GetChild("img").asButton.alpha = 1.0f;
                    }
                }
                else
                {
                    talent3.isUnlock = 1;
                    t3Button.GetChild("lock_img").asImage.alpha = 0.0f;
                    t3Button.GetChild("img").asButton.alpha = 1.0f;
                }
            };
        });

        // Slot 4, the same pattern with num "4".
        GButton t4Button = contentPane.GetChild("t4").asButton;

        t4Button.GetChild("img").asButton.GetChild("hero_img").asLoader.url = "ui://Main/talent_4";
        Talent talent4 = talents.Find(x => x.num == "4");
        t4Button.GetChild("back").asLoader.url = "ui://Main/itemBack_" + talent4.rareNum.ToString();
        if (talent4.isUnlock == 1)
        {
            t4Button.GetChild("lock_img").asImage.alpha = 0.0f;
            t4Button.GetChild("img").asButton.alpha = 1.0f;
        }
        else
        {
            t4Button.GetChild("lock_img").asImage.alpha = 1.0f;
            t4Button.GetChild("img").asButton.alpha = 0.5f;
        }
        t4Button.onClick.Add(() => {
            var tw = new TalentInfoWindow();
            tw.talent = talent4;
            tw.Show();
            tw.Center();
            tw.setInfo(talent4);
            tw.click = (type) => {
                if (type == "1")
                {
                    var saved = HeroManager.share.getTalents().Find(x => x.num == talent4.num && x.hero == talent4.hero);
                    // For example, a rareNum 4 talent with 3 stored watches stays locked here
                    // until the fourth watch.
                    if (saved.watchNum >= saved.rareNum)
                    {
                        talent4.isUnlock = 1;
                        t4Button.GetChild("lock_img").asImage.alpha = 0.0f;
                        t4Button.GetChild("img").asButton.alpha = 1.0f;
                    }
                }
                else
                {
                    talent4.isUnlock = 1;
                    t4Button.GetChild("lock_img").asImage.alpha = 0.0f;
                    t4Button.GetChild("img").asButton.alpha = 1.0f;
                }
            };
        });
        // Slot 5, the same pattern with num "5".
        GButton t5Button = contentPane.GetChild("t5").asButton;

        t5Button.GetChild("img").asButton.GetChild("hero_img").asLoader.url = "ui://Main/talent_5";
        Talent talent5 = talents.Find(x => x.num == "5");
        t5Button.GetChild("back").asLoader.url = "ui://Main/itemBack_" + talent5.rareNum.ToString();
        if (talent5.isUnlock == 1)
        {
            t5Button.GetChild("lock_img").asImage.alpha = 0.0f;
            t5Button.GetChild("img").asButton.alpha = 1.0f;
        }
        else
        {
            t5Button.GetChild("lock_img").asImage.alpha = 1.0f;
            t5Button.GetChild("img").asButton.alpha = 0.5f;
        }
        t5Button.onClick.Add(() => {
            var tw = new TalentInfoWindow();
            tw.talent = talent5;
            tw.Show();
            tw.Center();
            tw.setInfo(talent5);
            tw.click = (type) => {
                if (type == "1")
                {
                    var saved = HeroManager.share.getTalents().Find(x => x.num == talent5.num && x.hero == talent5.hero);
                    if (saved.watchNum >= saved.rareNum)
                    {
                        talent5.isUnlock = 1;
                        t5Button.GetChild("lock_img").asImage.alpha = 0.0f;
                        t5Button.GetChild("img").asButton.alpha = 1.0f;
                    }
                }
                else
                {
                    talent5.isUnlock = 1;
                    t5Button.GetChild("lock_img").asImage.alpha = 0.0f;
                    t5Button.GetChild("img").asButton.alpha = 1.0f;
                }
            };
        });
        // Slot 6, the same pattern with num "6".
        GButton t6Button = contentPane.GetChild("t6").asButton;

        t6Button.GetChild("img").asButton.GetChild("hero_img").asLoader.url = "ui://Main/talent_6";
        Talent talent6 = talents.Find(x => x.num == "6");
        t6Button.GetChild("back").asLoader.url = "ui://Main/itemBack_" + talent6.rareNum.ToString();
        if (talent6.isUnlock == 1)
        {
            t6Button.GetChild("lock_img").asImage.alpha = 0.0f;
            t6Button.GetChild("img").asButton.alpha = 1.0f;
        }
        else
        {
            t6Button.GetChild("lock_img").asImage.alpha = 1.0f;
            t6Button.GetChild("img").asButton.alpha = 0.5f;
        }
        t6Button.onClick.Add(() => {
            var tw = new TalentInfoWindow();
            tw.talent = talent6;
            tw.Show();
            tw.Center();
            tw.setInfo(talent6);
            tw.click = (type) => {
                if (type == "1")
                {
                    var saved = HeroManager.share.getTalents().Find(x => x.num == talent6.num && x.hero == talent6.hero);
                    if (saved.watchNum >= saved.rareNum)
                    {
                        talent6.isUnlock = 1;
                        t6Button.GetChild("lock_img").asImage.alpha = 0.0f;
                        t6Button.GetChild("img").asButton.alpha = 1.0f;
                    }
                }
                else
                {
                    talent6.isUnlock = 1;
                    t6Button.GetChild("lock_img").asImage.alpha = 0.0f;
                    t6Button.GetChild("img").asButton.alpha = 1.0f;
                }
            };
        });
        // Slot 7 is the last slot; talents with any other num are not shown in this window.
        GButton t7Button = contentPane.GetChild("t7").asButton;

        t7Button.GetChild("img").asButton.GetChild("hero_img").asLoader.url = "ui://Main/talent_7";
        Talent talent7 = talents.Find(x => x.num == "7");
        t7Button.GetChild("back").asLoader.url = "ui://Main/itemBack_" + talent7.rareNum.ToString();
        if (talent7.isUnlock == 1)
        {
            t7Button.GetChild("lock_img").asImage.alpha = 0.0f;
            t7Button.GetChild("img").asButton.alpha = 1.0f;
        }
        else
        {
            t7Button.GetChild("lock_img").asImage.alpha = 1.0f;
            t7Button.GetChild("img").asButton.alpha = 0.5f;
        }
        t7Button.onClick.Add(() => {
            var tw = new TalentInfoWindow();
            tw.talent = talent7;
            tw.Show();
            tw.Center();
            tw.setInfo(talent7);
            tw.click = (type) => {
                if (type == "1")
                {
                    var saved = HeroManager.share.getTalents().Find(x => x.num == talent7.num && x.hero == talent7.hero);
                    if (saved.watchNum >= saved.rareNum)
                    {
                        talent7.isUnlock = 1;
                        t7Button.GetChild("lock_img").asImage.alpha = 0.0f;
                        t7Button.GetChild("img").asButton.alpha = 1.0f;
                    }
                }
                else
                {
                    // The payment path unlocks without re-reading the stored record, because the
                    // detail window only reports "2" after unlockTalents has run.
                    talent7.isUnlock = 1;
                    t7Button.GetChild("lock_img").asImage.alpha = 0.0f;
                    t7Button.GetChild("img").asButton.alpha = 1.0f;
                }
            };
        });
    }
}
