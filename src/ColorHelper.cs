/*
 * Provides colours parsed from HTML hex strings: a fixed UI colour cached after its first parse,
 * and a line colour chosen from LinesColor by the current skin's BlockFill value.
 */
using System.Collections.Generic;
using UnityEngine;


public class ColorHelper
{
    private static Color ui_Common = Color.clear;
    public static Dictionary<BlockFillType, string> LinesColor = new Dictionary<BlockFillType, string>
    {
        { BlockFillType.Common,"#637479" },
        { BlockFillType.Theme_Doodle, "#133761" },
        { BlockFillType.Theme_Universe, "#193741" }
    };

    public static Color Ui_Common
    {
        get
        {
            // Color.clear marks the cached value as not yet parsed.
            if (ui_Common == Color.clear)
            {
                ColorUtility.TryParseHtmlString("#3b0606", out ui_Common);
            }

            return ui_Common;
        }
    }

    public static Color lineColor = Color.clear;
    public static Color LineColor
    {
        get
        {
            // Reparsed on every read; a BlockFill value missing from LinesColor throws
            // KeyNotFoundException.
            ColorUtility.TryParseHtmlString(
                LinesColor[Singleton<SkinSystemModel>.Instance.SkinData.BlockFill],
                out lineColor);
            return lineColor;
        }
    }
}
