// Stand-ins for three NGUI widgets, not NGUI: they hold their values for the engine stand-in's
// screen print.
using UnityEngine;

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
    public Rect uvRect = new Rect (0, 0, 1, 1);

    internal override string Screen => $"texture {mainTexture?.name} uv ({uvRect.x:0.##}, {uvRect.y:0.##})";
}

public class UILabel : MonoBehaviour
{
    public string text;

    internal override string Screen => $"label \"{text}\"";
}

public class UI2DSprite : MonoBehaviour
{
    public float fillAmount = 1;
    public Sprite sprite2D;

    internal override string Screen => $"fill {fillAmount:0.##}" + (sprite2D ? " sprite " + sprite2D.name : "");
}
