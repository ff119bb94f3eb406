/*
 * Fills an item_btn with an item's name, a background chosen by level and an icon chosen by num.
 * An item with an empty name leaves the button untouched.
 */
using FairyGUI;
using UnityEngine;

public static class SetGButton
{
    public static void setEquipment(this GButton btn, Equipment equipment)
    {
        if (equipment.name != "")
        {
            btn.GetChild("name").asTextField.text = equipment.name;
            btn.GetChild("back").asLoader.url = "ui://Main/itemBack_" + equipment.level.ToString();

            if (equipment.type == "坐骑")
            {
                btn.GetChild("item").asButton.GetChild("item_img").asLoader.url = "ui://Main/item_" + equipment.num;
            }
            else if (equipment.type == "武器")
            {
                btn.GetChild("item").asButton.GetChild("item_img").asLoader.url = "ui://Main/item_" + equipment.num;
            }
            else if (equipment.type == "宝物")
            {
                btn.GetChild("item").asButton.GetChild("item_img").asLoader.url = "ui://Main/item_" + equipment.num;
            }
            else if (equipment.type == "丹药")
            {
                btn.GetChild("item").asButton.GetChild("item_img").asLoader.url = "ui://Main/item_" + equipment.num;
            }
        }
    }

}
