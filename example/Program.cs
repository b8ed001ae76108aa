// The host's part: starts the game on a scene and plays the frames, taking a player's input from
// standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from the console: Start builds the first scene, then Run turns each input line
/// into one command.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds in one simulated frame. Each Engine.Frame call advances Time.time by this much, and
    /// wait counts its frames in these steps.
    /// </summary>
    public const float frameTime = 0.02f;

    const string usage = "commands: tap <object> | press <object> | tilt <x> <y> <z> | key <KeyCode> | wait <seconds> | pause | resume | show | quit";

    /// <summary>
    /// dotnet run --project example -- [--data folder] [scene]
    /// </summary>
    public static void Main(string[] args)
    {
        List<string> words = new List<string>(args);
        // For the arguments --data /tmp/d OpenEgg, the pair --data /tmp/d is removed, which leaves
        // OpenEgg first as the scene; with no words left, the scene is MainMenu.
        int named = words.IndexOf("--data");
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".crackegg");
        if (named >= 0)
        {
            data = words[named + 1];
            words.RemoveRange(named, 2);
        }
        string scene = words.Count > 0 ? words[0] : "MainMenu";
        Start(data, scene);
        Console.WriteLine(usage);
        string line;
        // The loop ends on the quit command, which sets Engine.hasQuit, or at the end of standard
        // input.
        while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
        {
            // A failing command, such as an unknown object or a bad number, only prints its
            // message, and the next line is read.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
        // When input ends without quit, components still get OnApplicationQuit.
        if (!Engine.hasQuit)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Reset empties any earlier run, and persistentDataPath is set before the load so saved values
    /// come from the chosen folder; LoadScene only marks the scene as pending, so the Frame call is
    /// what builds it and runs the first Start and Update.
    /// </summary>
    public static void Start(string data, string scene)
    {
        Engine.Reset();
        Application.persistentDataPath = data;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame(frameTime);
    }

    public static void Run(string line)
    {
        // Words split on spaces, so an object name must be one word: tap Main Camera looks for
        // Main.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length > 0 ? words[0] : "")
        {
            case "tap":
                Input.Tap(Camera.main.WorldToScreenPoint(Find(words[1]).transform.position));
                break;
            case "press":
                Find(words[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "tilt":
                Input.Tilt(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // wait 1 runs about 50 frames and wait 0 runs none; wait then returns, skipping
                // the extra frame below.
                for (float waited = 0; waited < Number(words[1]); waited += frameTime)
                {
                    Engine.Frame(frameTime);
                }
                return;
            case "pause":
            case "resume":
                Engine.Pause(words[0] == "pause");
                break;
            case "show":
                Show();
                return;
            case "quit":
                Application.Quit();
                return;
            default:
                Console.WriteLine(usage);
                return;
        }
        // Every other command then plays one frame, which sees its input and clears it afterwards.
        Engine.Frame(frameTime);
    }

    static GameObject Find(string name)
    {
        // An absent object gives an ArgumentException, which Main prints as an error.
        return GameObject.Find(name) ?? throw new ArgumentException("No active object named " + name);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.name + ": " + text.text);
        }
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            Console.WriteLine(image.name + ": " + (image.sprite ? image.sprite.name : "(empty)"));
        }
        foreach (SpriteRenderer renderer in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
        {
            Console.WriteLine(renderer.name + ": " + (renderer.sprite ? renderer.sprite.name : "(empty)") + " at scale " + renderer.transform.localScale);
        }
    }
}
