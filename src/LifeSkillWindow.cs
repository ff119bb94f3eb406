/*
 * Displays one BattleHeroSkill in a modal window. OnInit builds the layout, makes back and confirm
 * hide the window, and makes forget run ForgetAction and then hide. setInfo fills in the rarity
 * label, icon, frame, name and description, and adds one star per learnLevel.
 */
using FairyGUI;
using UnityEngine.Events;

public class LifeSkillWindow : Window {
    public delegate void ClickAction();

    public ClickAction ForgetAction;

    protected override void OnInit() {
        contentPane = UIPackage.CreateObject("Main", "LifeSkillWindow").asCom;
        modal = true;
        contentPane.GetChild("back").asLoader.onClick.Add(() => { Hide(); });
        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "确认";
        contentPane.GetChild("confirm").asButton.onClick.Add(() => { Hide(); });
        contentPane.GetChild("forget").asButton.GetChild("text").asTextField.text = "忘记";
        contentPane.GetChild("forget").asButton.onClick.Add(() => {
            // ForgetAction must be assigned before forget is clicked, since it is invoked without
            // a null check.
            ForgetAction();
            Hide();
        });
        contentPane.GetChild("forget").asButton.GetChild("text").asTextField.color = UnityEngine.Color.red;
    }

    public void setInfo(BattleHeroSkill skill) {
        GTextField rare = contentPane.GetChild("rare").asTextField;
        // Levels 1 to 4 map to a rarity label; any other level leaves the previous text.
        if (skill.level == 1) {
            rare.text = "普通";
        }
        else if (skill.level == 2) {
            rare.text = StringColorPreprocess.colorRarePreprocess("罕见");
        }
        else if (skill.level == 3) {
            rare.text = StringColorPreprocess.colorEpicPreprocess("珍宝");
        }
        else if (skill.level == 4) {
            rare.text = StringColorPreprocess.colorLegendPreprocess("传说");
        }

        GButton item = contentPane.GetChild("header").asButton;
        GLoader item_img = item.GetChild("item").asButton.GetChild("item_img").asLoader;
        int itemNum = 0;

        // Icons wrap every 12: num "14" gives skill_2 and "24" gives skill_0, while 1 to 12 are
        // used as is. int.Parse throws FormatException on a non-numeric num.
        if (int.Parse(skill.num) > 12) {
            itemNum = int.Parse(skill.num) % 12;
        }
        else {
            itemNum = int.Parse(skill.num);
        }

        // 45 and 46 override the wrap and use their own icon numbers.
        if (skill.num == "45" || skill.num == "46") {
            itemNum = int.Parse(skill.num);
        }

        item_img.url = "ui://Main/skill_" + itemNum;
        // The frame image is chosen by skill.level, as in itemBack_3 for level 3.
        item.GetChild("back").asLoader.url = "ui://Main/itemBack_" + skill.level;
        item.GetChild("name").asTextField.text = skill.name;
        contentPane.GetChild("desc").asTextField.text = skill.desc;
        GList starList = contentPane.GetChild("star_list").asList;
        int num = skill.learnLevel;
        // A learnLevel of zero or less adds no stars.
        for (int i = 0; i < num; i++) {
            GImage star = UIPackage.CreateObject("Main", "star").asImage;
            starList.AddChild(star);
        }
    }
}
