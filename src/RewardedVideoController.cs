/*
 * Mediates rewarded videos: holds at most one LockItem and one TimeBasedItem whose handlers are
 * subscribed to AdMob.OnRewardedVideoShown, shows the lock and reward dialogs, and starts the
 * video through AdMob. Choosing yes in one dialog first drops the subscription of the other kind
 * of item, so a finished video rewards only the item that asked. The static load event, raised in
 * Start, lets items enabled before this controller initialise later.
 */
using UnityEngine;

public class RewardedVideoController : MonoBehaviour
{
    public static event RVLoadedEvent OnRewardedVideoControllerLoad;

    public static RewardedVideoController Instance;
    public bool clearPrefsOnStart;
    public int videoRewardAmount = 300;
    public LockItem currentLockItem;
    public TimeBasedItem currentTimeBasedItem;
    public GameObject lockUI;
    public GameObject lockDialogUI;
    public GameObject rewardDialogUI;
    public UILabel rewardAmountLabel;
    public AudioClip successSound;
    public AudioClip denySound;
    public AudioSource aSource;

    public void VideoReward ()
    {
        Debug.LogError ("Uncomments strings under this Log!");
    }
       

    public delegate void RVLoadedEvent ();

    void Awake ()
    {
        Instance = this;

        if (clearPrefsOnStart)
        {
            // Wipes every PlayerPrefs key, including the best score, unlocks and saved times.
            PlayerPrefs.DeleteAll ();
        }

        rewardAmountLabel.text = "+" + videoRewardAmount;

        CheckForVideoAds ();
        InitAudioSource ();
    }

    void Start ()
    {
        if (OnRewardedVideoControllerLoad != null)
        {
            OnRewardedVideoControllerLoad ();
        }
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }

    void CheckForVideoAds ()
    {
        // When AdMob doesn't use reward-based video, the controller switches its object off; with
        // no AdMob instance it stays active.
        if (AdMob.Instance != null && !AdMob.Instance.useRewardBasedVideo)
        {
            gameObject.SetActive (false);
        }
    }

    void InitAudioSource ()
    {
        aSource = gameObject.AddComponent<AudioSource> ();
        // spatialBlend 0 makes the source fully 2D, so its position doesn't affect its volume.
        aSource.spatialBlend = 0;
    }

    public void UpdateLockUI (bool flag)
    {
        lockUI.SetActive (!flag);
    }

    public void CloseLockUI ()
    {
        lockUI.SetActive (false);
    }

    public void SetLockItem (LockItem item)
    {
        // Only the current item waits for the video, so the previous one is detached first.
        if (currentLockItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentLockItem.Unlock;
        }
        currentLockItem = item;
        AdMob.OnRewardedVideoShown += currentLockItem.Unlock;
    }

    public void SetTimeBasedItem (TimeBasedItem item)
    {
        // Same swap as SetLockItem, keeping a single time-based item subscribed.
        if (currentTimeBasedItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentTimeBasedItem.OnVideoShown;
        }
        currentTimeBasedItem = item;
        AdMob.OnRewardedVideoShown += currentTimeBasedItem.OnVideoShown;
    }

    public void ShowLockDialog ()
    {
        lockDialogUI.SetActive (true);
    }

    public void CloseLockDialog ()
    {
        lockDialogUI.SetActive (false);
    }

    public void LockDialogYes ()
    {
        // Saying yes to unlocking detaches any pending time-based reward, so the video only
        // unlocks the lock item.
        if (currentTimeBasedItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentTimeBasedItem.OnVideoShown;
            currentTimeBasedItem = null;
        }
        CloseLockDialog ();
        ShowVideoBanner ();
        PlaySound (successSound);
    }

    public void ShowRewardDialog ()
    {
        rewardDialogUI.SetActive (true);
    }

    public void CloseRewardDialog ()
    {
        rewardDialogUI.SetActive (false);
    }

    public void RewardDialogYes ()
    {
        // Mirror of LockDialogYes: the lock item is detached, so the video pays only the
        // time-based item.
        if (currentLockItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentLockItem.Unlock;
            currentLockItem = null;
        }
        CloseRewardDialog ();
        ShowVideoBanner ();
    }

    public void ShowVideoBanner ()
    {
        if (AdMob.Instance)
        {
            AdMob.Instance.ShowVideoBanner ();
        } else
        {
            Debug.Log ("Video Show");
        }
    }

    public void PlaySound (AudioClip clip)
    {
        aSource.PlayOneShot (clip);
    }
}
