/*
 * Modal notice window that shows a title and a message and closes on confirm. The caller stores
 * both strings through setInfo, and OnInit copies them into the labels.
 */
using FairyGUI;

public class GameTipWindow : Window
{
    private string tipName;
    private string tiptext;
    
    protected override void OnInit()
    {
        contentPane = UIPackage.CreateObject("Main", "GameTipWindow").asCom;
        modal = true;
        contentPane.GetChild("confirm").asButton.onClick.Add(() => { Hide(); });
        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "确认";
        // The labels are filled only here, so setInfo must run before the window is first
        // initialized.
        contentPane.GetChild("name").asTextField.text = tipName;
        contentPane.GetChild("text").asTextField.text = tiptext;
    }

    public void setInfo(string name, string text)
    {
        tipName = name;
        tiptext = text;
    }
}
