/*
 * Behaves as the base Dialog, except that Open returns at once while _isOpened is set.
 */
using UnityEngine;

public class HeartDialogInitInit : Dialog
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
