/*
 * Store popup that fills its fixed lists of power-up and coin bundle views, by index, from the
 * app's shop-visible bundles, and hands each view the post-purchase callback. Show(Action) stores
 * that callback before the fill, so calling Show directly passes whatever callback is held, which
 * is null at first. On WebGL nothing is filled or shown. The two panel methods switch which sprite
 * is visible.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GameModels;
using System;

/// <summary>
/// The powerUp's store
/// </summary>
public class StoreView : PopupBase
{
    public UISprite PowerUpSprite;
    public UISprite CoinsSprite;
    public List<UISprite> CoinsBundleSprite;
    public List<UISprite> PowerUpBundle;
    System.Action action;

    public StoreView() : base()
    {
    }

    #region properties

    public override bool DestroyInHide
    {
        get
        {
            return true;
        }
    }

    #endregion properties

    public void Show(Action actionAfterPurchase)
    {
        action = actionAfterPurchase;
        Show();
    }
    public override void Show()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
            return;
        // Slots and bundles pair by position: slot i gets the i-th shop-visible power-up bundle in
        // list order.
        List<ItemsBundle> powerUpBundles = AppData.instance.ItemsBundle.Where(item => item.StoreType == BundleStoreType.PowerUp && item.ShowInShop).ToList();
        for (int i = 0; i < PowerUpBundle.Count(); i++)
        {
            var item = ((BundelItemView)PowerUpBundle[i].GetComponent(typeof(BundelItemView)));
            item.Item = powerUpBundles[i];
            item.action = action;
        }

        List<ItemsBundle> coinBundles = AppData.instance.ItemsBundle.Where(item => item.StoreType == BundleStoreType.MadCoins && item.ShowInShop).ToList();
        for (int i = 0; i < CoinsBundleSprite.Count(); i++)
        {
            var item = ((BundelItemView)CoinsBundleSprite[i].GetComponent(typeof(BundelItemView)));
            item.Item = coinBundles[i];
            item.action = action;
        }

        // The base show runs only after every slot has its item and callback.
        base.Show();
    }

    #region Methods

    public void SetPowerUpsPnlActive()
    {
        PowerUpSprite.gameObject.SetActive(true); 
        CoinsSprite.gameObject.SetActive(false); 
    }

    public void SetCoinsPnlActive()
    {
        PowerUpSprite.gameObject.SetActive(false);
        CoinsSprite.gameObject.SetActive(true);
    }
    #endregion Methods
}
