/*
 * Unit tests that build single components on bare GameObjects, with no scene loaded, and check
 * them one at a time: the save helper's round trip, a dialog opener, the success dialog's stars, a
 * switch block and a button's press animation. Every test except the save test begins with
 * Engine.Reset, so objects and frames left by earlier tests do not affect it. Frames are advanced
 * by hand with Engine.Frame, so anything the components do on a later frame is asserted only after
 * that call. Captured output is matched by substring.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildTests
{
    /// <summary>
    /// Creates a GameObject with the given name and adds T to it. With no parent, the
    /// null-conditional passes null, so the object stays at the root.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject.AddComponent<T>();
    }

    [Fact]
    public void DataSaverSavesLoadsAndDeletes()
    {
        // A new folder means the first load finds no file and returns null, instead of reading a
        // save left by another test.
        Application.persistentDataPath = Game.NewFolder();
        Assert.Null(DataSaver.loadData<PlayerInfo>("Test"));
        DataSaver.saveData(new PlayerInfo { eggClicks = 42, tool = "Hat", Animals = { 3 } }, "Test");
        PlayerInfo loaded = DataSaver.loadData<PlayerInfo>("Test");
        Assert.Equal((42, "Hat", 3), (loaded.eggClicks, loaded.tool, loaded.Animals[0]));
        // Deleting returns true only while a file exists, so a second delete of the same key
        // returns false.
        Assert.True(DataSaver.deleteData("Test"));
        Assert.False(DataSaver.deleteData("Test"));
        Assert.Null(DataSaver.loadData<PlayerInfo>("Test"));
    }

    [Fact]
    public void DialogCallOpensItsDialogOnce()
    {
        Engine.Reset();
        DialogCall call = Make<DialogCall>("Call");
        FailureDialogInit dialog = Make<FailureDialogInit>("Failure", call.gameObject);
        dialog.levelText = Make<Text>("Level");
        dialog.scoreText = Make<Text>("Score");
        dialog.level = 3;
        dialog.score = 120;
        call.Open();
        dialog.level = 4;
        // This second Open comes after level was changed to 4, yet the labels still read "Level
        // 3", so only the first call fills the dialog.
        call.Open();
        Assert.Equal(("Level 3", "120"), (dialog.levelText.text, dialog.scoreText.text));
    }

    [Fact]
    public void SuccessDialogHidesItsStarsAtOpenAndShowsThemOnceOpened()
    {
        Engine.Reset();
        SuccessDialogInit dialog = Make<SuccessDialogInit>("Success");
        StarsModule module = Make<StarsModule>("Stars", dialog.gameObject);
        module.stars = new[] { new GameObject("Star1"), new GameObject("Star2"), new GameObject("Star3") };
        dialog.stars = 2;
        dialog.Open();
        // Right after Open every star is hidden. Only after one frame are the first dialog.stars
        // of them shown, so stars = 2 gives true, true, false.
        Assert.All(module.stars, s => Assert.False(s.activeSelf));
        Engine.Frame(Program.frameTime);
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(module.stars, s => s.activeSelf));
    }

    [Fact]
    public void SwitchBlockTurnsOnWithSparksAndOff()
    {
        Engine.Reset();
        SwitchBlock block = Make<SwitchBlock>("Switch");
        block.stateOn = new GameObject("On");
        block.particle = Make<ParticleSystem>("Sparks");
        // Setting enabled to true plays the particle system and activates stateOn in the same
        // call.
        Assert.Contains("[Particles] Sparks play", Game.Capture(() => block.enabled = true));
        Assert.True(block.stateOn.activeSelf);
        block.enabled = false;
        Assert.False(block.enabled);
    }

    [Fact]
    public void ClickButtonPlaysThePressAnimation()
    {
        Engine.Reset();
        ClickButton clickButton = Make<Button>("Button").gameObject.AddComponent<ClickButton>();
        clickButton.buttonRoot = Make<Animator>("Root").gameObject;
        // One frame runs before the click is invoked.
        Engine.Frame(Program.frameTime);
        string shown = Game.Capture(() => clickButton.GetComponent<Button>().onClick.Invoke());
        Assert.Contains("[Animator] Root: cross-fade to ButtonPressed", shown);
    }
}
