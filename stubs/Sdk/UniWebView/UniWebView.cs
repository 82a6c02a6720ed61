// Stand-in for the UniWebView plugin: a web view that loads nothing. Show and Hide keep its state;
// its events are never raised.
using System;
using UnityEngine;

public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }

public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

public class UniWebViewMessage
{
    public UniWebViewMessage(string rawMessage, string path)
    {
        this.rawMessage = rawMessage;
        this.path = path;
    }

    public string rawMessage { get; private set; }
    public string path { get; private set; }
}

public class UniWebView : MonoBehaviour
{
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public event ReceivedMessageDelegate OnReceivedMessage;
    public event ReceivedKeyCodeDelegate OnReceivedKeyCode;
    public event LoadCompleteDelegate OnLoadComplete;

    public string url { get; set; }
    public UniWebViewEdgeInsets insets { get; set; }
    public bool backButtonEnable { get; set; }
    public bool isShown { get; private set; }

    public void Load() { }

    public void Load(string aUrl) { url = aUrl; }

    public void Show(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
    {
        isShown = true;
        // finishAction runs at once and fade, direction and duration go unused, while UniWebView
        // calls it when the transition has ended.
        if (finishAction != null) finishAction();
    }

    public void Hide(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
    {
        isShown = false;
        if (finishAction != null) finishAction();
    }

    public void GoBack() { }

    public void GoForward() { }
}
