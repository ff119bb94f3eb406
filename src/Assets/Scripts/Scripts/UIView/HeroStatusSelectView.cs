/*
 * Shows a modal list of heroes whose isStart is not 0, so the player can pick one to gain one
 * point in the stat named by statusType. OnInit builds the pane, fills the list through
 * refreshList and subscribes to the life-end event, which hides the window. OnHide removes that
 * subscription. Each row is a hero_chose button showing the hero's name, portrait, country badge
 * and four stats, each colored by tier. A click finds the hero by the name on its row, runs the
 * caller's Action, saves the raise and hides the window.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Newtonsoft.Json.Linq;
using GameFramework.Event;
using UnityGameFramework.Runtime;

public class HeroStatusSelectView : Window
{
    private GList heroList;
    private GTextField countryTextField;

    private EventComponent eventComponent;
    public string country = "";
    public string statusType = "";
    /// <summary>
    /// Invoked on a click whose statusType matches one of the four stats, just before the raise is
    /// saved, so it must be set by then.
    /// </summary>
    public ClickAction Action;

    /// <summary>
    /// Holds heroes in the same order as the rows refreshList adds to heroList.
    /// </summary>
    private List<HeroData> heroDatas;

    public delegate void ClickAction();
    protected override void OnInit()
    {
        contentPane = UIPackage.CreateObject("Main", "HeroStatusSelectView").asCom;
        modal = true;
      contentPane.Center();
      // Moving the pane down by 40 and cutting its height by 40 leaves the top 40 units of the
      // screen uncovered while the pane still reaches the bottom edge.
      contentPane.SetXY(0, 40);
      contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);
      SoundManager.share.PlayPage();
               heroList = contentPane.GetChild("list").asList;
         heroList.onClickItem.Add(onClickItem);
      refreshList();
      eventComponent = GameEntry.GetComponent<EventComponent>();
      // Paired with the Unsubscribe in OnHide; while subscribed, a life-end event hides this
      // window.
      eventComponent.Subscribe(LifeEndEventArgs.EventId, this.lifeEnd);
      contentPane.GetChild("closeButton").asButton.onClick.Add(() =>
      {
            this.Hide();
            
      });
    }

    private void lifeEnd(object sender, GameEventArgs e)
    {
      Hide();
    }

    protected override void OnHide()
    {
      base.OnHide();
      eventComponent.Unsubscribe(LifeEndEventArgs.EventId, this.lifeEnd);
    }


    private void refreshList() {
      List<HeroData> list = HeroManager.share.getHeroDatas();
      heroDatas = new List<HeroData>();
      foreach(HeroData item in list) {
        // Heroes with isStart 0 get no row and are also left out of heroDatas.
        if (item.isStart == 0) {
          continue;
        }
        GButton button = (UIPackage.CreateObject("Main", "hero_chose") as GButton);

        button.GetChild("name").asTextField.text = item.name;
        button.GetChild("head_item").asCom.GetChild("hero_img").asLoader.url = "ui://Main/hero_" + item.num;
        
        // A country other than these four leaves the badge loader with whatever URL the template
        // holds.
        if (item.country == "wei") {
          button.GetChild("country_img").asLoader.url = "ui://Main/country_wei";
        } else if (item.country == "shu") {
          button.GetChild("country_img").asLoader.url = "ui://Main/country_shu";
        } else if (item.country == "wu") {
          button.GetChild("country_img").asLoader.url = "ui://Main/country_wu";
        } else if (item.country == "qun") {
          button.GetChild("country_img").asLoader.url = "ui://Main/country_qun";
        }


        GTextField FRC = button.GetChild("frc_num").asTextField;
        FRC.text = item.FRC.ToString();
        
        GTextField ITG = button.GetChild("itg_num").asTextField;
        ITG.text = item.ITG.ToString();
        
        GTextField LOY = button.GetChild("loy_num").asTextField;
        LOY.text = item.LOY.ToString();
        
        GTextField MLT = button.GetChild("mlt_num").asTextField;
        MLT.text = item.MLT.ToString();

        // Tiers are: below 5 black, 5 to 14 rare, 15 to 19 epic, 20 or more legend. For example,
        // FRC 17 fails the checks for below 5 and below 15 but passes below 20, so it shows as
        // epic. The same bands apply to ITG, LOY and MLT below.
        if (item.FRC < 5) {
          FRC.color = Color.black;
        } else if (item.FRC < 15) {
          FRC.color = ColorPresets.colorRare();
        } else if (item.FRC < 20) {
          FRC.color = ColorPresets.colorEpic();
        } else  {
          FRC.color = ColorPresets.colorLegend();
        }

        if (item.ITG < 5) {
          ITG.color = Color.black;
        } else if (item.ITG < 15) {
          ITG.color = ColorPresets.colorRare();
        } else if (item.ITG < 20) {
          ITG.color = ColorPresets.colorEpic();
        } else  {
          ITG.color = ColorPresets.colorLegend();
        }

        if (item.LOY < 5) {
          LOY.color = Color.black;
        } else if (item.LOY < 15) {
          LOY.color = ColorPresets.colorRare();
        } else if (item.LOY < 20) {
          LOY.color = ColorPresets.colorEpic();
        } else  {
          LOY.color = ColorPresets.colorLegend();
        }

        if (item.MLT < 5) {
          MLT.color = Color.black;
        } else if (item.MLT < 15) {
          MLT.color = ColorPresets.colorRare();
        } else if (item.MLT < 20) {
          MLT.color = ColorPresets.colorEpic();
        } else  {
          MLT.color = ColorPresets.colorLegend();
        }

        heroList.AddChild(button);
        heroDatas.Add(item);

        button.GetChild("position").asTextField.color = HeroManager.share.getHeroPositionColor(item);
      }


    }

    private void onClickItem(EventContext context) {

      // The hero is found by the name shown on the clicked row, so this relies on getHeroData
      // resolving that name.
      string name = ((GButton)context.data).GetChild("name").asTextField.text;
      HeroData heroData = HeroManager.share.getHeroData(name);
         // Each branch adds 1 to that stat for the hero's num. Any other statusType saves nothing
         // and runs no Action, yet the window still hides.
         if (statusType == "FRC") {
                          Action();
                          HeroManager.share.saveHeroFRC(heroData.num, 1);
         } else if (statusType == "ITG") {
                          Action();
                          HeroManager.share.saveHeroITG(heroData.num, 1);
         } else if (statusType == "LOY") {
                          Action();
                          HeroManager.share.saveHeroLOY(heroData.num, 1);
         } else if (statusType == "MLT") {
                          Action();
                          HeroManager.share.saveHeroMLT(heroData.num, 1);
         }

      Hide();

    }

}
