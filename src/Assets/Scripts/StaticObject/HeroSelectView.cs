/*
 * Shows a hero roster: a header cell, then one button per hero from HeroManager, next to a detail
 * panel for the selected hero. Clicking an unlocked hero selects it and rebuilds the roster.
 * Clicking a locked hero opens LockHeroWindow, whose pay callback rebuilds the roster. setHeroInfo
 * fills the panel and stores the hero that the talent and item buttons act on; the 服用丹药事件 handler
 * reads that hero again so the panel shows changed stats. An achievement count label follows
 * AchChangeEvent, and OnHide ends both subscriptions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;
using FairyGUI;
using GameFramework.Event;
using System.Linq;


public class HeroSelectView : Window
{
    GList list;
    HeroData heroData;

    /// <summary>
    /// Growth factor per step in calculateAchCost.
    /// </summary>
    float statusCostRate = 1.4f;

    List<HeroData> heroes = new List<HeroData>();

    /// <summary>
    /// Zero-based position in HeroManager's hero list, not in the GList, whose slot 0 is the
    /// header; refreshList highlights the hero at this position.
    /// </summary>
    int selectIndex;

    /// <summary>
    /// setHeroInfo sets this together with heroData; the item button and 属性改变 use it.
    /// </summary>
    HeroData 使用的英雄;
    public HeroSelectView()
    {
    }

    protected override void OnInit()
    {
        this.contentPane = UIPackage.CreateObject("Main", "HeroSelectView").asCom;
        this.modal = true;
        this.contentPane.Center();
        contentPane.SetXY(0, 40);
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);
        SoundManager.share.PlayPage();
        this.contentPane.GetChild("closeButton").asButton.onClick.Add(() =>
        {
            Hide();
        });

        list = contentPane.GetChild("list").asList;
        list.onClickItem.Add(onClickItem);



        this.contentPane.GetChild("talent_btn").asButton.onClick.Add(() =>
        {
            TalentWindow tWindow = new TalentWindow();
            tWindow.Show();
            tWindow.Center();
            tWindow.loadTalentBtn(heroData.name);
        });
        this.contentPane.GetChild("drag_btn").asButton.onClick.Add(() =>
        {
            BagSelectWindow bsWindow = new BagSelectWindow();
            bsWindow.bagType = 3;
            bsWindow.Show();
            bsWindow.Center();
            bsWindow.显示丹药();
            bsWindow.英雄数据 = this.使用的英雄;
        });
        // refreshList builds the roster before heroes is loaded, since it reads HeroManager
        // directly.
        refreshList();
        loadAchNum();
        heroes = HeroManager.share.getHeroDatas();




        // The panel starts on the first hero, which matches the default selectIndex of 0; First
        // throws if HeroManager returns no heroes.
        var firstHero = heroes.First();
        setHeroInfo(firstHero);
        // loadStatus reads heroData, so it works only after setHeroInfo has set it.
        loadStatus();
        contentPane.GetChild("ach_num").asTextField.text = HeroManager.share.AchNum.ToString();
        EventComponent eventComponent = GameEntry.GetComponent<EventComponent>();
        eventComponent.Subscribe(AchChangeEvent.EventId, achChange);
        eventComponent.Subscribe(服用丹药事件.EventId, 属性改变);
        // The guide window opens while the saved NewGuyStart2 flag is false.
        if (ES3.Load<bool>("NewGuyStart2") == false)
        {
            NewGuyStart2Window nw2 = new NewGuyStart2Window();
            nw2.Show();
            nw2.Center();
        }
    }

    void achChange(object sender, GameEventArgs e)
    {
        contentPane.GetChild("ach_num").asTextField.text = HeroManager.share.AchNum.ToString();
    }

    private void 属性改变(object sender, GameEventArgs e)
    {
        // The hero is looked up again by num in fresh data, so the panel shows the stats after the
        // item has taken effect.
        var 英雄 = HeroManager.share.getHeroDatas().Find(x => x.num == this.使用的英雄.num);
        setHeroInfo(英雄);
    }

    protected override void OnShown()
    {
        base.OnShown();
        heroes = HeroManager.share.getHeroDatas();
    }

    protected override void OnHide()
    {
        base.OnHide();
        EventComponent eventComponent = GameEntry.GetComponent<EventComponent>();
        eventComponent.Unsubscribe(AchChangeEvent.EventId, achChange);
        eventComponent.Unsubscribe(服用丹药事件.EventId, 属性改变);
    }

    int calculateAchCost(int num)
    {
        // The cost grows by statusCostRate per step as 20 × 1.4^(num+1). For example, num 0 gives
        // 28, and num 2 gives 54.88, which Convert.ToInt32 rounds to 55.
        var i = System.Math.Pow(statusCostRate, num + 1) * 20;
        return System.Convert.ToInt32(i);
    }

    void setHeroInfo(HeroData hero)
    {
        使用的英雄 = hero;
        contentPane.GetChild("hero_img").asCom.GetChild("hero_img").asLoader.url = "ui://Main/hero_" + hero.num.ToString();
        contentPane.GetChild("frc").asTextField.text = hero.FRC.ToString();
        contentPane.GetChild("itg").asTextField.text = hero.ITG.ToString();
        contentPane.GetChild("loy").asTextField.text = hero.LOY.ToString();
        contentPane.GetChild("mlt").asTextField.text = hero.MLT.ToString();
        heroData = hero;
        contentPane.GetChild("name").asTextField.text = heroData.name;
        contentPane.GetChild("type").asTextField.text = "兵种：" + hero.Arms + "<img src='ui://Main/" + hero.Arms + "' width='25' height='25'/>";
    }
    void loadAchNum()
    {
    }

    void loadStatus()
    {
        contentPane.GetChild("frc").asTextField.text = heroData.FRC.ToString();
        contentPane.GetChild("itg").asTextField.text = heroData.ITG.ToString();
        contentPane.GetChild("loy").asTextField.text = heroData.LOY.ToString();
        contentPane.GetChild("mlt").asTextField.text = heroData.MLT.ToString();
    }

    void onClickItem(EventContext context)
    {
        GButton btn = (GButton)context.data;
        int index = list.GetChildIndex(btn);
        // The GList holds the header at index 0, so the row index minus 1 is the hero's position
        // in getHeroDatas.
        var heroData = HeroManager.share.getHeroDatas()[index - 1];
        if (heroData.isStart == 1)
        {
            setHeroInfo(heroData);
            selectIndex = index - 1;
            refreshList();
            loadStatus();
        }
        else
        {
            LockHeroWindow lhWindow = new LockHeroWindow();
            lhWindow.Show();
            lhWindow.Center();
            lhWindow.setHero(heroData);
            // After an unlock only the roster is rebuilt; the selection and the panel stay as they
            // were.
            lhWindow.pay = () =>
            {
                refreshList();

            };
        }
    }

    void refreshList()
    {
        // Old rows go back to the pool, then the header cell is added first, which keeps each hero
        // row one slot behind its data index.
        list.RemoveChildrenToPool();

        GComponent heroHeader = UIPackage.CreateObject("Main", "hero_header_space").asCom;
        list.AddChild(heroHeader);

        List<HeroData> heroDatas = HeroManager.share.getHeroDatas();
        int i = 0;
        foreach (var heroData in heroDatas)
        {
            GButton btn = UIPackage.CreateObject("Main", "hero_unlock_btn").asButton;
            GLoader selectBack = btn.GetChild("select_back").asLoader;
            GLoader lvlBack = btn.GetChild("lvl_back").asLoader;
            GLoader heroImg = btn.GetChild("hero_img").asButton.GetChild("hero_img").asLoader;
            GImage lockImg = btn.GetChild("lock_img").asImage;
            GTextField nameText = btn.GetChild("name").asTextField;
            GImage nameBack = btn.GetChild("nameBack").asImage;


            // i counts data positions from 0, the same scale as selectIndex.
            if (selectIndex == i)
            {
                selectBack.alpha = 1;
            }
            else
            {
                selectBack.alpha = 0;
            }
            if (heroData.isStart == 1)
            {
                lockImg.alpha = 0;
            }
            else
            {
                // A locked hero shows the lock image, and its level background, portrait, name
                // background and name are dimmed to half opacity.
                lockImg.alpha = 1;
                lvlBack.alpha = 0.5f;
                btn.GetChild("hero_img").asButton.alpha = 0.5f;
                nameBack.alpha = 0.5f;
                nameText.alpha = 0.5f;
            }
            nameText.text = heroData.name;
            heroImg.url = "ui://Main/hero_" + heroData.num.ToString();

            list.AddChild(btn);
            i += 1;
        }

    }

}
