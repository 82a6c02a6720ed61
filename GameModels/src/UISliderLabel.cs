/*
 * Shows the current progress bar's value scaled by maxValue in "F" format, e.g. 0.25 × 200 gives
 * "50.00" under an en-US culture. Nothing changes while UIProgressBar.current is null, which NGUI
 * sets during a bar's change notification.
 */
using UnityEngine;

public class UISliderLabel : UILabel
{
    public float maxValue;


    public void SetCurrentProgress()
    {
        if (UIProgressBar.current != null)
        {
            text = (UIProgressBar.current.value*maxValue).ToString("F");
        }
    }
}
