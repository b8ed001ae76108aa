/*
 * Plays the egg-opening reveal. AnimalZoo starts three coroutines together: one plays the open
 * sound if audio is on, one shakes the main camera for four seconds, and one loads the AnimalZoo
 * scene after three seconds. Update applies the camera jitter while the shaking flag is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShowAnimal : MonoBehaviour
{
    public Camera mainCamera;
    public float shakeAmt = 0;
    bool shaking;
    public AudioSource audioSource;

    public void AnimalZoo()
    {
        StartCoroutine("OpenSound");
        StartCoroutine("ShakeNow");
        StartCoroutine("Animal");
    }

    IEnumerator OpenSound()
    {
        if (GlobalInfo.AudioON == true)
            audioSource.Play();

        yield return null;
    }

    IEnumerator Animal()
    {
        yield return new WaitForSeconds(3);

        //Ir a escena AnimalZoo
        AsyncOperation async = SceneManager.LoadSceneAsync("AnimalZoo");

        // The loop only keeps the coroutine alive until loading completes.
        while (!async.isDone)
        {
            yield return null;
        }
    }

    IEnumerator ShakeNow()
    {
        // Captured on every call, before the flag check, so overlapping calls each restore the
        // position seen at their own start.
        Vector3 originalPos = mainCamera.transform.position;
        if (shaking == false)
        {
            shaking = true;
        }
        // Four seconds, longer than the three-second wait before the scene load begins.
        yield return new WaitForSeconds(4);
        mainCamera.transform.position = originalPos;
        shaking = false;
    }

    void Update()
    {
        if (shaking == true)
        {
            Vector3 tPos = Random.insideUnitSphere * (Time.deltaTime * shakeAmt);
            // Unlike EggControl and ShakePanel, x adds to the current position, so the camera
            // wanders step by step. With shakeAmt 5 at 60 fps, each step is under about 0.083.
            tPos.x = mainCamera.transform.position.x + tPos.x;
            tPos.y = mainCamera.transform.position.y;
            tPos.z = mainCamera.transform.position.z;
            mainCamera.transform.position = tPos;
        }
    }
}
