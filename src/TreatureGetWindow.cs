/*
 * Modal popup that shows one piece of equipment and stores it in HeroManager when confirm is
 * pressed.
 */
using FairyGUI;

public class TreatureGetWindow : Window {
    /// <summary>
    /// If setInfo is never called, confirm saves this default Equipment.
    /// </summary>
    private Equipment equipment = new Equipment();

    protected override void OnInit() {
        contentPane = UIPackage.CreateObject("Main", "TreatureGetWindow").asCom;
        modal = true;
        SoundManager.share.PlayPage();
        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "收入行囊";
        contentPane.GetChild("confirm").asButton.onClick.Add(() => {
            HeroManager.share.saveEquipment(equipment);
            Hide();
        });
    }

    /// <summary>
    /// Must run after OnInit because contentPane is created there. Confirm saves whichever
    /// equipment was passed last.
    /// </summary>
    public void setInfo(Equipment equipment) {
        this.equipment = equipment;
        SetGButton.setEquipment(contentPane.GetChild("equipment").asButton, equipment);
        contentPane.GetChild("desc").asTextField.text = equipment.desc;
    }
}
