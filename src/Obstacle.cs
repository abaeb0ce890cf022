/*
 * Moves down its own y axis at BondGame2.gameSpeed, rechecked every frame, and destroys itself on
 * entering a trigger tagged ObstacleDestroyer. PlayerMove reads its type and asks it to play its
 * sounds.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public ObstacleType type;
    public AudioClip successSound;
    public AudioClip failSound;
    public float moveSpeed = 10;

    BondGame2 gs;

    // Use this for initialization
    void Start ()
    {
        gs = BondGame2.Instance;		
        // Start replaces the inspector moveSpeed with the game speed.
        moveSpeed = gs.gameSpeed;
    }
	
    // Update is called once per frame
    void Update ()
    {
        CheckForSpeedChange ();
        Move ();
    }

    void Move ()
    {
        transform.Translate (-Vector2.up * moveSpeed * Time.deltaTime);
    }

    void CheckForSpeedChange ()
    {
        if (moveSpeed != gs.gameSpeed)
        {
            moveSpeed = gs.gameSpeed;
        }
    }

    public void PlaySuccessSound ()
    {
        BondAudioPlayer.Instance.PlaySound (successSound);
    }

    public void PlayFailSound ()
    {
        BondAudioPlayer.Instance.PlaySound (failSound);
    }

    void OnTriggerEnter (Collider col)
    {
        if (col.CompareTag ("ObstacleDestroyer"))
        {
            Destroy (gameObject);
        }
    }
}
