/*
 * Opens as the base Dialog does, but returns early from Open while _isOpened is true.
 */
using UnityEngine;

public class RankDialogInit : Dialog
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
