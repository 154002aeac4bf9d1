/*
 * Handles cosmetic surgery: a procedure name selects a price and a stat bonus. If the player can
 * afford it, the procedure is logged and a 5% failure roll is made. A failure lowers appearance
 * and takes no payment, while a success adds the bonus and deducts the price. A famous player then
 * takes a separate 5% roll for being caught by photographers, which costs happiness. Stats are
 * refreshed after every procedure the player could afford.
 */
using UnityEngine;
using UnityEngine.UI;

public class CosmeticSurgeryDashboard : MonoBehaviour
{
    public You player;
    public StatsPageHandler stattyP;

    [Header("Procedures")]
    public Button faceLiftToggle;
    public Button neckLiftToggle;
    public Button browLiftToggle;
    public Button tummyTuckToggle;
    public Button scarTreatmentToggle;
    public Button hairTransplantToggle;

    void OnEnable ()
    {
        // Below 18, this method does not change the procedure buttons.
        if (player.age >= 18)
        {
            faceLiftToggle.interactable = true;
            neckLiftToggle.interactable = true;
            browLiftToggle.interactable = true;
            tummyTuckToggle.interactable = true;
            scarTreatmentToggle.interactable = true;
            hairTransplantToggle.interactable = true;
        }
    }

    public void CosmeticProcedure(string procedure)
    {
        // A name not in the price table costs 0, so the affordability check always passes for it.
        int cost = GetProcedurePrice (procedure);

        if (player.bankBalance < cost)
        {
            MoneyHandler.instance.CantAfford (cost);
        } else
        {
            EventHandler.instance.GenericEvent("\nI had a " + procedure.ToLower() + ".");
            EventHandler.instance.GeneralAlert("Under The Knife", "You had a " + procedure.ToLower() + ".");
            // An integer Random.Range excludes its upper bound, so the values 0 to 4 give a 5 in
            // 100 chance of failure.
            if (Random.Range(0, 100) < 5)
            {
                FailedSurgery();
            }
            else
            {
                EventHandler.instance.GenericEvent("\nThe procedure went well.");
                GetBonuses(procedure);
                // The price is only deducted on a successful procedure.
                player.bankBalance -= cost;
            }
            // A separate roll from the failure roll, applied only to famous players and whatever
            // the outcome.
            if (Random.Range(0, 100) < 5 && player.famous)
            {
                PaparazziCaught(procedure);
            }
            stattyP.UpdateStats();
        }
    }

    int GetProcedurePrice(string procedure)
    {
        int cost = 0;

        if (procedure == "Face Lift")
        {
            cost = 2150;
        } else if (procedure == "Neck Lift")
        {
            cost = 1365;
        } else if (procedure == "Brow Lift")
        {
            cost = 1890;
        } else if (procedure == "Tummy Tuck")
        {
            cost = 2590;
        } else if (procedure == "Scar Treatment")
        {
            cost = 765;
        } else if (procedure == "Hair Transplant")
        {
            cost = 2420;
        }

        return cost;
    }

    void GetBonuses(string procedure)
    {
        if (procedure == "Face Lift")
        {
            // Integer ranges exclude the maximum, so a face lift adds 7 to 14 appearance.
            player.appearance += Random.Range(7, 15);
        } else if (procedure == "Neck Lift")
        {
            player.appearance += Random.Range(3, 7);
        } else if (procedure == "Brow Lift")
        {
            player.appearance += Random.Range(3, 6);
        } else if (procedure == "Tummy Tuck")
        {
            player.appearance += Random.Range(2, 5);
            player.fitness += Random.Range(2, 4);
        } else if (procedure == "Scar Treatment")
        {
            player.appearance += Random.Range(2, 5);
        } else if (procedure == "Hair Transplant")
        {
            player.appearance += Random.Range(3, 6);
        }
    }

    void FailedSurgery()
    {
        EventHandler.instance.GenericEvent("\nThe procedure went badly.");
        player.appearance -= Random.Range(3, 6);
    }

    void PaparazziCaught(string procedure)
    {
        int possibilities = Random.Range(0, 100);

        // Values 0 to 75 are 76 of the 100 possible values, so a published story is the likelier
        // outcome.
        if (possibilities <= 75)
        {
            EventHandler.instance.GenericEvent("\nI was caught by the Paparazzi having a " + procedure + ".");
            player.happiness -= 15;
        }
        else if (possibilities > 75)
        {
            EventHandler.instance.GenericEvent("\nI was caught by the Paparazzi having a " + procedure + ", the photos were not published.");
            player.happiness -= 5;
        }
    }

    public class procedures
    {
        string name;
        int cost;
        int minAppearanceIncrease;
        int maxAppearanceIncrease;
    }
}
