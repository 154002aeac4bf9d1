/*
 * Controls whether the social media dashboard is shown, and changes the player's follower count
 * each time FluctuateFollowers is called. Awake stores the component in a static instance so other
 * code can reach it; the last one to wake replaces any earlier one. Followers move by a percentage
 * of the current count, with a gentler rate once the count reaches a million. Reaching that mark
 * makes the player famous, once per component.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialMediaHandler : MonoBehaviour
{
    public static SocialMediaHandler instance;
    public You player;
    public GameObject socialMediaDashboard;
    /// <summary>
    /// Set when the fame event fires, so the famous flag, the reason and the message are added only
    /// the first time this component sees a million or more followers.
    /// </summary>
    private bool over1mFollowers;

	void Awake ()
    {
        instance = this;
    }

    public void OpenSocialDashboard()
    {
        socialMediaDashboard.SetActive(true);
    }

    public void CloseSocialDashboard()
    {
        socialMediaDashboard.SetActive(false);
    }

    public void FluctuateFollowers()
    {
        if (player.onSocialMedia)
        {
                if (player.socialMediaFollowers >= 1000000)
                {
                    // Random.Range(0, 2) returns 0 or 1, so loss and gain are equally likely. At a
                    // million or more the step is -3% or +1%; for example, 2,000,000 becomes
                    // 1,940,000 or 2,020,000.
                    if (Random.Range(0, 2) == 1)
                    {
                        player.socialMediaFollowers -= (int)(player.socialMediaFollowers * 0.03);
                    }
                    else
                    {
                        player.socialMediaFollowers += (int)(player.socialMediaFollowers * 0.01);
                    }

                    if (!over1mFollowers)
                    {
                        player.famous = true;
                        player.famousReasons.Add("Having over a million followers on social media");
                        over1mFollowers = true;
                        EventHandler.instance.GenericEvent("\nI've become famous for having over a million followers on social media.", false);
                    }
                }
                else
                {
                    // Below a million the step is -5% or +50%, so small accounts grow fast. A
                    // count of 0 stays at 0, because both steps scale the current count.
                    if (Random.Range(0, 2) == 1)
                    {
                        player.socialMediaFollowers -= (int)(player.socialMediaFollowers * 0.05);
                    }
                    else
                    {
                        player.socialMediaFollowers += (int)(player.socialMediaFollowers * 0.5);
                    }
                }

                // Keeps the stored count from ending below zero.
                if (player.socialMediaFollowers < 0)
                {
                    player.socialMediaFollowers = 0;
                }
            }
    }
}
