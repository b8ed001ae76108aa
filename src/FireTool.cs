/*
 * Button handler that asks the shared GameManager to buy the Fire tool with coins.
 */
using UnityEngine;

public class FireTool : MonoBehaviour
{
    public void Fire()
    {
        GameManager.Instance.PayWithCoins("Fire");
    }
}
