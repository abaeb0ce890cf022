using UnityEngine;

/// <summary>
/// Steps a UI2DSprite through its frames at frameRate while playing; Stop leaves it on the first
/// frame.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
    public UI2DSprite sprite;
    public Sprite[] frames;
    public float frameRate = 10;
    bool playing;
    float timer;

    void Update ()
    {
        if (playing)
        {
            timer += Time.deltaTime;
            sprite.sprite2D = frames [(int)(timer * frameRate) % frames.Length];
        }
    }

    public void Play ()
    {
        playing = true;
        timer = 0;
        sprite.sprite2D = frames [0];
    }

    public void Stop ()
    {
        playing = false;
        sprite.sprite2D = frames [0];
    }
}
