/*
 * Drives one playable level picked by BondGame. Action 1 is either a one-shot with vibration,
 * gated by a cooldown, or a toggled looping sound with animation; action 2 toggles a looping sound
 * together with ground scrolling. Update runs the cooldown, scrolls the ground while enabled, and
 * watches the PressButtons so that holding all of them starts action 2 and releasing any one stops
 * it. Looping sounds go to BondAudioPlayer under the postfixes action1Sound and action2Sound,
 * which SetGroundSpeed and ResetLevel address by the same keys.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public AudioClip action1Sound;
    public AudioClip action2Sound;
    public bool action1Loop;
    public SpriteAnimation action1Animation;

    //ground settings
    public UITexture groundTexture;
    public bool groundAutoScroll;
    public float scrollSpeed = 1;

    public float actionTimer;
    float tmpActionDelay;
    bool canShoot = true;
    bool groundScroll;
    bool pressedAllButtons;
    bool action1Played;
    bool action2Played;
    public PressButton[] pressButtons;

    BondGame gs;

    void Awake ()
    {
        gs = BondGame.Instance;
    }

    // Use this for initialization
    void Start ()
    {
        if (groundAutoScroll)
        {
            PlayAction2 ();
        }
    }
	
    // Update is called once per frame
    void Update ()
    {
        CheckAction ();
        AnimateGround ();
        CheckPressButtons ();
    }

    void CheckAction ()
    {
        // The timer runs every frame but is checked only during the cooldown; with actionTimer
        // 0.5, a shot becomes possible again about half a second after the previous one.
        tmpActionDelay += Time.deltaTime;

        if (!canShoot && tmpActionDelay >= actionTimer)
        {
            canShoot = true;
            tmpActionDelay = 0;
        }
    }

    void CheckPressButtons ()
    {
        // An empty pressButtons array counts as all pressed, so action 2 starts on the first frame
        // unless the ground scrolls on its own.
        foreach (PressButton pb in pressButtons)
        {
            if (!pb.pressed)
            {
                // Releasing a button stops action 2 only on the frame the all-pressed state ends,
                // and only if this component started the scrolling.
                if (pressedAllButtons && groundScroll)
                {
                    PlayAction2 ();
                }
                pressedAllButtons = false;
                return;
            }
        }
        // Starts action 2 on the change to all pressed; the flag keeps it from toggling again on
        // every frame.
        if (!pressedAllButtons && !groundScroll && !groundAutoScroll)
        {
            PlayAction2 ();
        }
        pressedAllButtons = true;
    }

    void AnimateGround ()
    {
        if (groundAutoScroll || groundScroll)
        {
            Rect tmpRect = groundTexture.uvRect;
            // Scrolls 0.3 units per second per speed step and resets to 0 at 1 or -1.
            tmpRect.y += Time.deltaTime * 0.3f * scrollSpeed;

            if (tmpRect.y <= -1 || tmpRect.y >= 1)
            {
                tmpRect.y = 0;
            }

            groundTexture.uvRect = tmpRect;
        }
    }

    public void SetGroundSpeed (int newSpeed)
    {
        scrollSpeed = newSpeed;
        // Pitch rises with speed, so speed 3 gives 1.3; it affects only an active action2Sound
        // loop.
        BondAudioPlayer.Instance.SetLoopPitch (1 + (scrollSpeed / 10), "action2Sound");
    }

    public void SetGroundTexture (Texture2D newTexture)
    {
        groundTexture.mainTexture = newTexture;
    }

    public void PlayAction1 ()
    {
        if (!action1Loop)
        {
            if (canShoot)
            {
                Handheld.Vibrate ();
                BondAudioPlayer.Instance.PlaySound (action1Sound);
                canShoot = false;
                tmpActionDelay = 0;
            }
        } else
        {
            // In loop mode, each call flips between starting and stopping the keyed loop and its
            // animation.
            action1Played = !action1Played;

            if (action1Played)
            {
                BondAudioPlayer.Instance.PlayLoopSound (action1Sound, 0, "action1Sound");
                if (action1Animation)
                {
                    action1Animation.Play ();
                }
            } else
            {
                BondAudioPlayer.Instance.StopLoopSound ("action1Sound");
                if (action1Animation)
                {
                    action1Animation.Stop ();
                }
            }
        }
    }

    public void PlayAction2 ()
    {
        action2Played = !action2Played;

        if (action2Played)
        {
            BondAudioPlayer.Instance.PlayLoopSound (action2Sound, 0, "action2Sound");
            BondAudioPlayer.Instance.SetLoopPitch (1 + (scrollSpeed / 10), "action2Sound");
            // With auto scroll the ground always moves, so only the sound is toggled.
            if (!groundAutoScroll)
            {
                groundScroll = true;
            }
        } else
        {
            BondAudioPlayer.Instance.StopLoopSound ("action2Sound");
            if (!groundAutoScroll)
            {
                groundScroll = false;
            }
        }
    }

    public void ResetLevel ()
    {
        BondAudioPlayer.Instance.StopLoopSound ("action1Sound");
        BondAudioPlayer.Instance.StopLoopSound ("action2Sound");
        action1Played = false;
        action2Played = false;
        canShoot = true;
        tmpActionDelay = 0;
        if (action1Animation)
        {
            action1Animation.Stop ();
        }
        groundScroll = false;

        Rect tmpRect = groundTexture.uvRect;
        tmpRect.y = 0;
        groundTexture.uvRect = tmpRect;
        scrollSpeed = 1;

        foreach (PressButton pb in pressButtons)
        {
            pb.pressed = false;
        }
    }
}
