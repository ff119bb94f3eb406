/*
 * A modal window that shows one equipment item with its description and offers a break-down
 * button. The button runs the caller's delLambda and then hides the window.
 */
using FairyGUI;

public class EquipmentBreakDownWindow : Window
{
    public DelLambda delLambda;

    public delegate void DelLambda();

    public EquipmentBreakDownWindow()
    {

    }

    protected override void OnInit()
    {
        this.contentPane = UIPackage.CreateObject("Main", "EquipmentBreakDownWindow").asCom;
        this.modal = true;

        contentPane.GetChild("close").asButton.onClick.Add(() =>
        {
            Hide();
        });

        GButton breakDown = contentPane.GetChild("breakDown").asButton;
        breakDown.GetChild("text").asTextField.text = "分解";
        breakDown.onClick.Add(() =>
        {
            // delLambda has to be assigned before this button is clicked, or the call throws. It
            // runs before Hide.
            delLambda();
            Hide();
        });
    }

    /// <summary>
    /// Uses contentPane, which OnInit builds on the first Show, so call this after Show.
    /// </summary>
    public void setEquipment(Equipment equipment)
    {
        SetGButton.setEquipment(contentPane.GetChild("item").asButton, equipment);
        contentPane.GetChild("desc").asTextField.text = equipment.desc;
    }
}
