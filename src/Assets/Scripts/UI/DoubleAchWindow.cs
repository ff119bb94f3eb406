/*
 * Modal popup that shows a hero image and a colour-processed number, then hides and calls the
 * click delegate when confirm is pressed.
 */
using FairyGUI;
public class DoubleAchWindow : Window
{
    public DoubleAchWindow()
    {

    }
    public int num;
    public int heroNum;
    public ClickAction click;
    public delegate void ClickAction();
    protected override void OnInit()
    {
        contentPane = UIPackage.CreateObject("Main", "DoubleAchWindow").asCom;
        this.modal = true;
        SoundManager.share.PlayPage();
        // heroNum and num are read only here, so they must be set before the window's first Show;
        // later changes are not redrawn.
        contentPane.GetChild("hero_img").asLoader.url = "ui://Main/hero_" + heroNum;
        contentPane.GetChild("num").asRichTextField.text = StringColorPreprocess.colorMeritPreprocess(num.ToString());
        contentPane.GetChild("confirm").asButton.onClick.Add(() =>
        {
            // Hides first, then invokes click, which must not be null or the Invoke throws after
            // the window is already hidden.
            Hide();
            click.Invoke();
        });
        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "确定";
    }
}
