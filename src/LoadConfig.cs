using UnityEngine;

/// <summary>
/// Runs in Awake so GlobalInfo.gameFirstTime is set before GameManager.Start reads it. Writes the
/// default save on first launch.
/// </summary>
public class LoadConfig : MonoBehaviour
{
    //Nombre del archivo de guardado
    public string configFileName;
    private string fileName;

    private void Awake()
    {
        //Definir archivo de guardado y lectura
        fileName = System.IO.Path.Combine(Application.persistentDataPath, "data");
        fileName = System.IO.Path.Combine(fileName, configFileName + ".txt");

        //Comprobar si existe el archivo de guardado
        if (!System.IO.File.Exists(fileName))
        {
            // Starts with egg 0, animal 0, 499,999 taps and 1 coin. GameManager replaces egg and
            // animal on the first run.
            DataSaver.saveData<PlayerInfo>(new PlayerInfo { eggType = 0, eggAnimal = 0, eggClicks = 499999, eggsOpened = 0, score = 1, dateInit = "", dateLimit = "", dateTrip = "", tool = "" }, configFileName); //Guarda el archivo de guardado
            GlobalInfo.gameFirstTime = true;
        }
        else
        {
            PlayerInfo loadedData = DataSaver.loadData<PlayerInfo>(configFileName);

            // Leaves gameFirstTime unchanged when nothing could be loaded.
            if (loadedData == null)
            {
                return;
            }

            Debug.Log("Egg num: " + loadedData.eggType);
            Debug.Log("Egg animal: " + loadedData.eggAnimal);
            Debug.Log("Egg clicks: " + loadedData.eggClicks);

            GlobalInfo.gameFirstTime = false;
        }
    }
}
