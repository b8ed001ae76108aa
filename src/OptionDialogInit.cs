/*
 * Opens through the base Dialog, and a second Open while _isOpened is true does nothing.
 */
using UnityEngine;

public class OptionDialogInit : Dialog
{
    public override void OpenComplete()
    {
        base.OpenComplete();
    }

    public override void Open()
    {
        if (_isOpened)
        {
            return;
        }

        

        base.Open();
    }
}
