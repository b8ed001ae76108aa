// The host's part: the game's four scenes built in code, with the objects and wiring that the Unity
// scenes hold, under the names the scripts look up.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// A scene name must be registered here before SceneManager.LoadScene, which rejects names that
    /// have no builder.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("MainMenu", MainMenu);
        SceneManager.AddScene("OpenEgg", OpenEgg);
        SceneManager.AddScene("AnimalZoo", AnimalZoo);
        SceneManager.AddScene("BrirevioSDKDemo", SDKDemo);
    }

    /// <summary>
    /// The position is set after parenting and is a world position at z 0; an object made with
    /// active false starts inactive.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text MakeText(string name, GameObject parent = null)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// An object that already has a Button gets another listener on it, not a second Button; the
    /// component is returned so callers can keep it or its gameObject.
    /// </summary>
    static Button Click(GameObject button, Action call)
    {
        Button component = button.GetComponent<Button>() ?? button.AddComponent<Button>();
        component.onClick.AddListener(call);
        return component;
    }

    /// <summary>
    /// A clip that carries only a name.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Each panel gets an Animator, a Buttons component using the shared click sound, and a close
    /// button named after it, so ImageEggs gets ButtonCloseImageEggs, wired to Closed.
    /// </summary>
    static Buttons Panel(GameObject panel, AudioSource click)
    {
        panel.AddComponent<Animator>();
        Buttons buttons = panel.AddComponent<Buttons>();
        buttons.configFileName = ToolManager.configFileName;
        buttons.panel = panel;
        buttons.audioSource = click;
        Click(Make("ButtonClose" + panel.name, panel), buttons.Closed);
        return buttons;
    }

    /// <summary>
    /// Builds the main menu: the egg with its crack and hat parts, the GameManager object, the
    /// tools, eggs and animals panels, the sound and policy controls, and the objects handed to
    /// ToolManager.
    /// </summary>
    static void MainMenu()
    {
        string config = ToolManager.configFileName;
        // The camera sits at z -10, behind the objects made at z 0.
        Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        // These two texts are the same instances given below to EggControl, GameManager and
        // AdRewardVideo.
        Text eggClicks = MakeText("TextEggClicks");
        Text coins = MakeText("TextCoins");
        // One OK clip and one wrong clip are shared by GameManager and every egg button.
        AudioClip ok = Clip("OK"), wrong = Clip("wrong");

        GameObject egg = Make("Egg");
        egg.transform.localScale = new Vector3(0.450498f, 0.5248337f, 0.617f);
        SpriteRenderer eggRenderer = egg.AddComponent<SpriteRenderer>();
        egg.AddComponent<BoxCollider2D>().size = new Vector2(5, 6);
        // A single AudioSource on the egg serves both CrackManager and EggControl.
        AudioSource eggAudio = egg.AddComponent<AudioSource>();
        // The hat is an inactive child 2.5 units above the egg; GameManager gets its
        // SpriteRenderer, and ToolManager gets the object.
        GameObject hat = Make("Hat", egg, 0, 2.5f, false);
        hat.transform.localScale = new Vector3(0.8709839f, 0.7061933f, 0.5370533f);
        CrackManager crackManager = egg.AddComponent<CrackManager>();
        // Both crack halves start inactive; only the crack sprite object is active.
        crackManager.crackTop = Make("CrackTop", egg, active: false);
        crackManager.crackBottom = Make("CrackBottom", egg, active: false);
        crackManager.crack = Make("Crack", egg).AddComponent<SpriteRenderer>();
        crackManager.audioSource = eggAudio;
        crackManager.crackSound = new[] { Clip("crack1"), Clip("crack2"), Clip("crack3") };
        EggControl eggControl = egg.AddComponent<EggControl>();
        eggControl.configFileName = config;
        eggControl.TextEggClicks = eggClicks;
        eggControl.TextEggCoins = coins;
        eggControl.Electricity = Make("Electricity", egg, active: false);
        eggControl.shakeAmt = 50;
        eggControl.AudioSound = eggAudio;
        eggControl.ElectricityClip = Clip("electricity");
        eggControl.MusicSound = new[] { Clip("music1"), Clip("music2") };
        eggControl.HammerClip = Clip("hammer");
        Make("Grass", null, 0, -4).AddComponent<SpriteRenderer>();

        GameObject manager = Make("GameManager");
        manager.AddComponent<LoadConfig>().configFileName = config;
        GameManager game = manager.AddComponent<GameManager>();
        AdRewardVideo reward = manager.AddComponent<AdRewardVideo>();
        game.configFileName = config;
        game.TextEggClicks = eggClicks;
        game.TextEggCoins = coins;
        game.spriteEgg = eggRenderer;
        game.spriteHat = hat.AddComponent<SpriteRenderer>();
        game.audioSource = manager.AddComponent<AudioSource>();
        game.OKClip = ok;
        game.WrongClip = wrong;
        game.goodJobAnim = Make("GoodJob").AddComponent<Animator>();
        // This click sound is shared by the Buttons of every panel, each egg button and the sound
        // button.
        AudioSource click = Make("ClickSound").AddComponent<AudioSource>();
        click.clip = Clip("click");

        GameObject tools = Make("PanelTools");
        // The tools panel is also GameManager's panel.
        tools.AddComponent<ShakePanel>().shakeAmt = 50;
        Buttons toolsButtons = Panel(tools, click);
        game.panel = tools;
        // Each tool button holds its own tool component, and its click calls that component's
        // method.
        HatTool hatTool = Make("ButtonHat", tools).AddComponent<HatTool>();
        Click(hatTool.gameObject, hatTool.Hat);
        LightTool lightTool = Make("ButtonLight", tools).AddComponent<LightTool>();
        Click(lightTool.gameObject, lightTool.Light);
        MusicTool musicTool = Make("ButtonMusic", tools).AddComponent<MusicTool>();
        Click(musicTool.gameObject, musicTool.Music);
        ToolsTool toolsTool = Make("ButtonTools", tools).AddComponent<ToolsTool>();
        Click(toolsTool.gameObject, toolsTool.Tools);
        FireTool fireTool = Make("ButtonFire", tools).AddComponent<FireTool>();
        Click(fireTool.gameObject, fireTool.Fire);
        reward.configFileName = config;
        reward.TextEggCoins = coins;
        reward.TextToolsCoins = MakeText("TextToolsCoins", tools);
        // Two video buttons call the same RewardVideo: one sits inside the tools panel, the other
        // at the root.
        reward.AdVideoButton1 = Click(Make("ButtonVideo1", tools), reward.RewardVideo).gameObject;
        reward.AdVideoButton2 = Click(Make("ButtonVideo2"), reward.RewardVideo).gameObject;

        GameObject eggs = Make("ImageEggs");
        Buttons eggsButtons = Panel(eggs, click);
        Sprite[] eggSprites = Resources.LoadAll<Sprite>("Egg");
        // The loop runs once past the last sprite. With three egg sprites it makes ButtonEgg0 to
        // ButtonEgg2, with eggNumber 0 to 2, an Image and ChangeSkinEgg; then it makes
        // ButtonRandomEgg, which has no Image and no eggNumber set, and calls RandomEgg.
        for (int i = 0; i <= eggSprites.Length; i++)
        {
            GameObject button = Make(i < eggSprites.Length ? "ButtonEgg" + i : "ButtonRandomEgg", eggs);
            ChangeEgg changeEgg = button.AddComponent<ChangeEgg>();
            changeEgg.configFileName = config;
            changeEgg.audioSource = click;
            changeEgg.OKClip = ok;
            changeEgg.WrongClip = wrong;
            changeEgg.eggSkin = button;
            if (i < eggSprites.Length)
            {
                changeEgg.eggNumber = i;
                button.AddComponent<Image>().sprite = eggSprites[i];
                Click(button, changeEgg.ChangeSkinEgg);
            }
            else
            {
                Click(button, changeEgg.RandomEgg);
            }
        }

        GameObject animals = Make("PanelAnimals");
        Buttons animalsButtons = Panel(animals, click);
        // Makes one empty Image for each sprite under Animals, named from ImageAnimal0 upward; no
        // sprite is set here.
        for (int i = 0; i < Resources.LoadAll<Sprite>("Animals").Length; i++)
        {
            Make("ImageAnimal" + i, animals).AddComponent<Image>();
        }
        // The buttons that open each panel sit at the root, outside the panels they open.
        Click(Make("ButtonOpenTools"), toolsButtons.ButtonTools);
        Click(Make("ButtonOpenAnimals"), animalsButtons.ButtonAnimals);
        Click(Make("ButtonOpenEggs"), eggsButtons.ButtonEggs);

        GameObject soundButton = Make("ButtonSound");
        SoundManager sound = soundButton.AddComponent<SoundManager>();
        Sprite[] soundSprites = Resources.LoadAll<Sprite>("Sound");
        sound.Audio = click;
        // The Sound folder must give at least two sprites: the first is used as off and the second
        // as on, and the icon starts with the on sprite.
        sound.SoundOFF = soundSprites[0];
        sound.SoundON = soundSprites[1];
        sound.icon = Make("SoundIcon", soundButton);
        sound.icon.AddComponent<Image>().sprite = sound.SoundON;
        Click(soundButton, sound.SoundON_OFF);

        // The policy panel starts inactive and is shared by Policy and GameManager.
        GameObject policyPanel = Make("PanelPolicy", active: false);
        Policy policy = policyPanel.AddComponent<Policy>();
        policy.policyPanel = policyPanel;
        game.policyPanel = policyPanel;
        Click(Make("ButtonPolicyWeb", policyPanel), policy.OpenPolicyWeb);
        Click(Make("ButtonAcceptPolicy", policyPanel), policy.AcceptPolicy);
        Make("Version").AddComponent<AppVersion>().TextVersion = MakeText("TextVersion");

        // The clock and each tool object start inactive; the hammer at (3, -3) and the speaker at
        // (-3, -3) carry colliders.
        GameObject clock = Make("Clock", active: false);
        ToolManager toolManager = Make("ToolManager").AddComponent<ToolManager>();
        toolManager.clock = clock;
        toolManager.time = MakeText("TextTime", clock);
        toolManager.hat = hat;
        toolManager.fire = Make("Fire", active: false);
        toolManager.lamp = Make("Lamp", active: false);
        toolManager.hammer = Make("Hammer", null, 3, -3, false);
        toolManager.hammer.AddComponent<BoxCollider2D>();
        toolManager.speaker = Make("Speaker", null, -3, -3, false);
        toolManager.speaker.AddComponent<BoxCollider2D>();
        // ClickManager gets the same egg, hammer and speaker objects that ToolManager and the egg
        // setup above hold.
        ClickManager clickManager = Make("ClickManager").AddComponent<ClickManager>();
        clickManager.shakeEgg = egg;
        clickManager.hammer = toolManager.hammer;
        clickManager.music = toolManager.speaker;
        // AccelerationControl also gets the egg object and the config file name.
        AccelerationControl acceleration = Make("AccelerationControl").AddComponent<AccelerationControl>();
        acceleration.shakeEgg = egg;
        acceleration.configFileName = config;
        Make("BrireVio").AddComponent<BrireVio>();
    }

    static void OpenEgg()
    {
        // This camera stays at the origin, unlike the one in MainMenu at z -10, and is handed to
        // ShowAnimal.
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        GameObject incubator = Make("Incubator");
        incubator.AddComponent<SpriteRenderer>();
        // The incubator's 4 by 4 box is the only collider in this scene.
        incubator.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
        ShowAnimal showAnimal = incubator.AddComponent<ShowAnimal>();
        showAnimal.mainCamera = camera;
        showAnimal.shakeAmt = 50;
        showAnimal.audioSource = incubator.AddComponent<AudioSource>();
        showAnimal.audioSource.clip = Clip("open");
        Make("ClickManagerOpen").AddComponent<ClickManagerOpen>().EggIncubator = incubator;
    }

    static void AnimalZoo()
    {
        Make("Main Camera").AddComponent<Camera>();
        GameObject animal = Make("Animal");
        AnimalManager animalManager = animal.AddComponent<AnimalManager>();
        animalManager.spriteAnimal = animal.AddComponent<SpriteRenderer>();
        // AnimalManager reads the same config file name, ToolManager.configFileName, as the
        // MainMenu components.
        animalManager.configFileName = ToolManager.configFileName;
        Click(Make("ButtonClose"), animalManager.CloseStartAgain);
    }

    static void SDKDemo()
    {
        // The demo scene has no camera; the demo component keeps the interstitial and video
        // buttons, while the buy button is only wired.
        BrirevioSDKDemo demo = Make("BrirevioSDKDemo").AddComponent<BrirevioSDKDemo>();
        demo.goldText = MakeText("TextGold");
        demo.interstitialAdButton = Click(Make("ButtonInterstitial"), demo.InterstitialAd);
        demo.videoAdButton = Click(Make("ButtonVideo"), demo.VideoAd);
        Click(Make("ButtonBuy"), demo.BuyOneGold);
    }
}
