/*
 * Button handler that asks the shared GameManager to buy the Hat tool with coins.
 */
using UnityEngine;

public class HatTool : MonoBehaviour
{
    public void Hat()
    {
        GameManager.Instance.PayWithCoins("Hat");
    }
}
