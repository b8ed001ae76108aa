/*
 * Defers to the base Dialog for opening, and ignores Open whenever _isOpened is already set.
 */
using UnityEngine;

public class PresentDialogInit : Dialog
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
