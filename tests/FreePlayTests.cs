/*
 * Checks the free-play menu and vehicle levels by typing commands into freshly started scenes.
 * Menu Switch commands move between parent columns, such as Backgrounds and Vehicles, and between
 * their child choices. LoadLevel opens the chosen level, which Game, Pedal and level commands then
 * drive, while waits advance time. Results are read from printed sound lines, from which objects
 * are shown, and from component values.
 */
using UnityEngine;
using Xunit;

public class FreePlayTests : SceneTest
{
    [Fact]
    public void MenuBrowsesColumnsAndChoices ()
    {
        Run ("menu", "Menu SwitchRightchild");
        Assert.True (Shown ("Desert"));
        Assert.False (Shown ("Meadow"));

        Run ("Menu SwitchRightParent");
        Assert.False (Shown ("Backgrounds"));
        Assert.True (Shown ("Tractor"));
    }

    [Fact]
    public void MenuWrapsAroundAtBothEnds ()
    {
        // Moving left from the first choice wraps to the last, Snow, and moving right from there
        // wraps back to Meadow; the parent columns wrap the same way.
        Run ("menu", "Menu SwitchLeftChild");
        Assert.True (Shown ("Snow"));
        Run ("Menu SwitchRightchild");
        Assert.True (Shown ("Meadow"));
        Assert.False (Shown ("Snow"));

        Run ("Menu SwitchLeftParent");
        Assert.True (Shown ("Vehicles"));
        Run ("Menu SwitchRightParent");
        Assert.True (Shown ("Backgrounds"));
        Assert.False (Shown ("Vehicles"));

        // A hand-built item with one child keeps that child active after switching either way,
        // since both wraps land on it.
        GameObject only = new GameObject ("Only");
        LevelItem single = new LevelItem { children = new[] { only } };
        single.Init ();
        single.SwitchLeft ();
        single.SwitchRight ();
        Assert.True (only.activeSelf);
    }

    [Fact]
    public void PlayOpensChosenVehicleOnChosenBackground ()
    {
        // Desert is chosen as background, then Vehicles and its second choice, Digger, so loading
        // shows only that level on the desert ground.
        Run ("menu", "Menu SwitchRightchild", "Menu SwitchRightParent", "Menu SwitchRightchild", "Menu LoadLevel");

        Assert.False (Shown ("Menu"));
        Assert.True (Shown ("DiggerLevel"));
        Assert.False (Shown ("TractorLevel"));
        Assert.Equal ("desert", Find<UITexture> ("Ground").mainTexture.name);
    }

    [Fact]
    public void ActionsAndSpeedsDriveTheLevel ()
    {
        Run ("menu", "Menu SwitchRightParent", "Menu SwitchRightchild", "Menu LoadLevel");

        Assert.Contains ("Play beep loop", Run ("Game Action1", "wait 0.15"));
        Assert.Equal ("lights2", Find<UI2DSprite> ("Lights").sprite2D.name);
        Assert.Contains ("Stop beep", Run ("Game Action1"));
        Assert.Equal ("lights1", Find<UI2DSprite> ("Lights").sprite2D.name);

        // Worked numbers: one second at the first speed scrolls the ground to 0.3 at pitch 1.1.
        // After SetSpeed2, another second reaches 0.9, a rate of 0.6 per second, at pitch 1.2.
        Assert.Contains ("Play engine loop", Run ("Game Action2", "wait 1"));
        Assert.Equal (1.1f, Find<AudioSource> ("LoopSoundObject_action2Sound").pitch, 2);
        Assert.Equal (0.3f, Find<UITexture> ("Ground").uvRect.y, 2);
        Run ("Game SetSpeed2", "wait 1");
        Assert.Equal (1.2f, Find<AudioSource> ("LoopSoundObject_action2Sound").pitch, 2);
        Assert.Equal (0.9f, Find<UITexture> ("Ground").uvRect.y, 2);

        Assert.Contains ("Stop engine", Run ("Game Action2", "wait 1"));
        Assert.Equal (0.9f, Find<UITexture> ("Ground").uvRect.y, 2);
    }

    [Fact]
    public void OneShotWaitsForItsCooldown ()
    {
        Run ("menu", "Menu LoadLevel", "wait 2");

        // Presses at 0, 0.1 and 1.1 seconds give two horns and two vibrations, so the second press
        // falls within the cooldown; splitting on the text and subtracting one counts its
        // occurrences.
        string printed = Run ("Game Action1", "wait 0.1", "Game Action1", "wait 1", "Game Action1");

        Assert.Equal (2, printed.Split ("Vibrate").Length - 1);
        Assert.Equal (2, printed.Split ("PlayOneShot horn").Length - 1);
    }

    [Fact]
    public void HoldingThePedalDrivesAndReleasingStops ()
    {
        Run ("menu", "Menu LoadLevel");

        Assert.Contains ("Play engine loop", Run ("Pedal OnPress true", "wait 1"));
        Assert.Contains ("Stop engine", Run ("Pedal OnPress false", "wait 1"));
        Assert.Equal (0.3f, Find<UITexture> ("Ground").uvRect.y, 2);

        // With groundAutoScroll set on the first level before the scene starts, the engine starts
        // on load and releasing the pedal no longer stops it.
        LoadWith ("menu", "Menu", go => go.GetComponent<BondSelect> ().gameContainer.GetComponent<BondGame> ().levels [0].GetComponent<Item> ().groundAutoScroll = true);
        Assert.Contains ("Play engine loop", Run ("Menu LoadLevel", "wait 0.5"));
        Assert.DoesNotContain ("Stop engine", Run ("Pedal OnPress true", "wait 0.5", "Pedal OnPress false", "wait 0.5"));
    }

    [Fact]
    public void ResetLevelReturnsToTheFirstState ()
    {
        Run ("menu", "Menu SwitchRightParent", "Menu SwitchRightchild", "Menu LoadLevel");
        Run ("Game Action1", "Game SetSpeed2", "Pedal OnPress true", "wait 0.5");

        string printed = Run ("DiggerLevel ResetLevel", "wait 0.5");

        Assert.Contains ("Stop beep", printed);
        Assert.Contains ("Stop engine", printed);
        Assert.Equal (0, Find<UITexture> ("Ground").uvRect.y);
        Assert.Equal ("lights1", Find<UI2DSprite> ("Lights").sprite2D.name);
        Run ("Game Action2");
        Assert.Equal (1.1f, Find<AudioSource> ("LoopSoundObject_action2Sound").pitch, 2);
    }
}
