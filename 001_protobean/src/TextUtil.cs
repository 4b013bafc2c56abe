/*
 * Builds Unity rich-text markup and looks up colours for UI text. Each colour is kept twice: as a
 * hex string for color tags and as a Color32 for components. The quality lookups map
 * QualityColorType values 1 to 7 onto one entry of each table. Every string helper ends in
 * GetColorStr, which wraps text in a color tag and, if asked, a size tag.
 */
using UnityEngine;

/// <summary>
/// 文字颜色工具类
/// </summary>
public class TextUtil
{
    /// <summary>
    /// U+3000 is the full-width ideographic space, as wide as one CJK character; getSpace repeats
    /// it.
    /// </summary>
    public const string SPACE = "\u3000";
    public const string BLUE_GRAY = "#053960";
    public const string BLUE_LIGHT = "#0d519d";
    public const string WHITE_LIGHT = "#bad7ff";
    public const string qing = "#57c3fd";
    public const string BLUE = "#3bb9fa";
    public const string GRAY = "#726d6d";
    public const string ORDINARY_BLUE_OUTLINE = "#0c3d89";
    public const string BLUE_OUTLINE = "#0c3d89";
    public const string VIOLET_LIGHT = "#91A9ED";
    public const string VIOLET = "#bb7dfc";
    public const string RED = "#f52727";
    public const string ORANGE = "#f58827";
    public const string ORANGE_DEEP = "#be6e00";
    public const string YELLOW = "#FFEA00";
    public const string YELLOW_LIGHT = "#fffdbf";
    public const string GOLD = "#f5e427";
    public const string GREEN = "#00FF84";
    public const string GREEN_DEEP = "#006400";
    public const string WHITE = "#FFFFFF";
    public const string SILVER = "#B6B6B6";
    public const string BROWN = "#734000";

    /// <summary>
    /// Color32 tables named after the hex strings above, all with alpha 255. GetQualityColor32 and
    /// GetTabColor32 return these, just as the string lookups return the hex constants.
    /// </summary>
    public static Color32 BLUE_GRAY_32 = new Color32(5, 58, 96, 255);
    public static Color32 BLUE_LIGHT_32 = new Color32(13, 81, 157, 255);
    public static Color32 WHITE_LIGHT_32 = new Color32(186, 215, 255, 255);
    public static Color32 qing_32 = new Color32(87, 195, 253, 255);
    public static Color32 BLUE_32 = new Color32(59, 185, 250, 255);
    public static Color32 GRAY_32 = new Color32(114, 109, 109, 255);
    public static Color32 ORDINARY_BLUE_OUTLINE_32 = new Color32(12, 61, 137, 255);
    public static Color32 BLUE_OUTLINE_32 = new Color32(12, 61, 137, 255);
    public static Color32 VIOLET_LIGHT_32 = new Color32(145, 169, 237, 255);
    public static Color32 VIOLET_32 = new Color32(188, 125, 252, 255);
    public static Color32 RED_32 = new Color32(245, 39, 39, 255);
    public static Color32 ORANGE_32 = new Color32(245, 136, 39, 255);
    public static Color32 ORANGE_DEEP_32 = new Color32(190, 110, 0, 255);
    public static Color32 YELLOW_32 = new Color32(255, 234, 0, 255);
    public static Color32 YELLOW_LIGHT_32 = new Color32(255, 253, 191, 255);
    public static Color32 GOLD_32 = new Color32(245, 228, 39, 255);
    public static Color32 GREEN_32 = new Color32(0, 255, 132, 255);
    public static Color32 GREEN_DEEP_32 = new Color32(0, 100, 0, 255);
    public static Color32 WHITE_32 = new Color32(255, 255, 255, 255);
    public static Color32 SILVER_32 = new Color32(182, 182, 182, 255);
    public static Color32 BROWN_32 = new Color32(116, 48, 0, 255);

    /// <summary>
    /// 品质颜色类型
    /// </summary>
    public enum QualityColorType : int
    {
        /// <summary>
        /// Values start at 1. Zero, negatives and anything above 7 are not members, so both quality
        /// lookups send them to their default branch and give white.
        /// </summary>
        WHITE = 1,
        GREEN = 2,
        BLUE = 3,
        VIOLET = 4,
        ORANGE = 5,
        GOLD = 6,
        RED = 7,
    }

    /// <summary>
    /// Example: text "Sword" with quality 3 gives "&lt;color='#3bb9fa'&gt;Sword&lt;/color&gt;". An
    /// unknown quality gives the same text in WHITE.
    /// </summary>
    public static string GetQualityColorText(string text, int quality)
    {
        return GetColorStr(text, GetQualityColor16(quality));
    }

    public static string GetQualityColorText(string text, QualityColorType quality)
    {
        return GetColorStr(text, GetQualityColor16(quality));
    }

    /// <summary>
    /// A selected tab uses pure white and an unselected one the paler blue-white WHITE_LIGHT.
    /// GetTabColor16 below makes the same choice as a hex string.
    /// </summary>
    public static Color32 GetTabColor32(bool isOn)
    {
        return isOn ? WHITE_32 : WHITE_LIGHT_32;
    }

    public static string GetTabColor16(bool isOn)
    {
        return isOn ? WHITE : WHITE_LIGHT;
    }

    /// <summary>
    /// Gives the same result as GetQualityColorText(string, int). The int is read as a quality
    /// level, not as a colour value.
    /// </summary>
    public static string SetColorStr(string str, int color)
    {
        return GetColorStr(str, GetQualityColor16(color));
    }

    public static string GetColorStr(string str, string color)
    {
        // str is inserted unescaped, so any rich-text tags inside it still take effect within the
        // colour.
        return "<color='" + color + "'>" + str + "</color>";
    }

    public static string GetColorStr(int str, string color)
    {
        // The int becomes its decimal text through string concatenation. For example, 42 with RED
        // gives "<color='#f52727'>42</color>".
        return "<color='" + color + "'>" + str + "</color>";
    }

    public static string GetColorStr(string text, string color, int size)
    {
        // Size 0 means no size tag. Any other value, negatives included, is written as <size=n>
        // inside the colour tag.
        if (size == 0)
        {
            return "<color='" + color + "'>" + text + "</color>";
        }
        return "<color='" + color + "'><size=" + size + ">" + text + "</size></color>";
    }

    public static string GetQualityColor16(QualityColorType quality)
    {
        switch (quality)
        {
            case QualityColorType.WHITE:
                return WHITE;
            case QualityColorType.GREEN:
                return GREEN;
            case QualityColorType.BLUE:
                return BLUE;
            case QualityColorType.VIOLET:
                return VIOLET;
            case QualityColorType.ORANGE:
                return ORANGE;
            case QualityColorType.GOLD:
                return GOLD;
            case QualityColorType.RED:
                return RED;
            default:
                return WHITE;
        }
    }

    public static string GetQualityColor16(int quality)
    {
        // The cast does no range check, so an int outside 1..7 reaches the default branch and
        // yields WHITE. GetQualityColor32(int) behaves the same way.
        return GetQualityColor16((QualityColorType)quality);
    }

    public static Color32 GetQualityColor32(int quality)
    {
        return GetQualityColor32((QualityColorType)quality);
    }

    public static Color32 GetQualityColor32(QualityColorType quality)
    {
        switch (quality)
        {
            case QualityColorType.WHITE:
                return WHITE_32;
            case QualityColorType.GREEN:
                return GREEN_32;
            case QualityColorType.BLUE:
                return BLUE_32;
            case QualityColorType.VIOLET:
                return VIOLET_32;
            case QualityColorType.ORANGE:
                return ORANGE_32;
            case QualityColorType.GOLD:
                return GOLD_32;
            case QualityColorType.RED:
                return RED_32;
            default:
                return WHITE_32;
        }
    }

    /// <summary>
    /// Lower-case wrapper whose size defaults to 0, which gives a colour tag only.
    /// </summary>
    public static string getColorText(string text, string color, int size = 0)
    {
        return GetColorStr(text, color, size);
    }

    /// <summary>
    /// 获取指定数量的全角空格
    /// </summary>
    public static string getSpace(int num = 1)
    {
        // Appends one SPACE per pass, so num 3 gives three full-width spaces and num 0 or less
        // gives an empty string.
        string result = "";
        for (int i = 0; i < num; i++)
        {
            result += SPACE;
        }
        return result;
    }
}
