/*
 * Runs a holiday booking form. Each time the form is enabled, it fills the destination dropdown
 * with distinct random countries and hides the partner and children toggles when the player has
 * neither. Every frame, Update copies the widget values into the public fields, recomputes the
 * cost and checks the destination against ongoing wars. The class dropdown's caption text is the
 * shared key: CruiseCheck, Update and GetCost each compare it as a string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class HolidayBooker : MonoBehaviour
{
    public You player; 
    public string holidayDestination;
    public string flightClass;
    public bool partnerGoing;
    public bool childrenGoing;
    public int hotelRating;
    public int cost;
    public int yearFor;

    public Dropdown holidaySelector;
    public Dropdown classOfTravelSelector;
    public Spinner hotelRatingSpin;
    public Toggle InvitePartnerToggle;
    public Toggle InviteChildrenToggle;
    public Spinner YearToGoSpin;
    public Spinner daysForCruiseSpin;
    public Text holidayCost;
    public Text durationText;
    public Text hotelRatingText;
    public Text warWarning;
    public GameObject durationSpinner;
    public GameObject hotelRatingSpinner;

    /// <summary>
    /// Refilled on each enable with ten country names drawn with replacement, so it can hold
    /// repeats.
    /// </summary>
    public List<string> randomDestinations = new List<string>();
    //only using hashset because unique dont work goddamnit
    public HashSet<string> unique_items;

    void OnEnable()
    {
        // Both lists are cleared first, so options from an earlier enable do not pile up.
        holidaySelector.options.Clear();
        randomDestinations.Clear();
        for (int i = 0; i < 10; i++)
        {
            // Random.Range with int bounds excludes the maximum, so any index from 0 to Count-1
            // can be drawn.
            int countryIndex = UnityEngine.Random.Range(0, CountryHandler.instance.country.Count);
            randomDestinations.Add(CountryHandler.instance.country[countryIndex].countryName);
        }
        
        // The set drops repeated names, so the dropdown gets one to ten options; for example, a
        // draw with three duplicates yields seven.
        unique_items = new HashSet<string>(randomDestinations);
        foreach (string country in unique_items)
        {
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = country;
            holidaySelector.options.Add(option);
            
        }
        
        // The toggle is switched off before it is hidden, so Update cannot read a leftover true
        // into partnerGoing.
        if (player.partner == null)
        {
            InvitePartnerToggle.isOn = false;
            InvitePartnerToggle.gameObject.SetActive(false);
        }
        else if (player.partner != null)
        {
            InvitePartnerToggle.gameObject.SetActive(true);
        }

        // The toggle shows whenever the children list is non-empty, but GetCost charges only for
        // children marked alive.
        if (player.children.Count == 0)
        {
            InviteChildrenToggle.isOn = false;
            InviteChildrenToggle.gameObject.SetActive(false);
        }
        else if (player.children.Count > 0)
        {
            InviteChildrenToggle.gameObject.SetActive(true);
        }

        // Refreshing updates captionText, which Update, CruiseCheck and GetCost read instead of an
        // option index.
        holidaySelector.RefreshShownValue();
        classOfTravelSelector.RefreshShownValue();
    }
    /// <summary>
    /// Shows the duration controls and hides the hotel rating controls only when the caption is
    /// exactly "Cruise"; any other caption does the reverse.
    /// </summary>
    public void CruiseCheck()
    {
        if (classOfTravelSelector.captionText.text == "Cruise")
        {
            durationText.gameObject.SetActive(true);
            durationSpinner.SetActive(true);
            hotelRatingText.gameObject.SetActive(false);
            hotelRatingSpinner.SetActive(false);
        }
        else
        {
            durationText.gameObject.SetActive(false);
            durationSpinner.SetActive(false);
            hotelRatingText.gameObject.SetActive(true);
            hotelRatingSpinner.SetActive(true);
        }
    }
    void Update()
    {
        flightClass = classOfTravelSelector.captionText.text;
        hotelRating = hotelRatingSpin.Value;
        // The player's current age plus the spinner offset; for example, age 30 and a spinner
        // value of 2 give 32.
        yearFor = (player.age + YearToGoSpin.Value);
        holidayDestination = holidaySelector.captionText.text;
       
        if (InvitePartnerToggle.isOn)
        {
            partnerGoing = true;
        }
        else
        {
            partnerGoing = false;
        }
        if(InviteChildrenToggle.isOn)
        {
            childrenGoing = true;
        }
        else
        {
            childrenGoing = false;
        }

        // GetCost runs after the toggles are read because it uses this frame's partnerGoing and
        // childrenGoing.
        GetCost();

        holidayCost.text = "Holiday Cost: " + cost.ToString("N0");
        warCheck();
    }

    /// <summary>
    /// Charges one fare per traveller plus a flat hotel charge. For example, Business with a
    /// partner, two living children and rating 4 gives 600 + 600 + 1200 + 348 = 2748.
    /// </summary>
    private void GetCost()
    {
        int fare = 0;
        int total = 0;

        // A caption that matches no class leaves the fare at 0, so only the hotel charge remains.
        if (classOfTravelSelector.captionText.text == "Economy")
        {
            fare += 250;
        }
        else if(classOfTravelSelector.captionText.text == "Premium Economy")
        {
            fare += 350;
        }
        else if (classOfTravelSelector.captionText.text == "Business")
        {
            fare += 600;
        }
        else if (classOfTravelSelector.captionText.text == "First Class")
        {
            fare += 1000;
        }
        else if (classOfTravelSelector.captionText.text == "Cruise")
        {
            // A cruise costs 188 per day; for example, 7 days cost 1316.
            fare += (daysForCruiseSpin.Value * 188);
        }

        total += fare;

        if (partnerGoing)
        {
            total += fare;
        }

        if (childrenGoing)
        {
            total += (fare * player.children.FindAll(c => c.alive).Count);
        }

        // No hotel is charged for a cruise, where the rating spinner is hidden but keeps its last
        // value.
        int hotelCost = classOfTravelSelector.captionText.text == "Cruise" ? 0 : 87 * hotelRatingSpin.Value;

        total += hotelCost;

        cost = total;

    }

    public void getCountry() 
    {
        holidayDestination = holidaySelector.captionText.text;
        warCheck();
    }

    /// <summary>
    /// A blank or whitespace-only caption counts as no destination; the dropdown is then focused
    /// and false is returned.
    /// </summary>
    public bool Validate()
    {
        bool hasDestination = holidaySelector.captionText.text.Trim().Length > 0;
        if (!hasDestination)
        {
            holidaySelector.Select();
        }

        return hasDestination;
    }

    /// <summary>
    /// The warning is shown if the destination is a belligerent in any ongoing war. The
    /// first match returns, so the warning stays visible.
    /// </summary>
    private void warCheck() 
    {
        // With no wars or no belligerents, no branch runs and the warning keeps its previous
        // state.
        for (int i = 0; i < WarHandler.instance.wars.Count; i++)
        {
            for (int j = 0; j < WarHandler.instance.wars[i].belligerents.Count; j++)
            {
                if (WarHandler.instance.wars[i].status == WarHandler.War.warStatus.Ongoing)
                {
                    if (holidayDestination.Equals(WarHandler.instance.wars[i].belligerents[j].countryName))
                    {
                        warWarning.gameObject.SetActive(true);
                        return;
                    }
                }
                warWarning.gameObject.SetActive(false);
            }
        }
    }
}
