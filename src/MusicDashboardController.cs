using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives which dashboard buttons are usable for the act chosen in the dropdown; every button is
/// disabled when the player has no bands.
/// </summary>
public class MusicDashboardController : MonoBehaviour
{
    public You player;

    // UI
    public Dropdown yourSelectedArtist;
    public string selectedArtist;
    public Button CreateRecord;
    public Button GoOnTour;
    public Button ViewArtistStats;
    public Button Disband;
    public Button Revive;

    private void OnEnable()
    {
        RefreshBands();
    }

    /// <summary>
    /// This function needs to be called whenever you load stats, disband or revive a band - to sync the selected index with what bands are actually alive.
    /// </summary>
    public void RefreshBands()
    {
        // set the options

        yourSelectedArtist.options.Clear();

        for (int i = 0; i < player.bands.Count; i++)
        {
            yourSelectedArtist.options.Add(new Dropdown.OptionData() { text = player.bands[i].artistName });
        }

        // set your dashboards for that band

        if (yourSelectedArtist.options.Count > 0)
        {
            // The caption is taken from the old value before it is reset to 0, so the caption can
            // name a different band than the one selected.
            yourSelectedArtist.captionText.text = yourSelectedArtist.options[yourSelectedArtist.value].text;
            yourSelectedArtist.value = 0;

            // Only called when at least one option exists, because ReselectBand indexes
            // player.bands with the dropdown value.
            ReselectBand();
        }
        else
        {
            CreateRecord.interactable = false;
            GoOnTour.interactable = false;
            ViewArtistStats.interactable = false;
            Disband.interactable = false;
            Revive.interactable = false;
        }
    }

    /// <summary>
    /// This function is called when the band is changed
    /// </summary>
    public void ReselectBand()
    {
        // Assumes the dropdown value is a valid index into player.bands, since the options are
        // built one per band in the same order.
        if (!player.bands[yourSelectedArtist.value].active)
        {
            CreateRecord.interactable = false;
            GoOnTour.interactable = false;
            ViewArtistStats.interactable = true;
            Disband.interactable = false;
            Revive.interactable = true;
        }
        else
        {
            // Create Record
            CreateRecord.interactable = true;

            // Go On Tour
            if (player.bands[yourSelectedArtist.value].records.Count > 0)
            {
                // Touring needs at least one record and the band's canTour flag; either missing
                // disables the button.
                if (player.bands[yourSelectedArtist.value].canTour)
                {
                    GoOnTour.interactable = true;
                }
                else
                {
                    GoOnTour.interactable = false;
                }
            }
            else
            {
                GoOnTour.interactable = false;
            }

            // View Artist Stats
            ViewArtistStats.interactable = true;

            // Disband
            Disband.interactable = true;

            // Revive
            Revive.interactable = false;
        }
    }
}
