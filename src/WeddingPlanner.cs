/*
 * Collects wedding options from six toggles, two dropdowns and a spinner, and mirrors them into
 * public fields every frame. OnEnable fills the honeymoon dropdown with random country names from
 * CountryHandler.instance. Update copies the inputs, recomputes the cost through GetCost and
 * writes it to the cost label. Validate only checks that a honeymoon destination is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WeddingPlanner : MonoBehaviour
{
    public int weddingNumber;

	public bool catering;
	public bool cake;
	public bool entertainment;
    public bool flowers;
    public bool photographer;
    public bool stationary;

    public string honeymoonDestination;
    public string flightClass;

    public int hotelRating;
    public int weddingCost;

    public Toggle checkCatering;
    public Toggle checkCake;
    public Toggle checkEntertainment;
    public Toggle checkFlowers;
    public Toggle checkPhotographer;
    public Toggle checkStationary;

    public Dropdown honeymoonSelector;
	public Dropdown classOfTravelSelector;

    public UIWidgets.Spinner hotelRatingSpin;

    public Text tweddingCost;

    public List<string> randomDestinations;
    public HashSet<string> unique_items;

    void OnEnable()
    {
        honeymoonSelector.options.Clear();
        randomDestinations.Clear();

		// The ten random picks may repeat. The HashSet drops duplicates, so the dropdown can hold
		// fewer than ten options; for example, two repeats leave eight. HashSet enumeration order
		// is not guaranteed, so the options need not follow pick order.
		for (int i = 0; i < 10; i++)
        {
            int randomCountry = Random.Range(0, CountryHandler.instance.country.Count);
            randomDestinations.Add(CountryHandler.instance.country[randomCountry].countryName);
        }

        unique_items = new HashSet<string>(randomDestinations);

        foreach (string des in unique_items)
        {
            honeymoonSelector.options.Add(new Dropdown.OptionData() { text = des });
        }

        honeymoonSelector.RefreshShownValue();
    }

    void Update()
    {
        catering = checkCatering.isOn;
        cake = checkCake.isOn;
        entertainment = checkEntertainment.isOn;
        flowers = checkFlowers.isOn;
        photographer = checkPhotographer.isOn;
        stationary = checkStationary.isOn;

        hotelRating = hotelRatingSpin.Value;

        GetCost();

        tweddingCost.text = "Wedding Cost: " + weddingCost.ToString("N0");

        honeymoonDestination = honeymoonSelector.captionText.text;
        flightClass = classOfTravelSelector.captionText.text;
    }

    /// <summary>
    /// Sums a fixed price for each ticked extra, twice the ticket price for the chosen class, and
    /// 87 per hotel rating point. For example, catering and cake with Business and rating 3 give
    /// 3063 + 296 + 1200 + 261 = 4820. A class caption matching none of the four names adds no
    /// ticket cost.
    /// </summary>
    void GetCost()
    {
        int ticketPrice = 0;

        int totalCost = 0;

        if (classOfTravelSelector.captionText.text == "Economy") ticketPrice = 250;
        else if (classOfTravelSelector.captionText.text == "Premium Economy") ticketPrice = 350;
        else if (classOfTravelSelector.captionText.text == "Business") ticketPrice = 600;
        else if (classOfTravelSelector.captionText.text == "First Class") ticketPrice = 1000;

        if (catering == true)
        {
            totalCost = totalCost + 3063;
        }

        if (cake == true)
        {
            totalCost = totalCost + 296;
        }

        if (entertainment == true)
        {
            totalCost = totalCost + 682;
        }

        if (flowers == true)
        {
            totalCost = totalCost + 560;
        }

        if (photographer == true)
        {
            totalCost = totalCost + 1399;
        }

        if (stationary == true)
        {
            totalCost = totalCost + 240;
        }

        totalCost = totalCost + (ticketPrice * 2);

        int hotelCost = 87 * hotelRatingSpin.Value;
        totalCost = totalCost + hotelCost;

        weddingCost = totalCost;
    }

    public void getCountry()
    {
        honeymoonDestination = honeymoonSelector.captionText.text;
    }

    /// <summary>
    /// Only the destination is required. An empty or whitespace-only caption moves focus to the
    /// dropdown and returns false.
    /// </summary>
    public bool Validate()
    {
        var isHoneymoonSelected = honeymoonSelector.captionText.text.Trim().Length > 0;

        if (!isHoneymoonSelected)
        {
            honeymoonSelector.Select();
        }

        return isHoneymoonSelected;
    }
}
