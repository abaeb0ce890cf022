/*
 * Hands menu choices to a level: LoadLevel activates the chosen level object, caches its Item and
 * sets its ground texture. The public action and speed methods forward button input to that Item,
 * so they need LoadLevel to have run first.
 */
using UnityEngine;

public class BondGame : MonoBehaviour
{
    public static BondGame Instance;
    public GameObject[] levels;
    public Texture2D[] bgTextures;
    public int levelIndex;
    public int bgIndex;
    public GameObject activeLevel;
    public Item currentItemScript;

    void Awake ()
    {
        Instance = this;
    }

    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }

    public void Action1 ()
    {
        currentItemScript.PlayAction1 ();
    }

    public void Action2 ()
    {
        currentItemScript.PlayAction2 ();
    }

    public void SetSpeed1 ()
    {
        currentItemScript.SetGroundSpeed (1);
    }

    public void SetSpeed2 ()
    {
        currentItemScript.SetGroundSpeed (2);
    }

    public void SetSpeed3 ()
    {
        currentItemScript.SetGroundSpeed (3);
    }

    public void LoadLevel (int[] menuArgs)
    {
        // menuArgs comes from BondSelect.GatherIndexes: element 0 is the first menu item's choice,
        // used as the background index, and element 1 is the second item's choice, used as the
        // level index.
        bgIndex = menuArgs [0];
        levelIndex = menuArgs [1];

        Time.timeScale = 1;
        activeLevel = levels [levelIndex];
        activeLevel.SetActive (true);
        currentItemScript = activeLevel.GetComponent<Item> ();
        currentItemScript.SetGroundTexture (bgTextures [bgIndex]);
    }
}
