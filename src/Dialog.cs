using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the dialogs: Open shows the dialog and marks it opened, and OpenComplete follows once
/// it has opened, on the next frame.
/// </summary>
public class Dialog : MonoBehaviour
{
    protected bool _isOpened;

    public virtual void Open()
    {
        gameObject.SetActive(true);
        _isOpened = true;
        StartCoroutine(Opening());
    }

    IEnumerator Opening()
    {
        yield return null;
        OpenComplete();
    }

    public virtual void OpenComplete()
    {
    }
}
