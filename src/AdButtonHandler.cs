/*
 * Enables the watch-ad button only when no ad has been watched and the rewarded video placement
 * reports ready. Readiness is checked once each time the component is enabled, not while it stays
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class AdButtonHandler : MonoBehaviour
{
    public Button watchAd;
    public bool adWatched;

    public void OnEnable()
    {
        if (!adWatched)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                watchAd.interactable = true;
            }
            else
            {
                watchAd.interactable = false;
            }
        }
        else
        {
            watchAd.interactable = false;
        }
    }
}
