/*
 * Modal window that offers a randomly made equipment and closes when an ad-finished event reports
 * 随机奖励. OnInit preloads an ad and subscribes watchedAD, and OnHide and Dispose both unsubscribe
 * it. makeRandomItem fills the description and the equipment button through contentPane, so it
 * must follow initialization.
 */
using FairyGUI;
using GameFramework.Event;
using UnityEngine;
using UnityGameFramework.Runtime;

public class RandomItemWindow : Window {
    private AdManager adManager;

    /// <summary>
    /// Starts as an empty Equipment and is replaced by each makeRandomItem call.
    /// </summary>
    private Equipment equipment = new Equipment();

    protected override void OnInit() {
        adManager = UnityEngine.Object.FindObjectOfType<AdManager>();
        adManager.LoadAd(奖励名称.默认.ToString());
        GameEntry.GetComponent<EventComponent>().Subscribe(广告观看完毕事件参数.EventId, watchedAD);
        contentPane = UIPackage.CreateObject("Main", "RandomItemWindow").asCom;
        modal = true;
        GButton confirm = contentPane.GetChild("confirm").asButton;
        GTextField confirmText = confirm.GetChild("text").asTextField;
        confirmText.text = "收入囊中";
        confirm.onClick.Add(() => { });
        contentPane.GetChild("cancel").asButton.onClick.Add(() => {
            Hide();
        });
    }

    private void watchedAD(object sender, GameEventArgs e) {
        广告观看完毕事件参数 args = (广告观看完毕事件参数)e;
        if (args.奖励名称 == 奖励名称.随机奖励) {
            Hide();
        }
    }

    public void makeRandomItem() {
        // The integer Random.Range excludes its upper bound, so this yields 0 or 1. That gives an
        // even choice between makeEquipment(3) and makeEquipment(4).
        if (Random.Range(0, 2) == 0) {
            equipment = HeroManager.share.makeEquipment(3);
        }
        else {
            equipment = HeroManager.share.makeEquipment(4);
        }

        GTextField desc = contentPane.GetChild("desc").asTextField;
        desc.text = equipment.desc;
        SetGButton.setEquipment(contentPane.GetChild("equipment").asButton, equipment);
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
