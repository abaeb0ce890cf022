/*
 * Player for the runner mode: steps between lane positions, jumps for a fixed airtime, and turns
 * trigger contacts into score changes or game over through BondGame2. Whether an obstacle is
 * cleared depends on its type and on inAir at the moment of entry and exit. inObstacle holds the
 * jump open while the player is over a medium obstacle.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public static PlayerMove Instance;
    public SpriteAnimation playerAnimation;
    public Transform[] movePositions;
    /// <summary>
    /// Starts at lane 1, the second entry of movePositions.
    /// </summary>
    public int currentPositionIndex = 1;
    public bool inAir;
    public float inAirTime = 1;
    public bool inObstacle;
    int maxPositionIndex;
    float inAirTimer;
    Obstacle currentObstacle;
    ObstacleScore currentObstacleScore;

    BondGame2 gs;

    void Awake ()
    {
        Instance = this;
        maxPositionIndex = movePositions.Length - 1;
    }

    // Use this for initialization
    void Start ()
    {
        gs = BondGame2.Instance;
    }
	
    // Update is called once per frame
    void Update ()
    {
        InAirTimer ();
    }

    public void MoveLeft ()
    {
        // Lane changes are refused in the air and clamped to the ends of the array.
        if (!inAir && currentPositionIndex > 0)
        {
            currentPositionIndex--;
            transform.localPosition = movePositions [currentPositionIndex].localPosition;
        }
    }

    public void MoveRight ()
    {
        if (!inAir && currentPositionIndex < maxPositionIndex)
        {
            currentPositionIndex++;
            transform.localPosition = movePositions [currentPositionIndex].localPosition;
        }
    }

    public void Jump ()
    {
        if (!inAir)
        {
            inAir = true;
            playerAnimation.Play ();
        }
    }

    void InAirTimer ()
    {
        if (inAir)
        {
            inAirTimer += Time.deltaTime;

            // With inAirTime 1, the jump ends on the first frame after one second unless the
            // player is over a medium obstacle. The timer keeps counting then, so the landing
            // happens on the first frame after leaving the obstacle.
            if (inAirTimer >= inAirTime && !inObstacle)
            {
                inAir = false;
                inAirTimer = 0;
                playerAnimation.Stop ();
            }
        }
    }

    void OnTriggerEnter (Collider col)
    {
        if (col.CompareTag ("Obstacle"))
        {
            currentObstacle = col.GetComponent<Obstacle> ();
            EnterAction (currentObstacle.type);
        }

        if (col.CompareTag ("ObstacleScore"))
        {
            currentObstacleScore = col.GetComponent<ObstacleScore> ();
            gs.ChangeScore (currentObstacleScore.score);
        }
    }

    void OnTriggerExit (Collider col)
    {
        if (col.CompareTag ("Obstacle"))
        {
            currentObstacle = col.GetComponent<Obstacle> ();
            ExitAction (currentObstacle.type);
        }
    }

    void EnterAction (ObstacleType type)
    {
        switch (type)
        {
            // Small obstacles never end the game; leaving one while airborne scores a point, and
            // leaving it on the ground replays the animation.
            case ObstacleType.Small:
                if (inAir)
                {
                    inObstacle = false;
                }
                break;
            case ObstacleType.Medium:
                // A medium obstacle must be entered in the air; entering it on the ground ends the
                // game at once.
                if (inAir)
                {
                    inObstacle = true;
                } else
                {
                    gs.GameOver ();
                }
                break;
            // Big obstacles end the game whatever the player's state.
            case ObstacleType.Big:
                currentObstacle.PlayFailSound ();
                gs.GameOver ();
                break;
        }
    }

    void ExitAction (ObstacleType type)
    {
        switch (type)
        {
            case ObstacleType.Small:
                if (inAir)
                {
                    inObstacle = false;
                    gs.ChangeScore (1);
                } else
                {
                    playerAnimation.Play ();
                }
                break;
            case ObstacleType.Medium:
                if (inAir)
                {
                    inObstacle = false;
                    gs.ChangeScore (1);
                }
                break;
        }
    }
}
