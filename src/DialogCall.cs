/*
 * Open forwards to the first Dialog found on this object or its children, and Start and Update do
 * nothing.
 */
using UnityEngine;

public class DialogCall : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
    public void Open()
    {
        Dialog dialog = gameObject.GetComponentInChildren<Dialog>();
        dialog.Open();
    }
}
