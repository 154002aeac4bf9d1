/*
 * Shows a company's details on screen, rewriting every label each frame from the public fields.
 * Underscores in the industry name become spaces. The ticker and share price appear only when the
 * company is publicly listed, and both show "--" otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class CurrentCompanyDetails : MonoBehaviour
{
    public string CEOName, companyName, industry;
    public int amountEmployees;
    public bool publicIPO;
    public string stockTicker;
    public float sharePrice;
    public long value;

    public Text CEOText, industryText, employeesText, IPOText, tickerText, sharePriceText, valueText;
	// Update is called once per frame
	void Update () 
    {
        CEOText.text = "CEO: " + CEOName;

        industryText.text = "Industry: " + industry.Replace("_", " ");
        employeesText.text = "Amount of Employees: " + amountEmployees.ToString ("N0");

        if (publicIPO)
        {
            IPOText.text = "On Stock Market: Yes";
            tickerText.text = "Stock Ticker: " + stockTicker;
            sharePriceText.text = "Share Price: " + sharePrice.ToString("N0");
        } else 
        {
            IPOText.text = "On Stock Market: No";
            tickerText.text = "Stock Ticker: --";
            sharePriceText.text = "Share Price: --";
        }

        valueText.text = "Company Value: " + value.ToString("N0");
	}
}
