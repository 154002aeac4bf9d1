/*
 * Holds one house's figures and writes them into its labels every frame, so a change to any public
 * field shows on screen at once with no refresh call.
 */
using UnityEngine;
using UnityEngine.UI;

public class HouseDetails : MonoBehaviour
{
    public string houseName;
    public int value;
    public string taxBand;
    public int annualTax;

    public int bedrooms;
    public int bathrooms;

    public bool garden;
    public bool parking;

    public Text valueText;
    public Text taxBandText;
    public Text annualTaxText;

    public Text bedroomText;
    public Text bathroomText;
    public Text gardenText;
    public Text parkingText;

    // Update is called once per frame
    void Update ()
    {
        // "N0" adds thousands separators and drops decimals under the current culture; for
        // example, 250000 shows as "250,000" under an English culture.
        valueText.text = "Value: " + value.ToString("N0");
        taxBandText.text = "Tax Band: " + taxBand;
        annualTaxText.text = "Annual House Tax: " + annualTax.ToString("N0");
        bedroomText.text = "Amount of Bedrooms: " + bedrooms;
        bathroomText.text = "Amount of Bathrooms: " + bathrooms;
        // Bool fields print as "True" or "False".
        gardenText.text = "Garden: " + garden;
        parkingText.text = "Parking: " + parking;

    }
}
