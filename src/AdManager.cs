using UnityEngine;
using UnityEngine.Events;
using TapjoyUnity;

/// <summary>
/// Counts lives between interstitial ads and shows a Tapjoy placement when asked.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    public int adInterval;
    public int currentLivesCounter;

    [SerializeField] private string androidSDK = "YOUR_ANDROID_SDK_KEY";
    [SerializeField] private string iosSDK = "YOUR_IOS_SDK_KEY";

    public static TJPlacement p;

    public void Awake()
    {
        // Runs before the duplicate check, so the first instance survives scene loads and any
        // later copy is destroyed below.
        DontDestroyOnLoad(this); //won't be destroyed when switching scenes

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Random.Range with ints excludes the top value, so the interval is 4 or 5.
        instance.adInterval = Random.Range(4, 6);
    }

    /// <summary>
    /// Handlers are added here and removed in OnDisable so a disabled or destroyed manager gets no
    /// Tapjoy callbacks.
    /// </summary>
    void OnEnable()
    {
        TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
        TJPlacement.OnContentReady += HandlePlacementContentReady;
        TJPlacement.OnContentShow += HandlePlacementContentShow;
        TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;

        Tapjoy.OnVideoStart += HandleVideoStart;
        Tapjoy.OnVideoError += HandleVideoError;
        Tapjoy.OnVideoComplete += HandleVideoComplete;
    }

    void OnDisable()
    {
        TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
        TJPlacement.OnContentReady -= HandlePlacementContentReady;
        TJPlacement.OnContentShow -= HandlePlacementContentShow;
        TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;

        Tapjoy.OnVideoStart -= HandleVideoStart;
        Tapjoy.OnVideoError -= HandleVideoError;
        Tapjoy.OnVideoComplete -= HandleVideoComplete;
    }

    /// <summary>
    /// A callback to invoke when a placement request succeeds.
    /// </summary>
    /// <param name="placement">The TJPalcement on which the request was made.</param>
    public void HandlePlacementRequestSuccess(TJPlacement placement)
    {
        if (placement.IsContentAvailable())
        {
            Debug.Log("C#: Content available for " + placement.GetName());
        }
        else
        {
            Debug.Log("C#: No content available for " + placement.GetName());
        }
    }

    /// <summary>
    /// A callback to invoke when a placement request fails.
    /// </summary>
    /// <param name="placement">The TJPalcement on which the request was made.</param>
    /// <param name="error">The error message for the failed placement request.</param>
    public void HandlePlacementRequestFailure(TJPlacement placement, string error)
    {
        Debug.Log("C#: HandlePlacementRequestFailure");
        Debug.Log("C#: Request for " + placement.GetName() + " has failed because: " + error);
    }

    /// <summary>
    /// A callback to invoke when a placement content is ready.
    /// </summary>
    /// <param name="placement">The TJPalcement on which the content is ready.</param>
    public void HandlePlacementContentReady(TJPlacement placement)
    {
        // The ad is shown as soon as its content is ready, and only a shown ad resets the lives
        // counter.
        if (placement.IsContentAvailable())
        {
            placement.ShowContent();
            ResetAdCounter();
        }
        else
        {
            Debug.Log("C#: no content");
        }
    }

    /// <summary>
    /// A callback to invoke when a placement content shows.
    /// </summary>
    /// <param name="placement">The TJPlacement on which the content shows.</param>
    public void HandlePlacementContentShow(TJPlacement placement)
    {
        Debug.Log("C#: HandlePlacementContentShow");
    }

    /// <summary>
    /// A callback to invoke when a placement content is dismissed.
    /// </summary>
    /// <param name="placement">The TJPalcement on which the content is dismissed.</param>
    public void HandlePlacementContentDismiss(TJPlacement placement)
    {
        Debug.Log("C#: HandlePlacementContentDismiss");
    }

    /// <summary>
    /// A callback to invoke when a video starts.
    /// </summary>
    public void HandleVideoStart()
    {
        Debug.Log("C#: HandleVideoStarted");
    }

    /// <summary>
    /// A callback to invoke when a video errors.
    /// </summary>
    /// <param name="status">Error status.</param>
    public void HandleVideoError(string status)
    {
        Debug.Log("C#: HandleVideoError, status: " + status);
    }

    /// <summary>
    /// A callback to invoke when a video completes.
    /// </summary>
    public void HandleVideoComplete()
    {
        Debug.Log("C#: HandleVideoComplete");
    }

    /// <summary>
    /// The placement is static and made once, then reused for every request. Nothing is requested
    /// while Tapjoy is not connected.
    /// </summary>
    public void ShowIntervalAd()
    {
        if (p == null)
        {
            p = TJPlacement.CreatePlacement("BetweenLives");
        }

        if (Tapjoy.IsConnected && p != null)
        {
            p.RequestContent();
        }

    }

    private void ResetAdCounter()
    {
        // Set to 1, not 0, so counting starts again from the life in which the ad was shown.
        currentLivesCounter = 1;
    }

}
