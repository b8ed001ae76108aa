/*
 * Opens through the base Dialog, and any Open call made while _isOpened is set is ignored.
 */
using UnityEngine;

public class WarningDialogInit : Dialog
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
