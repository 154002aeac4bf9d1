/*
 * Fills the CEO dashboard from the company in the jobs handler whose name contains the player's
 * current employer name, then decides which company action buttons can be pressed. OnEnable
 * refreshes it every time the panel is shown, and updateCompanyStats always ends with ButtonCheck,
 * so labels and button states come from the same company entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class CEODashboardController : MonoBehaviour {
    [Header("Core")]
    public You player;
    public JobsHandler jobH;
    
    [Header("Company Labels")]
    public Text companyNameText;
    public Text amountOfEmployeesText;
    public Text stockTickerText;
    public Text SharePriceText;
    public Text SharesOutstandingText;
    public Text CompanyValueText;
    public Text BoardExpectValueText;

    [Header("Company Buttons")]
    public Button IPOButton;
    public Button stockSplit;
    public Button reverseSplit;
    public Button RecruitmentDrive;
    

    void OnEnable()
    {
        updateCompanyStats();
    }

    public void updateCompanyStats()
    {
        // List.Find returns the first company in list order whose name contains the employer name,
        // so an earlier company with a longer name that includes it would be chosen.
        JobsHandler.Company playerCompany = jobH.companies.Find(x => x.name.Contains(player.currentJob.company.name));
        companyNameText.text = "<b>" + playerCompany.name + "</b>";
        // "N0" prints group separators and no decimals, e.g. 1234567 becomes "1,234,567" under an
        // English culture.
        amountOfEmployeesText.text = "<b>Amount of Employees</b> \n" + playerCompany.amountOfEmployees.ToString("N0");
        stockTickerText.text = "<b>Stock Ticker</b> \n" + playerCompany.stockTicker;
        SharePriceText.text = "<b>Share Price</b> \n" + playerCompany.sharePrice.ToString("N0");
        SharesOutstandingText.text = "<b>Shares Outstanding</b> \n" + playerCompany.sharesOutstanding.ToString("N0");
        CompanyValueText.text = "<b>Company Value</b> \n" + playerCompany.value.ToString("N0");
        // Reviews come every five years; with fiveYearCheck at 2 this gives 3.
        int yearsToNextReview = 5 - playerCompany.fiveYearCheck;
        BoardExpectValueText.text = "<b>Board's Expectations</b> \n" + playerCompany.valueBenchmark.ToString("N0") + "\n <i><size=30>(next review in " + yearsToNextReview + " years)</size></i>";

        ButtonCheck();
    }

    private void ButtonCheck()
    {
        JobsHandler.Company playerCompany = jobH.companies.Find(x => x.name.Contains(player.currentJob.company.name));

        // Once public, IPO is closed; a split needs a share price of at least 2.00 and a reverse
        // split at least 10 shares outstanding.
        if (playerCompany.publicIPO)
        {
            IPOButton.interactable = false;
            if (playerCompany.sharePrice >= 2.00f)
            {
                stockSplit.interactable = true;
            }
            else
            {
                stockSplit.interactable = false;
            }

            if (playerCompany.sharesOutstanding >= 10)
            {
                reverseSplit.interactable = true;
            }
            else
            {
                reverseSplit.interactable = false;
            }
        }
        else
        {
            IPOButton.interactable = true;
            stockSplit.interactable = false;
            reverseSplit.interactable = false;
        }

        // The recruitment drive stays open until the jobs handler flags it as used.
        if (!jobH.recruitmentDriveUsed)
        {
            RecruitmentDrive.interactable = true;
        }
        else
        {
            RecruitmentDrive.interactable = false;
        }
    }
}
