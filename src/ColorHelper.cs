/*
 * Parses hex colour strings into Unity Colors, two digits per channel.
 */
using System.Globalization;
using UnityEngine;

public class ColorHelper
{
    // "#RRGGBB" or "RRGGBB", with an optional AA
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        // Alpha is 1 unless at least eight digits remain, so "FF0000" gives (1, 0, 0, 1).
        return new Color(Channel(hex, 0), Channel(hex, 1), Channel(hex, 2), hex.Length >= 8 ? Channel(hex, 3) : 1f);
    }

    private static float Channel(string hex, int index)
    {
        return byte.Parse(hex.Substring(index * 2, 2), NumberStyles.HexNumber) / 255f;
    }
}
