/*
 * Static values shared across scripts and scene loads: tap strength, reward and cost amounts, and
 * flags for audio, shaking, first run and the chosen animal.
 */
using UnityEngine;

public class GlobalInfo : MonoBehaviour
{
    /// <summary>
    /// Subtracted from the remaining tap count on every tap.
    /// </summary>
    public static int forceClick = 1;
    public static int rewardCoins = 12000;
    public static int changeEggCost = 50000;

    public static bool gameFirstTime;
    public static bool AudioON = true;
    public static bool shakeEnabled;
    public static bool isADAPIInit = false;
    public static int eggAnimal;
}
