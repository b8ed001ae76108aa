/*
 * Button handler that asks the shared GameManager to buy the Light tool with coins.
 */
using UnityEngine;

public class LightTool : MonoBehaviour
{
    public void Light()
    {
        GameManager.Instance.PayWithCoins("Light");
    }
}
