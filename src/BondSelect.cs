/*
 * Menu selection: each LevelItem is a carousel of child objects under a parent, and BondSelect is
 * a carousel of those LevelItems, showing one parent at a time. Left and right calls wrap around
 * at both ends and swap which object is active. Launching a level hides the menu, shows the game
 * container and passes each LevelItem's current child index, in menu order, to BondGame or
 * BondGame2.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelItem
{
    public GameObject parent;
    public GameObject[] children;
    public int childrenIndex;
    public int maxChildrenIndex;
    public int prevChildrenIndex;

    public void Init ()
    {
        // Must run before any switching; with no children the maximum becomes -1.
        maxChildrenIndex = children.Length - 1;
    }

    public void SwitchLeft ()
    {
        prevChildrenIndex = childrenIndex;
        // Wraps around: with three children, moving left from index 0 goes to 2.
        if (childrenIndex == 0)
        {
            childrenIndex = maxChildrenIndex;
        } else
        {
            childrenIndex--;
        }

        children [prevChildrenIndex].SetActive (false);
        children [childrenIndex].SetActive (true);
    }

    public void SwitchRight ()
    {
        prevChildrenIndex = childrenIndex;
        children [childrenIndex].SetActive (false);

        // Wraps around: with three children, moving right from index 2 goes to 0.
        if (childrenIndex == maxChildrenIndex)
        {
            childrenIndex = 0;
        } else
        {
            childrenIndex++;
        }

        children [prevChildrenIndex].SetActive (false);
        children [childrenIndex].SetActive (true);
    }
}

public class BondSelect : MonoBehaviour
{
    public static BondSelect Instance;
    public GameObject menuContainer;
    public GameObject gameContainer;

    public LevelItem[] menuItems;

    public int menuIndex;
    public int maxMenuIndex;
    public int prevMenuIndex;
	
    // Use this for initialization
    void Awake ()
    {
        Instance = this;
        // Needs at least one menu item, each with at least one child; the first parent and every
        // first child are switched on here.
        maxMenuIndex = menuItems.Length - 1;
        InitLevelItems ();
        menuItems [0].parent.SetActive (true);
        foreach (LevelItem li in menuItems)
        {
            li.children [0].SetActive (true);
        }
    }

    void Start ()
    {
        ShowMenuSelect ();
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }

    void InitLevelItems ()
    {
        foreach (LevelItem li in menuItems)
        {
            li.Init ();
        }
    }

    /// <summary>
    /// Only the visible parent changes; each LevelItem keeps its own child index.
    /// </summary>
    public void SwitchLeftParent ()
    {
        prevMenuIndex = menuIndex;
        if (menuIndex == 0)
        {
            menuIndex = maxMenuIndex;
        } else
        {
            menuIndex--;
        }

        menuItems [prevMenuIndex].parent.SetActive (false);
        menuItems [menuIndex].parent.SetActive (true);
    }

    public void SwitchRightParent ()
    {
        prevMenuIndex = menuIndex;
        menuItems [menuIndex].parent.SetActive (false);

        if (menuIndex == maxMenuIndex)
        {
            menuIndex = 0;
        } else
        {
            menuIndex++;
        }

        menuItems [prevMenuIndex].parent.SetActive (false);
        menuItems [menuIndex].parent.SetActive (true);
    }

    public void SwitchLeftChild ()
    {
        menuItems [menuIndex].SwitchLeft ();
    }

    public void SwitchRightchild ()
    {
        menuItems [menuIndex].SwitchRight ();
    }

    public void ShowMenuSelect ()
    {
        menuContainer.SetActive (true);
        gameContainer.SetActive (false);
    }

    public void CloseMenuSelect ()
    {
        menuContainer.SetActive (false);
        gameContainer.SetActive (true);
    }

    public void LoadLevel ()
    {
        CloseMenuSelect ();
        BondGame.Instance.LoadLevel (GatherIndexes ());
    }

    public void LoadLevel2 ()
    {
        CloseMenuSelect ();
        BondGame2.Instance.LoadLevel (GatherIndexes ());
    }
	
    int[] GatherIndexes ()
    {
        List<int> ints = new List<int> ();

        // One entry per menu item in array order, so position 0 is the first item's choice;
        // BondGame reads it as the background and position 1 as the level.
        foreach (LevelItem li in menuItems)
        {
            ints.Add (li.childrenIndex);
        }

        return ints.ToArray ();
    }
}
