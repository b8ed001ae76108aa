/*
 * Updates the egg's crack visuals from the remaining tap count. The top and bottom crack objects
 * turn on below fixed thresholds, and a crack sprite is picked from those loaded out of Resources.
 * Start must run before ShowCracks, because cracks is filled there.
 */
using UnityEngine;

public class CrackManager : MonoBehaviour
{
    public GameObject crackTop;
    public GameObject crackBottom;
    public SpriteRenderer crack;
    public AudioSource audioSource;
    public AudioClip[] crackSound;

    string CrackNames = "Crack";
    Sprite[] cracks;
    private int CracksCount;

    void Start()
    {
        cracks = Resources.LoadAll<Sprite>(CrackNames); //Carga las partes de los huevos
        CracksCount = cracks.Length; //Calcula el tamaño del array con los sprites de las partes

    }

    public void ShowCracks(int clicks, bool sound)
    {
        if (sound && GlobalInfo.AudioON == true)
        {
            // The integer overload of Random.Range excludes the maximum, so any clip index can be
            // picked.
            audioSource.clip = crackSound[Random.Range(0, crackSound.Length)];
            audioSource.Play();
        }


        // The crack objects are only switched on here, never off.
        if (clicks < 1000)
        {
            crackBottom.SetActive(true);
        }

        if (clicks < 10000)
        {
            crackTop.SetActive(true);
        }

        // Counts back from the last sprite. For 499,999 taps, 499999 / 50000 = 9, so the index is
        // Count - 11. Any count below 50,000 gives Count - 2. The starting count therefore needs
        // at least 11 sprites.
        crack.sprite = cracks[CracksCount - (clicks / 50000 + 2)];
    }
}
