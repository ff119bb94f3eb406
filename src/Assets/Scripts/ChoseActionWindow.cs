/*
 * Builds one choice button per entry in LifeManager.share.facActionList, each with a background
 * chosen by the entry's level. Call setActionList after the window is shown, because list is
 * assigned in OnInit.
 */
using FairyGUI;
using UnityEngine;

public class ChoseActionWindow:Window
{
    GList list;
    int makeWeaponRate = 10;     

    public ChoseActionWindow()
    {

    }

    protected override void OnInit()
    {
        this.contentPane = UIPackage.CreateObject("Main", "ChoseActionWindow").asCom;
        modal = true;
        list = contentPane.GetChild("list").asList;  
    }

    public void setActionList()
    {
        double num = LifeManager.share.facActionList.Count / 3f;
        // Sizes the list for rows of three at 60 px each. For example, 7 actions give 7/3 ≈ 2.33,
        // rounded up to 3 rows, which is 180 px.
        list.height = (float)System.Math.Ceiling(num) * 60;

        foreach (var item in LifeManager.share.facActionList)
        {
            GButton action = UIPackage.CreateObject("Main", "event_choice_btn").asButton;
            action.GetChild("text").asTextField.text = item.action;
            // The foreach variable is a fresh variable on each pass, so every button's lambda
            // captures its own entry.
            action.onClick.Add(() => onClickItem(item));
            action.GetChild("back").asLoader.url = "ui://Main/btn_back_" + item.level;
            list.AddChild(action);
        }
    }

    void onClickItem(FacilityData facilityData)
    {      

    }

}
