using UnityEngine;

/// <summary>
/// Records whether NGUI currently holds this widget pressed.
/// </summary>
public class PressButton : MonoBehaviour
{
    public bool pressed;

    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }

    void OnPress (bool isPressed)
    {
        pressed = isPressed;
    }
}
