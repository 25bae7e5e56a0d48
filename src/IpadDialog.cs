/*
 * On pad screens, adapts the dialog after the base setup: a value of 1 adapts it by height and a
 * value of 0 by width.
 */
using UnityEngine;

public class IpadDialog : BaseDialog
{

    /// <summary>
    /// Any other value leaves the layout unadapted.
    /// </summary>
    public int value;
    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        if (ScreenHelper.isPad())
        {
            // highlyAdapter
            if (value == 1)
                ScreenHelper.HighlyAdapted<IpadDialog>(this);
            //widthAdapter
            if (value == 0)
                ScreenHelper.WidthAdapted<IpadDialog>(this);

        }
    }
}
