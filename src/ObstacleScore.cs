/*
 * Holds the points that PlayerMove adds to the score when the player enters this trigger.
 */
using UnityEngine;

public class ObstacleScore : MonoBehaviour
{
    public int score;
}
