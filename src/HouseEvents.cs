/*
 * Randomly triggers household mishaps for the player's owned properties and resolves them through
 * yes/no dialogs. HouseEventPicker rolls for a fire, a burst pipe or a power cut. Each starter
 * stores a randomly chosen owned house in selectedProperty, logs the event and shows a dialog. The
 * dialog's buttons call private handlers that later read selectedProperty for their messages. The
 * handlers roll outcomes that change happiness, health or bank balance, may kill the player, or
 * send repair costs through HouseDamage, which picks a price range by damage type and deducts it.
 */
using UnityEngine;
using UIWidgets;

public class HouseEvents : MonoBehaviour {

    [Header ("Core")]
    public You player;
    public DamageHandler damageH;

    [Header ("Dialog Windows")]
    public Dialog fireDialog;
    public Dialog pipesDialog;
    public Dialog noPowerDialog;

    /// <summary>
    /// Set by each event starter before its dialog is shown and read by the button handlers
    /// afterwards, so it must not change until the player answers.
    /// </summary>
    public HouseHandler.House selectedProperty;

    public void HouseEventPicker () {
        // Random.Range with ints excludes the upper bound, so this yields 0 to 74; values 0, 1 and
        // 2 each start one event, giving each a 1 in 75 chance, while the other 72 values do
        // nothing.
        int HouseEvent = Random.Range (0, 75);

        // The starters index player.houses at random, so they need at least one house; prisoners
        // get no event at all.
        if (player.houses.Count > 0) {
            if (HouseEvent == 0 && !player.prisoner) {
                houseFire ();
            } else if (HouseEvent == 1 && !player.prisoner) {
                pipesBurst ();
            } else if (HouseEvent == 2 && !player.prisoner) {
                noPower ();
            }
        }
    }

    /// <summary>
    /// Looks up a cost range for the given damage type, logs the cost and subtracts it from the
    /// bank balance. Upper bounds are exclusive, so "fire" costs 800 to 9,999. An unrecognised type
    /// leaves the price at 0, which is still logged and deducted. Within this class only "fire",
    /// "water" and "electric" are passed.
    /// </summary>
    public void HouseDamage (string damageType) {//Gets passed in a damage type
        int damagePrice = 0; //Protected from only being used in this method
        
        //Apply damage cost based on taken in damage type
        if(damageType == "earthquake"){
            damagePrice = Random.Range (950, 7500);
        }else if(damageType == "electric"){
            damagePrice = Random.Range (35, 500);
        }else if(damageType == "fire"){
            damagePrice = Random.Range (800, 10000);
        }else if(damageType == "meteorite"){
            damagePrice = Random.Range (800, 12000);
        }else if(damageType == "mudslide"){
            damagePrice = Random.Range (800, 12000);
        }else if(damageType == "party"){
            damagePrice = Random.Range (25, 1500);
        }else if(damageType == "storm"){
            damagePrice = Random.Range (800, 11500);
        }else if(damageType == "tornado"){
            damagePrice = Random.Range (800, 12000);
        }else if(damageType == "ufo"){
            damagePrice = Random.Range (800, 12000);
        }else if(damageType == "water"){
            damagePrice = Random.Range (700, 5500);
        }

        // N0 formats with group separators and no decimals, so 7500 shows as 7,500 in a culture
        // that groups with commas.
        EventHandler.instance.GenericEvent ("\nI had to pay " + damagePrice.ToString("N0") + " to repair the property from " + damageType + " damage.", false);
        player.bankBalance -= damagePrice;
    }
    
    public void houseFire () {
        // The exclusive upper bound of Count lets any valid index be drawn.
        selectedProperty = player.houses[Random.Range (0, player.houses.Count)];
        EventHandler.instance.GenericEvent ("\nThere was a fire in my " + selectedProperty.propertyType + ".", false);

        Dialog dialog = fireDialog.Template ();
        // The answer is handled later by PutOutFire or LeaveFire, not here; the dialog sits over
        // black at 0.8 alpha.
        dialog.Show (
            "Fire!", "There is a fire in your " + selectedProperty.propertyType + ", will you try to put it out?",
            new DialogActions () {
                { "Yes", PutOutFire },
                { "No", LeaveFire }
            },
            "Yes",
            null, null,
            true,
            null,
            new Color (0f, 0f, 0f, 0.8f)
        );
    }

    private bool PutOutFire () {
        // Rolls 1 to 4 with equal odds: 1 is a clean save with +5 happiness, 2 a save costing 1 to
        // 4 health, 3 a failure that charges fire damage, and 4 death by one of two causes picked
        // by a 1 to 2 roll.
        int PutOut = Random.Range (1, 5);

        if (PutOut == 1) {
            EventHandler.instance.GenericEvent ("\nI managed to put out the fire.", false);
            player.happiness += 5;
        } else if (PutOut == 2) {
            EventHandler.instance.GenericEvent ("\nI managed to put out the fire.", false);
            EventHandler.instance.GenericEvent ("\nI got caught in the fire, but have no serious injuries.", false);
            int burnDamage = Random.Range (1, 5);
            player.health -= burnDamage;
        } else if (PutOut == 3) {
            EventHandler.instance.GenericEvent ("\nI failed to put out the fire, but made it out of the " + selectedProperty.propertyType + ".", false);
            HouseDamage ("fire");
        } else if (PutOut == 4) {
            EventHandler.instance.GenericEvent ("\nI failed to put out the fire, and didn't make it out of the " + selectedProperty.propertyType + ".", false);
            int causeOfDeath = Random.Range (1, 3);

            if (causeOfDeath == 1) {
                player.death (player, "third-degree burns from a " + selectedProperty.propertyType + " fire");
            } else if (causeOfDeath == 2) {
                player.death (player, "smoke inhalation from a " + selectedProperty.propertyType + " fire");
            }
        }

        return true;
    }

    /// <summary>
    /// Declining always charges fire damage, with no health loss and no risk of death.
    /// </summary>
    private bool LeaveFire () {
        EventHandler.instance.GenericEvent ("\nI decided not to try and put the fire out.", false);
        HouseDamage ("fire");
        return true;
    }

    /// <summary>
    /// Follows the houseFire pattern: a random owned house goes into selectedProperty, the event is
    /// logged, and FixPipe or plumberFix resolves it when a button is pressed.
    /// </summary>
    public void pipesBurst () {
        selectedProperty = player.houses[Random.Range (0, player.houses.Count)];
        EventHandler.instance.GenericEvent ("\nA pipe has burst in my " + selectedProperty.propertyType.ToLower () + ".", false);

        Dialog dialog = pipesDialog.Template ();
        dialog.Show (
            "Leak!", "A pipe has burst in your " + selectedProperty.propertyType + ", will you try and fix it?",
            new DialogActions () {
                { "Yes", FixPipe },
                { "No (Plumber)", plumberFix }
            },
            "Yes",
            null, null,
            true,
            null,
            new Color (0f, 0f, 0f, 0.8f)
        );
    }

    private bool FixPipe () {
        // One entry is picked at random for the message when the repair goes badly.
        string[] failEvents = { "slipped", "stumbled", "fell asleep" };

        EventHandler.instance.GenericEvent ("\nI tried to repair the burst pipe.", false);
        // Yields 1, 2 or 3 with equal odds: success with +5 happiness; an injury followed by a
        // coin flip between success and water damage; or plain failure with water damage.
        int repairChance = Random.Range (1, 4);

        if (repairChance == 1) {
            EventHandler.instance.GenericEvent ("\nI managed to fix the pipe.", false);
            player.happiness += 5;
        } else if (repairChance == 2) {
            string failEvent = failEvents[Random.Range (0, failEvents.Length)];
            EventHandler.instance.GenericEvent ("\nI " + failEvent + " trying to fix the pipe.", false);
            //CENTRALISED DAMAGE HANDLER
            damageH.getDamage(player, 1, "BeAssaulted", "repairing a pipe", false);

            // Range(0, 2) returns 0 or 1, so after the injury the pipe is still fixed half the
            // time.
            if (Random.Range (0, 2) == 0) {
                EventHandler.instance.GenericEvent ("\nI managed to fix the pipe.", false);
            } else {
                EventHandler.instance.GenericEvent ("\nI failed to fix the pipe.", false);
                HouseDamage ("water");
            }
        } else if (repairChance == 3) {
            EventHandler.instance.GenericEvent ("\nI failed to fix the pipe.", false);
            HouseDamage ("water");
        }
        
        return true;
    }

    private bool plumberFix () {
        // Both outcomes cost the same; this roll only decides whether the message mentions
        // repairAttempts, which runs from 1 to 4.
        int repairOutcome = Random.Range (0, 2);
        int repairAttempts = Random.Range (1, 5);
        EventHandler.instance.GenericEvent ("\nI called a plumber to repair the pipe.", false);
        // The 80 fee comes on top of water damage of 700 to 5,499, so calling the plumber always
        // costs 780 to 5,579 in total.
        player.bankBalance -= 80;

        if (repairOutcome == 0) {
            EventHandler.instance.GenericEvent ("\nThe plumber fixed the leak.", false);
            HouseDamage ("water");
        } else if (repairOutcome == 1) {
            EventHandler.instance.GenericEvent ("\nThe plumber fixed the leak after " + repairAttempts.ToString () + " attempts.", false);
            HouseDamage ("water");
        }

        return true;
    }

    public void noPower () {
        selectedProperty = player.houses[Random.Range (0, player.houses.Count)];
        EventHandler.instance.GenericEvent ("\nMy " + selectedProperty.propertyType.ToLower () + " has no power.", false);

        // The buttons hand control to FixPower or ElectricianFix, which read selectedProperty only
        // through the messages they log.
        Dialog dialog = noPowerDialog.Template ();
        dialog.Show (
            "No Power!", "Your " + selectedProperty.propertyType.ToLower () + " has no power, will you try and fix it?",
            new DialogActions () {
                { "Yes", FixPower },
                { "No (Electrician)", ElectricianFix }
            },
            "Yes",
            null, null,
            true,
            null,
            new Color (0f, 0f, 0f, 0.8f)
        );
    }

    private bool FixPower () {
        string[] failEvents = { "slipped", "stumbled", "fell asleep" };

        EventHandler.instance.GenericEvent ("\nI tried to turn the power back on.", false);
        // Uses the same three-way roll as FixPipe, but outcome 3 hands over to ElectricianFix, so
        // a plain failure adds the 80 fee as well as electric damage.
        int repairChance = Random.Range (1, 4);

        if (repairChance == 1) {
            EventHandler.instance.GenericEvent ("\nI managed to turn the power back on.", false);
            player.happiness += 5;
        } else if (repairChance == 2) {
            string failEvent = failEvents[Random.Range (0, failEvents.Length)];
            EventHandler.instance.GenericEvent ("\nI " + failEvent + " trying to turn the power on.", false);

            //CENTRALISED DAMAGE HANDLER
            damageH.getDamage(player, 1, "BeAssaulted", "electric shock", false);


            // After the injury the power comes back half the time; otherwise electric damage of 35
            // to 499 is charged.
            if (Random.Range (0, 2) == 0) {
                EventHandler.instance.GenericEvent ("\nI managed to turn the power back on.", false);
            } else {
                EventHandler.instance.GenericEvent ("\nI failed to turn the power back on.", false);
                HouseDamage ("electric");
            }
        } else if (repairChance == 3) {
            EventHandler.instance.GenericEvent ("\nI failed to turn the power back on.", false);
            ElectricianFix ();
        }
        
        return true;
    }

    private bool ElectricianFix () {
        int repairOutcome = Random.Range (0, 2);
        // Only shown in the second message; neither roll changes what the player pays.
        int repairAttempts = Random.Range (1, 5);
        EventHandler.instance.GenericEvent ("\nI called an electrician to turn the power back on.", false);
        // The total charge is this 80 plus electric damage of 35 to 499, so 115 to 579.
        player.bankBalance -= 80;

        if (repairOutcome == 0) {
            EventHandler.instance.GenericEvent ("\nThe electrician turned the power back on.", false);
            HouseDamage ("electric");
        } else if (repairOutcome == 1) {
            EventHandler.instance.GenericEvent ("\nThe electrician turned the power back on after " + repairAttempts.ToString () + " attempts.", false);
            HouseDamage ("electric");
        }

        return true;
    }
}
