/*
 * Hosts a UniWebView page inside a scaled container and loads either a given URL or a lead form's
 * iframe URL and logo. An Init overload must run first, because init fetches the UniWebView
 * component, sets its top inset and subscribes the key-code and load-complete handlers that Show,
 * Hide, navigation and Reload rely on. Show and Hide add and remove the message handler as a pair.
 */
using GameModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class RealLeadPage : MonoBehaviour
{
    public UITexture logo;

    public GameObject WebViewGO;
    public GameObject WebViewContainerGO;
    UniWebView _webView;
    /// <summary>
    /// Retry budget for failed loads. It is shared by every load over the page's lifetime and is
    /// never reset.
    /// </summary>
    int TryNumber = 4;
    /// <summary>
    /// The container's original y, captured on the first Show so that later Shows offset from it
    /// and not from an already shifted position.
    /// </summary>
    float? containerY;
    public void Show()
    {
        _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        if (Debug.isDebugBuild)
            Debug.Log("show iframe link:" + _webView.url);
        // Scale follows the trade center width, so a width of 915 gives 0.5.
        var scale = MarketMadnessGameView.instance.tradeCenter.width / 1830f;
        WebViewContainerGO.transform.localScale = Vector2.one * scale;
        // Shifts the container from where it first stood by the height freed by scaling, e.g.
        // scale 0.5 on a 200-high widget moves it up 100.
        if (containerY == null) containerY = WebViewContainerGO.transform.localPosition.y;
        WebViewContainerGO.transform.localPosition = new Vector2(0, containerY.Value + ((1 - scale) * WebViewContainerGO.GetComponent<UIWidget>().height));

        WebViewContainerGO.SetActive(true);

        // Paired with the removal in Hide, so messages are handled only while the page is shown.
        _webView.OnReceivedMessage += _webView_OnReceivedMessage;
    }

   

    IEnumerator showSR()
    {
        yield return new WaitForSeconds(1);
        var scale = MarketMadnessGameView.instance.tradeCenter.width / 1830f;
        WebViewContainerGO.transform.localScale = Vector2.one * scale;
        WebViewContainerGO.transform.localPosition = new Vector2(0, WebViewContainerGO.transform.localPosition.y + 5 + ((1 - scale) * WebViewContainerGO.GetComponent<UIWidget>().height));
    }

    public void Hide()
    {
        _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
        WebViewContainerGO.SetActive(false);
        _webView.OnReceivedMessage -= _webView_OnReceivedMessage;
    }

    public void WebViewBack()
    {
        _webView.GoBack();
    }

    public void WebViewForward()
    {
        _webView.GoForward();
    }

    private void _webView_OnReceivedKeyCode(UniWebView webView, int keyCode)
    {
        if (keyCode == 4)
            Hide();
    }

    internal void Init(GameModels.Game.RealMoneyLeadForm RealMoneyLeadForm)
    {
        init();

        // A null form still leaves the view initialized but loads nothing.
        if (RealMoneyLeadForm == null)
        {
            return;
        }
      
        StartCoroutine(MarketMadnessGameView.instance.initLogo(RealMoneyLeadForm.SmallLogoUrl, logo, 340, 42));

        _webView.url = RealMoneyLeadForm.IFrameUrl;
        _webView.Load();
    }

    private void init()
    {
        _webView = WebViewGO.GetComponent<UniWebView>();

        var scale = MarketMadnessGameView.instance.tradeCenter.width / 1830f;
        // The top inset grows with scale and container height, so scale 0.5 and height 200 give
        // 150.
        int iFrameTopInset = (int)(scale * 1.5 * WebViewContainerGO.GetComponent<UIWidget>().height);

        _webView.insets = new UniWebViewEdgeInsets(iFrameTopInset, 0, 0, 0);
        _webView.backButtonEnable = false;

        _webView.OnReceivedKeyCode += _webView_OnReceivedKeyCode;
        _webView.OnLoadComplete += _webView_OnLoadComplete;
    }

    internal void Init(string url)
    {
        init();
        _webView.url = url;
        _webView.Load();
        // Unlike the form overload, this one shows the page right after starting the load.
        Show();
    }

    private void _webView_OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Debug.Log("Received a message from native");
        Debug.Log( message.rawMessage);
        Debug.Log(message.path);
        // Only the leftLead path logs a submitted lead, and it reports to AppsFlyer only outside
        // debug builds.
        if (string.Equals(message.path, "leftLead"))
        {
            MarketMadnessGameView.instance.LogEvent("Lead", "Submited", string.Empty, 0);
            if (!Debug.isDebugBuild)
            {
                AppsFlyer.trackRichEvent("Lead", new Dictionary<string, string>());
            }
        }
    }

    void _webView_OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (!success)
        {
            // Post-decrement lets counts 4, 3, 2 and 1 retry, so at most four extra loads happen;
            // once the count reaches 0, failures are ignored.
            if (TryNumber-- > 0)
                _webView.Load();
        }
    }

    internal void Reload(string newUrl)
    {
        _webView.Load(newUrl);
    }
}
