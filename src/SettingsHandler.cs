/*
 * Loads saved settings from PlayerPrefs into UI controls when the component wakes, and writes them
 * back when the controls call the public handlers. Each on/off setting is stored as an int, 1 or
 * 0, under its own key, and the events log speed is stored as a float. Awake first publishes the
 * component through the static instance, then restores the slider and the toggles. SignOutGPGS
 * signs out of Google Play Games and reports this through the event handler's alert.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingsHandler : MonoBehaviour
{
    public Text eventsLogHeader;
    public Slider eventsLogSpeed;
    public Toggle analyticsSending;
    public Toggle disasterNofitications;
    public Toggle familyNofitications;
    public Toggle warNofitications;
    public EventHandler eventsH;

    /// <summary>
    /// Set in Awake, so it points to the most recently awakened SettingsHandler; any read before an
    /// Awake has run sees null.
    /// </summary>
    public static SettingsHandler instance;

    private void Awake()
    {
        instance = this;

        if (PlayerPrefs.HasKey("EventsLogSpeed"))
        {
            eventsLogSpeed.value = PlayerPrefs.GetFloat("EventsLogSpeed");
        }
        else
        {
            // With no saved speed, the slider starts at 255. Slider clamps its value to its
            // min/max range, so the real default depends on the slider's bounds.
            eventsLogSpeed.value = 255;
        }
        // Updates the label and also saves the current slider value to EventsLogSpeed, so the key
        // exists after the first run.
        ChangeSpeedInHeader();

        // A missing key is created as 1 without touching the toggle, which keeps its scene state.
        // A stored value other than 0 or 1 also leaves the toggle unchanged. The same pattern
        // follows for each notification key.
        if (!PlayerPrefs.HasKey("SendingAnalytics"))
        {
            PlayerPrefs.SetInt("SendingAnalytics", 1);
        }
        else if (PlayerPrefs.GetInt("SendingAnalytics") == 1)
        {
            analyticsSending.isOn = true;
        }
        else if (PlayerPrefs.GetInt("SendingAnalytics") == 0)
        {
            analyticsSending.isOn = false;
        }

        if (!PlayerPrefs.HasKey("DisasterNotifications"))
        {
            PlayerPrefs.SetInt("DisasterNotifications", 1);
        }
        else if (PlayerPrefs.GetInt("DisasterNotifications") == 1)
        {
            disasterNofitications.isOn = true;
        }
        else if (PlayerPrefs.GetInt("DisasterNotifications") == 0)
        {
            disasterNofitications.isOn = false;
        }

        if (!PlayerPrefs.HasKey("FamilyNotifications"))
        {
            PlayerPrefs.SetInt("FamilyNotifications", 1);
        }
        else if (PlayerPrefs.GetInt("FamilyNotifications") == 1)
        {
            familyNofitications.isOn = true;
        }
        else if (PlayerPrefs.GetInt("FamilyNotifications") == 0)
        {
            familyNofitications.isOn = false;
        }

        if (!PlayerPrefs.HasKey("WarNotifications"))
        {
            PlayerPrefs.SetInt("WarNotifications", 1);
        }
        else if (PlayerPrefs.GetInt("WarNotifications") == 1)
        {
            warNofitications.isOn = true;
        }
        else if (PlayerPrefs.GetInt("WarNotifications") == 0)
        {
            warNofitications.isOn = false;
        }
    }

    public void ChangeSpeedInHeader ()
    {
        // Example: a slider value of 255 shows "Events Log Speed: 255".
        eventsLogHeader.text = "Events Log Speed: " + eventsLogSpeed.value;
        // Saving on every call keeps the stored speed equal to what the header shows.
        PlayerPrefs.SetFloat("EventsLogSpeed", eventsLogSpeed.value);
    }

    public void SignOutGPGS()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        // eventsH must be assigned. The alert is raised after SignOut returns.
        eventsH.GeneralAlert("Signed Out", "You have signed out of Google Play Game Services.");
    }

    public void ToggleAnalytics()
    {
        // Stores 1 for on and 0 for off, the encoding that Awake reads back. The three
        // notification handlers below follow the same rule.
        if (analyticsSending.isOn == true)
        {
            PlayerPrefs.SetInt("SendingAnalytics", 1);
        }
        else if (analyticsSending.isOn == false)
        {
            PlayerPrefs.SetInt("SendingAnalytics", 0);
        }
    }

    public void ToggleWarNotifications()
    {
        if (warNofitications.isOn == true)
        {
            PlayerPrefs.SetInt("WarNotifications", 1);
        }
        else if (warNofitications.isOn == false)
        {
            PlayerPrefs.SetInt("WarNotifications", 0);
        }
    }

    public void ToggleDisasterNotifications()
    {
        if (disasterNofitications.isOn == true)
        {
            PlayerPrefs.SetInt("DisasterNotifications", 1);
        }
        else if (disasterNofitications.isOn == false)
        {
            PlayerPrefs.SetInt("DisasterNotifications", 0);
        }
    }

    public void ToggleFamilyNotifications()
    {
        if (familyNofitications.isOn == true)
        {
            PlayerPrefs.SetInt("FamilyNotifications", 1);
        }
        else if (familyNofitications.isOn == false)
        {
            PlayerPrefs.SetInt("FamilyNotifications", 0);
        }
    }
}
