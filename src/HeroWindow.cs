/*
 * Shows a modal card for a newly obtained hero. OnInit builds the Main package's HeroWindow
 * component, plays the get-hero sound, and makes confirm run Action and then hide. setHero fills
 * in the name, faction flag and portrait.
 */
using System;
using FairyGUI;
using UnityEngine.Events;

public class HeroWindow : Window {
    public delegate void ClickAction();

    public ClickAction Action;

    protected override void OnInit() {
        contentPane = UIPackage.CreateObject("Main", "HeroWindow").asCom;
        modal = true;
        SoundManager.share.PlayGetHeroEffect();
        GButton confirm = contentPane.GetChild("confirm").asButton;
        GTextField confirmText = confirm.GetChild("text").asTextField;
        confirmText.text = "确定";
        confirm.onClick.Add(() => {
            // Action is called without a null check, so callers must set it before confirm is
            // clicked.
            Action();
            Hide();
        });
    }

    public void setHero(HeroData hero) {
        GTextField flag_text = contentPane.GetChild("flag_text").asTextField;
        GTextField name_text = contentPane.GetChild("name").asTextField;
        GLoader flag_back = contentPane.GetChild("flag").asLoader;
        name_text.text = hero.name;
        // Only shu, wei and wu map to a flag background; any other country shows the fourth label
        // and leaves the flag loader's url unchanged.
        if (hero.country == "shu") {
            flag_text.text = "蜀";
            flag_back.url = "ui://Main/shu_back";
        }
        else if (hero.country == "wei") {
            flag_text.text = "魏";
            flag_back.url = "ui://Main/wei_back";
        }
        else if (hero.country == "wu") {
            flag_text.text = "吴";
            flag_back.url = "ui://Main/wu_back";
        }
        else {
            flag_text.text = "群";
        }

        // The portrait resource name is hero_ followed by hero.num.
        contentPane.GetChild("hero_img").asLoader.url = "ui://Main/hero_" + hero.num;
    }
}
