/*
 * Opens and closes the tools, collection and egg panels, which share one Animator "On" flag. Start
 * builds the save path, loads the animal sprites and finds "Egg". Each open plays the click sound
 * when audio is on and disables the egg's collider. It also disables the hammer's or speaker's
 * collider when the saved tool is "Tools" or "Music", so taps do not reach them behind the panel.
 * Closed re-enables the same colliders. ButtonAnimals also fills the collection grid and shows an
 * interstitial ad.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
    public string configFileName;
    public GameObject panel;
    public AudioSource audioSource;
    string fileName;
    
    string AnimalsNames = "Animals";
    Sprite[] animals;


    GameObject Egg;
    GameObject Speaker;
    GameObject Hammer;

    // Use this for initialization
    void Start()
    {
        fileName = Path.Combine(Application.persistentDataPath, "data");
        fileName = Path.Combine(fileName, configFileName + ".txt");
        

        animals = Resources.LoadAll<Sprite>(AnimalsNames);

        Egg = GameObject.Find("Egg");


    }

    // Buttons
     public void ButtonTools()
    {
        if (File.Exists(fileName))
        {
            PlayerInfo player = DataSaver.loadData<PlayerInfo>(configFileName);
            // The "#,0" format shows a score of 0 as "0" and 12345 as "12,345" before the fixed
            // suffix.
            GameObject.Find("TextToolsCoins").GetComponent<Text>().text = player.score.ToString("#,0") + "金币";

            panel.GetComponent<Animator>().SetBool("On", true);
            if (GlobalInfo.AudioON)
                audioSource.Play();

            Egg.GetComponent<BoxCollider2D>().enabled = false;


        }
    }


    public void ButtonAnimals()
    {
        if (File.Exists(fileName))
        {
            PlayerInfo player = DataSaver.loadData<PlayerInfo>(configFileName);

            // Each collected index i puts animals[i] into the image named "ImageAnimal" + i, so a
            // saved 3 fills "ImageAnimal3". A duplicate index in the list just repeats the same
            // assignment.
            for (int i = 0; i < player.Animals.Count; i++)
            {
                ShowAnimalGrid(player.Animals[i]);
            }
            panel.GetComponent<Animator>().SetBool("On", true);
            if (GlobalInfo.AudioON)
                audioSource.Play();
            Egg.GetComponent<BoxCollider2D>().enabled = false;
            if (player.tool == "Tools")
            {
                Hammer = GameObject.Find("Hammer");
                Hammer.GetComponent<BoxCollider2D>().enabled = false;
            }

            if (player.tool == "Music")
            {
                Speaker = GameObject.Find("Speaker");
                Speaker.GetComponent<BoxCollider2D>().enabled = false;
            }

            BrireVio.InterstitialAd();
            Debug.Log("ButtonAnimals");
        }
    }

    void ShowAnimalGrid(int num)
    {
        GameObject.Find("ImageAnimal" + num).GetComponent<Image>().sprite = animals[num];
    }

    public void ButtonEggs()
    {
         panel.GetComponent<Animator>().SetBool("On", true);
        if (GlobalInfo.AudioON)
            audioSource.Play();
        Egg.GetComponent<BoxCollider2D>().enabled = false;
        
        PlayerInfo player = DataSaver.loadData<PlayerInfo>(configFileName);
        if (player.tool == "Tools")
        {
            Hammer = GameObject.Find("Hammer");
            Hammer.GetComponent<BoxCollider2D>().enabled = false;
        }

        if (player.tool == "Music")
        {
            Speaker = GameObject.Find("Speaker");
            Speaker.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    public void ShareApp()
    {       
        
    }

    public void Closed()
    {
        panel.GetComponent<Animator>().SetBool("On", false);
        if (GlobalInfo.AudioON) 
            audioSource.Play();
        Egg.GetComponent<BoxCollider2D>().enabled = true;

        // Closed reads the tool from the save instead of remembering what was disabled, so the
        // same tool check decides which collider is turned back on.
        PlayerInfo player = DataSaver.loadData<PlayerInfo>(configFileName);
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
}
