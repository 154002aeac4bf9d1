/*
 * Runs the in-game suicide action. It asks for confirmation in a modal dialog, then picks one of
 * seven scenarios at random and resolves it as a death or as a survival message. suicideYes logs
 * the attempt and, on a roll, passes the same scenario string to SuicideSuccess, which ends the
 * player's life with a cause text, or to suicideFailure, which opens the events page and logs
 * survival lines. Both branches match on parts of the scenario string, so the array entries and
 * the tests must stay in step.
 */
using UnityEngine;
using UIWidgets;

public class SuicideHandler : MonoBehaviour
{
    private You player;
    public Dialog dialogBox;
    public DamageHandler damageH;
    public MenuHandler MH;

	void Start ()
    {
        // Looks up the scene object named "Player" once. Any later action needs both that object
        // and its You component.
        player = GameObject.Find("Player").GetComponent<You>();
	}

    public void SuicideConfirmation()
    {
        // A dialog action returns bool. suicideYes returns true, so the dialog closes after Yes is
        // chosen.
        dialogBox.Template().Show("Suicide", "Are you sure you want to commit suicide?", actions: new DialogActions { { "Yes", suicideYes }, { "No", Dialog.Close } }, image: null, defaultActionButton: "Yes", backdropColor: new Color(0f, 0f, 0f, 0.8f));
    }

    private bool suicideYes()
    {
        string[] suicideMethods = { "a train", "hanging", "overdosing", "toaster in the bath", "cutting", "the stairs", "traffic" };

        string suicideMethod = suicideMethods[Random.Range(0, suicideMethods.Length)];
        // Random.Range(0, 100) gives 0 to 99. Values 41 to 99 (59 in 100) lead to death, and 0 to
        // 40 (41 in 100) lead to survival.
        int suicideSuccessChance = Random.Range(0, 100);
        EventHandler.instance.GenericEvent("\nI attempted to commit suicide via " + suicideMethod + ".", false);

        if (suicideSuccessChance > 40)
        {
            SuicideSuccess(suicideMethod);
        }
        else
        {
            suicideFailure(suicideMethod);
        }

        return true;
    }

    private void SuicideSuccess(string suicideMethod)
    {
        // The pronouns stay empty for any gender other than "Male" or "Female". Only the cutting
        // text uses them.
        string possesivePronoun = string.Empty;
        string pronoun = string.Empty;

        if (player.gender == "Male")
        {
            possesivePronoun = "His";
            pronoun = "He";
        }
        else if (player.gender == "Female")
        {
            possesivePronoun = "Her";
            pronoun = "She";
        }
        
        // Only the train case tests for equality; the rest test for a substring. Each entry of the
        // scenario array reaches exactly one branch.
        if (suicideMethod == "a train")
        {
            // The integer Random.Range excludes its upper bound, so the delay is 1 to 9 hours.
            int trainsDelayedTime = Random.Range(1, 10);
            player.death(player, "jumping in front of a train, which delayed the trains by " + trainsDelayedTime + " hour(s),");
        }
        else if (suicideMethod.Contains("hanging"))
        {
            player.death(player, "hanging themself");
        }
        else if (suicideMethod.Contains("overdosing"))
        {
            player.death(player, "overdosing");
        }
        else if (suicideMethod.Contains("bath"))
        {
            player.death(player, "getting into the bath with a toaster");
        }
        else if (suicideMethod.Contains("cutting"))
        {
            // The body part comes from the DamageHandler list that matches the player's gender.
            // For any other gender, body stays empty.
            string body = string.Empty;
            if (player.gender == "Male")
            {
                int maleBodyPart = Random.Range(0, damageH.maleBodyParts.Length);
                body = damageH.maleBodyParts[maleBodyPart];
            }

            if (player.gender == "Female")
            {
                int femaleBodyPart = Random.Range(0, damageH.femaleBodyParts.Length);
                body = damageH.femaleBodyParts[femaleBodyPart];
            }

            // For a male player the cause reads "blood loss because he cut off his " followed by
            // the part name.
            player.death(player, "blood loss because " + pronoun.ToLower() + " cut off " + possesivePronoun.ToLower() + " " + body);
        }
        else if (suicideMethod.Contains("stairs"))
        {
            player.death(player, "throwing themselves down the stairs");
        }
        else if (suicideMethod.Contains("traffic"))
        {
            player.death(player, "running into traffic");
        }
    }

    private void suicideFailure(string suicideMethod)
    {
        // Opens the events page first, so the log lines that follow are in view.
        MH.OpenEventsPage();

        if (suicideMethod.Contains("a train"))
        {
            string trainTrackMessage = "\nI stood on the train tracks.";
            EventHandler.instance.GenericEvent(trainTrackMessage, false);
            // 0 or 1, so the two survival outcomes are equally likely.
            int chance = Random.Range(0, 2);

            if (chance == 0)
            {
                string train1Message = "\nThe train stopped in time.";
                EventHandler.instance.GenericEvent(train1Message, false);
            }
            else
            {
                string train2Message = "\nA gust of wind blew me off the tracks.";
                EventHandler.instance.GenericEvent(train2Message, false);
            }
        }
        else if (suicideMethod.Contains("hanging"))
        {
            string[] breakNames = { "box", "chair", "stool" };

            // One of the three props, each picked with equal odds.
            string breakName = breakNames[Random.Range(0, breakNames.Length)];
            string hangMessage = "\nThe " + breakName + " collapsed as I stood on it.";
            EventHandler.instance.GenericEvent(hangMessage, false);
        }
        else if (suicideMethod.Contains("overdosing"))
        {
            string overdoseMessage = "\nI swallowed placebo pills.";
            EventHandler.instance.GenericEvent(overdoseMessage, false);
        }
        else if (suicideMethod.Contains("bath"))
        {
            string bathtoasterMessage = "\nI don't own a toaster.";
            EventHandler.instance.GenericEvent(bathtoasterMessage, false);
        }
        else if (suicideMethod.Contains("cutting"))
        {
            string[] cutMethods = { "blade", "knife" };
            string cutMethod = cutMethods[Random.Range(0, cutMethods.Length)];
            string cutMessage = "\nI couldn't find a " + cutMethod + ".";
            EventHandler.instance.GenericEvent(cutMessage, false);
        }
        else if (suicideMethod.Contains("stairs"))
        {
            string stairsMessage = "\nI landed safely at the bottom of the stairs.";
            EventHandler.instance.GenericEvent(stairsMessage, false);
        }
        else if (suicideMethod.Contains("traffic"))
        {
            int chance = Random.Range(0, 2);
            if (chance == 0)
            {
                string traffic1Message = "\nThere was no traffic.";
                EventHandler.instance.GenericEvent(traffic1Message, false);
            }
            else
            {
                string[] vehicles = { "bus", "car", "truck", "van" };

                string vehicle = vehicles[Random.Range(0, vehicles.Length)];
                string body = string.Empty;

                // The driver's body part comes from the male or the female list by a separate coin
                // flip, so it does not depend on the player's gender.
                if (Random.Range(0, 2) == 0)
                {
                    int maleBodyPart = Random.Range(0, damageH.maleBodyParts.Length);
                    body = damageH.maleBodyParts[maleBodyPart];
                }
                else
                {
                    int femaleBodyPart = Random.Range(0, damageH.femaleBodyParts.Length);
                    body = damageH.femaleBodyParts[femaleBodyPart];
                }

                string traffic2message = "\nI jumped in front of a " + vehicle + ", it swerved out of the way and ended up in a crash.";
                EventHandler.instance.GenericEvent(traffic2message, false);
                // The text from damageTypes is placed before "their" and the body part to form the
                // injury sentence.
                string traffic3Message = "\nThe driver " + damageH.damageTypes[Random.Range(0, damageH.damageTypes.Length)] + " their " + body + ".";
                EventHandler.instance.GenericEvent(traffic3Message, false);
            }
        }
    }
}
