/*
 * Builds a modal picker that lists the playable heroes from HeroManager and skips any hero whose
 * isStart is 0. From a row the player can start a life with that hero, open its talents, or give
 * it items from a bag. OnInit builds the pane and the list, then subscribes to two events that
 * OnHide removes again. A life ending closes the window, and a 服用丹药事件 rebuilds the whole list so
 * that changed stats show. A row's confirm button passes the chosen hero and its unlocked talents
 * to LifeManager before it opens ChoseStatusWindow, which reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;

public class ChoseHeroWindow : Window
{
    GList heroList;
    GTextField countryTextField;
    EventComponent eventComponent;
    /// <summary>
    /// Heroes in the same order as the rows added to heroList; refreshList rebuilds this list along
    /// with the rows.
    /// </summary>
    List<HeroData> heroDatas;
    public string country = "";
    public ChoseHeroWindow()
    {
    }
    protected override void OnInit()
    {
        // The pane is centred, then moved to y=40 and made 40 pixels shorter than the screen,
        // which leaves a 40-pixel strip free at the top.
        contentPane = UIPackage.CreateObject("Main", "ChoseHero").asCom;
        this.modal = true;
        this.contentPane.Center();
        contentPane.SetXY(0, 40);
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);
        SoundManager.share.PlayPage();
        heroList = contentPane.GetChild("list").asList;

        heroList.onClickItem.Add(onClickItem);

        refreshList();
        eventComponent = GameEntry.GetComponent<EventComponent>();
        // These subscriptions are made only here in OnInit, and OnHide removes both of them.
        eventComponent.Subscribe(LifeEndEventArgs.EventId, lifeEnd);
        eventComponent.Subscribe(服用丹药事件.EventId, 属性改变);

        contentPane.GetChild("goBack").asButton.onClick.Add(() =>
        {
            Hide();
        });



    }
    private void 属性改变(object sender, GameEventArgs e)
    {
        // The rows go back to the pool before refreshList appends new ones; without this, every
        // stat change would add a second copy of each row.
        heroList.RemoveChildrenToPool();
        heroDatas = new List<HeroData>();
        refreshList();
    }
    private void lifeEnd(object sender, GameEventArgs e)
    {
        Hide();
    }

    protected override void OnHide()
    {
        base.OnHide();
        eventComponent.Unsubscribe(LifeEndEventArgs.EventId, lifeEnd);
        eventComponent.Unsubscribe(服用丹药事件.EventId, 属性改变);
    }

    void refreshList()
    {
        List<HeroData> heroDatasOptional = HeroManager.share.getHeroDatas();
        heroDatas = new List<HeroData>();
        foreach (HeroData heroData in heroDatasOptional)
        {
            // Heroes with isStart 0 get no row, so once any hero is skipped a row's index no
            // longer matches its index in getHeroDatas; heroDatas keeps the row order.
            if (heroData.isStart == 0) continue;
            GButton btn = UIPackage.CreateObject("Main", "new_hero_chose").asButton;
            btn.GetChild("name").asTextField.text = heroData.name;

            btn.GetChild("head_item").asCom.GetChild("hero_img").asLoader.url = "ui://Main/hero_" + heroData.num.ToString();

            GTextField frc_tf = btn.GetChild("frc_num").asTextField;
            frc_tf.text = heroData.FRC.ToString();
            GTextField itg_tf = btn.GetChild("itg_num").asTextField;
            itg_tf.text = heroData.ITG.ToString();
            GTextField loy_tf = btn.GetChild("loy_num").asTextField;
            loy_tf.text = heroData.LOY.ToString();
            GTextField mlt_tf = btn.GetChild("mlt_num").asTextField;
            mlt_tf.text = heroData.MLT.ToString();
            // All four stats are coloured by the same bands: below 5 black, 5 to 14 rare, 15 to 19
            // epic, and 20 or more legend. For example, FRC 17 fails the first two tests and is
            // coloured epic.
            if (heroData.FRC < 5)
            {
                frc_tf.color = Color.black;
            }
            else if (heroData.FRC < 15)
            {
                frc_tf.color = ColorPresets.colorRare();
            }
            else if (heroData.FRC < 20)
            {
                frc_tf.color = ColorPresets.colorEpic();
            }
            else
            {
                frc_tf.color = ColorPresets.colorLegend();
            }
            if (heroData.ITG < 5)
            {
                itg_tf.color = Color.black;
            }
            else if (heroData.ITG < 15)
            {
                itg_tf.color = ColorPresets.colorRare();
            }
            else if (heroData.ITG < 20)
            {
                itg_tf.color = ColorPresets.colorEpic();
            }
            else
            {
                itg_tf.color = ColorPresets.colorLegend();
            }
            if (heroData.LOY < 5)
            {
                loy_tf.color = Color.black;
            }
            else if (heroData.LOY < 15)
            {
                loy_tf.color = ColorPresets.colorRare();
            }
            else if (heroData.LOY < 20)
            {
                loy_tf.color = ColorPresets.colorEpic();
            }
            else
            {
                loy_tf.color = ColorPresets.colorLegend();
            }
            if (heroData.MLT < 5)
            {
                mlt_tf.color = Color.black;
            }
            else if (heroData.MLT < 15)
            {
                mlt_tf.color = ColorPresets.colorRare();
            }
            else if (heroData.MLT < 20)
            {
                mlt_tf.color = ColorPresets.colorEpic();
            }
            else
            {
                mlt_tf.color = ColorPresets.colorLegend();
            }
            heroList.AddChild(btn);
            heroDatas.Add(heroData);
            //设置兵种
            btn.GetChild("ArmyType").asRichTextField.text = heroData.Arms + "<img src='ui://Main/" + heroData.Arms + "' width='25' height='25'/>";
            // These lambdas capture the foreach variable heroData; since C# 5 each iteration has
            // its own copy, so each row's buttons act on their own hero.
            btn.GetChild("confirm").asButton.onClick.Add(() =>
            {
                // The hero and its talents are stored on LifeManager before the status window is
                // shown, because ChoseStatusWindow's OnInit reads both to set base stats and bonus
                // points.
                LifeManager.share.heroData = heroData;
                var talents = HeroManager.share.getHeroUnLockTalents(LifeManager.share.heroData.name);
                LifeManager.share.talents = talents;
                ChoseStatusWindow csWindow = new ChoseStatusWindow();
                csWindow.Show();
                csWindow.Center();
            });
            btn.GetChild("talent").asButton.onClick.Add(() =>
            {
                TalentWindow tWindow = new TalentWindow();
                tWindow.Show();
                tWindow.Center();
                // The talents are loaded by hero name after the window has been shown and centred.
                tWindow.loadTalentBtn(heroData.name);
            });
            btn.GetChild("drag").asButton.onClick.Add(() =>
            {
                BagSelectWindow bsWindow = new BagSelectWindow();
                // Bag type 3 and 显示丹药 set which view the bag opens on, and 英雄数据 passes it this
                // row's hero.
                bsWindow.bagType = 3;
                bsWindow.Show();
                bsWindow.Center();
                bsWindow.显示丹药();
                bsWindow.英雄数据 = heroData;
            });
        }
    }


    void onClickItem(EventContext context)
    {
        GButton btn = (GButton)context.data;
        int index = heroList.GetChildIndex(btn);


    }

}
