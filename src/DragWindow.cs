/*
 * Shows a modal FairyGUI window for one Equipment, built from the Main package's DragWindow
 * component. setEquipment fills the item button, description and story text, makes the close
 * button hide the window, and makes the use button run delLambda and then hide.
 */
using FairyGUI;
using GameFramework.Event;
using UnityEngine.Events;
using UnityGameFramework.Runtime;

public class DragWindow : Window {
    public DelLambda delLambda;

    protected override void OnInit() {
        this.contentPane = UIPackage.CreateObject("Main", "DragWindow").asCom;
        this.modal = true;
    }

    public void setEquipment(Equipment equipment) {
        GButton shut = this.contentPane.GetChild("close").asButton;
        GButton use = this.contentPane.GetChild("use").asButton;
        shut.onClick.Add(() => { this.Hide(); });
        GTextField useText = use.GetChild("text").asTextField;

        useText.text = "服用";

        use.onClick.Add(() => {
            // delLambda is invoked without a null check, so it must be assigned before the use
            // button is clicked.
            delLambda();
            Hide();
        });

        SetGButton.setEquipment(this.contentPane.GetChild("item").asButton, equipment);
        GTextField desc = this.contentPane.GetChild("desc").asTextField;
        desc.text = equipment.desc;
        GTextField story = this.contentPane.GetChild("story").asTextField;
        story.text = equipment.story;
    }

    public delegate void DelLambda();
}
