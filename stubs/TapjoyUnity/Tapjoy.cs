// Stand-in for the Tapjoy SDK (an ad service): it connects when the SDK is started (its Unity bridge
// installed), as the SDK's auto-connect does; a placement's content is always available, and
// showing it prints the placement. The events are raised in the order the SDK raises them:
// request success, content ready; on showing, content show, then dismiss.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public delegate void OnVideoStartHandler();

        public delegate void OnVideoErrorHandler(string status);

        public delegate void OnVideoCompleteHandler();

        public static event OnVideoStartHandler OnVideoStart;
        public static event OnVideoErrorHandler OnVideoError;
        public static event OnVideoCompleteHandler OnVideoComplete;

        public static bool IsConnected { get; internal set; }
    }

    public class TJPlacement
    {
        public delegate void OnRequestSuccessHandler(TJPlacement placement);

        public delegate void OnRequestFailureHandler(TJPlacement placement, string error);

        public delegate void OnContentReadyHandler(TJPlacement placement);

        public delegate void OnContentShowHandler(TJPlacement placement);

        public delegate void OnContentDismissHandler(TJPlacement placement);

        public static event OnRequestSuccessHandler OnRequestSuccess;
        public static event OnRequestFailureHandler OnRequestFailure;
        public static event OnContentReadyHandler OnContentReady;
        public static event OnContentShowHandler OnContentShow;
        public static event OnContentDismissHandler OnContentDismiss;

        readonly string placementName;
        bool contentReady;

        TJPlacement(string name)
        {
            placementName = name;
        }

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement(placementName);
        }

        public string GetName()
        {
            return placementName;
        }

        public void RequestContent()
        {
            contentReady = true;
            OnRequestSuccess?.Invoke(this);
            OnContentReady?.Invoke(this);
        }

        public bool IsContentAvailable()
        {
            return contentReady;
        }

        public void ShowContent()
        {
            contentReady = false;
            Console.WriteLine("[ad] " + placementName);
            OnContentShow?.Invoke(this);
            OnContentDismiss?.Invoke(this);
        }
    }

    /// <summary>The callbacks the SDK's runtime asks the game for.</summary>
    public abstract class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId()
        {
            return string.Empty;
        }
    }
}
