/*
 * Fills the finance page on enable. It refreshes net worth first, then shows salary and bank
 * balance, with a combined salary when the player lives with or is married to a partner.
 * Outgoings, tax, net worth, the country average and the world average income follow.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinanceHandler : MonoBehaviour
{
    public You player;
    public WorldHandler world;
    public Text yourSal, bankBalance, monthlyOutgoings, taxRate, netWorth, annualSalaryLabel, bankBalanceLabel, countryAvg, worldAvg;

    void OnEnable ()
    {
        // Must run before netWorth.text below, which reads the updated value.
        world.updateNetWorth (player);

        if (player.partner != null)
        {
            if (player.livingWithPartner || player.relationshipStatus == BasePerson.RelationshipStatus.Married)
            {
                annualSalaryLabel.text = "Combined Annual Salary";
                // The salaries are added together, but the bank balance shown under the combined
                // label is the player's own.
                int CombinedSal = player.currentJob.annualSalary + player.partner.currentJob.annualSalary;
                yourSal.text = CombinedSal.ToString("N0");
                bankBalanceLabel.text = "Combined Bank Balance";
                bankBalance.text = player.bankBalance.ToString("N0");
            } else
            {
                annualSalaryLabel.text = "Annual Salary";
                yourSal.text = player.currentJob.annualSalary.ToString("N0");
                bankBalanceLabel.text = "Bank Balance";
                bankBalance.text = player.bankBalance.ToString("N0");
            }
                
        }
        else
        {
            annualSalaryLabel.text = "Annual Salary";
            yourSal.text = player.currentJob.annualSalary.ToString("N0");
            bankBalanceLabel.text = "Bank Balance";
            bankBalance.text = player.bankBalance.ToString("N0");
        }

        // A balance of zero or above shows green; a negative balance shows red.
        if (player.bankBalance >= 0)
        {
            bankBalance.color = new Color32(75, 188, 127, 255);
        }
        else
        {
            bankBalance.color = new Color32(195, 60, 37, 255);
        }

        monthlyOutgoings.text = player.monthlyOutgoings.ToString("N0");
        taxRate.text = player.taxRate.ToString("N0") + "%";
        netWorth.text = player.netWorth.ToString("N0");
        countryAvg.text = player.CountryLivingIn.avgCountryIncome.ToString("N0");
        CalcWorldSal();

    }

    void CalcWorldSal ()
    {
        int total = 0;

        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            total += CountryHandler.instance.country [i].avgCountryIncome;
        }

        // Integer division truncates, e.g. averages of 100, 200 and 250 give 550 / 3 = 183.
        total = total / CountryHandler.instance.country.Count;

        worldAvg.text = total.ToString("N0");
    }
}
