using UnityEngine;

/// <summary>
/// Only carries the activeSprite reference. Start and Update do nothing.
/// </summary>
public class MyPopupListScript : MonoBehaviour
{


    //For assigning the currentlyActiveSprite
    public UISprite activeSprite;

    void Start()
    {
    }

    void Update()
    {
    }
}
