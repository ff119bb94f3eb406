/*
 * Four fixed colours, each available two ways: as an extension method on Color that ignores its
 * receiver and returns a new value, or as a parameterless overload that calls the extension method
 * with default(Color).
 */
using FairyGUI;
using UnityEngine;

public static class ColorPresets
{
    /// <summary>
    /// The receiver is never read. Any Color gives the same result, and the receiver is not
    /// modified.
    /// </summary>
    public static UnityEngine.Color colorRare(this UnityEngine.Color color)
    {
        return new UnityEngine.Color(0.3372549f, 0.627451f, 0.8509804f, 1f);
    }


    public static UnityEngine.Color colorEpic(this UnityEngine.Color color)
    {
        return new UnityEngine.Color(0.45882353f, 0.34901962f, 0.62352943f, 1f);
    }


    public static UnityEngine.Color colorLegend(this UnityEngine.Color color)
    {
        return new UnityEngine.Color(0.5803922f, 0.42745098f, 0.1764706f, 1f);
    }


    public static UnityEngine.Color colorBad(this UnityEngine.Color color)
    {
        return new UnityEngine.Color(0.654902f, 0.19607843f, 0.2901961f, 1f);
    }

    /// <summary>
    /// Lets callers write ColorPresets.colorRare() without an existing Color. default(Color) is
    /// passed only to satisfy the extension method's signature.
    /// </summary>
    public static UnityEngine.Color colorRare()
    {
        return colorRare(default(UnityEngine.Color));
    }

    public static UnityEngine.Color colorEpic()
    {
        return colorEpic(default(UnityEngine.Color));
    }

    public static UnityEngine.Color colorLegend()
    {
        return colorLegend(default(UnityEngine.Color));
    }

    public static UnityEngine.Color colorBad()
    {
        return colorBad(default(UnityEngine.Color));
    }
}
