// Stand-in for the Facebook SDK (Facebook.Unity): nobody is logged in, and a share reports cancelled.
using System;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
    }

    public static class FB
    {
        class ShareResult : IShareResult
        {
            public bool Cancelled { get { return true; } }
            public string Error { get { return null; } }
        }

        public static string AppId { get { return ""; } }

        public static bool IsLoggedIn { get { return false; } }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL,
            FacebookDelegate<IShareResult> callback)
        {
            // The callback runs before ShareLink returns, while the SDK calls it only after its
            // share dialog closes.
            if (callback != null) callback(new ShareResult());
        }
    }
}
