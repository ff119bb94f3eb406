/*
 * A modal shop window where hero points buy a one-time rare item, one of five price-tiered boxes,
 * or ten random equipments. It also opens a viewer that lists box contents. Every purchase first
 * calls HeroManager.share.useHeroPoint, which returns false when the balance is too low; in that
 * case only a message is shown. After a successful spend, refreshAchNum rewrites the balance
 * label. Box purchases open an OpenBoxWindow, and the ten-item draw reports the names it got.
 */
using System.Collections.Generic;
using FairyGUI;

public class ShopViewWindow : Window
{
    private int rareItemPrice = 300;
    private int tenEquipmentsPrice = 500;
    /// <summary>
    /// Box n costs boxPrices[n - 1]. Example: box_3 costs 100.
    /// </summary>
    private int[] boxPrices = { 20, 50, 100, 200, 400 };

    public ShopViewWindow()
    {

    }

    protected override void OnInit()
    {
        this.contentPane = UIPackage.CreateObject("Main", "ShopView").asCom;
        this.modal = true;
        contentPane.Center();
        // The SetXY after Center decides the final position. Placing the pane at y 40 with height
        // reduced by 40 leaves a 40-unit strip at the top of the root.
        contentPane.SetXY(0, 40);
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);

        SoundManager.share.PlayPage();

        contentPane.GetChild("closeButton").asButton.onClick.Add(() =>
        {
            Hide();
        });

        // Called before the rare slot is filled, so shopRareItem holds the item that gets shown
        // and sold.
        HeroManager.share.getShopRareItem();
        SetGButton.setEquipment(contentPane.GetChild("rare_item").asButton, HeroManager.share.shopRareItem);
        GButton rareBuy = contentPane.GetChild("rare_buy").asButton;
        rareBuy.GetChild("text").asTextField.text = rareItemPrice.ToString();
        rareBuy.onClick.Add(() =>
        {
            // The sold-out flag is checked before spending, so no points are taken for an item
            // that cannot be bought.
            if (HeroManager.share.isBuySingleProduct)
            {
                LifeManager.share.showInfo("已售罄");
                return;
            }
            if (!HeroManager.share.useHeroPoint(rareItemPrice))
            {
                LifeManager.share.showInfo("功勋不足");
                return;
            }
            HeroManager.share.saveEquipment(HeroManager.share.shopRareItem);
            // The flag is set only after the item is saved. The label change only affects this
            // window instance.
            HeroManager.share.isBuySingleProduct = true;
            rareBuy.GetChild("text").asTextField.text = "已售罄";
            refreshAchNum();
            LifeManager.share.showInfo("你获得了" + HeroManager.share.shopRareItem.name + "，已放入行囊");
        });

        for (int i = 0; i < boxPrices.Length; i++)
        {
            // Copied on each pass because the loop variable i is shared by all closures. Example:
            // the third pass captures boxLevel 3 and price 100.
            int boxLevel = i + 1;
            int price = boxPrices[i];
            GButton box = contentPane.GetChild("box_" + boxLevel).asButton;
            box.GetChild("text").asTextField.text = price.ToString();
            box.onClick.Add(() =>
            {
                if (!HeroManager.share.useHeroPoint(price))
                {
                    LifeManager.share.showInfo("功勋不足");
                    return;
                }
                refreshAchNum();
                OpenBoxWindow openBoxWindow = new OpenBoxWindow();
                openBoxWindow.Show();
                openBoxWindow.Center();
                // Called after Show, since the window's content exists only after its OnInit has
                // run.
                openBoxWindow.makeTreature(boxLevel);
            });
        }

        GButton ten = contentPane.GetChild("ten").asButton;
        ten.GetChild("text").asTextField.text = tenEquipmentsPrice.ToString();
        ten.onClick.Add(() =>
        {
            if (!HeroManager.share.useHeroPoint(tenEquipmentsPrice))
            {
                LifeManager.share.showInfo("功勋不足");
                return;
            }
            refreshAchNum();
            // The ten items are drawn only after the points are spent. Their names are listed one
            // per line under the heading.
            List<Equipment> equipments = HeroManager.share.getTenEquipments();
            string info = "你获得了：";
            foreach (Equipment equipment in equipments)
            {
                info += "\n" + equipment.name;
            }
            LifeManager.share.showInfo(info);
        });

        GButton boxItems = contentPane.GetChild("boxItems").asButton;
        boxItems.GetChild("text").asTextField.text = "宝箱物品";
        boxItems.onClick.Add(() =>
        {
            BoxItemsWindow boxItemsWindow = new BoxItemsWindow();
            boxItemsWindow.Show();
            boxItemsWindow.Center();
        });

        // Shows the starting balance when the shop opens.
        refreshAchNum();
    }

    void refreshAchNum()
    {
        contentPane.GetChild("ach_num").asTextField.text = HeroManager.share.AchNum.ToString();
    }
}
