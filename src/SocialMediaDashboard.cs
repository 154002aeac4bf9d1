/*
 * Shows the player's social media counts and a join or leave button. On enable, the counts, the
 * label and their visibility follow whether the player is on social media. A country that
 * disallows social media disables the button and hides the counts, whatever the player's flag
 * says. SocialMediaJoin flips the flag, logs the change as a life event and updates the label and
 * visibility to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialMediaDashboard : MonoBehaviour
{
    public You player;
    public Text drunkPictures;
    public Text socialFollowers;
    public Text celebritySelfies;
    public Button socialMediaJoinToggle;

    private void OnEnable()
    {
        // The counts are written before visibility is decided, so hidden labels already hold
        // current numbers if SocialMediaJoin later shows them.
        drunkPictures.text = "Drunk Pictures\n" + player.timesPicturesOfYouDrunk.ToString("N0");
        celebritySelfies.text = "Celebrity Selfies\n" + player.timesCelebritySelfies.ToString("N0");
        socialFollowers.text = "Followers\n" + player.socialMediaFollowers.ToString("N0");

        if (player.CountryLivingIn.allowSocialMedia)
        {
            socialMediaJoinToggle.interactable = true;

            if (player.onSocialMedia)
            {
                socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Leave Social Media";
                socialFollowers.gameObject.SetActive(true);
                celebritySelfies.gameObject.SetActive(true);
                drunkPictures.gameObject.SetActive(true);
            }
            else
            {
                socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Join Social Media";
                socialFollowers.gameObject.SetActive(false);
                celebritySelfies.gameObject.SetActive(false);
                drunkPictures.gameObject.SetActive(false);
            }
        }
        else
        {
            // Under a ban player.onSocialMedia is left unchanged; only the page reflects the ban.
            socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Social Media is banned";
            socialMediaJoinToggle.interactable = false;
            socialFollowers.gameObject.SetActive(false);
            celebritySelfies.gameObject.SetActive(false);
            drunkPictures.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// This method makes no country check of its own; in a banned country OnEnable has already
    /// disabled its button.
    /// </summary>
    public void SocialMediaJoin()
    {
        player.onSocialMedia = !player.onSocialMedia;

        if (player.onSocialMedia)
        {
            EventHandler.instance.GenericEvent("\nI joined social media.", false);
            socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Leave Social Media";
            player.onSocialMedia = true;
            socialFollowers.gameObject.SetActive(true);
            celebritySelfies.gameObject.SetActive(true);
            drunkPictures.gameObject.SetActive(true);
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI left social media.", false);
            socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Join Social Media";
            player.onSocialMedia = false;
            socialFollowers.gameObject.SetActive(false);
            celebritySelfies.gameObject.SetActive(false);
            drunkPictures.gameObject.SetActive(false);
        }
    }
}
