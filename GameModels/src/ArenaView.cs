/*
 * Builds the arena's asset picker and passes the chosen asset on. StartCR waits for the arena
 * data, then creates one popup list per OffersAsset category, gives all popups one width and
 * selects the first asset. It marks categories that hold an active asset and, when a lead form is
 * present, loads the banner and logo. AssetClick and OnEnable both destroy any graph under the
 * view before calling ExecuteAssetChange with an asset id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ArenaView : ArenaViewBase
{

    public UIPanel TradeContainer;

    public UIGrid popupListGrid;

    public UITexture Bunner;
    public UITexture logo;
    public LabelLanguage RealLbl;
    /// <summary>
    /// Holds one popup per OffersAsset key, in creation order; initActiveSprites reads item 0 of
    /// each as that key.
    /// </summary>
    List<UIPopupList> OfferAssetPopups = new List<UIPopupList>();

    public override void Bind()
    {
        base.Bind();
    }
    
    public override void Start()
    {
        base.Start();
        StartCoroutine(StartCR());

    }
    IEnumerator StartCR()
    {
        // Polls once per frame until the arena data exists; the code below reads
        // AppData.instance.Arena without further null checks.
        while (AppData.instance.Arena == null)
        {
            yield return new WaitForEndOfFrame();
        }

        AppData.instance.Arena.OffersAsset.Keys.ToList().ForEach((a) =>
        {
            var popup = NGUITools.AddChild(popupListGrid.gameObject, (GameObject)Resources.Load("PopupList")).GetComponent<UIPopupList>();
            // The key is added first with no data, so items[0] is the category name, and
            // AssetClick returns early for it because popList.data is null.
            popup.AddItem(a);
            AppData.instance.Arena.OffersAsset[a].ForEach((GameModels.Game.Asset b) =>
            {
                popup.AddItem(b.Title, b);
            });
            popup.GetComponentInChildren<UILabel>().text = a;
            popup.position = UIPopupList.Position.Below;
            // Binds AssetClick by name and passes this popup as its first parameter, so the
            // handler knows which list changed.
            EventDelegate onChange = new EventDelegate(this, "AssetClick");
            onChange.parameters[0].value = popup;
            popup.onChange.Add(onChange);
            // EventDelegate.Set leaves onChange holding just this one delegate.
            EventDelegate.Set(popup.onChange, onChange);
            OfferAssetPopups.Add(popup);

        });

        popupListGrid.Reposition();
		



        var popups = popupListGrid.GetComponentsInChildren<UIPopupList>().ToList();
        // Each popup is shown and closed once before BackgroundWidth is read below.
        popups.ForEach((p) => { p.Show(); p.CloseSelf(); });
        // Max throws on an empty sequence, so at least one offered asset category is needed here.
        int max = popups.Select((p) => p.BackgroundWidth).Max();
        // All popups get one width: the widest background plus 10, or the first popup's sprite
        // width if that is larger; widths 120 and 150 with a 140 sprite give 160.
        popups.ForEach((p) => {p.BackgroundWidth = Mathf.Max(max + 10, popups.First().GetComponent<UISprite>().width); });
        // Selects items[1] of the first popup, its first asset, since items[0] is the category
        // label; that category needs at least one asset.
        popupListGrid.GetComponentInChildren<UIPopupList>().value = popupListGrid.GetComponentInChildren<UIPopupList>().items[1];

        initActiveSprites();

        // Without this lead form, the banner, logo and label are left unchanged.
        if (AppData.instance.RealMoneyLeadForms == null || !AppData.instance.RealMoneyLeadForms.ContainsKey("lead_lobby_mission_LeftSide"))
        {
            yield break;
        }

        // Banner and logo load in their own coroutines, sized to the textures' current width and
        // height.
        StartCoroutine(MarketMadnessGameView.instance.initLogo(AppData.instance.RealMoneyLeadForms["lead_lobby_mission_LeftSide"].BottomLeftBannerUrl, Bunner, Bunner.width, Bunner.height));
        StartCoroutine(MarketMadnessGameView.instance.initLogo(AppData.instance.RealMoneyLeadForms["lead_lobby_mission_LeftSide"].SmallLogoUrl, logo, logo.width, logo.height));
        if (AppData.instance.RealMoneyLeadForms.ContainsKey("ArenaLeftSide"))
            RealLbl.text = AppData.instance.RealMoneyLeadForms["ArenaLeftSide"].BtnText;
    }

    /// <summary>
    /// Shows each popup's active marker when any asset in its category has IsActive set; the key is
    /// items[0], which StartCR set to the category name.
    /// </summary>
    public void initActiveSprites()
    {
        for (int i = 0; i < OfferAssetPopups.Count; i++)
        {
            var key = OfferAssetPopups[i].items[0];
            OfferAssetPopups[i].gameObject.GetComponent<MyPopupListScript>().activeSprite.gameObject.SetActive(AppData.instance.Arena.OffersAsset[key].Any(s => s.IsActive));
        }
    } public void AssetClick(UnityEngine.Object popup)
    {
        // Runs from each popup's onChange; choosing the category label leaves data null and
        // changes nothing.
        var popList = (popup as UIPopupList);
        if (popList.data == null)
        {
            return;
        }
        var popups = popupListGrid.GetComponentsInChildren<UIPopupList>().ToList();
        // Only one popup keeps a LastSelected title: all are cleared, then the chosen popup gets
        // the asset's title.
        popups.ForEach((p) => { p.LastSelected = null; });
        var id = (popList.data as GameModels.Game.Asset).Id;
        popList.LastSelected = (popList.data as GameModels.Game.Asset).Title;
        // Any graph already under this view is destroyed before the asset change runs.
        var Graph = GetComponentInChildren<GraphView>();
        if (Graph != null)
        {
			
            Destroy(Graph.gameObject);
        }
		
        ExecuteAssetChange(id);
    }

    /// <summary>
    /// On re-enable, a graph left under the view is destroyed and its trade's asset id is passed to
    /// ExecuteAssetChange again.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        var Graph = GetComponentInChildren<GraphView>();
        if (Graph != null)
        {
            var id = Graph.Trade.AssetId;
            Destroy(Graph.gameObject);
            ExecuteAssetChange(id);

        }
    }

}
