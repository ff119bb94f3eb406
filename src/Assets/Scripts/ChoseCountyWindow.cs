/*
 * Modal window with four faction buttons built in code. Clicking one opens ChoseHeroWindow with
 * that faction's code in country. onClickItem maps the row index to the code, so it depends on the
 * fixed insertion order in initUIAndFunction.
 */
using FairyGUI;
using UnityEngine;

public class ChoseCountyWindow : Window
{
    GList list;
    public ChoseCountyWindow()
    {

    }

    protected override void OnInit()
    {
        this.contentPane = UIPackage.CreateObject("Main", "ChoseCountry").asCom;
        this.modal = true;
        contentPane.Center();
        contentPane.SetXY(0, 40);
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height - 40);

        SoundManager.share.PlayPage();

        initUIAndFunction();
    }

    void initUIAndFunction()
    {
        // Each faction button is made from the same country_btn template, with its own label and
        // background image.
        GButton wei = UIPackage.CreateObject("Main", "country_btn").asButton;
        wei.GetChild("name").asTextField.text = "魏";
        wei.GetChild("back").asLoader.url = "ui://Main/country_cao";

        GButton shu = UIPackage.CreateObject("Main", "country_btn").asButton;
        shu.GetChild("name").asTextField.text = "蜀";
        shu.GetChild("back").asLoader.url = "ui://Main/country_liu";

        GButton wu = UIPackage.CreateObject("Main", "country_btn").asButton;
        wu.GetChild("name").asTextField.text = "吴";
        wu.GetChild("back").asLoader.url = "ui://Main/country_sun";

        GButton qun = UIPackage.CreateObject("Main", "country_btn").asButton;
        qun.GetChild("name").asTextField.text = "群雄";
        qun.GetChild("back").asLoader.url = "ui://Main/country_qun";

        // list is assigned here, inside initUIAndFunction, so OnInit must call this before any
        // click can reach onClickItem.
        list= contentPane.GetChild("list").asList;
        // AddChildAt fixes the order wei=0, shu=1, wu=2, qun=3, which onClickItem's index mapping
        // relies on.
        list.AddChildAt(wei,0);
        list.AddChildAt(shu,1);
        list.AddChildAt(wu,2);
        list.AddChildAt(qun,3);
        list.onClickItem.Add(onClickItem);
    }

    void onClickItem(EventContext context)
    {
        GButton itemBtn = (GButton)context.data;
        int index = list.GetChildIndex(itemBtn);
        ChoseHeroWindow choseHeroWindow = new ChoseHeroWindow();
        // The index is translated into the short code ChoseHeroWindow expects. For example,
        // clicking the third button (index 2) sets country to "wu".
        if(index == 0)
        {
            choseHeroWindow.country = "wei";
        }
        else if(index == 1)
        {
            choseHeroWindow.country = "shu";
        }
        else if(index == 2)
        {
            choseHeroWindow.country = "wu";
        }
        else if(index == 3)
        {
            choseHeroWindow.country = "qun";
        }

        // country is assigned before Show, so the hero window can read it during its own setup.
        choseHeroWindow.Show();
        choseHeroWindow.Center();
    }
}
