/// <summary>
/// How PlayerMove treats an obstacle: small ones can be run through, medium ones jumped, big ones
/// avoided.
/// </summary>
public enum ObstacleType
{
    Small,
    Medium,
    Big
}
