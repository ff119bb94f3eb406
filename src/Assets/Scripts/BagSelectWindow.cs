/*
 * Shows a modal picker for one category of the hero's items and applies the one the player
 * confirms. OnInit builds the pane, fills the rows through refreshList and sets the title from
 * bagType. FairyGUI runs OnInit on the first Show, so bagType has to be set before that call.
 * equipmentData always holds exactly the items shown, in row order, so a clicked row's child index
 * is also its index in that list. 显示丹药 is a separate entry point that fills the list with pills. A
 * click opens a confirm window whose delLambda carries out the action and then hides this picker.
 */
using UnityGameFramework.Runtime;
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using System;

public class BagSelectWindow : Window
{
    GList list;
    /// <summary>
    /// The hero a chosen pill is applied to in 服用丹药; this class only reads it.
    /// </summary>
    public HeroData 英雄数据;
    /// <summary>
    /// Backing data for the visible rows, replaced on every refresh; onClickItem indexes into it by
    /// row position.
    /// </summary>
    List<Equipment> equipmentData = new List<Equipment>();
    EventComponent eventComponent;

    /// <summary>
    /// 0 mount, 1 weapon, 2 treasure, 3 pill. Read by OnInit, refreshList and both click paths.
    /// </summary>
    public int bagType;

    public BagSelectWindow()
    {

    }

    protected override void OnInit()
    {
        this.contentPane = UIPackage.CreateObject("Main", "BagSelectView").asCom;
        this.modal = true;
        contentPane.Center();
        // The pane sits 40 px below the top and fills the remaining screen height.
        contentPane.SetXY(0, 40);
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);

        SoundManager.share.PlayPage();

        contentPane.GetChild("closeButton").asButton.onClick.Add(() =>
        {
            Hide();
        });

        eventComponent = GameEntry.GetComponent<EventComponent>();
        list = contentPane.GetChild("list").asList;

        list.onClickItem.Add(onClickItem);
        refreshList();

        // No branch matches a bagType above 3, so the title keeps whatever the package defines.
        if (bagType == 0)
        {
            contentPane.GetChild("name").asTextField.text = "坐骑";
        }
        else if (bagType == 1)
        {
            contentPane.GetChild("name").asTextField.text = "武器";
        }
        else if (bagType == 2)
        {
            contentPane.GetChild("name").asTextField.text = "宝物";
        }
        else if (bagType == 3)
        {
            contentPane.GetChild("name").asTextField.text = "丹药";
        }

    }

    public void 显示丹药()
    {
        contentPane.GetChild("name").asTextField.text = "丹药";
        // Opens the tutorial window while the saved flag NewGuyStart4 is false. This class never
        // writes that flag.
        if (!ES3.Load<bool>("NewGuyStart4"))
        {
            NewGuyStart4Window newGuyStart4Window = new NewGuyStart4Window();
            newGuyStart4Window.Show();
            newGuyStart4Window.Center();
        }
        刷新丹药列表();
    }

    void 刷新丹药列表()
    {
        list.RemoveChildrenToPool();
        List<Equipment> equipmentDatas = HeroManager.share.getEquipments("丹药");

        // Keeps only items whose secType is also 丹药, on top of the category query.
        equipmentData = equipmentDatas.FindAll(x => x.secType == "丹药");

        if (equipmentData.Count <= 0)
        {
            // Controller page 0 is used when there is nothing to show and page 1 when the list is
            // filled. Returning early leaves the list empty.
            contentPane.GetController("c1").selectedIndex = 0;
            return;
        }
        contentPane.GetController("c1").selectedIndex = 1;

        foreach (Equipment item in equipmentData)
        {
            GButton itemBtn = UIPackage.CreateObject("Main", "item_btn").asButton;
            SetGButton.setEquipment(itemBtn, item);
            list.AddChild(itemBtn);
        }
    }

    void refreshList()
    {
        list.RemoveChildrenToPool();

        // For bagType 3 no branch runs, so equipmentData keeps its earlier contents. On first open
        // that is the empty initial list, and the empty page shows until 显示丹药 refills it.
        if (bagType == 0)
        {
            equipmentData = HeroManager.share.getEquipments("坐骑");
        }
        else if (bagType == 1)
        {
            equipmentData = HeroManager.share.getEquipments("武器");
        }
        else if (bagType == 2)
        {
            equipmentData = HeroManager.share.getEquipments("宝物除了丹药");
        }

        if (equipmentData.Count <= 0)
        {
            contentPane.GetController("c1").selectedIndex = 0;
            return;
        }
        contentPane.GetController("c1").selectedIndex = 1;

        foreach (Equipment item in equipmentData)
        {
            GButton itemBtn = UIPackage.CreateObject("Main", "item_btn").asButton;

            SetGButton.setEquipment(itemBtn, item);
            list.AddChild(itemBtn);
        }


    }
    void onClickItem(EventContext context)
    {
        GButton itemBtn = (GButton)context.data;
        int index = list.GetChildIndex(itemBtn);

        // Rows were added in the same order as equipmentData, so the row index picks the matching
        // item.
        Equipment equipment = equipmentData[index];
        // Pills go through DragWindow and are applied to 英雄数据. All other categories go through
        // EquipmentUseWindow below.
        if (bagType == 3)
        {
            DragWindow dragWindow = new DragWindow();
            dragWindow.Show();
            dragWindow.Center();
            dragWindow.setEquipment(equipment);
            dragWindow.delLambda = () =>
            {
                // 存储数据
                HeroManager.share.服用丹药(equipment, this.英雄数据);
                this.Hide();                    
            };
            return;
        }



        EquipmentUseWindow equipmentUseWindow = new EquipmentUseWindow();
        equipmentUseWindow.Show();
        equipmentUseWindow.Center();
        equipmentUseWindow.setEquipment(equipment);
        // The lambda reads equipmentData[index] when it runs, not when the row is clicked. If the
        // list is rebuilt in between, the index refers to the new contents. bagType 0 is stored in
        // LifeManager's book slot.
        equipmentUseWindow.delLambda = () =>
        {
            // 存储数据
            if (bagType == 0)
            {
                LifeManager.share.book = equipmentData[index];
            }
            else if (bagType == 1)
            {
                LifeManager.share.weapon = equipmentData[index];
            }
            else if (bagType == 2)
            {
                LifeManager.share.treasure = equipmentData[index];
            }

            // 装备武器
            eventComponent.Fire(this, EquipmentEventArgs.Create());            
            this.Hide();
        };
    }
}
