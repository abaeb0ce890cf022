/*
 * Plays the runner scene from its menu with LoadLevel2 and checks scoring, crashes and the saved
 * best score. Jumps, lane moves and timed waits decide what the player meets. Outcomes are read
 * from the Score, Best and Result objects and from printed sound lines.
 */
using UnityEngine;
using Xunit;

public class RunnerTests : SceneTest
{
    [Fact]
    public void RunScoresCrashesAndSavesTheBestScore ()
    {
        string printed = Run ("runner", "Menu LoadLevel2", "wait 1.5", "Player Jump", "wait 1.5", "Player MoveRight", "wait 1");

        Assert.Contains ("Play drive loop", printed);
        Assert.Equal (3, Find<Transform> ("Player").localPosition.x);
        Assert.False (Shown ("Small1"));
        Assert.False (Shown ("Bonus"));
        Assert.Contains ("PlayOneShot crash", printed);
        Assert.Contains ("Stop drive", printed);
        Assert.Contains ("PlayOneShot gameover", printed);
        Assert.Equal ("1", Find<UILabel> ("Score").text);
        Assert.Equal ("1", Find<UILabel> ("Best").text);
        // A time scale of 0 shows the game is halted after the crash.
        Assert.Equal (0, Time.timeScale);

        // This second run crashes without scoring, so Best still shows the earlier 1.
        Run ("runner", "Menu LoadLevel2", "wait 4.5");
        Assert.Equal ("1", Find<UILabel> ("Best").text);
    }

    [Theory]
    [InlineData ("wait 3.5;Player Jump;wait 1.5", "1", false)]
    [InlineData ("wait 4.5", "0", true)]
    [InlineData ("Player MoveLeft;wait 1.5;Player Jump;wait 1", "0", true)]
    [InlineData ("wait 2.5;Player MoveLeft;wait 2", "0", false)]
    public void ObstaclesAndZonesFollowTheScoreRules (string commands, string score, bool gameOver)
    {
        Run ("runner", "Menu LoadLevel2");

        Run (commands.Split (';'));

        Assert.Equal (score, Find<UILabel> ("Score").text);
        Assert.Equal (gameOver, Shown ("Result"));
    }

    [Fact]
    public void BestScoreIsKeptWhenNotBeaten ()
    {
        // A stored best of 5 outranks the single point this run scores, so both the label and the
        // prefs keep 5.
        PlayerPrefs.SetInt ("BestScore", 5);

        Run ("runner", "Menu LoadLevel2", "wait 1.5", "Player Jump", "wait 2.5");

        Assert.Equal ("5", Find<UILabel> ("Best").text);
        Assert.Equal (5, PlayerPrefs.GetInt ("BestScore"));
    }
}
