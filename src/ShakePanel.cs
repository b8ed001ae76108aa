/*
 * Jitters the object it sits on for 0.2 seconds; GameManager calls it when a purchase fails.
 * ShakeMe starts a coroutine that records the position and sets the shaking flag. Update moves the
 * object each frame while the flag is set. The coroutine then restores the position and sets
 * GlobalInfo.shakeEnabled back to true.
 */
using System.Collections;
using UnityEngine;

public class ShakePanel : MonoBehaviour
{
    public static ShakePanel Instance;

    bool shaking;
    Vector3 originalPos;
    public float shakeAmt = 0;

    private void Awake()
    {
        Instance = this;
    }

    public void ShakeMe()
    {
        StartCoroutine("ShakeNow");
    }

    IEnumerator ShakeNow()
    {
        // Keeps the first captured position if a shake is already running.
        if (shaking == false)
        {
            originalPos = transform.position;
            GlobalInfo.shakeEnabled = false;
            shaking = true;
        }
        yield return new WaitForSeconds(0.2f);
        transform.position = originalPos;
        GlobalInfo.shakeEnabled = true;
        shaking = false;
    }

    void Update()
    {

        if (shaking == true)
        {
            // x becomes an absolute value near zero rather than an offset; y and z keep their
            // current values.
            Vector3 tPos = Random.insideUnitSphere * (Time.deltaTime * shakeAmt);
            tPos.y = transform.position.y;
            tPos.z = transform.position.z;

            Debug.Log("AQUI");
            transform.position = tPos;
        }
    }
}
