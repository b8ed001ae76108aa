/*
 * Runs timed helper tools for an egg-cracking click counter. The tool name, its end time and a
 * last-seen time live in a PlayerInfo record that DataSaver loads and saves under configFileName.
 * On start or resume, SelectTool restores the saved tool and subtracts the clicks it would have
 * made while the game was away. The static *Active methods either start a tool with a new deadline
 * or resume it from the record, and they set the static flags that Update reads each frame to show
 * the clock, count down, drain eggClicks and save. When the countdown ends OutAll clears
 * everything, and when eggClicks reaches zero EggOpen hides the tools and hands the record to
 * EggControl.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ToolManager : MonoBehaviour
{
    string fileName;
    
    /// <summary>
    /// Key for every DataSaver load and save in this class, so all methods read and write one
    /// shared PlayerInfo record.
    /// </summary>
    public static string configFileName = "CrackEggConfig";
    /// <summary>
    /// Moment the current tool expires. The countdown in Update is dateLimit minus now, and the
    /// value is persisted as a ToBinary string in loadedData.dateLimit.
    /// </summary>
    public static DateTime dateLimit;
    public static DateTime dateNow;
    public static DateTime dateInit;
    /// <summary>
    /// Last moment the game was seen running, stored as a ToBinary string. SelectTool charges
    /// missed clicks from the gap between it and now. A value later than the current clock makes
    /// Start and Update drop the active tool.
    /// </summary>
    public static DateTime dateTrip;

    public GameObject clock;
    public GameObject hat;
    public GameObject fire;
    public GameObject lamp;
    public GameObject hammer;
    public GameObject speaker;
    public Text time;

    /// <summary>
    /// Shared in-memory copy of the saved record. Many methods reload it from disk before editing
    /// it, which replaces any unsaved changes made elsewhere.
    /// </summary>
    public static PlayerInfo loadedData;

    private GameObject egg;
    private static GameObject grass;
    
    /// <summary>
    /// Set by the tools that drain clicks automatically. In Update it turns on the save that runs
    /// about once per second.
    /// </summary>
    public static bool timeTool = false;
    public static bool hammerTool = false;
    public static bool musicTool = false;
    /// <summary>
    /// Acts as both guard and switch. Update only runs the countdown while it is true, and each
    /// *Active method picks its start-new or resume branch by it.
    /// </summary>
    public static bool toolActive = false;
    /// <summary>
    /// Name of the running tool, matched against Hat, Light, Music, Tools and Fire, or empty when
    /// no tool runs.
    /// </summary>
    public static string tool = "";

    /// <summary>
    /// While helpClick is true, Update removes clicks every second. helpTick is added to each step:
    /// 0 for Hat and Light and 9 for Fire, so Fire removes 10 per second.
    /// </summary>
    public static bool helpClick = false;
    public static int helpTick = 0;
    /// <summary>
    /// Accumulates Time.deltaTime. It is reduced by one each time it passes one second, so the
    /// leftover fraction carries into the next second.
    /// </summary>
    public static float timePass = 0;
    public static float timeSalve = 0;

    /// <summary>
    /// Set by OnApplicationPause. The next Update runs SelectTool in place of a normal frame to
    /// account for time spent in the background.
    /// </summary>
    private bool pauseApp;

    // Start is called before the first frame update
    void Start()
    {
        // Finds the scene objects by name, hides the clock and puts forceClick back to 1 before
        // any saved tool is restored.
        egg = GameObject.Find("Egg");
        grass = GameObject.Find("Grass");
        clock.SetActive(false);
        GlobalInfo.forceClick = 1;

        fileName = Path.Combine(Application.persistentDataPath, "data");
        fileName = Path.Combine(fileName, configFileName + ".txt");

        // dateTrip is stored as the text form of a DateTime.ToBinary long, so Convert.ToInt64
        // turns it back into the value that FromBinary expects.
        loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
        tool = loadedData.tool;
        dateTrip = DateTime.FromBinary(Convert.ToInt64(loadedData.dateTrip));

        // A saved trip time later than the current clock means the clock was set back. The tool is
        // cleared and forceClick returns to 1 instead of charging a negative gap.
        if(dateTrip > DateTime.Now)
        {
            Debug.Log("ALGO HA PASADO CON EL RELOJ");
            clock.SetActive(false);
            GlobalInfo.forceClick = 1;
            toolActive = false;
            tool = "";
        }

        // Restores a saved tool and charges the clicks it would have made while the game was
        // closed.
        if( tool != "")
        {
            SelectTool();
        }

        // An egg already at zero or fewer clicks opens at once on load.
        if( loadedData.eggClicks <= 0)
        {
            EggOpen();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After a resume, this whole frame goes to SelectTool. Every matching branch there clears
        // pauseApp, and the flag is cleared here when no tool is set.
        if(pauseApp)
        {
            if(tool != "")
            {
                SelectTool();
            }
            else
            {
                pauseApp = false;
            }
            return;
        }  

        // Checked every frame so the egg opens as soon as the drain below brings eggClicks to zero
        // or less.
        if(loadedData.eggClicks <= 0)
        {   
            EggOpen();
        }

        if (toolActive)
        {
            ToolSelected();
            clock.SetActive(true);
            dateNow = DateTime.Now;
            // Stamps the current time as the trip time every frame, so the next save records how
            // far the session got.
            loadedData.dateTrip = DateTime.Now.ToBinary().ToString();
            TimeSpan timeLeft = dateLimit.Subtract(dateNow);
            // Shows the remaining time as HH:MM:SS. TimeSpan.Hours wraps at 24, and the one- to
            // three-hour deadlines stay under that.
            time.text = timeLeft.Hours.ToString("00") + ":" + timeLeft.Minutes.ToString("00") + ":" + timeLeft.Seconds.ToString("00");


            dateTrip = DateTime.FromBinary(Convert.ToInt64(loadedData.dateTrip));

            if (dateTrip > DateTime.Now)
            {
                Debug.Log("ALGO HA PASADO CON EL RELOJ");
                clock.SetActive(false);
                GlobalInfo.forceClick = 1;
                toolActive = false;
                tool = "";
            }

            // Expiry requires all three parts to be at or below zero. Once dateLimit has passed,
            // every part of the negative span qualifies; for example, minus one second gives 0, 0
            // and -1.
            if (timeLeft.Hours <= 0 && timeLeft.Minutes <= 0 && timeLeft.Seconds <= 0)
            {
                GlobalInfo.forceClick = 1;
                toolActive = false;
                helpClick = false;
                tool = "";
                OutAll();
            }

            if (helpClick)
            {
                // When timePass passes one second, the record is reloaded and (int)timePass +
                // helpTick clicks are removed, e.g. 1 + 9 = 10 for Fire. Subtracting one keeps the
                // leftover fraction.
                timePass += Time.deltaTime;
                if (timePass > 1)
                {
                    loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
                    loadedData.eggClicks -= (int)timePass + helpTick;
                    timePass--;
                    EggControl.Instance.TextEggClicks.text = loadedData.eggClicks.ToString("#,#");
                }
            }

            if (timeTool)
            {
                // Saves the record about once per second while a draining tool runs. That save is
                // what keeps the decrement above and the trip time on disk.
                timeSalve += Time.deltaTime;
                if (timeSalve > 1)
                {
                    timeSalve--;
                    DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
                }
            }




        }
    }

    /// <summary>
    /// Resumes the stored tool after start or pause. It charges the offline clicks, then calls the
    /// matching *Active method, which takes its resume branch because toolActive is already set.
    /// </summary>
    private void SelectTool()
    {
        if (tool == "Hat")
        {
            timeTool = true;
            toolActive = true;
            dateLimit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateLimit));
            dateTrip = DateTime.FromBinary(Convert.ToInt64(loadedData.dateTrip));

            // Deadline still ahead: the whole gap since dateTrip is charged at one click per
            // second, so 90 seconds away removes 90 clicks.
            if(dateLimit > DateTime.Now)
            {
                Debug.Log("FECHALIMITE MAYOR QUE ACTUAL");
                int times = (int)(DateTime.Now - dateTrip).TotalSeconds;
                Debug.Log(times);
                loadedData.eggClicks -= times;
                EggControl.Instance.TextEggClicks.text = loadedData.eggClicks.ToString("#,#");
                DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
                HatActive();
            }
            // Deadline already passed: only the time from dateTrip to dateLimit counts. A trip 20
            // minutes before the deadline removes 1200 clicks, and Update then sees a negative
            // span and ends the tool.
            if (dateLimit < DateTime.Now)
            {
                loadedData = DataSaver.loadData<PlayerInfo>(configFileName);

                Debug.Log("FECHALIMITE MENOR QUE ACTUAL");
                int times = (int)(dateLimit - dateTrip).TotalSeconds;
                Debug.Log(times);
                loadedData.eggClicks -= times;
                EggControl.Instance.TextEggClicks.text = loadedData.eggClicks.ToString("#,#");
                DataSaver.saveData<PlayerInfo>(loadedData, configFileName);

            }
            pauseApp = false;
            HatActive();
        }

        // Light uses the same charging rules as Hat.
        if (tool == "Light")
        {
            timeTool = true;
            toolActive = true;
            dateLimit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateLimit));
            dateTrip = DateTime.FromBinary(Convert.ToInt64(loadedData.dateTrip));

            if (dateLimit > DateTime.Now)
            {
                Debug.Log("FECHALIMITE MAYOR QUE ACTUAL");
                int times = (int)(DateTime.Now - dateTrip).TotalSeconds;
                Debug.Log(times);
                loadedData.eggClicks -= times;
                EggControl.Instance.TextEggClicks.text = loadedData.eggClicks.ToString("#,#");
                DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
                LightActive();
            }
            if (dateLimit < DateTime.Now)
            {
                loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
                Debug.Log("FECHALIMITE MENOR QUE ACTUAL");
                int times = (int)(dateLimit - dateTrip).TotalSeconds;
                Debug.Log(times);
                loadedData.eggClicks -= times;
                EggControl.Instance.TextEggClicks.text = loadedData.eggClicks.ToString("#,#");
                DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
            }
            pauseApp = false;
            LightActive();
        }

        // Music and Tools do not drain clicks, so time away costs nothing here.
        if (tool == "Music")
        {
            toolActive = true;
            pauseApp = false;
            MusicActive();
        }

        if (tool == "Tools")
        {
            toolActive = true;
            pauseApp = false;
            ToolsActive();
        }

        // Fire charges ten clicks per offline second, matching its 1 + 9 per second drain in
        // Update.
        if (tool == "Fire")
        {
            timeTool = true;
            toolActive = true;
            dateLimit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateLimit));
            dateTrip = DateTime.FromBinary(Convert.ToInt64(loadedData.dateTrip));
            if (dateLimit > DateTime.Now)
            {
                Debug.Log("FECHALIMITE MAYOR QUE ACTUAL");
                int times = (int)(DateTime.Now - dateTrip).TotalSeconds;
                Debug.Log(times);
                loadedData.eggClicks -= times * 10;
                EggControl.Instance.TextEggClicks.text = loadedData.eggClicks.ToString("#,#");
                DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
                FireActive();
            }
            if (dateLimit < DateTime.Now)
            {
                loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
                Debug.Log("FECHALIMITE MENOR QUE ACTUAL");
                int times = (int)(dateLimit - dateTrip).TotalSeconds;
                Debug.Log(times);
                loadedData.eggClicks -= times * 10;
                EggControl.Instance.TextEggClicks.text = loadedData.eggClicks.ToString("#,#");
                DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
            }
            pauseApp = false;
            FireActive();
        }

    }

    /// <summary>
    /// With no tool active, starts Hat by saving the tool name and a deadline one hour from now.
    /// Otherwise it reads the deadline back from the record. Both paths turn on the
    /// one-click-per-second drain.
    /// </summary>
    public static void HatActive()
    {
        timeTool = true;
        if (!toolActive)
        {
            toolActive = true;
            helpClick = true;
            helpTick = 0;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateInit = DateTime.Now;
            dateLimit = dateInit.AddHours(1);

            loadedData.tool = "Hat";
            tool = loadedData.tool;
            // Only dateLimit is written here. dateTrip is stamped by Update each frame and saved
            // by its once-per-second save.
            loadedData.dateLimit = dateLimit.ToBinary().ToString();
            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
        else
        {
            helpClick = true;
            helpTick = 0;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateLimit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateLimit));
            dateInit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateInit));

            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
    }

    /// <summary>
    /// Same as HatActive, with a two-hour deadline and the name Light.
    /// </summary>
    public static void LightActive()
    {
        timeTool = true;
        if (!toolActive)
        {
            toolActive = true;
            helpClick = true;
            helpTick = 0;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateInit = DateTime.Now;
            dateLimit = dateInit.AddHours(2);

            loadedData.tool = "Light";
            tool = loadedData.tool;
            loadedData.dateLimit = dateLimit.ToBinary().ToString();
            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
        else
        {
            helpClick = true;
            helpTick = 0;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateLimit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateLimit));
            dateInit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateInit));

            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
    }
    /// <summary>
    /// Music does not drain clicks. It sets GlobalInfo.forceClick to 4 for a three-hour deadline,
    /// and expiry or Start puts the value back to 1. Clearing timeTool stops the save that runs
    /// each second.
    /// </summary>
    public static void MusicActive()
    {
        musicTool = true;
        timeTool = false;
        if (!toolActive)
        {
            toolActive = true;
            GlobalInfo.forceClick = 4;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateInit = DateTime.Now;
            dateLimit = dateInit.AddHours(3);

            loadedData.tool = "Music";
            tool = loadedData.tool;
            loadedData.dateLimit = dateLimit.ToBinary().ToString();
            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
        else
        {
            GlobalInfo.forceClick = 4;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateLimit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateLimit));
            dateInit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateInit));

            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
    }

    /// <summary>
    /// Like MusicActive, but forceClick becomes 10 and the deadline is one hour.
    /// </summary>
    public static void ToolsActive()
    {
        hammerTool = true;
        timeTool = false;
        if (!toolActive)
        {
            toolActive = true;
            GlobalInfo.forceClick = 10;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateInit = DateTime.Now;
            dateLimit = dateInit.AddHours(1);

            loadedData.tool = "Tools";
            tool = loadedData.tool;
            loadedData.dateLimit = dateLimit.ToBinary().ToString();
            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
        else
        {
            GlobalInfo.forceClick = 10;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateLimit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateLimit));
            dateInit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateInit));

            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
    }

    /// <summary>
    /// Like HatActive, but helpTick is 9 and the Grass object is hidden until OutAll shows it
    /// again.
    /// </summary>
    public static void FireActive()
    {
        timeTool = true;
        if (!toolActive)
        {
            grass.SetActive(false);
            toolActive = true;
            helpClick = true;
            helpTick = 9;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateInit = DateTime.Now;
            dateLimit = dateInit.AddHours(1);

            loadedData.tool = "Fire";
            tool = loadedData.tool;
            loadedData.dateLimit = dateLimit.ToBinary().ToString();
            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
        else
        {
            grass.SetActive(false);
            helpClick = true;
            helpTick = 9;
            loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
            dateLimit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateLimit));
            dateInit = DateTime.FromBinary(Convert.ToInt64(loadedData.dateInit));

            DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
        }
    }

    /// <summary>
    /// Only turns models on. OutAll and EggOpen turn them all off together.
    /// </summary>
    public void ToolSelected()
    {
        if (tool == "Hat")
        {
            hat.SetActive(true);
        }

        if (tool == "Fire")
        {
            fire.SetActive(true);
        }

        if (tool == "Light")
        {
            lamp.SetActive(true);
        }

        if (tool == "Tools")
        {
          hammer.SetActive(true);
        }

        if (tool == "Music")
        {
            speaker.SetActive(true);
        }
    }


    /// <summary>
    /// Runs on expiry after tool has been set to empty, so the saved tool name is cleared and a
    /// restart does not resume it.
    /// </summary>
    private void OutAll()
    {
        loadedData.tool = tool;
        musicTool = false;
        hammerTool = false;
        timeTool = false;
        grass.SetActive(true);
        clock.SetActive(false);
        hat.SetActive(false);
        fire.SetActive(false);
        lamp.SetActive(false);
        hammer.SetActive(false);
        speaker.SetActive(false);

        DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
    }

    /// <summary>
    /// Stops the countdown, hides every tool and passes the record to EggControl.OpenedEgg before
    /// saving. Update calls it on each frame while eggClicks stays at or below zero.
    /// </summary>
    private void EggOpen()
    {
        toolActive = false;
        clock.SetActive(false);
        hat.SetActive(false);
        fire.SetActive(false);
        lamp.SetActive(false);
        hammer.SetActive(false);
        speaker.SetActive(false);

        egg.GetComponent<EggControl>().OpenedEgg(loadedData, loadedData.eggClicks);
        DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
    }


    private void OnApplicationQuit()
    {
        // Reloads from disk, then stores the quit time as dateTrip together with the current tool,
        // which Start uses to charge the time away.
        loadedData = DataSaver.loadData<PlayerInfo>(configFileName);
        loadedData.dateTrip = DateTime.Now.ToBinary().ToString();
        loadedData.tool = tool;
        DataSaver.saveData<PlayerInfo>(loadedData, configFileName);
    }

    private void OnApplicationPause(bool pause)
    {
        // Only the pause edge is recorded, and nothing is saved. On resume, Update sees pauseApp
        // and runs SelectTool.
        if (pause)
        {
            pauseApp = true;
        } 
    }
}
