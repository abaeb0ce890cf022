/*
 * An item stays locked until a rewarded video is watched, and its unlocked state is stored in
 * PlayerPrefs under lockitem_ plus itemIndex. It initialises once RewardedVideoController exists,
 * waiting for the controller's load event if needed, and registers with the controller so that the
 * shown-video event calls Unlock. The lock state appears either on the controller's shared lock UI
 * or on this item's own lockUI.
 */
using UnityEngine;

public class LockItem : MonoBehaviour
{
    public bool lockOnStart;
    public bool available;
    public bool useGlobalLock = true;
    public int itemIndex;
    public GameObject lockUI;

    RewardedVideoController vc;

    void OnEnable ()
    {
        if(RewardedVideoController.Instance == null)
        {
            Debug.LogWarning ("RewardedVideoController not found!");
            RewardedVideoController.OnRewardedVideoControllerLoad +=  InitLockItem;
        }
        else
        {
            InitLockItem ();
        }
    }

    void OnDisable ()
    {
        RewardedVideoController.OnRewardedVideoControllerLoad -= InitLockItem;
        if (vc != null)
        {
            vc.CloseLockUI();
        }
        AdMob.OnRewardedVideoShown -= Unlock;
    }

    void Start ()
    {

    }
	
    // Update is called once per frame
    void Update () {
		
    }

    void InitLockItem ()
    {
        vc = RewardedVideoController.Instance;

        if (useGlobalLock)
        {
            vc.SetLockItem (this);
        }
        // Only a stored 1 counts as unlocked; a missing key defaults to locked.
        available = PlayerPrefs.GetInt ("lockitem_" + itemIndex, 0) == 1 ? true : false;

        // An item with lockOnStart that is already unlocked goes through neither branch, so its
        // lock UI is left as it was.
        if (lockOnStart && !available)
        {
            Lock ();
        } else if (!lockOnStart)
        {
            Unlock ();		
        }
		
    }

    /// <summary>
    /// The flag is availability, so the lock UI is shown while the item is locked.
    /// </summary>
    void UpdateLockUI (bool flag)
    {
        if (useGlobalLock)
        {
            if (vc != null)
            {
                vc.UpdateLockUI (flag);
            }
        } else
        {
            if (lockUI != null)
            {
                lockUI.SetActive (!flag);
            } else
            {
                Debug.LogWarning ("Item's local LockUI not found!");
            }
        }
    }

    public void ShowLockDialog ()
    {
        if (vc != null)
        {
            vc.SetLockItem (this);
            vc.ShowLockDialog ();	
        }
    }
	
    public void Unlock ()
    {
        available = true;
        PlayerPrefs.SetInt ("lockitem_" + itemIndex, 1);
        UpdateLockUI (available);
			
        // Unsubscribing after the unlock means one video unlocks this item only once.
        AdMob.OnRewardedVideoShown -= Unlock;
    }

    public void Lock ()
    {
        available = false;
        PlayerPrefs.SetInt ("lockitem_" + itemIndex, 0);
        UpdateLockUI (available);
    }
}
