/*
 * Modal window that shows a name and a description, passing the description through
 * StringColorPreprocess.colorPreprocess first. Its close button hides and then disposes it, so
 * each instance is shown once.
 */
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using UnityEngine;
public class StatusTipWindow : Window
{
    public StatusTipWindow()
    {

    }
    protected override void OnInit()
    {

        contentPane = UIPackage.CreateObject("Main", "StatusTipWindow").asCom;
        this.modal = true;
        contentPane.GetChild("close").asButton.onClick.Add(() =>
        {
            Hide();
            // Dispose releases the window's display objects, so this instance cannot be shown
            // again.
            this.Dispose();
        });
    }

    public void setInfo(string name, string desc)
    {
        contentPane.GetChild("name").asTextField.text = name;
        contentPane.GetChild("text").asTextField.text = StringColorPreprocess.colorPreprocess(desc);
    }
}
