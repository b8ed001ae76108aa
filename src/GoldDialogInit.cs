/*
 * Opens like the base Dialog, but ignores any Open call while _isOpened is already true.
 */
using UnityEngine;

public class GoldDialogInit : Dialog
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
