/*
 * Whenever the car shop page is enabled, enables buying only for a player who is not in prison and
 * is at or above their country's driving age, and shows the bank balance abbreviated.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarPageHandler : MonoBehaviour
{
    public CarHandler cars;
    public You player;
    public Button buyCar;
    public Text playerBankAcc;

    void OnEnable()
    {
        ButtonChecks();
        SetBankAccText();
    }

    void ButtonChecks()
    {
        if (player.age >= player.CountryLivingIn.drivingAge && !player.prisoner) buyCar.interactable = true;
        else buyCar.interactable = false;
    }

    public void SetBankAccText()
    {
        // Each trailing comma in the format divides by 1000, so 12,000,000 shows as "12M" and
        // 5,000 as "5K".
        if (player.bankBalance >= 1000000000) playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString("#,##0,,,B");
        else if (player.bankBalance >= 1000000 && player.bankBalance < 1000000000) playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString("#,##0,,M");
        else playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString("#,##0,K");
    }
}
