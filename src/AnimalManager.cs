/*
 * Shows the current target animal and, on request, rerolls a fresh egg and animal. Start loads the
 * "Animals" and "Egg" sprite sets from Resources and displays the animal at GlobalInfo.eggAnimal,
 * so that index must be below the animal sprite count. CloseStartAgain records the current animal
 * as collected, draws new random indices, clears the tool, saves, and reloads "MainMenu".
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimalManager : MonoBehaviour
{
    public SpriteRenderer spriteAnimal;
    string spriteNames = "Egg";
    string AnimalsNames = "Animals";
    public string configFileName;
    string fileName;

    Sprite[] sprites;
    Sprite[] animals;
    int animalsCount;
    int eggsCount;

    // Use this for initialization
    void Start()
    {
        animals = Resources.LoadAll<Sprite>(AnimalsNames);
        animalsCount = animals.Length;
        sprites = Resources.LoadAll<Sprite>(spriteNames);
        eggsCount = sprites.Length;
        Debug.Log("Animal: " + GlobalInfo.eggAnimal);
        spriteAnimal.sprite = animals[GlobalInfo.eggAnimal];
    }
    //In case the Target Animal is already picked, we reload the scene with another animal
    public void CloseStartAgain()
    {

        fileName = Path.Combine(Application.persistentDataPath, "data");
        fileName = Path.Combine(fileName, configFileName + ".txt");

        if (File.Exists(fileName))
        {

            PlayerInfo player = DataSaver.loadData<PlayerInfo>(configFileName);
            player.eggClicks = 999999; //So it doesnt trigger any egg dialog
            // With 5 egg sprites this draws a float from 0 to 4 and rounds it, so 0..4 can all
            // appear, the two end values about half as often as the middle ones.
            player.eggType = Mathf.RoundToInt(UnityEngine.Random.Range(0f, eggsCount - 1));
            player.Animals.Add(GlobalInfo.eggAnimal);

            player.eggAnimal = Mathf.RoundToInt(UnityEngine.Random.Range(0f, animalsCount - 1));
            player.tool = "";
            GlobalInfo.eggAnimal = player.eggAnimal;
            DataSaver.saveData<PlayerInfo>(player, configFileName);
            SceneManager.LoadScene("MainMenu");
        }
    }

}
