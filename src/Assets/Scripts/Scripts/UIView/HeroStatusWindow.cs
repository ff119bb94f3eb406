/*
 * Shows a modal panel where the player spends a hero's POT points to raise FRC, ITG, LOY or MLT by
 * one, with each stat capped at 10. setHeroInfo fills the texts, wires the four raise buttons and
 * stores the hero, then checkNumNeed refreshes the remaining points and each button's cost. A
 * raise from level n costs (n + 1) * 10 points. Those points are taken from the stored hero and
 * passed to useHeroPoint, followed by a save of the one-point raise. The confirm button runs Close
 * and then hides the window.
 */
using UnityEngine;
using FairyGUI;
using UnityGameFramework.Runtime;


public class HeroStatusWindow : Window
{
    public delegate void CloseAction();
    public CloseAction Close;

    /// <summary>
    /// Replaced by the hero passed to setHeroInfo; the click handlers and checkNumNeed read this
    /// field.
    /// </summary>
    HeroData heroData = new HeroData();
    protected override void OnInit()
    {
      contentPane = UIPackage.CreateObject("Main", "HeroStatusWindow").asCom;
      modal = true;
      SoundManager.share.PlayPage();

      contentPane.GetChild("confirm").asButton.onClick.Add(() => {
            Close();
            this.Hide();
      });

    }

    /// <summary>
    /// Must run after OnInit because it reads contentPane. The parameter shadows the field: plain
    /// heroData means the argument and this.heroData means the field. After the assignment at the
    /// end, both refer to the same object.
    /// </summary>
    public void setHeroInfo(HeroData heroData) {

      contentPane.GetChild("hero_img").asLoader.url = "ui://Main/hero_" + heroData.num;
      contentPane.GetChild("num").asTextField.text = heroData.POT.ToString();

      GTextField FRCText = contentPane.GetChild("frc_num").asTextField;
      FRCText.text = heroData.FRC.ToString();

      GTextField ITGText = contentPane.GetChild("itg_num").asTextField ;
      ITGText.text = heroData.ITG.ToString();

      GTextField LOYText = contentPane.GetChild("loy_num").asTextField ;
      LOYText.text = heroData.LOY.ToString();

      GTextField MLTText = contentPane.GetChild("mlt_num").asTextField ;
      MLTText.text = heroData.MLT.ToString();

      contentPane.GetChild("name").asTextField.text = heroData.name;

      contentPane.GetChild("FRC").asButton.onClick.Add(() => {
            // For example, FRC 3 with POT 50 costs (3 + 1) * 10 = 40, so POT drops to 10 and FRC
            // becomes 4. With POT 30 the same click does nothing.
            if (this.heroData.FRC < 10 && this.heroData.POT >= (this.heroData.FRC + 1) * 10) {
              SoundManager.share.PlayLevelUpEffect();
              heroData.POT -= (this.heroData.FRC + 1) * 10;

              HeroManager.share.useHeroPoint((this.heroData.FRC + 1) * 10);
              HeroManager.share.saveHeroFRC(heroData.num, 1);
              // The label is set from the old value plus one, just before the increment below, so
              // label and field end up with the same number.
              FRCText.text = (heroData.FRC + 1).ToString();
              this.heroData.FRC++;
              checkNumNeed();
            } 
      });
      contentPane.GetChild("ITG").asButton.onClick.Add(() => {
            if (this.heroData.ITG < 10 && this.heroData.POT >= (this.heroData.ITG + 1) * 10) {
              SoundManager.share.PlayLevelUpEffect();
              heroData.POT -= (this.heroData.ITG + 1) * 10;
              HeroManager.share.useHeroPoint((this.heroData.ITG + 1) * 10);
              HeroManager.share.saveHeroITG(heroData.num, 1);
              ITGText.text = (heroData.ITG + 1).ToString();
              this.heroData.ITG++;
              checkNumNeed();
            } 
      });
      contentPane.GetChild("LOY").asButton.onClick.Add(() => {
            if (this.heroData.LOY < 10 && this.heroData.POT >= (this.heroData.LOY + 1) * 10) {
              SoundManager.share.PlayLevelUpEffect();
              heroData.POT -= (this.heroData.LOY + 1) * 10;
              HeroManager.share.useHeroPoint((this.heroData.LOY + 1) * 10);
              HeroManager.share.saveHeroLOY(heroData.num, 1);
              LOYText.text = (heroData.LOY + 1).ToString();
              this.heroData.LOY++;
              checkNumNeed();
            } 
      });
      contentPane.GetChild("MLT").asButton.onClick.Add(() => {
            if (this.heroData.MLT < 10 && this.heroData.POT >= (this.heroData.MLT + 1) * 10) {
              SoundManager.share.PlayLevelUpEffect();
              heroData.POT -= (this.heroData.MLT + 1) * 10;
              HeroManager.share.useHeroPoint((this.heroData.MLT + 1) * 10);
              HeroManager.share.saveHeroMLT(heroData.num, 1);
              MLTText.text = (heroData.MLT + 1).ToString();
              this.heroData.MLT++;
              checkNumNeed();
            } 
            checkNumNeed();
      });
      // Assigned only after the handlers are attached. Handlers read the field when clicked, so
      // they see this hero.
      this.heroData = heroData;
      checkNumNeed();
    }

    /// <summary>
    /// Updates the remaining POT. For each stat it either hides the button (alpha 0) once the stat
    /// reaches 10, or shows the next cost and turns that cost red when POT is short. For example,
    /// LOY 9 shows a cost of 100.
    /// </summary>
    private void checkNumNeed() {
      contentPane.GetChild("num").asTextField.text = heroData.POT.ToString();

      GButton FRC = contentPane.GetChild("FRC").asButton;

      if (heroData.FRC >= 10) {
        FRC.alpha = 0;
      } else {
        FRC.GetChild("num").asTextField.text = ((heroData.FRC + 1) * 10).ToString();
        if (heroData.POT < (heroData.FRC + 1) * 10) {
          FRC.GetChild("num").asTextField.color = Color.red;
        }
      }

      GButton ITG = contentPane.GetChild("ITG").asButton;

      if (heroData.ITG >= 10) {
        ITG.alpha = 0;
      } else {
        ITG.GetChild("num").asTextField.text = ((heroData.ITG + 1) * 10).ToString();
        if (heroData.POT < (heroData.ITG + 1) * 10) {
          ITG.GetChild("num").asTextField.color = Color.red;
        }
      }
      GButton LOY = contentPane.GetChild("LOY").asButton;

      if (heroData.LOY >= 10) {
        LOY.alpha = 0;
      } else {
        LOY.GetChild("num").asTextField.text = ((heroData.LOY + 1) * 10).ToString();
        if (heroData.POT < (heroData.LOY + 1) * 10) {
          LOY.GetChild("num").asTextField.color = Color.red;
        }
      }
      GButton MLT = contentPane.GetChild("MLT").asButton;

      if (heroData.MLT >= 10) {
        MLT.alpha = 0;
      } else {
        MLT.GetChild("num").asTextField.text = ((heroData.MLT + 1) * 10).ToString();
        if (heroData.POT < (heroData.MLT + 1) * 10) {
          MLT.GetChild("num").asTextField.color = Color.red;
        }
      }
    }



}
