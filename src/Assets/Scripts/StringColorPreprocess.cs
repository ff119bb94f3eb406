/*
 * Extension methods that wrap a string in FairyGUI UBB [color] tags, so it renders coloured in
 * rich text fields. colorPreprocess returns the input unchanged.
 */
using FairyGUI;
using UnityEngine;

public static class StringColorPreprocess
{
    public static string colorPreprocess(this string str)
    {
        return str;
    }

    public static string colorBadPreprocess(this string str)
    {
        // For example, "功勋" becomes "[color=#a7324a]功勋[/color]".
        str = "[color=#a7324a]" + str + "[/color]";
        return str;
    }


    public static string colorRarePreprocess(this string str)
    {
        str = "[color=#56a0d9]" + str + "[/color]";
        return str;
    }


    public static string colorEpicPreprocess(this string str)
    {
        str = "[color=#75599f]" + str + "[/color]";
        return str;
    }


    public static string colorLegendPreprocess(this string str)
    {
        str = "[color=#946d2d]" + str + "[/color]";
        return str;
    }


    public static string colorGreenPreprocess(this string str)
    {
        str = "[color=#3CB371]" + str + "[/color]";
        return str;
    }

    public static string colorMeritPreprocess(this string str)
    {
        // An inline 40×40 ach image is put in front of the text, inside the same colour span.
        str = "[color=#75599f]<img src='ui://Main/ach' width='40' height='40'/>" + str + "[/color]";
        return str;
    }

}
