/*
 * Modal popup that names a battlefield and lists BattleManager's current enemies, each with its
 * combat power, troops and type. Its confirm button only hides the window.
 */
using FairyGUI;

public class ShowWarInfoWindow : Window {
    protected override void OnInit() {
        contentPane = UIPackage.CreateObject("Main", "ShowWarInfoWindow").asCom;
        modal = true;
        SoundManager.share.PlayPage();
        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "迎战";
        contentPane.GetChild("confirm").asButton.onClick.Add(() => { Hide(); });
    }

    /// <summary>
    /// Needs contentPane from OnInit, so it must be called after the first Show. The list is read
    /// from BattleManager at call time.
    /// </summary>
    public void setInfo(string 战场名称) {
        contentPane.GetChild("title").asTextField.text = 战场名称;
        contentPane.GetChild("text").asTextField.text = 战场名称 + "爆发，敌军来犯：";
        GList list = contentPane.GetChild("list").asList;
        // The loop walks the enemy list from the end, so enemies A, B, C appear in the list as C,
        // B, A.
        for (int i = BattleManager.share.fightBattleEnemy.Count - 1; i >= 0; i--) {
            BattleHero hero = BattleManager.share.fightBattleEnemy[i];
            GComponent cell = UIPackage.CreateObject("Main", "WarEnemyCell").asCom;
            cell.GetChild("name").asTextField.text = hero.name;
            cell.GetChild("status").asTextField.text = $"战力{hero.combat}，兵马{hero.solider}，兵种:{hero.type}";
            list.AddChild(cell);
        }
    }
}
