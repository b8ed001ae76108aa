/*
 * Button handler that asks GameManager to buy the Tools item with coins.
 */
using UnityEngine;
using com.brirevio.sdk;
public class ToolsTool : MonoBehaviour
{
    public void Tools()
    {
        GameManager.Instance.PayWithCoins("Tools");
    }
}
