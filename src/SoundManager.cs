/*
 * Toggles the global GlobalInfo.AudioON flag and swaps the button icon to match. It plays the
 * button's own sound on every press, whether audio is being turned on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public AudioSource Audio;
    public Sprite SoundON;
    public Sprite SoundOFF;
    public GameObject icon;

    public void SoundON_OFF()
    {
        // Other scripts check this flag before playing their clips, so the toggle takes effect on
        // their next sound.
        if (GlobalInfo.AudioON == true)
        {
            GlobalInfo.AudioON = false;
            icon.GetComponent<Image>().sprite = SoundOFF;
            Audio.Play();
        }
        else if (GlobalInfo.AudioON == false)
        {
            GlobalInfo.AudioON = true;
            icon.GetComponent<Image>().sprite = SoundON;
            Audio.Play();
        }
    }
}
