/*
 * Sells a lottery ticket costing one unit and draws at once, using the player found by tag in
 * Start. A win pays a prize sized by a random participant count, sets happiness to 100 and reports
 * a score and progress to the social platform. The ticket button is disabled after each purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LotteryHandler : MonoBehaviour
{
    private You player;
    int lotteryWinningChance;
    int participants;
    int prizeMoney;
    private EventHandler events;
    public Button lotteryButton;

    public void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<You>();
        events = GameObject.Find("EventSystem").GetComponent<EventHandler>();
    }

    public void BuyLotteryTicket()
    {
        if (player.bankBalance >= 1)
        {
            player.bankBalance--;
            TheDraw();
            lotteryButton.interactable = false;
        }
        else
        {
            MoneyHandler.instance.CantAfford(1);
        }
    }
    private void TheDraw()
    {
        // The upper bound is excluded, so values run from 0 to 149; a value below 2 wins, a chance
        // of 2 in 150.
        lotteryWinningChance = UnityEngine.Random.Range(0, 150);

        participants = UnityEngine.Random.Range(250000, player.CountryLivingIn.population);
        // The prize equals the participant count; for example, 400,000 participants give a prize
        // of 400,000.
        prizeMoney = participants;
        if (lotteryWinningChance < 2)
        {
            events.GeneralAlert("Jackpot!", "You won " + prizeMoney.ToString("N0") + " in the lottery!");
            EventHandler.instance.GenericEvent("\nI won " + prizeMoney.ToString("N0") + " in the lottery!", false);
            player.bankBalance += prizeMoney;
            player.happiness = 100;
            Social.ReportScore(prizeMoney, "LEADERBOARD_ID_PLACEHOLDER", success => { });
            Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, success => { });
        }
        else
        {
            events.GeneralAlert("Bad Luck", "You did not win the prize of " + prizeMoney.ToString("N0") + " in the lottery!");
        }
    }
}
