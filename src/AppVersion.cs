/*
 * Shows the application version in a UI text label once, when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppVersion : MonoBehaviour
{
    public Text TextVersion;

    private void Start()
    {
        TextVersion.text = "Version: " + Application.version;
    }
}
