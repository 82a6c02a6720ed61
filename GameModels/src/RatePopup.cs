/*
 * A rating popup that counts visible stars when Rate is called and is destroyed when hidden. Five
 * stars on Android open the store page. Any other result opens a RateUsLeaveDetails popup instead.
 */
using System.Linq;
using UnityEngine;

internal class RatePopup : PopupBase
{
    public UILabel title;
    public UILabel textlbl;
    public UIInput textInput;
    public UISprite mentor;
    public UIWidget[] stars;
    public UIGrid grid;
    public UIButton rateBtn;
    public UIButton submitBtn;

    public override bool DestroyInHide => true;

    public void Start()
    {
        // Resets each star's alpha tween to its starting value.
        stars.ToList().ForEach(s =>
        {
            s.GetComponent<TweenAlpha>().ResetToBeginning();
        });
        grid.Reposition();
    }

    public void Rate()
    {
        // Counts stars whose alpha is above zero; for example, three faded-in stars give a rating
        // of 3.
        var rating = stars.ToList().Where(g => g.alpha > 0).Count();
        if (rating == 5 && Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=com.MarketMadness.Game");
            Hide();
            return;
        }

        var go = NGUITools.AddChild(MarketMadnessGameView.instance.gameObject,
            (GameObject)Resources.Load("RateUsLeaveDetails"));
        // This popup is hidden before the follow-up popup is shown.
        Hide();
        go.GetComponent<RateUsLeaveDetails>().Show();
    }

    public void submit()
    {
        Hide();
    }
}
