/*
 * Modal window for choosing one of three rewards. setEquipments stores a list and draws its first
 * three entries on item_1 to item_3. Clicking one saves that entry, hides the window and invokes
 * Action. The allItem button plays an ad, and when the ad-finished event arrives with 全都要,
 * watchedAD saves the whole list, hides and invokes Action. OnHide and Dispose drop the
 * subscription made in OnInit.
 */
using System.Collections.Generic;
using FairyGUI;
using GameFramework.Event;
using UnityEngine.Events;
using UnityGameFramework.Runtime;

public class RemakeReward : Window {
    public delegate void ClickAction();

    /// <summary>
    /// Runs after a reward is saved and the window hidden. Each path calls it directly, so it must
    /// be assigned before any choice is made.
    /// </summary>
    public ClickAction Action;
    public List<Equipment> equipments;

    private EventComponent eventComponent;

    protected override void OnInit() {
        AdManager adManager = UnityEngine.Object.FindObjectOfType<AdManager>();
        adManager.LoadAd(奖励名称.默认.ToString());
        eventComponent = GameEntry.GetComponent<EventComponent>();
        contentPane = UIPackage.CreateObject("Main", "RemakeReward").asCom;
        modal = true;
        contentPane.GetChild("item_1").asButton.onClick.Add(() => {
            Equipment equipment = equipments[0];
            HeroManager.share.saveEquipment(equipment);
            Hide();
            Action();
        });
        contentPane.GetChild("item_2").asButton.onClick.Add(() => {
            Equipment equipment = equipments[1];
            HeroManager.share.saveEquipment(equipment);
            Hide();
            Action();
        });
        contentPane.GetChild("item_3").asButton.onClick.Add(() => {
            Equipment equipment = equipments[2];
            HeroManager.share.saveEquipment(equipment);
            Hide();
            Action();
        });
        GButton button = contentPane.GetChild("allItem").asButton;
        GTextField text = button.GetChild("text").asTextField;
        text.text = "全都要";
        button.onClick.Add(() => { adManager.ShowAd(奖励名称.全都要); });
        eventComponent.Subscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    /// <summary>
    /// Needs at least three entries or the indexing throws, and it must run after OnInit because it
    /// uses contentPane. Entries past the third are not drawn, but the 全都要 path still saves them.
    /// </summary>
    public void setEquipments(List<Equipment> equipments) {
        this.equipments = equipments;
        SetGButton.setEquipment(contentPane.GetChild("item_1").asButton, equipments[0]);
        SetGButton.setEquipment(contentPane.GetChild("item_2").asButton, equipments[1]);
        SetGButton.setEquipment(contentPane.GetChild("item_3").asButton, equipments[2]);
    }

    private void watchedAD(object sender, GameEventArgs e) {
        广告观看完毕事件参数 args = (广告观看完毕事件参数)e;
        if (args.奖励名称 == 奖励名称.全都要) {
            // Saves every entry in the list, not only the three shown.
            foreach (Equipment equipment in equipments) {
                HeroManager.share.saveEquipment(equipment);
            }

            Hide();
            Action();
        }
    }

    protected override void OnHide() {
        base.OnHide();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }

    public override void Dispose() {
        base.Dispose();
        GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
    }
}
