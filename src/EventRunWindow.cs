/*
 * Modal popup that shows a battle result and, on confirm, feeds the matching event string back
 * into LifeManager and broadcasts the result as a PassYearEventArgs.
 */
using FairyGUI;
using UnityGameFramework.Runtime;

public class EventRunWindow : Window {
    protected override void OnInit() {
        contentPane = UIPackage.CreateObject("Main", "EventRunWindow").asCom;
        modal = true;
        SoundManager.share.PlayPage();
    }

    /// <summary>
    /// contentPane is created in OnInit, so this must be called after the window has been shown
    /// once.
    /// </summary>
    public void setHeroInfo(战斗信息 信息) {
        contentPane.GetChild("title").asTextField.text = BattleManager.share.战场名称;
        contentPane.GetChild("text").asRichTextField.text = StringColorPreprocess.colorPreprocess(信息.描述);
        GButton confirm = contentPane.GetChild("confirm").asButton;
        confirm.GetChild("text").asTextField.text = "确定";
        confirm.onClick.Add(() => {
            string eventString = BattleManager.share.战斗失败的事件字符;
            // Only the exact type "战胜" selects the victory string; any other value keeps the
            // failure string.
            if (信息.类型 == "战胜") {
                eventString = BattleManager.share.战斗胜利的事件字符;
            }

            LifeManager.share.存储的战斗信息 = new 战斗信息();
            EventData eventData = LifeManager.share.dealWithEvent(eventString, true);
            // The event data returned by dealWithEvent is passed to listeners before the window
            // hides.
            GameEntry.GetComponent<EventComponent>().Fire(this, PassYearEventArgs.Create(eventData));
            Hide();
        });
    }
}
