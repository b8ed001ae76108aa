/*
 * On each left mouse press, casts a 2D point ray at the cursor. When the hit object's name matches
 * the incubator's, it starts the animal reveal through ShowAnimal.AnimalZoo. It logs each click
 * and hit name.
 */
using UnityEngine;

public class ClickManagerOpen : MonoBehaviour
{
    public GameObject EggIncubator;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Click");
            Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(mouseWorldPos.x, mouseWorldPos.y), Vector2.zero);

            if (hit.collider != null)
            {
                Debug.Log(hit.collider.gameObject.name);
                if (hit.collider.gameObject.name == EggIncubator.name)
                {
                    Debug.Log(hit.collider.gameObject.name);
                    EggIncubator.GetComponent<ShowAnimal>().AnimalZoo();
                }

            }
        }
    }
}
