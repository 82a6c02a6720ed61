/*
 * Popup that shows a money amount in whole currency units. When hidden, it rewinds every tween on
 * its object to the start and then runs the callback that was passed to Show.
 */
using UnityEngine;
using System;
using GameModels;

public class congratulationsDialog : PopupBase
{
    public UISprite powerUpSprite;
    public UILabel label;
    int MoneyCount;
    System.Action actionOnClose;

    #region properties

    public override bool DestroyInHide
    {
        get
        {
            return true;
        }
    }

    #endregion properties

    public override void Hide()
    {
        base.Hide();
        UITweener[] components = GetComponents<UITweener>();
        foreach (UITweener tweener in components)
        {
            tweener.ResetToBeginning();
        }

        if (actionOnClose != null)
            actionOnClose();
    }
    public void Show(int moneyCount, System.Action actionOnClose)
    {
        base.Show();
        this.actionOnClose = actionOnClose;
        MoneyCount = moneyCount;
        // C0 formats the amount as currency with no decimals in the current culture, so 1500
        // becomes $1,500 under en-US.
        label.text = moneyCount.ToString("C0");
    }
}
