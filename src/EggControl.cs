/*
 * Handles each tap on the egg. It loads the player record, subtracts GlobalInfo.forceClick from
 * the remaining count, updates the tap and coin labels, the cracks, sound and shake, then saves.
 * EggClick, ToolClick and MusicClick share this flow: EggClick lets ShowCracks play a crack sound,
 * while the other two play the hammer clip or a random music clip. A count divisible by 1,000
 * shows the electricity effect, and in EggClick one divisible by 100 triggers GameManager's
 * good-job animation. Reaching zero or below opens the egg: the record restarts at one tap and the
 * OpenEgg scene loads four seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EggControl : MonoBehaviour
{
    #region VARIABLES
    /// <summary>
    /// Set in Awake, so the last EggControl to wake is the one held here.
    /// </summary>
    public static EggControl Instance;

    /// <summary>
    /// configFileName is the bare name handed to DataSaver. fileName is the full path built in
    /// Start, used only to check that the save exists.
    /// </summary>
    public string configFileName;
    private string fileName;

    public Text TextEggClicks;
    public Text TextEggCoins;
    public GameObject Electricity;

    /// <summary>
    /// Scales the per-frame jitter in Update; at 0 the egg does not visibly move.
    /// </summary>
    public float shakeAmt = 0;
    bool shaking;
    Vector3 originalPos;

    public AudioSource AudioSound;
    public AudioClip ElectricityClip;
    public AudioClip[] MusicSound;
    public AudioClip HammerClip;
    #endregion

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        //Definir archivo de guardado y lectura
        fileName = System.IO.Path.Combine(Application.persistentDataPath, "data");
        // Matches the path DataSaver builds, so the existence check and the load refer to the same
        // file.
        fileName = System.IO.Path.Combine(fileName, configFileName + ".txt");
    }

    public void EggClick()
    {
        if (System.IO.File.Exists(fileName))
        {
            PlayerInfo loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            int clicks = loadedData.eggClicks;

            // With forceClick 1, a count of 499,999 becomes 499,998.
            clicks -= GlobalInfo.forceClick;

            loadedData.eggClicks = clicks;
            // Saves the decremented count at once. The record is saved again at the end with the
            // coin and any opening changes.
            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);

            Debug.Log(loadedData.eggClicks);

            if (clicks > 0)
            {
                // "#,#" groups thousands, showing 499,998 as 499,998.
                TextEggClicks.text = clicks.ToString("#,#");
                loadedData.eggClicks = clicks;
                // Each tap that leaves taps remaining earns one coin; opening adds its own coin in
                // OpenedEgg.
                loadedData.score += 1;
                TextEggCoins.text = loadedData.score.ToString("#,#");


                GetComponent<CrackManager>().ShowCracks(clicks, true);
                ShakeMe();
            }

            // For example, 499,000 triggers it. Zero is excluded because OpenedEgg starts the
            // effect itself.
            if (clicks % 1000 == 0 && clicks != 0)
            {
                StartCoroutine("ShowElectricity");
            }

            if (clicks % 100 == 0 && clicks != 0)
            {
                // The GameManager object is looked up by name on every hundredth tap.
                GameObject.Find("GameManager").GetComponent<GameManager>().ShowGoodJob();
            }

            // Opens at zero or below, as ToolClick does.
            if (clicks <= 0)
            {
                Debug.Log("EGGAQUI");
                // The count passed may be negative: with forceClick 3 and 2 taps left, it is -1.
                OpenedEgg(loadedData, clicks);
            }


            // This second save stores the coin and OpenedEgg's reset; without it only the
            // decremented count would persist.
            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
    }

    public void ToolClick()
    {
        if (System.IO.File.Exists(fileName))
        {
            PlayerInfo loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            int clicks = loadedData.eggClicks;

            clicks -= GlobalInfo.forceClick;
            loadedData.eggClicks = clicks;
            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);

            Debug.Log(loadedData.eggClicks);

            if (clicks > 0)
            {
                TextEggClicks.text = clicks.ToString("#,#");

                loadedData.eggClicks = clicks;
                loadedData.score += 1;
                TextEggCoins.text = loadedData.score.ToString("#,#");


                // Passes false so that no crack sound plays; the hammer clip plays instead.
                GetComponent<CrackManager>().ShowCracks(clicks, false);
                AudioSound.clip = HammerClip;
                if (GlobalInfo.AudioON == true)
                    AudioSound.Play();

                ShakeMe();
            }

            if (clicks % 1000 == 0 && clicks != 0)
            {
                StartCoroutine("ShowElectricity");
            }

            if (clicks <= 0)
            {
                TextEggCoins.text = "0";
                OpenedEgg(loadedData, clicks);
            }

            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
    }

    public void MusicClick()
    {
        if (System.IO.File.Exists(fileName))
        {
            PlayerInfo loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            int clicks = loadedData.eggClicks;

            clicks -= GlobalInfo.forceClick;
            loadedData.eggClicks = clicks;
            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);

            Debug.Log(loadedData.eggClicks);

            if (clicks > 0)
            {
                TextEggClicks.text = clicks.ToString("#,#");

                loadedData.eggClicks = clicks;
                loadedData.score += 1;
                TextEggCoins.text = loadedData.score.ToString("#,#");


                GetComponent<CrackManager>().ShowCracks(clicks, false);

                // Picks any of the music clips at random.
                AudioSound.clip = MusicSound[Random.Range(0, MusicSound.Length)];
                if (GlobalInfo.AudioON == true)
                    AudioSound.Play();

                ShakeMe();
            }

            if (clicks % 1000 == 0 && clicks != 0)
            {
                StartCoroutine("ShowElectricity");
            }

            if (clicks <= 0)
            {
                TextEggCoins.text = "0";
                OpenedEgg(loadedData, clicks);
            }

            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
    }

    /// <summary>
    /// Updates the caller's loadedData: the tap count goes back to 1, and the score and eggsOpened
    /// each gain one. The caller saves it. Then it starts the electricity effect and the delayed
    /// scene load.
    /// </summary>
    public void OpenedEgg(PlayerInfo loadedData, int clicks)
    {
        // With "#,#", a count of 0 prints as an empty string and -1 prints as -1.
        TextEggClicks.text = clicks.ToString("#,#");
        loadedData.eggClicks = 1;
        loadedData.score += 1;
        TextEggCoins.text = loadedData.score.ToString("#,#");

        loadedData.eggsOpened += 1;

        // Both coroutines start together, so the electricity effect shows during the four-second
        // wait before the scene changes.
        StartCoroutine("ShowElectricity");
        StartCoroutine("OpenEgg");
    }

    IEnumerator ShowElectricity()
    {
        Electricity.SetActive(true);

        AudioSound.clip = ElectricityClip;
        if (GlobalInfo.AudioON == true)
            AudioSound.Play();

        // If the effect starts again within these four seconds, the earlier run hides it when its
        // own wait ends.
        yield return new WaitForSeconds(4);
        Electricity.SetActive(false);
    }

    IEnumerator OpenEgg()
    {
        // Waits four seconds so the opening effect is seen before the scene changes.
        yield return new WaitForSeconds(4);

        //Ir a escena OpenEgg
        AsyncOperation async = SceneManager.LoadSceneAsync("OpenEgg");

        // The loop only keeps the coroutine alive until loading completes.
        while (!async.isDone)
        {
            yield return null;
        }
    }

    public void ShakeMe()
    {
        StartCoroutine("ShakeNow");
    }

    /// <summary>
    /// While shaking is set, Update jitters the egg. After 0.2 seconds the position captured when
    /// the shake began is restored and shakeEnabled is set true again.
    /// </summary>
    IEnumerator ShakeNow()
    {
        // A shake started while one is running keeps the first captured position, so repeated taps
        // do not save an already jittered spot.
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
            // Only x is randomized, and it is set to an absolute value near zero rather than an
            // offset. For example, shakeAmt 10 at 60 fps gives x within about ±0.17.
            Vector3 tPos = Random.insideUnitSphere * (Time.deltaTime * shakeAmt);
            tPos.y = transform.position.y;
            tPos.z = transform.position.z;
            transform.position = tPos;
        }
    }
}
