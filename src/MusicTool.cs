/*
 * Button handler that asks the shared GameManager to buy the Music tool with coins.
 */
using UnityEngine;

public class MusicTool : MonoBehaviour
{
    public void Music()
    {
        GameManager.Instance.PayWithCoins("Music");
    }
}
