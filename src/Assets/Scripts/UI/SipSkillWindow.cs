/*
 * Modal confirm dialog: the close button only hides it, while the confirm button hides it and then
 * runs the click delegate the caller has assigned.
 */
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using UnityEngine;
public class SipSkillWindow : Window
{
    public SipSkillWindow()
    {

    }
    public ClickAction click;
    public delegate void ClickAction();
    protected override void OnInit()
    {
        contentPane = UIPackage.CreateObject("Main", "SipSkillWindow").asCom;
        this.modal = true;
        contentPane.GetChild("close").asButton.onClick.Add(() =>
        {
            Hide();
        });

        contentPane.GetChild("confirm").asButton.onClick.Add(() =>
        {
            Hide();
            // Runs after Hide, so the dialog is already hidden when the callback starts; click
            // must be assigned beforehand, since invoking a null delegate throws.
            click.Invoke();
        });
        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "确定";
    }
}
