/*
 * Offers to unlock a locked hero either by spending AchNum or by watching an ad. setHero must run
 * before any click, because it stores the hero, sets unlockPrice from unlockType, and shows the
 * price button when unlockType is positive or the ad button otherwise. Both paths call
 * HeroManager.unlockHero with the hero's num, hide the window and then run the pay callback. The
 * ad path completes in watchedAD when the ad-finished event carries 解锁英雄.
 */
using System;
using FairyGUI;
using GameFramework.Event;
using UnityEngine.Events;
using UnityGameFramework.Runtime;

public class LockHeroWindow : Window {
    public delegate void PayAction();

    public PayAction pay;

    private AdManager adManager;
    private HeroData hero;
    /// <summary>
    /// 500 applies only until setHero replaces it with the hero's unlockType.
    /// </summary>
    private int unlockPrice = 500;

    protected override void OnInit() {
        adManager = UnityEngine.Object.FindObjectOfType<AdManager>();
        adManager.LoadAd(奖励名称.默认.ToString());
        contentPane = UIPackage.CreateObject("Main", "LockHeroWindow").asCom;
        modal = true;
        contentPane.GetChild("close").asButton.onClick.Add(() => { Hide(); });
        contentPane.GetChild("confirm").asButton.onClick.Add(() => {
            // With too little AchNum the click does nothing; for example, 300 against a price of
            // 500 returns and the window stays open.
            if (HeroManager.share.AchNum < unlockPrice) {
                return;
            }

            // AchNum is deducted before unlocking, and pay runs only after Hide.
            HeroManager.share.AchNum -= unlockPrice;
            HeroManager.share.unlockHero(hero.num);
            Hide();
            pay();
        });
        contentPane.GetChild("adButton").asButton.onClick.Add(() => { adManager.ShowAd(奖励名称.解锁英雄); });
        GameEntry.GetComponent<EventComponent>().Subscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    private void watchedAD(object sender, GameEventArgs e) {
        广告观看完毕事件参数 args = (广告观看完毕事件参数)e;
        if (args.奖励名称 == 奖励名称.解锁英雄) {
            HeroManager.share.unlockHero(hero.num);
            Hide();
            pay();
        }
    }

    public void setHero(HeroData hero) {
        unlockPrice = hero.unlockType;
        // alpha and enabled are set together, so the hidden button neither shows nor takes clicks.
        if (hero.unlockType > 0) {
            contentPane.GetChild("confirm").asButton.alpha = 1;
            contentPane.GetChild("confirm").asButton.enabled = true;
            contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text =
                hero.unlockType.ToString();
            contentPane.GetChild("adButton").asButton.alpha = 0;
            contentPane.GetChild("adButton").asButton.enabled = false;
        }
        else {
            contentPane.GetChild("confirm").asButton.alpha = 0;
            contentPane.GetChild("confirm").asButton.enabled = false;
            contentPane.GetChild("adButton").asButton.alpha = 1;
            contentPane.GetChild("adButton").asButton.enabled = true;
        }

        this.hero = hero;
        contentPane.GetChild("hero_img").asCom.GetChild("hero_img").asLoader.url = "ui://Main/hero_" + hero.num;
        contentPane.GetChild("name").asTextField.text = hero.name;
        GTextField priceText = contentPane.GetChild("confirm").asButton.GetChild("text").asTextField;
        priceText.text = unlockPrice.ToString();
        // The price is tinted with colorBad when the player cannot afford it, matching the confirm
        // handler's check.
        if (HeroManager.share.AchNum < unlockPrice) {
            priceText.color = ColorPresets.colorBad(default(UnityEngine.Color));
        }
        else {
            priceText.color = UnityEngine.Color.black;
        }
    }

    protected override void OnHide() {
        base.OnHide();
        // Removing the handler on hide keeps a later 解锁英雄 ad from unlocking a hero through this
        // window.
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    public override void Dispose() {
        base.Dispose();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }
}
