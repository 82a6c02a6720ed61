/*
 * Shows or hides a group of star sprites. Hovering shows them, and leaving hides them unless a
 * press has locked them on. Each press-down flips that lock, and releases are ignored.
 */
using System.Linq;
using UnityEngine;

internal class RateStarPopup : MonoBehaviour
{
    public UISprite[] stars;
    bool press = false;
    public void OnPress(bool press)
    {
        if (!press) return;
        this.press = !this.press;
        stars.ToList().ForEach(s => s.gameObject.SetActive(this.press));
    }

    public void OnMouseEnter()
    {
        stars.ToList().ForEach(s => s.gameObject.SetActive(true));
    }

    public void OnMouseExit()
    {
        if (!press)
            stars.ToList().ForEach(s => s.gameObject.SetActive(false));
    }
}
