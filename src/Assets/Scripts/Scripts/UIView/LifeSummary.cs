/*
 * Shows the end-of-life summary: the hero's name, lifespan in years and the achNum earned this
 * life, plus a reward window holding three generated equipments. The start button adds achNum once
 * to HeroManager's total, reloads the life and fires the return-to-start event. The other button
 * shows an ad. When the ad-watched event arrives with the matching reward name, four times achNum
 * is added instead, followed by the same reload and event. The ad-watched subscription made in
 * OnInit is removed in both OnHide and Dispose.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using GameFramework.Event;
using UnityGameFramework.Runtime;

public class LifeSummary : Window
{

  GTextField forcenumtf;
  GTextField intnumtf;
  GTextField loynumtf;
  GTextField mltnumtf;
  GTextField bnbnumtf;

  private EventComponent eventComponent;
  private GList infoList;

  protected override void OnInit()
  {

    // The AdManager found here is captured by the ad button's click handler.
    AdManager adManager = GameObject.FindObjectOfType<AdManager>();
    adManager.LoadAd("默认");
    contentPane = UIPackage.CreateObject("Main", "LifeSummary").asCom;
    modal = true;

    contentPane.Center();
    contentPane.SetXY(0, 40);
    contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);
    SoundManager.share.StopMusic2();
    SoundManager.share.PlayMusic1();
    SoundManager.share.PlayPage();

    eventComponent = GameEntry.GetComponent<EventComponent>();
    GButton button = contentPane.GetChild("start").asButton;
    button.GetChild("text").asTextField.text = "重开三国人生";
    button.onClick.Add(() =>
    {
        HeroManager.share.AchNum += LifeManager.share.achNum;
        LifeManager.share.reloadLife();
        eventComponent.Fire(this, 返回开始参数.Create());
      });

    GButton doubleButton = contentPane.GetChild("double").asButton;
    doubleButton.GetChild("text").asTextField.text = "四倍功勋";
    doubleButton.onClick.Add(() => {
      adManager.ShowAd(奖励名称.双倍功勋);
    });

    GComponent nameCom = contentPane.GetChild("name").asCom;
    nameCom.GetChild("title").asTextField.text = "姓名";
    nameCom.GetChild("text").asRichTextField.text = LifeManager.share.heroData.name;
    
    GComponent ageCom = contentPane.GetChild("age").asCom;
    ageCom.GetChild("title").asTextField.text = "寿命";
    ageCom.GetChild("text").asRichTextField.text = LifeManager.share.AGE + "岁";

    GComponent achCom = contentPane.GetChild("ach").asCom;
    achCom.GetChild("title").asTextField.text = "功勋";
    achCom.GetChild("text").asRichTextField.text = "<img src='ui://Main/ach' width='40' height='40'/>" + LifeManager.share.achNum;

    eventComponent.Subscribe(广告观看完毕事件参数.EventId, watchedAD);

    showRemakeReward();
  }

/// <summary>
/// 展示重置结局奖励
/// </summary>
  private void showRemakeReward() {
    RemakeReward remakeReward = new RemakeReward();
    remakeReward.Action = () => {
      LifeManager.share.showInfo("宝物已收入行囊");
    };

    List<Equipment> list = new List<Equipment>();
    int rareNum = 0;
    // hit picks the rarity passed to makeEquipment: up to 20 gives 1, 21 to 50 gives 2, 51 to 80
    // gives 3, and 81 to 100 gives 4. Anything above 100 leaves 0. For example, hit 63 gives 3.
    int hit = DoSomeThRate.share().hitNum();
    
    if (hit <= 20) {
      rareNum = 1;
    }   else if (hit <= 50) {
      rareNum = 2;
    }   else if (hit <= 80) {
      rareNum = 3;
    }   else if (hit <= 100) {
      rareNum = 4;
    }
    // All three items are made with the same rareNum.
    for (int i = 0; i < 3 ; i++) {
      Equipment item = HeroManager.share.makeEquipment(rareNum);
      list.Add(item);
    }
    // The reward window is shown and centered before its equipment list is set.
    remakeReward.Show();
    remakeReward.Center();
    remakeReward.setEquipments(list);
  }

  private void watchedAD(object sender, GameEventArgs e) {
    广告观看完毕事件参数 eventArgs = e as 广告观看完毕事件参数;
    // Events with any other reward name are ignored, and the summary stays open.
    if (eventArgs.奖励名称 == 奖励名称.双倍功勋) {
      HeroManager.share.AchNum += LifeManager.share.achNum * 4;
      LifeManager.share.reloadLife();
      eventComponent.Fire(this, 返回开始参数.Create());
    }



  }

  protected override void OnHide()
  {
      base.OnHide();
      GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
  }

  public override void Dispose()
  {
    base.Dispose();
    GameEntry.GetComponent<EventComponent>().Unsubscribe(广告观看完毕事件参数.EventId, watchedAD);
  }


}
