/*
 * Modal popup that reports offline 时辰 from HeroManager and grants the same number of merits on
 * confirm.
 */
using FairyGUI;
public class OfflineRewardsWindow : Window
{
    public OfflineRewardsWindow()
    {

    }
    protected override void OnInit()
    {
        contentPane = UIPackage.CreateObject("Main", "OfflineRewardsWindow").asCom;
        this.modal = true;
        contentPane.Center();
        SoundManager.share.PlayPage();
        // Read once at init; for example 3 gives the text for 3 时辰 and adds 3 to AchNum on
        // confirm.
        int 时辰 = HeroManager.share.获取离线的时辰();
        contentPane.GetChild("desc").asRichTextField.text = "你离开了" + 时辰 + "个时辰\n获得功勋*" + 时辰;
        contentPane.GetChild("confirm").asButton.onClick.Add(() =>
        {
            HeroManager.share.AchNum += 时辰;
            Hide();
        });

        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "领取";
    }
}
