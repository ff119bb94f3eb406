/*
 * Modal list of every item in HeroManager.share.equipmentData. Clicking a row opens
 * EquipmentWindow with viewType 2 for that item. Rows are built once in OnInit in list order, so
 * the row index is used directly as the data index.
 */
using FairyGUI;
using UnityEngine;

public class BoxItemsWindow : Window
{
    GList list;

    public BoxItemsWindow()
    {

    }

    protected override void OnInit()
    {
        this.contentPane = UIPackage.CreateObject("Main", "BoxItems").asCom;
        this.modal = true;
        contentPane.Center();
        contentPane.SetXY(0, 40);
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);

        SoundManager.share.PlayPage();

        contentPane.GetChild("closeButton").asButton.onClick.Add(() =>
        {
            Hide();
        });

        list = contentPane.GetChild("list").asList;

        list.onClickItem.Add(onClickItem);

        foreach (Equipment item in HeroManager.share.equipmentData)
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
        EquipmentWindow equipmentWindow = new EquipmentWindow();
        // viewType is set before Show, since the window's own setup may read it.
        equipmentWindow.viewType = 2;
        equipmentWindow.Show();
        equipmentWindow.Center();
        // Reads the list at click time. If equipmentData changed after OnInit, the row index may
        // no longer match.
        equipmentWindow.setEquipment(HeroManager.share.equipmentData[index]);

    }
}
