/*
 * Opens the configured andoidURL when the object receives an OnClick message.
 */
using UnityEngine;

public class BondOpenUrl : MonoBehaviour {
    public string andoidURL;
	
    void Awake ()
    {
		
    }
	
    void OnClick () {
        Application.OpenURL (andoidURL);
    }
}
