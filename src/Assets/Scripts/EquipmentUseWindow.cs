/*
 * A modal window that shows one equipment item with its description and story and offers an equip
 * button. The button runs the caller's delLambda and then hides the window.
 */
using FairyGUI;

public class EquipmentUseWindow : Window
{
    public DelLambda delLambda;

    public delegate void DelLambda();

    public EquipmentUseWindow()
    {

    }

    protected override void OnInit()
    {
        this.contentPane = UIPackage.CreateObject("Main", "EquipmentUseWindow").asCom;
        this.modal = true;

        contentPane.GetChild("close").asButton.onClick.Add(() =>
        {
            Hide();
        });

        GButton use = contentPane.GetChild("use").asButton;
        use.GetChild("text").asTextField.text = "装备";
        use.onClick.Add(() =>
        {
            // delLambda has to be assigned before this button is clicked, or the call throws. The
            // window hides after it returns.
            delLambda();
            Hide();
        });
    }

    /// <summary>
    /// Needs the contentPane that OnInit creates on the first Show, so call this after Show.
    /// </summary>
    public void setEquipment(Equipment equipment)
    {
        SetGButton.setEquipment(contentPane.GetChild("item").asButton, equipment);
        contentPane.GetChild("desc").asTextField.text = equipment.desc;
        contentPane.GetChild("story").asTextField.text = equipment.story;
    }
}
