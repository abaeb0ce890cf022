/*
 * Reward item on a cooldown: after a video it records the time in PlayerPrefs and stays
 * unavailable until timeBetweenOperations seconds have passed, filling timeIndicator in the
 * meantime. ShowUserDialog either opens the controller's reward dialog and registers this item, or
 * plays the deny sound; OnVideoShown is the handler the controller subscribes.
 */
using System;
using UnityEngine;

public class TimeBasedItem : MonoBehaviour
{
    public int itemIndex;
    public float timeBetweenOperations = 3600;
    public bool available;
    public UI2DSprite timeIndicator;

    DateTime currentDate;
    DateTime oldDate;
    TimeSpan difference;

    RewardedVideoController vc;

    void Awake ()
    {
    }

    // Use this for initialization
    void Start ()
    {
        vc = RewardedVideoController.Instance;
		
        if (vc == null)
        {
            Debug.LogError ("RewardedVideoController not found!");
        }

        CheckLastTimeOnStart ();
    }
	
    // Update is called once per frame
    void Update ()
    {
        UpdateExpIndicator ();
    }

    void UpdateExpIndicator ()
    {
        currentDate = DateTime.Now;
        if (!available)
        {
            difference = currentDate.Subtract (oldDate);
            // Fill is elapsed time over the interval, so 1800 seconds into a 3600-second wait
            // gives 0.5; at 1 the item becomes available.
            timeIndicator.fillAmount = (float)difference.TotalSeconds / timeBetweenOperations;

            if (timeIndicator.fillAmount >= 1)
            {
                available = true;
            }
        }


    }

    public void ShowUserDialog ()
    {
        if (available)
        {
            vc.ShowRewardDialog ();
            vc.SetTimeBasedItem (this);
        } else
        {
            vc.PlaySound (vc.denySound);	
        }
    }

    public void OnVideoShown ()
    {
        if (RewardedVideoController.Instance != null)
        {
            RewardedVideoController.Instance.VideoReward ();
        }
        UpdateLastTime ();
        available = false;
        AdMob.OnRewardedVideoShown -= OnVideoShown;
        vc.PlaySound (vc.successSound);
    }

    #region Save and Load
    /// <summary>
    /// Saves the time captured by the last Update, stored as DateTime.ToBinary text.
    /// </summary>
    void UpdateLastTime ()
    {
        //save current deate as last time
        PlayerPrefs.SetString ("timebaseditem_" + itemIndex, currentDate.ToBinary ().ToString ());
        oldDate = currentDate;
    }

    void CheckLastTimeOnStart ()
    {
        currentDate = DateTime.Now;

        // With no saved value the default is now, so oldDate equals currentDate, the check below
        // is skipped and the serialized available value stays. A saved string that isn't a number
        // makes Convert.ToInt64 throw.
        long lastTime = Convert.ToInt64 (PlayerPrefs.GetString ("timebaseditem_" + itemIndex, currentDate.ToBinary ().ToString ()));
        oldDate = DateTime.FromBinary (lastTime);

        if (oldDate != currentDate)
        {
            difference = currentDate.Subtract (oldDate);

            if (difference.TotalSeconds >= timeBetweenOperations)
            {
                available = true;
                timeIndicator.fillAmount = 1;
            } else
            {
                available = false;
                timeIndicator.fillAmount = 0;
            }
        }
    }
    #endregion
}
