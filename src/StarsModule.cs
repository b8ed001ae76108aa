using UnityEngine;

public class StarsModule : MonoBehaviour
{
    public GameObject[] stars;

    public void Hide()
    {
        Show(0);
    }

    /// <summary>
    /// Shows the first count stars and hides the rest.
    /// </summary>
    public void Show(int count)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < count);
        }
    }
}
