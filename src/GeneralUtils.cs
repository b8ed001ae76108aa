using UnityEngine;

public class GeneralUtils
{
    /// <summary>
    /// The child of parent with this name, at any depth, active or not; null if there is none.
    /// </summary>
    public static GameObject FindObject(GameObject parent, string name)
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            if (child.name == name)
            {
                return child;
            }
            GameObject found = FindObject(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
