/*
 * Modal reward window. makeTreature builds one equipment, saves it, and shows its button and
 * description, and the confirm button only closes the window.
 */
using FairyGUI;

public class OpenBoxWindow : Window {
    protected override void OnInit() {
        contentPane = UIPackage.CreateObject("Main", "OpenBoxWindow").asCom;
        modal = true;
        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "收入行囊";
        contentPane.GetChild("confirm").asButton.onClick.Add(() => { Hide(); });
    }

    public void makeTreature(int num) {
        // num is shifted down by one, so makeTreature(1) requests makeEquipment(0).
        Equipment equipment = HeroManager.share.makeEquipment(num - 1);
        HeroManager.share.saveEquipment(equipment);
        SetGButton.setEquipment(contentPane.GetChild("equipment").asButton, equipment);
        contentPane.GetChild("desc").asTextField.text = equipment.desc;
    }
}
