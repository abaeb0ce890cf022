/*
 * Exercises the shared services the scenes rely on: the sound player, rewarded-video unlocks and
 * gifts, link buttons and the Settings object. Tests either call BondAudioPlayer.Instance directly
 * with name-only clips or send commands to named scene objects. They then check printed lines,
 * shown objects and component values. LoadWith rebuilds a scene with one inspector value changed,
 * to reach the disabled paths.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class ServiceTests : SceneTest
{
    static AudioClip Clip (string name)
    {
        return new AudioClip { name = name };
    }

    [Fact]
    public void SoundPlayerPlaysClipsByNameAndReachesItsSources ()
    {
        Run ("menu");
        BondAudioPlayer sounds = BondAudioPlayer.Instance;

        string printed = Printed (() =>
        {
            // Unnamed loops share one source: while drive plays, asking for engine prints nothing,
            // whereas the beeper name gets its own LoopSoundObject_beeper source.
            sounds.PlaySound (Clip ("horn"));
            sounds.PlayLoopSound (Clip ("drive"));
            sounds.PlayLoopSound (Clip ("engine"));
            sounds.PlayLoopSound (Clip ("beep"), 0, "beeper");
            sounds.PlaySound (Clip ("missing"));
        });

        Assert.Contains ("Sound Sounds: PlayOneShot horn", printed);
        Assert.Contains ("Sound Sounds: Play drive loop", printed);
        Assert.DoesNotContain ("engine", printed);
        Assert.Contains ("Sound LoopSoundObject_beeper: Play beep loop", printed);
        Assert.Contains ("Warning: Can't find audioclip with name : missing", printed);

        // Muting reaches both sources, and the volume change reaches the named beeper object as
        // well.
        Run ("Sounds MuteSounds true", "Sounds SetLoopPitch 1.5", "Sounds SetLoopVolume 0.5");
        Assert.True (sounds.oneShotSoundsSource.mute && sounds.loopSoundSource.mute);
        Assert.Equal (1.5f, sounds.loopSoundSource.pitch);
        Assert.Equal (0.5f, Find<AudioSource> ("LoopSoundObject_beeper").volume);
        Assert.Contains ("Stop drive", Run ("Sounds StopLoopSound"));
    }

    [Fact]
    public void DelayedLoopStartsLaterUnlessStopped ()
    {
        Run ("menu");
        // Worked timing: a loop delayed by 1 second has not started after 0.9 seconds but has by
        // 1.1 seconds. Stopping it before the delay ends cancels it entirely.
        BondAudioPlayer.Instance.PlayLoopSound (Clip ("drive"), 1);
        Assert.DoesNotContain ("Play drive", Run ("wait 0.9"));
        Assert.Contains ("Play drive", Run ("wait 0.2"));

        Run ("Sounds StopLoopSound");
        BondAudioPlayer.Instance.PlayLoopSound (Clip ("drive"), 1);
        Assert.DoesNotContain ("Play drive", Run ("Sounds StopLoopSound", "wait 2"));
    }

    [Fact]
    public void NamedLoopCanBeStoppedAndStartedAgain ()
    {
        Run ("menu");
        BondAudioPlayer sounds = BondAudioPlayer.Instance;
        sounds.PlayLoopSound (Clip ("beep"), 0, "beeper");

        string printed = Printed (() =>
        {
            sounds.StopLoopSound ("beeper");
            sounds.PlayLoopSound (Clip ("beep"), 0, "beeper");
        });

        Assert.Contains ("Stop beep", printed);
        Assert.Contains ("Play beep loop", printed);
        Assert.True (Shown ("LoopSoundObject_beeper"));
    }

    [Fact]
    public void LockedVehicleUnlocksForGoodThroughARewardedVideo ()
    {
        Run ("menu", "Menu SwitchRightParent", "Menu SwitchRightchild");
        Assert.True (Shown ("LockOverlay"));
        // Closing the lock dialog or taking the gift's video leaves the vehicle locked; only
        // confirming in the lock dialog unlocks it.
        Run ("Digger ShowLockDialog", "Videos CloseLockDialog", "Gift ShowUserDialog", "Videos RewardDialogYes");
        Assert.True (Shown ("LockOverlay"));
        Run ("Digger ShowLockDialog");
        Assert.True (Shown ("LockDialog"));

        string printed = Run ("Videos LockDialogYes");

        Assert.False (Shown ("LockDialog"));
        Assert.Contains ("AdMob: rewarded video shown", printed);
        Assert.Contains ("Sound Videos: PlayOneShot success", printed);
        Assert.False (Shown ("LockOverlay"));
        // Starting the menu again keeps the overlay gone, so the unlock outlasts the scene.
        Run ("menu", "Menu SwitchRightParent", "Menu SwitchRightchild");
        Assert.False (Shown ("LockOverlay"));
    }

    [Fact]
    public void NoVideoModeTurnsTheControllerOff ()
    {
        LoadWith ("menu", "AdMob", go => go.GetComponent<AdMob> ().useRewardBasedVideo = false);

        Assert.False (Shown ("Videos"));
    }

    [Fact]
    public void GiftIsClaimedOncePerInterval ()
    {
        Run ("menu", "Gift ShowUserDialog");
        Assert.True (Shown ("RewardDialog"));

        string printed = Run ("Videos RewardDialogYes", "wait 0.1");

        Assert.False (Shown ("RewardDialog"));
        Assert.Contains ("AdMob: rewarded video shown", printed);
        Assert.Contains ("Sound Videos: PlayOneShot success", printed);
        // Claiming the gift empties its fill to near 0, and a fresh menu refuses a second claim
        // with the deny sound.
        Assert.InRange (Find<UI2DSprite> ("Gift").fillAmount, 0, 0.1f);

        Run ("menu");
        Assert.Contains ("Sound Videos: PlayOneShot deny", Run ("Gift ShowUserDialog"));
        Assert.False (Shown ("RewardDialog"));

        // The interval is cut to 0.2 and 0.3 seconds of real time pass before a short wait, after
        // which the fill is full and the gift is available again.
        Find<TimeBasedItem> ("Gift").timeBetweenOperations = 0.2f;
        Thread.Sleep (300);
        Run ("wait 0.1");
        Assert.True (Find<UI2DSprite> ("Gift").fillAmount >= 1);
        Assert.True (Find<TimeBasedItem> ("Gift").available);
    }

    [Fact]
    public void LinkButtonsOpenTheirLinks ()
    {
        string printed = Run ("menu", "Rate OnClick", "Site OnClick");

        Assert.Contains ("OpenURL https://example.com/rate", printed);
        Assert.Contains ("OpenURL https://example.com/more", printed);
        // Turning the android flag off hides the Rate button.
        LoadWith ("menu", "Rate", go => go.GetComponent<OpenUrl> ().android = false);
        Assert.False (Shown ("Rate"));
    }

    [Fact]
    public void SettingsKeepsTheBestScoreAndOneInstanceAcrossScenes ()
    {
        // The best score saved before the scene starts is read back through Settings.
        Settings.SaveNewBestScore (3);
        Run ("runner");
        Settings first = Settings.Instance;
        Assert.Equal (3, Settings.bestScore);

        // From the runner, the back button returns to level 0 with the same single Settings
        // object; pressed there, it quits.
        Run ("Settings OnBackButtonPressed");

        Assert.Equal (0, Application.loadedLevel);
        Assert.Same (first, Settings.Instance);
        Assert.Single (Engine.Screen ().Split ('\n'), line => line.StartsWith ("Settings"));
        Assert.Contains ("Quit", Run ("Settings OnBackButtonPressed"));
        Assert.True (Engine.quit);
    }
}
