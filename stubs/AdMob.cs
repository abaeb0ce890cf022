// Stand-in for the AdMob plug-in, an ad service that is not rebuilt: a shown rewarded video counts
// as watched to its end at once.
using UnityEngine;

public class AdMob : MonoBehaviour
{
    public static AdMob Instance;
    public static event System.Action OnRewardedVideoShown;
    public bool useRewardBasedVideo = true;

    void Awake ()
    {
        Instance = this;
    }

    public void ShowVideoBanner ()
    {
        Engine.Print ("AdMob: rewarded video shown");
        OnRewardedVideoShown?.Invoke ();
    }
}
