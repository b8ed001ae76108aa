/*
 * Turns each left mouse press into a 2D raycast at the cursor's world point and routes a hit to
 * the EggControl on shakeEgg. The handler depends on the object hit and on ToolManager's static
 * tool flags. Plain egg taps count only while neither the music nor the hammer tool is active. A
 * hit on the hammer or music object counts only while its own tool flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickManager : MonoBehaviour
{
    public GameObject shakeEgg;
    public GameObject hammer;
    public GameObject music;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero direction makes the cast test only the point itself, so it returns the
            // collider under the cursor, if any.
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(mouseWorldPos.x, mouseWorldPos.y), Vector2.zero);

            if (hit.collider != null)
            {
                // Objects are matched by name, not by reference, so any object sharing shakeEgg's
                // name would also count.
                if (hit.collider.gameObject.name == shakeEgg.name && !ToolManager.musicTool && !ToolManager.hammerTool)
                {
                    shakeEgg.GetComponent<EggControl>().EggClick();
                }
                if (hit.collider.gameObject.name == hammer.name && ToolManager.hammerTool)
                {
                    shakeEgg.GetComponent<EggControl>().ToolClick();
                }
                if (hit.collider.gameObject.name == music.name && ToolManager.musicTool)
                {
                    shakeEgg.GetComponent<EggControl>().MusicClick();
                }

            }
        }
    }
}
