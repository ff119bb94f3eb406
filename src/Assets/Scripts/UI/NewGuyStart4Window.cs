/*
 * Shows a centred modal tutorial popup whose confirm button only hides it.
 */
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using UnityEngine;
public class NewGuyStart4Window : Window
{
    public NewGuyStart4Window()
    {

    }
    protected override void OnInit()
    {
        contentPane = UIPackage.CreateObject("Main", "NewGuyStart4Window").asCom;
        this.modal = true;
        contentPane.Center();
        SoundManager.share.PlayPage();
        contentPane.GetChild("confirm").asButton.onClick.Add(() =>
        {
            Hide();
        });


        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "确定";

        // The NewGuyStart4 flag is saved as soon as the window initialises, so it is set even if
        // confirm is never pressed.
        ES3.Save<bool>("NewGuyStart4", true);
    }

}
