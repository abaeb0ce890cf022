/*
 * Runner-mode game state: scrolls the ground texture each frame, keeps the score shown through UI,
 * and on GameOver saves a new best score, shows the result and swaps the driving loop for the game
 * over sound. Obstacles read gameSpeed every frame, and PlayerMove calls ChangeScore and GameOver.
 */
using UnityEngine;

public class BondGame2 : MonoBehaviour
{
    public static BondGame2 Instance;
    public bool isStart = true;
    public int playerScore;
    public int playerBestScore;

    //ground settings
    public UITexture groundTexture;
    public float gameSpeed = 10;

    public AudioClip gameOverSound;
    public AudioClip changeScoreSound;
    public AudioClip drivingLoopSound;
    UI ui;

    void Awake ()
    {
        Instance = this;
        playerBestScore = Settings.GetBestScore ();
    }

    // Use this for initialization
    void Start ()
    {
        ui = UI.Instance;
        ui.UpdateScoreLabel (playerScore);
        BondAudioPlayer.Instance.PlayLoopSound (drivingLoopSound);
    }
	
    // Update is called once per frame
    void Update ()
    {
        AnimateGround ();
    }

    void AnimateGround ()
    {
        if (isStart)
        {
            Rect tmpRect = groundTexture.uvRect;
            // The offset advances by gameSpeed * 0.5 units per second, which is 5 per second at
            // the default speed of 10, and jumps back to 0 once it reaches 1 or -1.
            tmpRect.y += Time.deltaTime * gameSpeed * 0.5f;

            if (tmpRect.y <= -1 || tmpRect.y >= 1)
            {
                tmpRect.y = 0;
            }

            groundTexture.uvRect = tmpRect;
        }
    }

    public void ChangeScore (int value)
    {
        playerScore += value;
        
        // The score never goes below zero, and the sound plays only for a nonzero change, so
        // ChangeScore(0) just refreshes the label.
        if (playerScore < 0)
        {
            playerScore = 0;
        }

        ui.UpdateScoreLabel (playerScore);

        if (value != 0)
        {
            BondAudioPlayer.Instance.PlaySound (changeScoreSound);
        }
    }

    public void GameOver ()
    {
        CheckScore ();
        ui.ShowResult ();
        BondAudioPlayer.Instance.StopLoopSound ();
        BondAudioPlayer.Instance.PlaySound (gameOverSound);
    }

    void CheckScore ()
    {
        // Only a strictly higher score is saved; playerBestScore itself keeps the value read in
        // Awake.
        if (playerScore > playerBestScore)
        {
            Settings.SaveNewBestScore (playerScore);
        }
    }

    public void LoadLevel (int[] menuArgs)
    {
        Time.timeScale = 1;
    }
}
