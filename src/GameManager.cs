/*
 * Sets up the egg scene and sells tools for coins. Start loads the egg and animal sprites from
 * Resources. If GlobalInfo.gameFirstTime is set, it rewrites the save with a random egg and
 * animal; otherwise it reads the saved record. It then fills the labels, cracks the egg to match,
 * shrinks tall egg sprites, stores the animal index in GlobalInfo and calls BrireVio.BannerAd.
 * Tool buttons call PayWithCoins. It reads the record, checks the named tool's price, deducts and
 * saves it, closes the panel, re-enables the egg's collider and activates the tool through
 * ToolManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the tool button scripts reach PayWithCoins through it.
    /// </summary>
    public static GameManager Instance;

    #region VARIABLES
    public string configFileName;
    private string fileName;

    /// <summary>
    /// Resources folder names for the egg sprites and the animal sprites.
    /// </summary>
    private string spriteNames = "Egg";
    private string AnimalsNames = "Animals";

    public Text TextEggClicks;
    public Text TextEggCoins;
    public SpriteRenderer spriteEgg;
    public SpriteRenderer spriteHat;
    /// <summary>
    /// A successful purchase sets this panel's Animator "On" bool to false.
    /// </summary>
    public GameObject panel;

    public AudioSource audioSource;
    public AudioClip OKClip;
    public AudioClip WrongClip;
    public GameObject policyPanel;
    //Carga de todos los huevos
    Sprite[] sprites;
    Sprite[] animals;

    public bool shaking;

    private GameObject Egg;
    public Animator goodJobAnim;
    #endregion

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Found by object name, so the scene needs an object called Egg before Start runs.
        Egg = GameObject.Find("Egg");

        //Definir archivo de guardado y lectura
        fileName = System.IO.Path.Combine(Application.persistentDataPath, "data");
        fileName = System.IO.Path.Combine(fileName, configFileName + ".txt");

        sprites = Resources.LoadAll<Sprite>(spriteNames); //Carga las partes de los huevos
        // Held as float so the float overload of Random.Range can pick from it below.
        float eggCount = sprites.Length; //Calcula el tamaño del array con los sprites de las partes
        Debug.Log("Eggs: " + eggCount);
        // eggs and animalsNum stay 0 if no save file is found, so the first egg sprite is shown.
        int eggs = 0;

        animals = Resources.LoadAll<Sprite>(AnimalsNames);
        float animalCout = animals.Length; //Calcula el tamaño del array con los animales
        Debug.Log("Animals: " + animalCout);
        int animalsNum = 0;

        #region LOAD OR CREATE FILE OF DATA
        if (GlobalInfo.gameFirstTime == true)
        {
            //Comprobar si ya existe el txt
            if (System.IO.File.Exists(fileName))
            {
                PlayerInfo saveData = new PlayerInfo();

                // The float Random.Range includes both ends. With 10 sprites it yields 0 to 9, and
                // after rounding, 0 and 9 are half as likely as the rest.
                saveData.eggType = Mathf.RoundToInt(Random.Range(0, eggCount - 1));
                eggs = saveData.eggType;

                //Elegir animal
                saveData.eggAnimal = Mathf.RoundToInt(Random.Range(0, animalCout - 1));
                animalsNum = saveData.eggAnimal;


                // A fresh egg needs 499,999 taps, the same value LoadConfig writes.
                saveData.eggClicks = 499999;
                saveData.score = 1;


                // Replaces the whole file, so the dates, an empty tool and an empty Animals list
                // come from PlayerInfo's initializers.
                DataSaver.saveData<PlayerInfo>(saveData, configFileName);

                TextEggClicks.text = saveData.eggClicks.ToString("#,#");
                TextEggCoins.text = saveData.score.ToString("#,#");
                // 499,999 is above both crack thresholds, so only the sprite at Count - 11 is set.
                // The crack sound still plays if audio is on.
                Egg.GetComponent<CrackManager>().ShowCracks(saveData.eggClicks, true);
                // Shown only on the first-run path; the egg's collider stays disabled until the
                // policy is accepted.
                ShowPolicy();
            }
        }
        else  //Si ya se ha jugado antes
        {
            if (System.IO.File.Exists(fileName))
            {
                PlayerInfo loadedData = DataSaver.loadData<PlayerInfo>(configFileName);

                TextEggClicks.text = loadedData.eggClicks.ToString("#,#");
                // "#,0" shows a score of 0 as "0", unlike "#,#" which prints nothing.
                TextEggCoins.text = loadedData.score.ToString("#,0");
                eggs = loadedData.eggType;
                animalsNum = loadedData.eggAnimal;
                Egg.GetComponent<CrackManager>().ShowCracks(loadedData.eggClicks, true);
            }
        }
        #endregion

        Debug.Log(eggs);

        #region ELEGIR HUEVO

        // eggType must be below the number of egg sprites loaded.
        spriteEgg.sprite = sprites[eggs];

        //Calculo del tamaño del huevo
        Vector3 imageSize = spriteEgg.bounds.size;
        float ppu = spriteEgg.sprite.pixelsPerUnit;
        imageSize.y *= ppu;
        imageSize.x *= ppu;

        // Any egg taller than 600 px gets the same fixed scale for the egg and its hat.
        if (imageSize.y > 600)
        {
            Vector3 newEggSize = new Vector3(0.34f, 0.4f, 0);
            Vector3 newHatSize = new Vector3(1.4f, 1.23f, 0);
            spriteEgg.transform.localScale = newEggSize;
            spriteHat.transform.localScale = newHatSize;
        }
        #endregion

        // Clears the shaking block so shakes can start once setup is done.
        GlobalInfo.shakeEnabled = true;

        // Static fields outlive scene loads, so the animal index is still available after the
        // scene changes.
        GlobalInfo.eggAnimal = animalsNum;
        
        BrireVio.BannerAd();
    }

    public void ShowGoodJob()
    {
        // Fires the "Good" trigger on the good-job animator.
        goodJobAnim.SetTrigger("Good");
    }

    //Funciones de herramientas
    public void PayWithCoins(string tool)
    {
        PlayerInfo loadedData = DataSaver.loadData<PlayerInfo>(configFileName);

        // A purchase goes ahead only when the saved tool is an empty string. Any other value gets
        // only the wrong sound.
        if (loadedData.tool == "")
        {
            #region COMPRAR SOMBRERO
            // Prices are 1,000 for Hat, 5,000 for Light, 10,000 for Music, 100,000 for Tools and
            // 200,000 for Fire. For example, a score of 1,200 buying Hat saves 200.
            if (tool == "Hat")
            {
                if (loadedData.score >= 1000)
                {
                    loadedData.score -= 1000;
                    // Closes the shop panel through its Animator.
                    panel.GetComponent<Animator>().SetBool("On", false);

                    // Re-enables the egg's collider so taps reach it again.
                    Egg.GetComponent<BoxCollider2D>().enabled = true;

                    TextEggCoins.text = loadedData.score.ToString("#,0");

                    // The new score is saved before the tool is activated.
                    DataSaver.saveData<PlayerInfo>(loadedData, configFileName);

                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = OKClip;
                        audioSource.Play();
                    }


                    ToolManager.HatActive();
                }
                else
                {
                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = WrongClip;
                        audioSource.Play();
                    }

                    // Not enough coins: if audio is on the wrong sound plays, the panel shakes,
                    // and nothing is saved.
                    ShakePanel.Instance.ShakeMe();
                }
            }

            #endregion

            #region COMPRAR LUZ
            // Same steps as Hat, at 5,000 coins.
            if (tool == "Light")
            {
                if (loadedData.score >= 5000)
                {
                    loadedData.score -= 5000;
                    panel.GetComponent<Animator>().SetBool("On", false);

                    Egg.GetComponent<BoxCollider2D>().enabled = true;

                    TextEggCoins.text = loadedData.score.ToString("#,0");
                    DataSaver.saveData<PlayerInfo>(loadedData, configFileName);

                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = OKClip;
                        audioSource.Play();
                    }

                    ToolManager.LightActive();
                }
                else
                {
                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = WrongClip;
                        audioSource.Play();
                    }

                    ShakePanel.Instance.ShakeMe();
                }
            }

            #endregion

            #region COMPRAR MUSICA
            // Same steps as Hat, at 10,000 coins.
            if (tool == "Music")
            {
                if (loadedData.score >= 10000)
                {
                    loadedData.score -= 10000;
                    panel.GetComponent<Animator>().SetBool("On", false);

                    Egg.GetComponent<BoxCollider2D>().enabled = true;

                    TextEggCoins.text = loadedData.score.ToString("#,0");
                    DataSaver.saveData<PlayerInfo>(loadedData, configFileName);

                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = OKClip;
                        audioSource.Play();
                    }

                    ToolManager.MusicActive();
                }
                else
                {
                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = WrongClip;
                        audioSource.Play();
                    }

                    ShakePanel.Instance.ShakeMe();
                }
            }
            #endregion

            #region COMPRAR HERRAMIENTA
            // Same steps as Hat, at 100,000 coins.
            if (tool == "Tools")
            {
                if (loadedData.score >= 100000)
                {
                    loadedData.score -= 100000;
                    panel.GetComponent<Animator>().SetBool("On", false);

                    Egg.GetComponent<BoxCollider2D>().enabled = true;

                    TextEggCoins.text = loadedData.score.ToString("#,0");
                    DataSaver.saveData<PlayerInfo>(loadedData, configFileName);

                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = OKClip;
                        audioSource.Play();
                    }


                    ToolManager.ToolsActive();
                }
                else
                {
                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = WrongClip;
                        audioSource.Play();
                    }

                    ShakePanel.Instance.ShakeMe();
                }
            }
            #endregion

            #region COMPRAR FUEGO
            // Same steps as Hat, at 200,000 coins.
            if (tool == "Fire")
            {
                if (loadedData.score >= 200000)
                {
                    loadedData.score -= 200000;
                    panel.GetComponent<Animator>().SetBool("On", false);


                    Egg.GetComponent<BoxCollider2D>().enabled = true;

                    TextEggCoins.text = loadedData.score.ToString("#,0");
                    DataSaver.saveData<PlayerInfo>(loadedData, configFileName);

                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = OKClip;
                        audioSource.Play();
                    }

                    ToolManager.FireActive();
                }
                else
                {
                    if (GlobalInfo.AudioON == true)
                    {
                        audioSource.clip = WrongClip;
                        audioSource.Play();
                    }

                    ShakePanel.Instance.ShakeMe();
                }
            }
            #endregion
        }
        else
        {
            // A tool name is already stored in the record, so no purchase is made.
            if (GlobalInfo.AudioON == true)
            {
                audioSource.clip = WrongClip;
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// Blocks taps on the egg by disabling its collider while the policy panel is open.
    /// Policy.AcceptPolicy turns both back.
    /// </summary>
    private void ShowPolicy()
    {

        Egg.GetComponent<BoxCollider2D>().enabled = false;
        policyPanel.SetActive(true);
    }
}
