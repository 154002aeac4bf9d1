/*
 * Runs the driving test. DrivingTest offers it in a dialog, and the Yes action goes through
 * Examination to ExaminationButton. That method charges testCost, rolls pass or fail, and on a
 * pass grants the license, appends a qualification line and disables the test button. Start must
 * run first, since it finds the player and event objects that ExaminationButton uses.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class DrivingHandler : MonoBehaviour
{
    public int testCost = 60;
    public Text qualList;
    private You player;
    private EventHandler events;
    public DamageHandler damage;
    public RomanceHandler romanceH;

    public Dialog dialogBox;

    public Button drivingTest;

    /// <summary>
    /// Counts paid attempts and is raised before the roll, so the first attempt sees 1.
    /// </summary>
    public int testsTaken;

    [System.Serializable]

    public struct Car
    {
        public int value;
    }


    public void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<You>();
        events = GameObject.Find("EventSystem").GetComponent<EventHandler>();
    }

    public void DrivingTest()
    {
        Dialog d = dialogBox.Template();

        d.Show("Vroooooom", "You are now old enough to take your driving test.\n\nWill you do it?", new DialogActions() {
            { "Yes", () => Examination() },
                { "No", () => Dialog.Close() },
            },
                "Yes", null, null, true, null, new Color(0f, 0f, 0f, 0.8f)
            );
    }

    /// <summary>
    /// Returns true as the result the dialog's Yes action expects. The actual work happens in
    /// ExaminationButton.
    /// </summary>
    public bool Examination()
    {
        ExaminationButton();

        return true;
    }

    public void ExaminationButton()
    {
        // Both conditions are needed: a short balance or an existing license sends the call to
        // CantAfford without charging.
        if (player.bankBalance >= testCost && player.drivingLicense == false)
        {
            testsTaken += 1;

            player.bankBalance -= testCost;

            // answer runs from 0 to 98. A first attempt passes on 47 or more (52 in 99), and later
            // attempts need 60 or more (39 in 99). An answer of 50 therefore passes on the first
            // try but fails on a retry.
            int answer = Random.Range(0, 99);
            if (answer >= 47 && testsTaken == 1)
            {
                events.GeneralAlert("Road Worthy", "You passed your driving test after " + testsTaken + " attempt(s).");
                player.drivingLicense = true;
                player.happiness += 5;
                EventHandler.instance.GenericEvent("\nI passed my driving test after " + testsTaken + " attempt(s).");
                qualList.text = qualList.text + "\n\nFull driving license.";
                drivingTest.interactable = false;
            }
            else if (answer >= 60 && testsTaken > 1)
            {
                events.GeneralAlert("Road Worthy", "You passed your driving test after " + testsTaken + " attempt(s).");
                player.drivingLicense = true;
                player.happiness += 2;
                EventHandler.instance.GenericEvent("\nI passed my driving test after " + testsTaken + " attempt(s).");
                qualList.text = qualList.text + "\n\nFull driving license.";
                drivingTest.interactable = false;
            }
            else
            {
                // A failure costs happiness and is logged. It can then start an argument if the
                // player has a partner.
                player.happiness -= 5;
                events.GeneralAlert("Road Unworthy", "You failed your driving test.");
                EventHandler.instance.GenericEvent("\nI failed my driving test.");
                if (player.partner != null)
                {
                    if (player.partnerPersonality == BasePerson.PartnerPersonalityType.Crazy)
                    {
                        // A Crazy partner starts an argument on 0 to 50, which is 51 of 100 values.
                        // Any other partner does so on 0 to 5, which is 6 of 100.
                        if (Random.Range(0,100) <= 50)
                        {
                            romanceH.argument("I failed my driving test");
                        }
                    }
                    else
                    {
                        if (Random.Range(0, 100) <= 5)
                        {
                            romanceH.argument("I failed my driving test");
                        }
                    }
                }
            }
        }
        else
        {
            MoneyHandler.instance.CantAfford(testCost);
        }

        
    }
}
