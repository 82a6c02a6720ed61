/*
 * Map marker for a trading location that shows its lock, trading and mentor state and handles
 * taps. Tapping an unlocked location goes to it. Tapping a locked location that can be unlocked
 * starts a Google Play purchase whose product id is built from the location name; success runs
 * BackEnd.OpenMission, whose callback sets IsUnlocked. When IsUnlocked turns true and the model
 * still has CanUnlock, the lock stays shown while a new trade center dialog opens, and the
 * dialog's callback fades the lock and resets the stars label. CanUnlock is then cleared.
 */
using System.Linq;
using UnityEngine;

public class LocationViewHUD : LocationViewBase {
    public int tradeCenterIndex;
    public UISprite imgLocked;
    public UISprite imgIsTrading;
    public UISprite spriteMentor;
    public UISprite starSprite;
    public UILabel labelStars;
    public UISprite Arrow;
    private bool isCurrent = false;
    public override void Start()
    {
        base.Start();
        // The mentor sprite name is "mentor" followed by the location's ClientIconId.
        spriteMentor.spriteName = "mentor" + Location.ClientIconId;
        if (!Location.IsUnlocked)
        {
            // Locked locations show the mentor in grey (100,100,100 at full alpha); only unlocked
            // ones start the star tween.
            spriteMentor.color = Extensions.ColorUtils.FromArgb(255, 100, 100, 100);
        }
        else
        {
            starSprite.GetComponent<TweenPosition>().PlayForward();
        }
        // The guide arrow shows only in tutorial mode, on an unlocked location.
        Arrow.gameObject.SetActive((AppData.instance.playerData.IsTutorialMode && Location.IsUnlocked));
    }

    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            gameObject.transform.scaleTo(0.5f, 1f);
        }
        else
        {
            gameObject.transform.scaleTo(0.5f, 0.8f);
        }
    }

    public override void ExecuteGoToLocation()
    {
        // A tap always hides the guide arrow, even when it then does nothing else.
        this.Arrow.gameObject.SetActive(false);
        var locked = !Location.IsUnlocked;
        // Cases in order: locked and not unlockable does nothing; unlocked goes to the location;
        // locked in tutorial mode does nothing; any other case starts a purchase.
        if (locked && !Location.CanUnlock)
        {
            return;
        }
        if (!locked)
        {
            base.ExecuteGoToLocation();
            return;            
        }
        if (AppData.instance.playerData.IsTutorialMode)
        {
            return;
        }
        if (locked && Location.CanUnlock)
        {
            GoogleIABManager.purchaseSucceededEvent += GoogleIABManager_purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
            // The product id is the lower-cased name with spaces and hyphens turned into
            // underscores; "Wall Street-East" becomes "wall_street_east".
            GoogleIAB.purchaseProduct(Location.Name.ToLower().Replace(" ", "_").Replace("-", "_"), "totah");
            // In the editor, OpenMission also runs at once with no purchase object.
            if (Application.isEditor)
            {
                
                StartCoroutine(OpenMission(null));
            }
        }
    }

    /// <summary>
    /// A failure removes both purchase handlers and logs the error and response code.
    /// </summary>
    private void purchaseFailedEvent(string error, int response)
    {
        GoogleIABManager.purchaseSucceededEvent -= GoogleIABManager_purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
    }

    /// <summary>
    /// On success the mission opening starts, and the product id that the store returned is
    /// consumed.
    /// </summary>
    void GoogleIABManager_purchaseSucceededEvent(global::GooglePurchase obj)
    {
        StartCoroutine(OpenMission(obj));
        GoogleIAB.consumeProduct(obj.productId);
        
    }
    
    /// <summary>
    /// Waits for the back end to open the mission; its callback sets IsUnlocked, and only
    /// afterwards is the success handler removed.
    /// </summary>
    private System.Collections.IEnumerator OpenMission(GooglePurchase obj)
    {
        yield return StartCoroutine(BackEnd.instance.OpenMission(obj, Location, () =>
        {
            Location.IsUnlocked = true;
        }));
        GoogleIABManager.purchaseSucceededEvent -= GoogleIABManager_purchaseSucceededEvent;
    }


    /// <summary>
    /// The lock image follows the new value; the rest of the method runs only when the location
    /// becomes unlocked.
    /// </summary>
    public override void IsUnlockedChanged(bool value)
    {
        base.IsUnlockedChanged(value);

        imgLocked.gameObject.SetActive(!value);

        if (!value)
            return;
        // Finds the game's model for this location by matching TradCenterId.
        var model = ViewExtensions.GetViewModel<MarketMadnessGameViewModel>(GameDataSync.instance).Locations.Where(l => l.TradCenterId == ViewExtensions.GetViewModel<LocationViewModel>(this).TradCenterId).FirstOrDefault();
        // Only a location flagged CanUnlock plays the reveal; any other location just hides the
        // lock.
        if (!model.CanUnlock)
        {
            return;
        }

        // The next location is the first one still locked, in list order; if none is left the
        // reveal is skipped and the lock stays hidden.
        var nextlocation = ViewExtensions.GetViewModel<MarketMadnessGameViewModel>(GameDataSync.instance).Locations.Where(l => !l.IsUnlocked).FirstOrDefault();
        if (nextlocation == null)
        {
            return;
        }
        // The lock is shown again so the dialog's callback can fade it out.
        imgLocked.gameObject.SetActive(true);

        TweenColor.Begin(spriteMentor.gameObject, 1, Extensions.ColorUtils.FromArgb(255, 255, 255, 255));

        StartCoroutine(this.ShowNewTradeCenter(model,nextlocation));

        // Clearing CanUnlock means a later unlock change skips the reveal.
        model.CanUnlock = false;
}

    private System.Collections.IEnumerator ShowNewTradeCenter(LocationViewModel tc, LocationViewModel next)
    {
        // Waits until the end of the frame, then adds the dialog under the main game view.
        yield return new WaitForEndOfFrame();
        var NewTradeCenterDialogGO = NGUITools.AddChild(MarketMadnessGameView.instance.gameObject, UFrame.ViewManager.FindView("NewTradeCenterDialog"));
        NewTradeCenterDialogGO.GetComponent<NewTradeCenterDialog>().Show(tc, next, () =>
        {
            // Unity's overloaded null check: returns if the lock sprite was destroyed before the
            // dialog closed.
            if (!imgLocked)
            {
                return;
            }
            TweenAlpha.Begin(imgLocked.gameObject,1,0);
            TweenColor.Begin(spriteMentor.gameObject, 1, Extensions.ColorUtils.FromArgb(255, 255, 255, 255));

            starSprite.GetComponent<TweenPosition>().PlayForward();
            // The stars label resets to zero out of three per mission, so 4 missions give "0/12".
            labelStars.text = "0/" + (Location.Missions.Count * 3);
            this.transform.scaleTo(1f, 1f);
        });
    }

    public override void HasOpenTradeChanged(bool value)
    {
        base.HasOpenTradeChanged(value);

        // The trading indicator follows HasOpenTrade.
        imgIsTrading.gameObject.SetActive(value);
    }
}
