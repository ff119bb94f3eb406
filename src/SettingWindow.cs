/*
 * Modal settings window with music and sound toggles stored through ES3 under isMusic and isSound.
 * Each toggle's img loader alpha mirrors the stored flag, both at init and after every click.
 * Every toggle click fires a SettingEventArgs event so listeners can react to the new values.
 */
using FairyGUI;
using GameFramework.Event;
using UnityEngine.Events;
using UnityGameFramework.Runtime;

public class SettingWindow : Window {
    protected override void OnInit() {
        contentPane = UIPackage.CreateObject("Main", "SettingWindow").asCom;
        modal = true;
        GButton confirm = contentPane.GetChild("confirm").asButton;
        GTextField confirmText = confirm.GetChild("text").asTextField;
        confirmText.text = "确定";
        confirm.onClick.Add(() => { Hide(); });
        contentPane.GetChild("closeButton").asButton.onClick.Add(() => { Hide(); });
        contentPane.GetChild("priacy").asButton.onClick.Add(() => { });
        EventComponent eventComponent = GameEntry.GetComponent<EventComponent>();
        GButton music_btn = contentPane.GetChild("music_btn").asButton;
        // An alpha of 1 shows the img child as on, and 0 hides it.
        if (ES3.Load<bool>("isMusic")) {
            music_btn.GetChild("img").asLoader.alpha = 1;
        }
        else {
            music_btn.GetChild("img").asLoader.alpha = 0;
        }
        music_btn.onClick.Add(() => {
            // Flips the stored flag, then reads it back so the icon follows the saved value.
            ES3.Save<bool>("isMusic", !ES3.Load<bool>("isMusic"));
            if (ES3.Load<bool>("isMusic")) {
                music_btn.GetChild("img").asLoader.alpha = 1;
            }
            else {
                music_btn.GetChild("img").asLoader.alpha = 0;
            }

            eventComponent.Fire(this, SettingEventArgs.Create());
        });
        GButton sound_btn = contentPane.GetChild("sound_btn").asButton;

        if (ES3.Load<bool>("isSound")) {
            sound_btn.GetChild("img").asLoader.alpha = 1;
        }
        else {
            sound_btn.GetChild("img").asLoader.alpha = 0;
        }

        sound_btn.onClick.Add(() => {
            ES3.Save<bool>("isSound", !ES3.Load<bool>("isSound"));
            if (ES3.Load<bool>("isSound")) {
                // Unlike music, sound is switched on the FairyGUI root here directly, while the
                // music toggle only reports its change through the event.
                GRoot.inst.EnableSound();
                sound_btn.GetChild("img").asLoader.alpha = 1;
            }
            else {
                GRoot.inst.DisableSound();
                sound_btn.GetChild("img").asLoader.alpha = 0;
            }

            eventComponent.Fire(this, SettingEventArgs.Create());
        });
    }
}
