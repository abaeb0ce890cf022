/*
 * Persistent settings holder and static best-score store in PlayerPrefs under bestScoreSaveKey;
 * with dontDestroy set, the first instance survives scene loads and later copies destroy their
 * objects.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    public static Settings Instance;
    public static int bestScore;
    public static bool isGameStarted;
    public static string bestScoreSaveKey = "BestScore";
    public bool dontDestroy = true;

    void Awake ()
    {
        if (dontDestroy)
        {
            if (Instance != null)
            {
                Destroy (gameObject);
            } else
            {
                Instance = this;
                DontDestroyOnLoad (this);
            }		
        } else
        {
            Instance = this;
        }

        bestScore = GetBestScore ();
    }

    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }

    public static int GetBestScore ()
    {
        // Returns 0 when nothing has been saved.
        return PlayerPrefs.GetInt (bestScoreSaveKey, 0);
    }

    public static void SaveNewBestScore (int value)
    {
        bestScore = value;
        PlayerPrefs.SetInt (bestScoreSaveKey, value);
    }

    void OnBackButtonPressed ()
    {
        int index = Application.loadedLevel;

        // Back from scene 1 goes to the menu scene and back from scene 0 quits; other scenes
        // ignore it.
        if (index == 1)
        {
            Application.LoadLevel ("menu");
        } else if (index == 0)
        {
            Application.Quit ();
        }
    }
}
