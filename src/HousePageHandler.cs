/*
 * Sets up the house purchase page when it is enabled. Buying is allowed only for players aged 18
 * or over who are not in prison, and the bank balance is shown in an abbreviated form.
 */
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class HousePageHandler : MonoBehaviour
{
    public HouseHandler houses;
    public You player;
    public Button buyHouse;
    public Text playerBankAcc;

    void OnEnable()
	{
        ButtonChecks();
        SetBankAccText();
    }

    private void ButtonChecks() 
    {
        if (player.age >= 18 && player.prisoner == false)
        {
            buyHouse.interactable = true;
        }
        else 
        {
            buyHouse.interactable = false;
        }
    }

    /// <summary>
    /// Each trailing comma in the format divides by 1000 before rounding, so 2,400,000 shows as 2M
    /// and 1,700,000,000 shows as 2B.
    /// </summary>
    public void SetBankAccText() 
    {
        if (player.bankBalance >= 1000000000)
        {
            playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString("#,##0,,,B");
        }
        else if (player.bankBalance >= 1000000 && player.bankBalance < 1000000000)
        {
            playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString("#,##0,,M");
        }
        else
        {
            playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString("#,##0,K");
        }
    }
}
