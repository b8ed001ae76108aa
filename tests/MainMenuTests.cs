/*
 * End-to-end tests that launch the main menu scene against a data folder, drive it with scripted
 * input strings through Game.Play, and read back the save, on-screen labels and captured log
 * lines. Relaunch is the usual entry: it writes the given PlayerInfo first, so the scene starts
 * from that state. The first-launch and policy tests instead launch on an empty folder. Static
 * fields such as GlobalInfo.shakeEnabled, ToolManager.toolActive and ToolManager.dateLimit are
 * read or set directly. Times in the save are DateTime binary values written as strings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// A launch of a game played before, with this save.
    /// </summary>
    static string Relaunch(PlayerInfo player, bool adsEnabled = true)
    {
        string data = Game.NewFolder();
        Application.persistentDataPath = data;
        Game.Write(player);
        return Game.Launch(data, "MainMenu", adsEnabled);
    }

    /// <summary>
    /// Writes the DateTime.ToBinary value as a decimal string. The back-key test reads it back with
    /// long.Parse and DateTime.FromBinary.
    /// </summary>
    static string Binary(DateTime time)
    {
        return time.ToBinary().ToString();
    }

    static bool Active(string name)
    {
        // GameObject.Find returns only active objects, so this also tells whether a named object
        // is currently shown.
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void FirstLaunchCreatesTheSaveAndShowsANewEgg()
    {
        string shown = Game.Launch(Game.NewFolder());
        PlayerInfo save = Game.Save;
        // With no save, the game creates one with 499,999 taps to go and 1 coin, and picks an
        // animal index between 0 and 7.
        Assert.Equal((499999, 1), (save.eggClicks, save.score));
        Assert.InRange(save.eggAnimal, 0, 7);
        Assert.Equal(("499,999", "1"), (Game.Label("TextEggClicks"), Game.Label("TextCoins")));
        SpriteRenderer egg = GameObject.Find("Egg").GetComponent<SpriteRenderer>();
        Assert.Equal("egg" + save.eggType, egg.sprite.name);
        // Odd egg types use a y scale of 0.4 and even ones 0.5248337. The relaunch test confirms
        // egg1 at 0.4.
        Assert.Equal(save.eggType % 2 == 1 ? 0.4f : 0.5248337f, egg.transform.localScale.y);
        Assert.Contains("[Ads] banner shown", shown);
    }

    [Fact]
    public void RelaunchShowsTheSavedEgg()
    {
        Relaunch(new PlayerInfo { eggType = 1, eggClicks = 5000, score = 42 });
        Assert.Equal(("5,000", "42"), (Game.Label("TextEggClicks"), Game.Label("TextCoins")));
        SpriteRenderer egg = GameObject.Find("Egg").GetComponent<SpriteRenderer>();
        Assert.Equal(("egg1", 0.4f), (egg.sprite.name, egg.transform.localScale.y));
        // With 5,000 taps left, crack19 is shown and only the top crack piece is active. The
        // policy panel stays hidden because a save already exists.
        Assert.Equal("crack19", GameObject.Find("Crack").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Active("CrackTop"));
        Assert.False(Active("CrackBottom"));
        Assert.False(Active("PanelPolicy"));
    }

    [Fact]
    public void TappingTheEggSpendsATapEarnsACoinAndShakes()
    {
        Relaunch(new PlayerInfo { eggClicks = 1101, score = 5 });
        // One tap takes 1101 to 1100 and adds one coin (5 to 6), and both labels use thousands
        // separators.
        string shown = Game.Play("tap Egg");
        Assert.Equal((1100, 6), (Game.Save.eggClicks, Game.Save.score));
        Assert.Equal(("1,100", "6"), (Game.Label("TextEggClicks"), Game.Label("TextCoins")));
        Assert.Contains("[Audio] Egg plays crack", shown);
        Assert.Contains("[Animator] GoodJob: trigger Good", shown);
        // While a shake runs, shaking is disabled. After 0.3 s the egg is back at x = 0 and
        // shaking is allowed again.
        Assert.False(GlobalInfo.shakeEnabled);
        Game.Play("wait 0.3");
        Assert.Equal(0, GameObject.Find("Egg").transform.position.x);
        Assert.True(GlobalInfo.shakeEnabled);
    }

    [Fact]
    public void EveryThousandTapsLeftShowElectricityForFourSeconds()
    {
        Relaunch(new PlayerInfo { eggClicks = 1001 });
        // The tap takes 1001 to 1000, a whole thousand, which plays the electricity sound and
        // shows the Electricity object for about four seconds.
        Assert.Contains("[Audio] Egg plays electricity", Game.Play("tap Egg"));
        Assert.True(Active("Electricity"));
        Game.Play("wait 4.1");
        Assert.False(Active("Electricity"));
    }

    [Fact]
    public void TheLastTapOpensTheEggAndLoadsOpenEgg()
    {
        Relaunch(new PlayerInfo { eggClicks = 1 });
        // The tap from 1 opens the egg: the save counts one opened egg and the tap count reads 1
        // again. The Incubator appears only between 3.9 and 4.1 s after the tap.
        Game.Play("tap Egg", "wait 3.9");
        Assert.Equal((1, 1), (Game.Save.eggsOpened, Game.Save.eggClicks));
        Assert.False(Active("Incubator"));
        Game.Play("wait 0.2");
        Assert.True(Active("Incubator"));
    }

    [Fact]
    public void ShakingThePhoneTapsOnlyWithoutAHelper()
    {
        Relaunch(new PlayerInfo { eggClicks = 500 });
        // A z tilt of -2.2 is not enough and leaves 500 taps, while -2.3 counts as one tap. With a
        // Music helper whose limit is an hour ahead, the same tilt takes nothing.
        Game.Play("tilt 0 0 -2.2", "wait 0.3");
        Assert.Equal(500, Game.Save.eggClicks);
        Game.Play("tilt 0 0 -2.3", "wait 0.3");
        Assert.Equal(499, Game.Save.eggClicks);
        Relaunch(new PlayerInfo { eggClicks = 500, tool = "Music", dateLimit = Binary(DateTime.Now.AddHours(1)) });
        Game.Play("tilt 0 0 -2.3");
        Assert.Equal(500, Game.Save.eggClicks);
    }

    [Theory]
    [InlineData("ButtonHat", "Hat", 1000)]
    [InlineData("ButtonLight", "Light", 5000)]
    [InlineData("ButtonMusic", "Music", 10000)]
    [InlineData("ButtonTools", "Tools", 100000)]
    [InlineData("ButtonFire", "Fire", 200000)]
    public void BuyingAHelperTakesItsPriceOnceAndStartsIt(string button, string tool, int price)
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, score = price * 2 });
        // Starting with twice the price leaves exactly the price after buying. The tools panel
        // closes (On = False) and the clock is shown. Pressing again while the helper runs plays
        // "wrong" and takes no coins.
        string shown = Game.Play("press ButtonOpenTools", "press " + button);
        Assert.Equal((price, tool), (Game.Save.score, Game.Save.tool));
        Assert.Contains("[Audio] GameManager plays OK", shown);
        Assert.Contains("[Animator] PanelTools: On = False", shown);
        Assert.True(Active("Clock"));
        Assert.Contains("[Audio] GameManager plays wrong", Game.Play("press " + button));
        Assert.Equal(price, Game.Save.score);
    }

    [Fact]
    public void BuyingWithTooFewCoinsShakesThePanel()
    {
        // 999 coins is one short of the Hat's 1000, so nothing is bought and the tool stays empty.
        // After a second failed press and 0.3 s, the panel is back at x = 0.
        Relaunch(new PlayerInfo { eggClicks = 5000, score = 999 });
        string shown = Game.Play("press ButtonHat");
        Assert.Contains("[Audio] GameManager plays wrong", shown);
        Assert.Contains("AQUI", shown);
        Assert.Equal((999, ""), (Game.Save.score, Game.Save.tool));
        Game.Play("wait 0.1", "press ButtonHat", "wait 0.3");
        Assert.Equal(0, GameObject.Find("PanelTools").transform.position.x);
    }

    [Fact]
    public void HatTakesATapASecondAndShowsTheClock()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, score = 1000 });
        Game.Play("press ButtonHat", "wait 3");
        // At one tap per second, 3 s take 2 or 3 taps depending on frame timing, and the clock
        // reads just under one hour.
        Assert.InRange(Game.Save.eggClicks, 4997, 4998);
        Assert.True(Active("Hat"));
        Assert.StartsWith("00:59:5", Game.Label("TextTime"));
    }

    [Fact]
    public void FireTakesTenTapsASecondWithoutGrassUntilItsLimit()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, score = 200000 });
        Game.Play("press ButtonFire", "wait 1.1");
        // Fire takes ten taps a second, so 1.1 s gives 5000 to 4990, and the grass is hidden while
        // it burns.
        Assert.Equal(4990, Game.Save.eggClicks);
        Assert.False(Active("Grass"));
        // A limit of now expires the helper on the next frame: the tool is cleared, the Grass is
        // back, and Fire and Clock are hidden.
        ToolManager.dateLimit = DateTime.Now;
        Game.Play("wait 0.1");
        Assert.Equal("", Game.Save.tool);
        Assert.True(Active("Grass"));
        Assert.False(Active("Fire"));
        Assert.False(Active("Clock"));
        Relaunch(new PlayerInfo { eggClicks = 5, score = 200000 });
        // With only 5 taps left, the first batch of ten finishes the egg, which opens just as it
        // does on a last tap by hand.
        Game.Play("press ButtonFire", "wait 1.1");
        Assert.Equal((1, 1), (Game.Save.eggsOpened, Game.Save.eggClicks));
    }

    [Theory]
    [InlineData("ButtonMusic", "Speaker", 10000, 4)]
    [InlineData("ButtonTools", "Hammer", 100000, 10)]
    public void TapHelpersTapHarderOnTheirObjectAndIgnoreTheEgg(string button, string helper, int price, int strength)
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, score = price });
        // After buying, a tap on the egg is ignored. A tap on the helper's own object takes its
        // strength: 4 for the Speaker, 10 for the Hammer.
        Game.Play("press " + button, "wait 0.1", "tap Egg");
        Assert.Equal(5000, Game.Save.eggClicks);
        Game.Play("tap " + helper);
        Assert.Equal(5000 - strength, Game.Save.eggClicks);
    }

    [Theory]
    [InlineData("Hat", 1)]
    [InlineData("Light", 1)]
    [InlineData("Fire", 10)]
    public void TimeAwayIsCreditedUpToTheLimit(string tool, int perSecond)
    {
        DateTime now = DateTime.Now;
        // The last-seen time is 100 s back and the limit an hour ahead, so all 100 s are credited
        // at the tool's rate (Fire: 5000 - 1000 = 4000).
        Relaunch(new PlayerInfo { eggClicks = 5000, tool = tool, dateLimit = Binary(DateTime.Now.AddHours(1)), dateTrip = Binary(DateTime.Now.AddSeconds(-100)) });
        Assert.Equal(5000 - 100 * perSecond, Game.Save.eggClicks);
        Assert.Equal(tool, Game.Save.tool);
        // Now the limit passed 40 s ago, so only the 60 s from last seen to limit count (Fire:
        // 5000 - 600 = 4400), and the tool is removed. Both times share one captured now.
        Relaunch(new PlayerInfo { eggClicks = 5000, tool = tool, dateLimit = Binary(now.AddSeconds(-40)), dateTrip = Binary(now.AddSeconds(-100)) });
        Assert.Equal(5000 - 60 * perSecond, Game.Save.eggClicks);
        Assert.Equal("", Game.Save.tool);
    }

    [Fact]
    public void ALastSeenTimeInTheFutureDropsTheHelper()
    {
        // A last-seen time an hour in the future credits nothing and drops the helper, even though
        // its limit has not passed.
        Relaunch(new PlayerInfo { eggClicks = 5000, tool = "Hat", dateLimit = Binary(DateTime.Now.AddHours(1)), dateTrip = Binary(DateTime.Now.AddHours(1)) });
        Assert.Equal(5000, Game.Save.eggClicks);
        Assert.False(ToolManager.toolActive);
        Assert.False(Active("Hat"));
    }

    [Fact]
    public void ResumingCreditsTheTimeAway()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, tool = "Hat", dateLimit = Binary(DateTime.Now.AddHours(1)) });
        int before = Game.Save.eggClicks;
        Game.Play("pause");
        // The test sleeps a real 2.1 s between pause and resume. The Hat's one-per-second rate
        // then credits exactly two taps, whole seconds only.
        System.Threading.Thread.Sleep(2100);
        Game.Play("resume");
        Assert.Equal(before - 2, Game.Save.eggClicks);
    }

    [Fact]
    public void ChosenSkinCostsFiftyThousand()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, eggType = 0, score = 60000 });
        Assert.Contains("[Audio] ClickSound plays OK", Game.Play("press ButtonOpenEggs", "press ButtonEgg1"));
        // 60,000 - 50,000 leaves 10,000 coins, and the new egg1 skin gets the odd-type scale with
        // its collider enabled. A second pick with only 10,000 coins fails and changes nothing.
        Assert.Equal((1, 10000), (Game.Save.eggType, Game.Save.score));
        SpriteRenderer egg = GameObject.Find("Egg").GetComponent<SpriteRenderer>();
        Assert.Equal(("egg1", 0.4f), (egg.sprite.name, egg.transform.localScale.y));
        Assert.True(GameObject.Find("Egg").GetComponent<BoxCollider2D>().enabled);
        Assert.Contains("[Audio] ClickSound plays wrong", Game.Play("press ButtonEgg2"));
        Assert.Equal((1, 10000), (Game.Save.eggType, Game.Save.score));
    }

    [Fact]
    public void RandomSkinCostsTenThousand()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, score = 10000 });
        Game.Play("press ButtonRandomEgg");
        // 10,000 coins are spent down to 0, and the shown sprite matches the eggType that was
        // drawn at random. With 0 left, a second press plays "wrong".
        Assert.Equal(0, Game.Save.score);
        Assert.Equal("egg" + Game.Save.eggType, GameObject.Find("Egg").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("[Audio] ClickSound plays wrong", Game.Play("press ButtonRandomEgg"));
    }

    [Fact]
    public void AnOpenPanelKeepsTapsOffTheEgg()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, score = 1234 });
        // While the tools panel is open, its coin label uses a separator and a suffix, and a tap
        // on the egg is ignored. After the panel closes, taps count again.
        Assert.Contains("[Animator] PanelTools: On = True", Game.Play("press ButtonOpenTools", "tap Egg"));
        Assert.Equal("1,234金币", Game.Label("TextToolsCoins"));
        Assert.Equal(5000, Game.Save.eggClicks);
        Game.Play("press ButtonClosePanelTools", "tap Egg");
        Assert.Equal(4999, Game.Save.eggClicks);
    }

    [Fact]
    public void TheEggsPanelKeepsTapsOffTheHammer()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, tool = "Tools", dateLimit = Binary(DateTime.Now.AddHours(1)) });
        // The eggs panel blocks the Hammer the same way. After it closes, a Hammer tap takes its
        // 10 taps.
        Game.Play("press ButtonOpenEggs", "tap Hammer");
        Assert.Equal(5000, Game.Save.eggClicks);
        Game.Play("press ButtonCloseImageEggs", "tap Hammer");
        Assert.Equal(4990, Game.Save.eggClicks);
    }

    [Fact]
    public void TheAnimalsPanelShowsTheCollectionAndAnInterstitial()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, Animals = { 2, 5 } });
        // Opening the collection plays an interstitial. Only slots listed in Animals (2 and 5) get
        // a sprite, and slot 0 stays empty.
        Assert.Contains("[Ads] interstitial shown", Game.Play("press ButtonOpenAnimals"));
        Assert.Equal("animal2", GameObject.Find("ImageAnimal2").GetComponent<Image>().sprite.name);
        Assert.Equal("animal5", GameObject.Find("ImageAnimal5").GetComponent<Image>().sprite.name);
        Assert.Null(GameObject.Find("ImageAnimal0").GetComponent<Image>().sprite);
    }

    [Fact]
    public void SoundTurnsOffAndOn()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000 });
        Game.Play("press ButtonSound");
        Assert.Equal("SoundOff", GameObject.Find("SoundIcon").GetComponent<Image>().sprite.name);
        // With sound off, a tap on the egg logs no Egg audio at all.
        Assert.DoesNotContain("[Audio] Egg", Game.Play("tap Egg"));
        Game.Play("press ButtonSound");
        Assert.Equal("SoundOn", GameObject.Find("SoundIcon").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AFinishedRewardVideoGivesTwelveThousandCoins()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, score = 100 });
        // A completed video adds 12,000 coins, so 100 becomes 12,100 within 0.1 s.
        Game.Play("press ButtonVideo2", "wait 0.1");
        Assert.Equal(12100, Game.Save.score);
        Assert.Equal("12,100", Game.Label("TextCoins"));
    }

    [Fact]
    public void WithAdsOffBothVideoButtonsHide()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000 }, adsEnabled: false);
        Assert.False(Active("ButtonVideo1"));
        Assert.False(Active("ButtonVideo2"));
    }

    [Fact]
    public void TheBackKeyQuitsAndStampsTheTime()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000, tool = "Hat", dateLimit = Binary(DateTime.Now.AddHours(1)), dateTrip = Binary(DateTime.Now.AddMinutes(-5)) });
        // Escape quits but keeps the helper. It stamps the last-seen time with the current time,
        // replacing the value from five minutes ago.
        Game.Play("key Escape");
        Assert.True(Engine.hasQuit);
        Assert.Equal("Hat", Game.Save.tool);
        Assert.InRange(DateTime.Now - DateTime.FromBinary(long.Parse(Game.Save.dateTrip)), TimeSpan.Zero, TimeSpan.FromSeconds(5));
    }

    [Fact]
    public void TheVersionLabelShowsTheBuildsVersion()
    {
        Relaunch(new PlayerInfo { eggClicks = 5000 });
        Assert.Equal("Version: 1.0.0", Game.Label("TextVersion"));
    }

    [Fact]
    public void APolicyToAcceptOnFirstLaunchOnly()
    {
        string data = Game.NewFolder();
        // An empty folder is a first launch, so the policy panel is shown and blocks taps on the
        // egg.
        Game.Launch(data);
        Assert.True(Active("PanelPolicy"));
        Game.Play("tap Egg");
        Assert.Equal(499999, Game.Save.eggClicks);
        Assert.Contains("[OpenURL] https://", Game.Play("press ButtonPolicyWeb"));
        // Accepting closes the panel, and the next tap counts. Launching the same folder again
        // finds the save, so the panel stays hidden.
        Game.Play("press ButtonAcceptPolicy", "tap Egg");
        Assert.False(Active("PanelPolicy"));
        Assert.Equal(499998, Game.Save.eggClicks);
        Game.Launch(data);
        Assert.False(Active("PanelPolicy"));
    }
}
