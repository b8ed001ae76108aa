/*
 * Lets the player buy an egg skin, either the one shown on this button or a random one, paid from
 * the saved score. Start builds the save path, finds the egg, its "Hat" child and the "ImageEggs"
 * panel, and loads every "Egg" sprite. Each purchase checks that the file exists and the score
 * covers the price. It then picks egg and hat scales by sprite height, swaps the sprite, and saves
 * the new egg type and score. Finally it refreshes both coin labels, plays the OK clip, closes the
 * panel and re-enables the colliders disabled while the panel was open.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ChangeEgg : MonoBehaviour
{

    /// <summary>
    /// This value is stored as player.eggType when the skin shown on this button is bought.
    /// </summary>
    public int eggNumber; // Number of the chosen skin
    public GameObject eggSkin;
    public string spriteNames = "Egg";
    public string configFileName;
    public AudioSource audioSource;
    public AudioClip OKClip;
    public AudioClip WrongClip;

    GameObject Egg;
    GameObject Hat;
    GameObject TextEggCoins;
    GameObject TextToolsCoins;
    GameObject Panel;
    GameObject Speaker;
    GameObject Hammer;

    string fileName;



    // Use this for initialization
    Sprite[] sprites;
    float eggsCount;
    void Start()
    {

        fileName = Path.Combine(Application.persistentDataPath, "data");
        fileName = Path.Combine(fileName, configFileName + ".txt");

        Egg = GameObject.Find("Egg");
        Hat = GeneralUtils.FindObject(Egg, "Hat");
        Panel = GameObject.Find("ImageEggs");
        sprites = Resources.LoadAll<Sprite>(spriteNames);
        eggsCount = sprites.Length;

    }

    public void ChangeSkinEgg() // Set chosen egg skin
    {
        PlayerInfo player = DataSaver.loadData<PlayerInfo>(configFileName);
        // A score exactly equal to GlobalInfo.changeEggCost is enough, so the purchase can leave
        // the score at 0 but this check keeps it from going below.
        if (File.Exists(fileName) && (player.score >= GlobalInfo.changeEggCost))
        {
            Sprite spr = eggSkin.GetComponent<Image>().sprite;
            Vector3 spritePixel = spr.bounds.size;
            float pixelToUnit = spr.pixelsPerUnit;
            // Bounds are in world units, so multiplying by pixelsPerUnit gives the source height
            // in pixels. A sprite 6.4 units tall at 100 pixels per unit is 640 px and takes the
            // smaller egg scale below.
            spritePixel.y *= pixelToUnit;
            spritePixel.x *= pixelToUnit;
            if (spritePixel.y > 600)
            {
                Vector3 eggScale = new Vector3(0.34f, 0.4f, 0f);
                Vector3 hatScale = new Vector3(1.4f, 1.23f, 0f);
                Egg.transform.localScale = eggScale;
                Hat.transform.localScale = hatScale;
            }
            else
            {
                Vector3 eggScale = new Vector3(0.450498f, 0.5248337f, 0.617f);
                Vector3 hatScale = new Vector3(0.8709839f, 0.7061933f, 0.5370533f);
                Egg.transform.localScale = eggScale;
                Hat.transform.localScale = hatScale;
            }
            Egg.GetComponent<SpriteRenderer>().sprite = eggSkin.GetComponent<Image>().sprite;
            player.eggType = eggNumber; // Save egg's skin choice data
            player.score = player.score - GlobalInfo.changeEggCost;
            DataSaver.saveData<PlayerInfo>(player, configFileName);
            GameObject.Find("TextCoins").GetComponent<Text>().text = player.score.ToString("#,0");            
            GameObject.Find("TextToolsCoins").GetComponent<Text>().text = player.score.ToString("#,0");
                // The OK clip is assigned whether or not audio is on, while the failure branch
                // assigns the wrong clip only when audio is on.
                audioSource.clip = OKClip;
            if (GlobalInfo.AudioON)
                audioSource.Play();

            Panel.GetComponent<Animator>().SetBool("On", false);
            Egg.GetComponent<BoxCollider2D>().enabled = true;

            if (player.tool == "Tools")
            {
                Hammer = GameObject.Find("Hammer");
                Hammer.GetComponent<BoxCollider2D>().enabled = true;
            }

            if (player.tool == "Music")
            {
                Speaker = GameObject.Find("Speaker");
                Speaker.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        else
        {
            if (GlobalInfo.AudioON)
            {
                audioSource.clip = WrongClip;
                audioSource.Play();
            }
        }
    }

    public void RandomEgg()
    {
        PlayerInfo player = DataSaver.loadData<PlayerInfo>(configFileName);
        // A random skin has a fixed price of 10000 coins rather than GlobalInfo.changeEggCost,
        // with the same at-least check.
        if (File.Exists(fileName) && (player.score >= 10000))
        {
            // With 6 egg sprites this rounds a float drawn from 0 to 5, so every index 0..5 can
            // come up, the end ones about half as often as the rest.
            int i = Mathf.RoundToInt(Random.Range(0, eggsCount - 1));
            Sprite spr = sprites[i];
            Vector3 spritePixel = spr.bounds.size;
            float pixelToUnit = spr.pixelsPerUnit;
            spritePixel.y *= pixelToUnit;
            spritePixel.x *= pixelToUnit;
            if (spritePixel.y > 600)
            {
                Vector3 eggScale = new Vector3(0.34f, 0.4f, 0f);
                Vector3 hatScale = new Vector3(1.4f, 1.23f, 0f);
                Egg.transform.localScale = eggScale;
                Hat.transform.localScale = hatScale;
            }
            else
            {
                Vector3 eggScale = new Vector3(0.450498f, 0.5248337f, 0.617f);
                Vector3 hatScale = new Vector3(0.8709839f, 0.7061933f, 0.5370533f);
                Egg.transform.localScale = eggScale;
                Hat.transform.localScale = hatScale;
            }
            Egg.GetComponent<SpriteRenderer>().sprite = spr;
            // The saved type is the sprite's index in the Resources "Egg" set, the same set
            // AnimalManager draws its random egg type from.
            player.eggType = i; // Save egg's skin choice data
            player.score = player.score - 10000;
            DataSaver.saveData<PlayerInfo>(player, configFileName);

            GameObject.Find("TextCoins").GetComponent<Text>().text = player.score.ToString("#,0");            
            GameObject.Find("TextToolsCoins").GetComponent<Text>().text = player.score.ToString("#,0");
            audioSource.clip = OKClip; 
                if (GlobalInfo.AudioON)
                audioSource.Play();

            Panel.GetComponent<Animator>().SetBool("On", false);
            Egg.GetComponent<BoxCollider2D>().enabled = true;

            if (player.tool == "Tools")
            {
                Hammer = GameObject.Find("Hammer");
                Hammer.GetComponent<BoxCollider2D>().enabled = true;
            }

            if (player.tool == "Music")
            {
                Speaker = GameObject.Find("Speaker");
                Speaker.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        else
        {
            if (GlobalInfo.AudioON)
            {
                    audioSource.clip = WrongClip;
                audioSource.Play();
            }
        }
    }
}
