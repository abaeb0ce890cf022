/*
 * Central audio singleton: Awake caches every AudioClip under Resources/Sounds by name, and all
 * playback goes through that cache, so only clips whose names are in it can play. One-shots go to
 * oneShotSoundsSource. A loop without a postfix uses loopSoundSource. Each loop played with a
 * postfix gets its own child GameObject with an AudioSource, tracked by that postfix so that
 * pitch, volume and stop calls can reach it. A delayed loop request is stored in fields and fired
 * later by Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BondAudioPlayer : MonoBehaviour
{
    public static BondAudioPlayer Instance;
    public AudioSource oneShotSoundsSource;
    public AudioSource loopSoundSource;
    public AudioSource[] sources;
    /// <summary>
    /// Keyed by clip name; lookups use the name of the clip passed in, and the cached clip is what
    /// actually plays.
    /// </summary>
    Dictionary<string,AudioClip> sounds = new Dictionary<string,AudioClip> ();
    /// <summary>
    /// Maps each postfix to its child loop object; a postfix can be present only once at a time.
    /// </summary>
    SortedList<string,GameObject> loopObjectsList = new SortedList<string,GameObject> ();
    bool isSoundMuted;
    float delayedLoopPlay;
    float delayedPlay;
    AudioClip delayedLoopClip;
    string delayedLoopPostfix;
    AudioClip delayedClip;
    /// <summary>
    /// Gates the countdown in Update; StopDelayedSound clears it to cancel a pending delayed loop.
    /// </summary>
    bool canStop;

    void Awake ()
    {
        Instance = this;
        GetAllSounds ();
    }

    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
        // Counts down the one pending delayed loop and, when it reaches zero, replays the stored
        // request with delay 0; a delay of 2 fires on the first frame after about two seconds.
        if (delayedLoopPlay > 0 && canStop)
        {
            delayedLoopPlay -= Time.deltaTime;
			
            if (delayedLoopPlay <= 0)
            {
                delayedLoopPlay = 0;
                PlayLoopSound (delayedLoopClip, 0, delayedLoopPostfix);
            }
        }
    }

    void GetAllSounds ()
    {
        // Every asset in the folder is cast to AudioClip, so a non-clip asset throws here, and two
        // clips with the same name make Dictionary.Add throw.
        Object[] objs = Resources.LoadAll ("Sounds");
		
        if (objs.Length > 0)
        {
            foreach (Object obj in objs)
            {
                AudioClip ac = (AudioClip)obj;
				
                sounds.Add (ac.name, ac);
            }
        } else
        {
            Debug.LogWarning ("Can't find sounds in dir _assets/Resources/Sounds_!");
        }
    }

    public void PlaySound (AudioClip clip)
    {
        if (clip)
        {
            if (sounds.ContainsKey (clip.name))
            {
                // Plays the cached clip found by name, not necessarily the instance passed in.
                oneShotSoundsSource.PlayOneShot (sounds [clip.name]);
            } else
            {
                Debug.LogWarning ("Can't find audioclip with name : " + clip.name);
            }
        } else
        {
            Debug.LogWarning ("Audioclip not attached to script");
        }
    }

    public void PlayLoopSound (AudioClip clip, float delay = 0, string postfix = "")
    {
        if (clip)
        {
            if (sounds.ContainsKey (clip.name))
            {
                // A nonzero delay only records the request; only one is held, so a later delayed
                // call replaces an earlier one.
                if (delay == 0)
                {
                    if (postfix == string.Empty)
                    {                        
                        // While the main loop source is playing, a new loop without a postfix is
                        // ignored rather than swapped in; StopLoopSound must run first.
                        if (!loopSoundSource.isPlaying)
                        {
                            loopSoundSource.clip = sounds [clip.name];
                            loopSoundSource.loop = true;
                            loopSoundSource.Play ();
                        }
                    } else
                    {
                        // A postfix already in use makes SortedList.Add throw in CreateLoopObject,
                        // so callers must stop a keyed loop before starting it again.
                        CreateLoopObject (clip, postfix);
                    }
                } else
                {
                    delayedLoopPlay = delay;
                    delayedLoopClip = clip;
                    delayedLoopPostfix = postfix;
                    canStop = true;
                }
            } else
            {
                Debug.LogWarning ("Can't find audioclip with name : " + clip.name);
            }
        } else
        {
            Debug.LogWarning ("Audioclip not attached to script");
        }
    }

    void CreateLoopObject (AudioClip clip, string postfix)
    {
        GameObject go = new GameObject ();

        go.transform.parent = transform;
        go.AddComponent<AudioSource> ();
        go.name = "LoopSoundObject_" + postfix;
        go.GetComponent<AudioSource> ().clip = sounds [clip.name];
        go.GetComponent<AudioSource> ().loop = true;
        go.GetComponent<AudioSource> ().Play ();
        loopObjectsList.Add (postfix, go);
    }

    public void StopLoopSound (string postfix = "")
    {
        // The empty postfix means the main loop, and stopping it also cancels any pending delayed
        // loop; an unknown postfix does nothing.
        if (postfix == string.Empty)
        {
            loopSoundSource.Stop ();
            loopSoundSource.loop = false;
            loopSoundSource.clip = null;
			
            StopDelayedSound ();
        } else if (loopObjectsList.ContainsKey (postfix))
        {
            Destroy (loopObjectsList [postfix].gameObject);
            loopObjectsList.Remove (postfix);
        }
    }

    void StopDelayedSound ()
    {
        if (canStop)
        {
            canStop = false;
			
            delayedLoopPlay = 0;
            delayedLoopClip = null;
        }
    }

    public void MuteSounds (bool flag)
    {
        foreach (AudioSource source in sources)
        {
            source.mute = flag;
        }
    }

    /// <summary>
    /// A null or empty postfix targets the main loop source; an unknown postfix is ignored.
    /// </summary>
    public void SetLoopPitch (float value, string postfix = "")
    {
        if (string.IsNullOrEmpty (postfix))
        {
            loopSoundSource.pitch = value;
        } else if (loopObjectsList.ContainsKey (postfix))
        {
            loopObjectsList [postfix].GetComponent<AudioSource> ().pitch = value;
        }
    }

    /// <summary>
    /// The same value is applied to the main loop and to every active postfixed loop.
    /// </summary>
    public void SetLoopVolume (float value)
    {
        loopSoundSource.volume = value;
        if (loopObjectsList.Count > 0)
        {
            foreach (GameObject go in loopObjectsList.Values)
            {
                go.GetComponent<AudioSource> ().volume = value;
            }
        }
    }
}
