/*
 * Modal FairyGUI window that shows a message and quits the application when its confirm button is
 * pressed. The message text is passed through StringColorPreprocess.colorPreprocess before
 * display. setInfo writes into contentPane, which OnInit creates.
 */
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using UnityEngine;
public class NoNetShowWindow : Window
{
    public NoNetShowWindow()
    {

    }
    protected override void OnInit()
    {
        contentPane = UIPackage.CreateObject("Main", "NoNetShowWindow").asCom;
        this.modal = true;
        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "确定";
        contentPane.GetChild("confirm").asButton.onClick.Add(()=> {
            // Quitting is the confirm button's only action.
            Application.Quit();
        });
    }

    public void setInfo(string info)
    {
        contentPane.GetChild("desc").asRichTextField.text = StringColorPreprocess.colorPreprocess(info);
    }
}
