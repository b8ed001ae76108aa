/*
 * Opens the privacy policy page in the browser. On acceptance it hides the policy panel and
 * re-enables the Egg collider that GameManager.ShowPolicy disabled.
 */
using UnityEngine;

public class Policy : MonoBehaviour
{
    public GameObject policyPanel;
    private GameObject Egg;

    private void Start()
    {
        // Found by object name at Start, so AcceptPolicy needs an object called Egg in the scene.
        Egg = GameObject.Find("Egg");
    }


    public void OpenPolicyWeb()
    {
        Application.OpenURL("https://www.game-studio.example/p/crack-egg-privacy-policy.html");
    }

    public void AcceptPolicy()
    {
        policyPanel.SetActive(false);
        Egg.GetComponent<BoxCollider2D>().enabled = true;
    }
}
