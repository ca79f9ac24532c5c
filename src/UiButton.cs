/*
 * Plays the 'uw_button' sound whenever this object receives an OnClick message.
 */
using UnityEngine;

public class UiButton : MonoBehaviour
{
    void OnClick()
    {
        SoundManager.Instance.PlayShot("uw_button");
    }
}
