/*
 * Modal bag browser with three tabs: treasure (bagType 0), weapon (1) and mount (2), where mount
 * data sits in the book fields. A tab click restyles all three tab buttons, sets bagType, rebuilds
 * the list and scrolls to the top. refreshList reloads all three lists from HeroManager every time
 * but shows only the current tab's list. Clicking a row opens EquipmentBreakDownWindow. Its
 * confirm action grants 功勋 based on the item's level, removes the item and refreshes the list. In
 * OnInit, all three buttons must be fetched before defaultClick, and list must be fetched before
 * refreshList runs.
 */
using FairyGUI;
using UnityEngine;
using System.Collections.Generic;
using System;

public class BagViewWindow : Window
{
    public GButton treatureBtn;
    public GButton weaponBtn;
    public GButton bookBtn;
    /// <summary>
    /// Rows mirror whichever of the three lists matches bagType, in the same order.
    /// </summary>
    public GList list;
    /// <summary>
    /// Holds the 坐骑 items, shown under bagType 2.
    /// </summary>
    public List<Equipment> bookEquipmentData;
    public List<Equipment> weaponEquipmentData;
    public List<Equipment> treatureEquipmentData;

    /// <summary>
    /// Starts at 0, which matches the treasure tab that defaultClick marks as selected.
    /// </summary>
    public int bagType;

    public BagViewWindow()
    {

    }

    protected override void OnInit()
    {
        this.contentPane = UIPackage.CreateObject("Main", "BagView").asCom;
        this.modal = true;
        contentPane.Center();
        contentPane.SetXY(0, 40);
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);
        contentPane.alpha = 0;

        SoundManager.share.PlayPage();

        contentPane.GetChild("closeButton").asButton.onClick.Add(() =>
        {
            Hide();
        });

        treatureBtn = contentPane.GetChild("treature").asButton;

        // The lambda uses weaponBtn and bookBtn, which are assigned further down. This works
        // because it only runs on a click, after OnInit has finished.
        treatureBtn.onClick.Add(() =>
        {
            treatureBtn.GetChild("back").asLoader.url = "ui://Main/bag_select";
            treatureBtn.GetChild("name").asTextField.color = Color.white;
            weaponBtn.GetChild("back").asLoader.url = "ui://Main/bag_unselect";
            weaponBtn.GetChild("name").asTextField.color = Color.black;
            bookBtn.GetChild("back").asLoader.url = "ui://Main/bag_unselect";
            bookBtn.GetChild("name").asTextField.color = Color.black;
            bagType = 0;
            // refreshList is called before scrolling, so the scroll applies to the new rows.
            refreshList();
            list.scrollPane.ScrollTop();
        });

        weaponBtn = contentPane.GetChild("weapon").asButton;
        GTextField weaponText = weaponBtn.GetChild("name").asTextField;
        // The tab label is set in code rather than taken from the package.
        weaponText.text = "武器";
        weaponBtn.onClick.Add(() =>
        {
            treatureBtn.GetChild("back").asLoader.url = "ui://Main/bag_unselect";
            treatureBtn.GetChild("name").asTextField.color = Color.black;
            weaponBtn.GetChild("back").asLoader.url = "ui://Main/bag_select";
            weaponBtn.GetChild("name").asTextField.color = Color.white;
            bookBtn.GetChild("back").asLoader.url = "ui://Main/bag_unselect";
            bookBtn.GetChild("name").asTextField.color = Color.black;
            bagType = 1;
            refreshList();
            list.scrollPane.ScrollTop();
        });

        bookBtn = contentPane.GetChild("book").asButton;
        GTextField bookText = bookBtn.GetChild("name").asTextField;
        bookText.text = "坐骑";
        bookBtn.onClick.Add(() =>
        {
            treatureBtn.GetChild("back").asLoader.url = "ui://Main/bag_unselect";
            treatureBtn.GetChild("name").asTextField.color = Color.black;
            weaponBtn.GetChild("back").asLoader.url = "ui://Main/bag_unselect";
            weaponBtn.GetChild("name").asTextField.color = Color.black;
            bookBtn.GetChild("back").asLoader.url = "ui://Main/bag_select";
            bookBtn.GetChild("name").asTextField.color = Color.white;
            bagType = 2;
            refreshList();
            list.scrollPane.ScrollTop();
        });

        // Styles the treasure tab as selected to match the initial bagType 0. This needs all three
        // buttons to be assigned already.
        defaultClick();

        // list must be assigned before the refreshList call below. The tab lambdas also use it,
        // but only when clicked.
        list = contentPane.GetChild("list").asList;

        list.onClickItem.Add(onClickItem);
        refreshList();
    }

    void defaultClick()
    {
        treatureBtn.GetChild("back").asLoader.url = "ui://Main/bag_select";
        treatureBtn.GetChild("name").asTextField.color = Color.white;
        weaponBtn.GetChild("back").asLoader.url = "ui://Main/bag_unselect";
        weaponBtn.GetChild("name").asTextField.color = Color.black;
        bookBtn.GetChild("back").asLoader.url = "ui://Main/bag_unselect";
        bookBtn.GetChild("name").asTextField.color = Color.black;
    }

    void refreshList()
    {
        list.RemoveChildrenToPool();

        // All three lists are fetched fresh on every refresh, so onClickItem always indexes
        // current data, even for tabs not on screen.
        bookEquipmentData = HeroManager.share.getEquipments("坐骑");
        weaponEquipmentData = HeroManager.share.getEquipments("武器");
        treatureEquipmentData = HeroManager.share.getEquipments("宝物");
        if (bagType == 0)
        {
            // An empty category switches controller c1 to page 0 and leaves the list cleared.
            if (treatureEquipmentData.Count <= 0)
            {
                contentPane.GetController("c1").selectedIndex = 0;
                return;
            }

            contentPane.GetController("c1").selectedIndex = 1;
            foreach (Equipment item in treatureEquipmentData)
            {
                GButton itemBtn = UIPackage.CreateObject("Main", "item_btn").asButton;
                SetGButton.setEquipment(itemBtn, item);
                list.AddChild(itemBtn);
            }
        }
        else if (bagType == 1)
        {
            if (weaponEquipmentData.Count <= 0)
            {
                contentPane.GetController("c1").selectedIndex = 0;
                return;
            }

            contentPane.GetController("c1").selectedIndex = 1;
            foreach (Equipment item in weaponEquipmentData)
            {
                GButton itemBtn = UIPackage.CreateObject("Main", "item_btn").asButton;
                SetGButton.setEquipment(itemBtn, item);
                list.AddChild(itemBtn);
            }
        }
        else if (bagType == 2)
        {
            if (bookEquipmentData.Count <= 0)
            {
                contentPane.GetController("c1").selectedIndex = 0;
                return;
            }

            contentPane.GetController("c1").selectedIndex = 1;
            foreach (Equipment item in bookEquipmentData)
            {
                GButton itemBtn = UIPackage.CreateObject("Main", "item_btn").asButton;
                SetGButton.setEquipment(itemBtn, item);
                list.AddChild(itemBtn);
            }
        }
    }

    void onClickItem(EventContext context)
    {
        GButton itemBtn = (GButton)context.data;
        // The row index matches the position in the current tab's list because rows were added in
        // that order.
        int index = list.GetChildIndex(itemBtn);
        EquipmentBreakDownWindow equipmentBreakDownWindow = new EquipmentBreakDownWindow();
        equipmentBreakDownWindow.Show();
        equipmentBreakDownWindow.Center();
        // This placeholder is replaced by the branch below for bagType 0 to 2.
        Equipment equipment = new Equipment();
        if (bagType == 0)
        {
            equipment = treatureEquipmentData[index];
            equipmentBreakDownWindow.setEquipment(equipment);
        }
        else if (bagType == 1)
        {
            equipment = weaponEquipmentData[index];
            equipmentBreakDownWindow.setEquipment(equipment);
        }
        else if (bagType == 2)
        {
            equipment = bookEquipmentData[index];
            equipmentBreakDownWindow.setEquipment(equipment);
        }

        // Reward by level: 1 gives 10, 2 gives 20, 3 gives 40, 4 gives 80. For example, breaking a
        // level-3 item adds 40 to AchNum and shows a tip. Any other level grants nothing, but the
        // item is still removed.
        equipmentBreakDownWindow.delLambda = () =>
        {
            if (equipment.level == 1)
            {
                HeroManager.share.AchNum += 10;
                TipsWindow tipsWindow = new TipsWindow();
                tipsWindow.Show();
                tipsWindow.Center();
                tipsWindow.setInfo("你获得了功勋*10。");
            }
            else if (equipment.level == 2)
            {
                HeroManager.share.AchNum += 20;
                TipsWindow tipsWindow = new TipsWindow();
                tipsWindow.Show();
                tipsWindow.Center();
                tipsWindow.setInfo("你获得了功勋*20。");
            }
            else if (equipment.level == 3)
            {
                HeroManager.share.AchNum += 40;
                TipsWindow tipsWindow = new TipsWindow();
                tipsWindow.Show();
                tipsWindow.Center();
                tipsWindow.setInfo("你获得了功勋*40。");
            }
            else if (equipment.level == 4)
            {
                HeroManager.share.AchNum += 80;
                TipsWindow tipsWindow = new TipsWindow();
                tipsWindow.Show();
                tipsWindow.Center();
                tipsWindow.setInfo("你获得了功勋*80。");
            }
            // Removing first and then refreshing rebuilds the rows, so row indexes line up with
            // the shortened list again.
            HeroManager.share.removeEquipment(equipment);
            refreshList();

        };
    }
}
