/*
 * Shows a modal window describing one Equipment. OnInit builds the Main package's EquipmentWindow
 * component and makes the back loader hide it. setEquipment fills the item button, description and
 * type label, and makes the confirm button hide the window.
 */
using FairyGUI;
using GameFramework.Event;
using UnityEngine.Events;
using UnityGameFramework.Runtime;

public class EquipmentWindow : Window {
    public int viewType = 1;

    protected override void OnInit() {
        this.contentPane = UIPackage.CreateObject("Main", "EquipmentWindow").asCom;
        this.modal = true;
        this.contentPane.GetChild("back").asLoader.onClick.Add(() => { Hide(); });
    }

    public void setEquipment(Equipment equipment) {
        GButton confirm = this.contentPane.GetChild("confirm").asButton;
        confirm.text = "确定";
        confirm.onClick.Add(() => { this.Hide(); });
        GTextField typeText = this.contentPane.GetChild("type").asTextField;
        // Only the two type strings tested here get their own label; any other type value,
        // including null, shows the third label.
        if (equipment.type == "坐骑") {
            typeText.text = "坐骑";
        }
        else if (equipment.type == "武器") {
            typeText.text = "武器";
        }
        else {
            typeText.text = "宝物";
        }

        GTextField confirmText = confirm.GetChild("text").asTextField;
        confirmText.text = "确定";

        SetGButton.setEquipment(contentPane.GetChild("item").asButton, equipment);
        GTextField desc = this.contentPane.GetChild("desc").asTextField;
        desc.text = equipment.desc;
    }
}
