/*
 * Drives a mortgage dialog from two sliders. Update keeps the deposit range between 10% of the
 * house value and the player's bank balance, and a change to either slider recomputes the monthly
 * payment.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class MortgageDialog : MonoBehaviour
{

    public Text houseValueText;

    public int houseValue;

    public Text depositHeader;
    public Text repaymentHeader;
    public Text monthlyCost;

    [SerializeField] public Slider deposit;
    [SerializeField] public Slider repaymentTerm;

    public int _deposit;
    public int repayments;
    public int monthlyAmount;

    void OnEnable()
    {
        repaymentTerm.value = 25;
        // Starts the deposit at twice the slider's minimum, which is 20% of the house value once
        // Update has set that minimum.
        deposit.value = (deposit.minValue * 2);
    }

    void Update()
    {
        houseValueText.text = "Property Value: " + houseValue.ToString("N0");
        deposit.minValue = (houseValue / 10); //min deposit is 10% of house
        deposit.maxValue = GameObject.Find("Player").GetComponent<You>().bankBalance;
    }

    public void UpdateDeposit()
    {
        depositHeader.text = "Deposit: " + deposit.value.ToString("N0");
        _deposit = (int)deposit.value;
        MonthlyCost();
    }

    public void UpdateRepaymentTerm()
    {
        repaymentHeader.text = "Repayment Term: " + repaymentTerm.value.ToString();
        repayments = (int)repaymentTerm.value;
        MonthlyCost();
    }

    void MonthlyCost()
    {
        int loan = houseValue - (int)deposit.value;

        // Integer division truncates twice: a house of 200,000 with a deposit of 20,000 over 25
        // years gives 180,000 / 25 = 7,200, then 7,200 / 12 = 600.
        monthlyAmount = loan / (int)repaymentTerm.value / 12;

        monthlyCost.text = "Monthly Payment: " + monthlyAmount.ToString("N0");

    }
}
