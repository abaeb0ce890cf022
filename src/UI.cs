using UnityEngine;

/// <summary>
/// Lane runner interface: the score label and the result panel with the best score.
/// </summary>
public class UI : MonoBehaviour
{
    public static UI Instance;
    public UILabel scoreLabel;
    public GameObject resultPanel;
    public UILabel bestScoreLabel;

    void Awake ()
    {
        Instance = this;
    }

    public void UpdateScoreLabel (int score)
    {
        scoreLabel.text = score.ToString ();
    }

    /// <summary>
    /// Opens the result panel and pauses the game until a LoadLevel sets the time scale back.
    /// </summary>
    public void ShowResult ()
    {
        bestScoreLabel.text = Settings.bestScore.ToString ();
        resultPanel.SetActive (true);
        Time.timeScale = 0;
    }
}
