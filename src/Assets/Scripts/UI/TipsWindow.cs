/*
 * Modal tip window that puts an info string, passed through StringColorPreprocess.colorPreprocess,
 * into a rich text field. Clicking the "back" loader only hides it without disposing it, so the
 * same instance can be shown again.
 */
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using UnityEngine;
public class TipsWindow : Window
{
    public TipsWindow()
    {

    }
    public ClickAction click;
    public delegate void ClickAction();
    protected override void OnInit()
    {



        contentPane = UIPackage.CreateObject("Main", "TipsWindow").asCom;
        this.modal = true;
        // The "back" element is a loader rather than a button, and its click is the only way to
        // close this window.
        contentPane.GetChild("back").asLoader.onClick.Add(() => {
            Hide();
        });
    }

    public void setInfo(string info)
    {
        contentPane.GetChild("desc").asRichTextField.text = StringColorPreprocess.colorPreprocess(info);
    }
}
