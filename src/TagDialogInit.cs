/*
 * Uses the base Dialog for opening, and skips Open entirely while _isOpened is already true.
 */
using UnityEngine;

public class TagDialogInit : Dialog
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
