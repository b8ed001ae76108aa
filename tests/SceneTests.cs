/*
 * xUnit tests that play whole scenes through Game. Each test launches with its own temp folder and
 * drives the game with commands such as tap, wait, press, pause and resume. It then checks the
 * printed lines, label texts, which objects are active and the saved PlayerInfo. Static SDK flags
 * and PlayerPrefs values are set before the launch, so the scene sees them while it starts.
 */
using System;
using com.brirevio.ad;
using com.brirevio.sdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    static bool Active(string name)
    {
        // Find only matches active objects, so false means the object is missing or hidden.
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void TappingTheIncubatorShakesTheCameraAndLoadsAnimalZoo()
    {
        Game.Launch(Game.NewFolder(), "OpenEgg");
        Assert.Contains("[Audio] Incubator plays open", Game.Play("tap Incubator", "wait 0.5"));
        Assert.NotEqual(0, Camera.main.transform.position.x);
        // Time is now 0.5 + 2.4 = 2.9 seconds and the animal is not yet shown. After 0.2 more, at
        // 3.1 seconds, it is, so the load falls between the two.
        Game.Play("wait 2.4");
        Assert.False(Active("Animal"));
        Game.Play("wait 0.2");
        Assert.True(Active("Animal"));
    }

    [Fact]
    public void ClosingAnimalZooCollectsTheAnimalAndStartsANewEgg()
    {
        string data = Game.NewFolder();
        // The path is set before Write, so the save written next and the launched game use this
        // test's folder.
        Application.persistentDataPath = data;
        Game.Write(new PlayerInfo { eggClicks = 1, eggAnimal = 3, Animals = { 1 } });
        Game.Launch(data);
        SceneManager.LoadScene("AnimalZoo");
        // One frame lets the new scene's objects start before the sprite is read.
        Engine.Frame(Program.frameTime);
        // The sprite name follows eggAnimal: eggAnimal 3 gives animal3.
        Assert.Equal("animal3", GameObject.Find("Animal").GetComponent<SpriteRenderer>().sprite.name);
        Game.Play("press ButtonClose");
        PlayerInfo save = Game.Save;
        // Closing the zoo resets the egg to 999999 clicks with no tool, and appends the collected
        // animal 3 to the list { 1 }.
        Assert.Equal((999999, ""), (save.eggClicks, save.tool));
        Assert.Equal(new[] { 1, 3 }, save.Animals);
        Assert.Equal(save.eggAnimal, GlobalInfo.eggAnimal);
        // The label shows the count with a thousands separator: 999999 appears as 999,999.
        Assert.Equal("999,999", Game.Label("TextEggClicks"));
        Assert.Equal("egg" + save.eggType, GameObject.Find("Egg").GetComponent<SpriteRenderer>().sprite.name);
    }

    static string LaunchDemo(string data, int golds, bool adsEnabled = true)
    {
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("Golds", golds);
        return Game.Launch(data, "BrirevioSDKDemo", adsEnabled);
    }

    [Fact]
    public void DemoKeepsGoldsAndGivesTenForAFinishedVideo()
    {
        string data = Game.NewFolder();
        LaunchDemo(data, 50);
        Assert.Equal("Golds: 50", Game.Label("TextGold"));
        Game.Play("press ButtonVideo");
        // A finished video adds ten golds: 50 + 10 = 60.
        Assert.Equal("Golds: 60, Reason: video complete", Game.Label("TextGold"));
        Assert.Contains("[Ads] interstitial shown", Game.Play("press ButtonInterstitial"));
        // A relaunch on the same folder still shows 60, so the reward was stored and not just
        // shown.
        Game.Launch(data, "BrirevioSDKDemo");
        Assert.Equal("Golds: 60", Game.Label("TextGold"));
    }

    [Fact]
    public void DemoBuyIsRefusedUnpaidAndGivesAHundredWhenPaid()
    {
        LaunchDemo(Game.NewFolder(), 0);
        // While payments are refused, the buy leaves golds at 0; once accepted, the same press
        // gives 0 + 100.
        Assert.Contains("was not made", Game.Play("press ButtonBuy"));
        Assert.Equal("Golds: 0", Game.Label("TextGold"));
        com.brirevio.stubs.BrirevioSDK.paymentsAccepted = true;
        Assert.Contains("onConsumed", Game.Play("press ButtonBuy"));
        Assert.Equal("Golds: 100, Reason: paid", Game.Label("TextGold"));
    }

    [Fact]
    public void DemoConsumesAnOwnedPurchaseAtStart()
    {
        com.brirevio.stubs.BrirevioSDK.paymentsAccepted = true;
        // The purchase is made before launch and not consumed. At start the demo queries it and
        // adds it: 5 + 100 = 105.
        BrirevioSDK.GetInstance().Pay("100golds", Environment.UserName, new IPayListener(result => { }, message => { }));
        LaunchDemo(Game.NewFolder(), 5);
        Assert.Equal("Golds: 105, Reason: query", Game.Label("TextGold"));
    }

    [Fact]
    public void DemoHidesItsAdButtonsWithAdsOff()
    {
        LaunchDemo(Game.NewFolder(), 0, adsEnabled: false);
        Assert.False(Active("ButtonInterstitial"));
        Assert.False(Active("ButtonVideo"));
        // With ads off, only the two ad buttons are hidden; the buy button stays.
        Assert.True(Active("ButtonBuy"));
    }

    [Fact]
    public void BrireVioAdsShowAdsRewardVideosAndForwardPauses()
    {
        string data = Game.NewFolder();
        Application.persistentDataPath = data;
        Game.Write(new PlayerInfo { eggClicks = 5000, score = 100 });
        Game.Launch(data);
        GameObject.Find("GameManager").GetComponent<AdRewardVideo>().DisableAdVideo();
        BrireVioAds ads = BrireVioAds.getInstance();
        string shown = Game.Capture(() =>
        {
            ads.init();
            ads.setlistener();
            ads.videoAds();
            ads.interstitialAds();
            ads.BannerAds();
        });
        Assert.True(Active("ButtonVideo1"));
        // The calls in the capture raise the score from 100 to 12100, that is by 12000.
        Assert.Equal(12100, Game.Save.score);
        Assert.Contains("[Ads] interstitial shown", shown);
        Assert.Contains("[Ads] banner shown", shown);
        // Pause and resume are passed on to ADManager, which prints both.
        shown = Game.Play("pause", "resume");
        Assert.Contains("[Ads] ADManager paused", shown);
        Assert.Contains("[Ads] ADManager resumed", shown);
    }

    [Fact]
    public void BrireVioAdsMarksTheButtonOffWithAdsOff()
    {
        Game.Launch(Game.NewFolder(), "MainMenu", adsEnabled: false);
        // The flag is cleared first, so seeing it true afterwards shows the calls below set it
        // with ads off.
        BrireVioAds.adTag = false;
        BrireVioAds ads = BrireVioAds.getInstance();
        ads.setlistener();
        ads.videoAds();
        Assert.True(BrireVioAds.adTag);
    }
}
