using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles logic for navigating and clicking the buttons
/// in some simple menus
/// </summary>
public class ClickButton : MonoBehaviour
{
    /// <summary>
    /// The button item component attached to this GameObject
    /// </summary>
    private Button yourButton;

    /// <summary>
    /// The root GameObject of the sprite to animate when the button
    /// is pressed
    /// </summary>
    public GameObject buttonRoot;


    void Start()
    {

        yourButton = GetComponent<Button>();
        // The listener is added in Start, so it only handles clicks after Start has run.
        yourButton.onClick.AddListener(TaskOnClick);

    }



    void TaskOnClick()
    {
        Animator anim = buttonRoot.GetComponent<Animator>();
        // The Animator is turned on before the cross-fade. A duration of 0 jumps straight to
        // "ButtonPressed".
        anim.enabled = true;
        anim.CrossFade("ButtonPressed", 0.0f);

    }
}
