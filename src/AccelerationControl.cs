using UnityEngine;
using System.IO;

public class AccelerationControl : MonoBehaviour
{
    public GameObject shakeEgg;
    public string configFileName;

    string fileName;

    Vector3 accelerationDir; // Current Acceleration Direction Speed and information

    // Use this for initialization
    void Start()
    {
        //Data configs
        fileName = Path.Combine(Application.persistentDataPath, "data");
        fileName = Path.Combine(fileName, configFileName + ".txt");

    }

    // Update is called once per frame
    void Update()
    {
        accelerationDir = Input.acceleration;
        // Input.acceleration is in g, so a squared magnitude of 5 or more means about 2.24 g or
        // more. The save is read only when the first two checks pass, and a shake only counts when
        // no tool is set. EggClick fires on every frame the device stays above the threshold.
        if (GlobalInfo.shakeEnabled && (accelerationDir.sqrMagnitude >= 5) && DataSaver.loadData<PlayerInfo>(configFileName).tool == "")
        {
            shakeEgg.GetComponent<EggControl>().EggClick();
        }
    }
}
