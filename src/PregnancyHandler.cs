/*
 * Runs pregnancy, birth and adoption for the player object found in the scene by name.
 * BabyChanceCheck may start an unplanned pregnancy for the player or current partner. It then
 * scans the player, partner, previous partners and flings for pregnancies whose due date equals
 * the carrier's current age, and hands each one to Birth. Starting a pregnancy opens a
 * Keep/Adopt/Abort dialog, and Keep stores a Pregnancy record due one year later. At birth,
 * children linked to the player get a naming dialog and others are generated directly, with each
 * child added to the player's children. Adoption is a separate path, gated by happiness or fame
 * and by free bedrooms, and tryforBabyButton is disabled while a pregnancy choice is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class PregnancyHandler : MonoBehaviour
{
    /// <summary>
    /// Dialog templates: each use calls Template() and shows the returned dialog, so several
    /// dialogs (for example, one per twin) can be open at once.
    /// </summary>
    public Dialog pregnancyChooser;
    public Dialog babyNamer;
    public Dialog adoptionWindow;

    /// <summary>
    /// Cached in Start; the naming and adoption methods use this field, while most other methods
    /// look up the Player object again into a local variable.
    /// </summary>
    EventHandler events;
    You player;
    /// <summary>
    /// Disabled by GetPregnant and re-enabled when an abort or adoption is agreed, or when a baby
    /// is generated.
    /// </summary>
    public Button tryforBabyButton;

    /// <summary>
    /// Set to whoever carries the most recently started pregnancy.
    /// </summary>
    public Person mother;

    #region pregnancy save data

    /// <summary>
    /// One entry in a person's pregnancies list; ages are in years, and the birth scans match
    /// dueDate against the carrier's age.
    /// </summary>
    [System.Serializable]
    public class Pregnancy
    {
        public Person mother;
        public int agePregnant;
        public int dueDate;
        public int amountOfBabies;

    }
    #endregion
    /// <summary>
    /// Both lookups use fixed GameObject names, so this must run before any method that uses events
    /// or the player field.
    /// </summary>
    private void Start()
    {
        events = GameObject.Find("EventSystem").GetComponent<EventHandler>();
        player = GameObject.Find("Player").GetComponent<You>();
    }

    /// <summary>
    /// Rolls for an unplanned pregnancy, then delivers every pregnancy that is due this check for
    /// the player, partner, former partners and flings.
    /// </summary>
    public void BabyChanceCheck()
    {
        // The partner must be 14 to 55 inclusive for the chance roll to happen at all; the birth
        // scans below run regardless.
        if (player.partner != null && player.partner.age <= 55 && player.partner.age >= 14)
        {
            // Random.Range with ints excludes the upper bound, so r is 1..99 and r <= 7 hits 7 of
            // 99 values, about 7%.
            int r = Random.Range(1, 100);
            if (r <= 7 && player.prisoner != true && player.partner.prisoner != true)
            {
                // Returning here also skips the due-birth scans further down for this call.
                if (player.transgender == true)
                {
                    return;
                }
                // A heterosexual player passes without comparing genders; a bisexual player passes
                // only with an opposite-gender partner.
                if (player.heterosexual || (player.bisexual && player.gender == "Male" && player.partner.gender == "Female") || (player.bisexual && player.gender == "Female" && player.partner.gender == "Male"))
                {
                    if (player.gender == "Male")
                    {
                        if (player.partner.pregnant == false && player.partner.infertile == false && player.infertile == false)
                        {
                            // The last mother-to-be; Keep records the pregnant person itself.
                            mother = player.partner;
                            // The flag is set before the Keep/Adopt/Abort choice is made; Abort
                            // and Adopt clear it again when agreed.
                            GetPregnant(player.partner);
                            player.partner.pregnant = true;
                        }
                    }
                    else if (player.gender == "Female")
                    {
                        if (player.pregnant == false && player.partner.infertile == false && player.infertile == false)
                        {
                            mother = player;
                            GetPregnant(player);
                            player.pregnant = true;
                        }
                    }
                }

            }
        }
        // Keep sets dueDate to age + 1, so a pregnancy started at age 28 is due at 29 and is
        // delivered on the first check where the carrier's age equals 29.
        if (player.partner != null && player.partner.pregnant == true)
        {
            for (int i = 0; i < player.partner.pregnancies.Count; i++)
            {
                if (player.partner.pregnancies[i].dueDate == player.partner.age)
                {
                    Birth(player.partner, player.partner.pregnancies[i]);
                }
            }
        }
        if (player.pregnant == true)
        {
            for (int i = 0; i < player.pregnancies.Count; i++)
            {
                if (player.pregnancies[i].dueDate == player.age)
                {
                    Birth(player, player.pregnancies[i]);
                }
            }
        }


        // Former partners and flings are scanned too, so pregnancies started through
        // GetCheatingPregnant (which adds the fling) still reach Birth.
        for (int i = 0; i < player.previousPartners.Count; i++)
        {
            if (player.previousPartners[i].pregnant == true)
            {
                for (int o = 0; o < player.previousPartners[i].pregnancies.Count; o++)
                {
                    if (player.previousPartners[i].pregnancies[o].dueDate == player.previousPartners[i].age)
                    {
                        Birth(player.previousPartners[i], player.previousPartners[i].pregnancies[o]);
                    }
                }
            }
        }

        for (int i = 0; i < player.flings.Count; i++)
        {
            if (player.flings[i].pregnant == true)
            {
                for (int o = 0; o < player.flings[i].pregnancies.Count; o++)
                {
                    if (player.flings[i].pregnancies[o].dueDate == player.flings[i].age)
                    {
                        Birth(player.flings[i], player.flings[i].pregnancies[o]);
                    }
                }
            }
        }


    }

    /// <summary>
    /// Deliberate attempt: no lower age limit, no fertility or transgender checks, and the pregnant
    /// flag is left for Keep to set.
    /// </summary>
    public void TryForBaby()
    {
        You player = GameObject.Find("Player").GetComponent<You>();
        if (player.partner != null && player.partner.age <= 50)
        {
            // Range(0, 3) yields 0, 1 or 2, so the partner refuses one time in three.
            int check = Random.Range(0, 3);
            if (check == 0)
            {
                EventHandler.instance.GeneralAlert("Pregnancy", "Your partner is not ready for a baby.");
                return;
            }
            // r is 1..59, and r < 15 succeeds on 14 of 59 values, about 24%.
            int r = Random.Range(1, 60);
            if (r < 15 && player.prisoner != true && player.partner.prisoner != true)
            {
                if (player.heterosexual || (player.bisexual && player.gender == "Male" && player.partner.gender == "Female") || (player.bisexual && player.gender == "Female" && player.partner.gender == "Male"))
                {
                    if (player.gender == "Male")
                    {
                        if (player.partner.pregnant == false)
                        {
                            mother = player.partner;
                            GetPregnant(player.partner);
                        }
                    }
                    else if (player.gender == "Female")
                    {
                        if (player.pregnant == false)
                        {
                            mother = player;
                            GetPregnant(player);
                        }
                    }
                }

            }
            else
            {
                // Reached when the roll fails or either person is a prisoner; a gender other than
                // Male or Female shows no message.
                if (player.gender == "Male")
                {
                    events.GeneralAlert("Pregnancy", "Your partner failed to get pregnant.");
                }
                else if (player.gender == "Female")
                {
                    events.GeneralAlert("Pregnancy", "You failed to get pregnant.");
                }
            }

        }
        else
        {
            // No partner, or a partner over 50, gives the same failure text as a failed roll.
            if (player.gender == "Male")
            {
                events.GeneralAlert("Pregnancy", "Your partner failed to get pregnant.");
            }
            else if (player.gender == "Female")
            {
                events.GeneralAlert("Pregnancy", "You failed to get pregnant.");
            }
        }
    }

    #region becomeing preganant stuff
    /// <summary>
    /// The carrier is chosen by the player's gender: a female player is always the carrier whatever
    /// person is passed, and a male player's carrier is person. The dialog callbacks capture
    /// pregnantPerson and run only when the player picks an option. Keep is the focused button, and
    /// the dialog is modal over an 80% black backdrop.
    /// </summary>
    public void GetPregnant(Person person)
    {
        string message = string.Empty;
        Person pregnantPerson = null;

        You player = GameObject.Find("Player").GetComponent<You>();

        if (player.gender == "Female")
        {
            EventHandler.instance.GenericEvent("\nI've become pregnant.", false);
            message = "You've become pregnant.";
            pregnantPerson = player;
        }
        else if (player.gender == "Male")
        {
            EventHandler.instance.GenericEvent("\nMy partner, " + player.partner.firstName + ", has become pregnant.", false);
            message = "Your partner, " + player.partner.firstName + ", has become pregnant.";
            pregnantPerson = person;
        }

        pregnancyChooser.Template().Show("Pregnant!", message, new DialogActions{
            {"Keep", () => Keep(pregnantPerson)},
            {"Adopt", () => Adopt(pregnantPerson)},
            {"Abort", () => Abort(pregnantPerson)},
        }, "Keep", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);

        // Stays disabled until an abort or adoption is agreed, or a baby is generated.
        tryforBabyButton.interactable = false;
        // At 40 or above stability rises by 15 (for example, 40 becomes 55). Below 40 a coin flip
        // moves it by 10 either way, so 30 becomes 20 or 40.
        if (player.relationshipStability >= 40)
        {
            player.relationshipStability = player.relationshipStability + 15;
        }
        else
        {
            if (Random.Range(0, 2) == 0)
            {
                player.relationshipStability = player.relationshipStability - 10;
            }
            else
            {
                player.relationshipStability = player.relationshipStability + 10;
            }
        }

    }
    /// <summary>
    /// Same choice dialog as GetPregnant, but for a fling. It leaves the button and relationship
    /// stability untouched. For a male player the fling is added to flings so BabyChanceCheck's
    /// fling scan can deliver the baby.
    /// </summary>
    public void GetCheatingPregnant(Person person)
    {
        string message = string.Empty;
        Person pregnantPerson = null;

        You player = GameObject.Find("Player").GetComponent<You>();

        if (player.gender == "Female")
        {
            EventHandler.instance.GenericEvent("\nI've become pregnant.", false);
            message = "You've become pregnant.";
            pregnantPerson = player;
            mother = player;
        }
        else if (player.gender == "Male")
        {
            EventHandler.instance.GenericEvent("\nMy fling, " + person.firstName + ", has become pregnant.", false);
            message = "Your fling, " + person.firstName + ", has become pregnant.";
            pregnantPerson = person;
            player.flings.Add(pregnantPerson);
            mother = pregnantPerson;
        }

        pregnancyChooser.Template().Show("Pregnant!", message, new DialogActions{
            {"Keep", () => Keep(pregnantPerson)},
            {"Adopt", () => Adopt(pregnantPerson)},
            {"Abort", () => Abort(pregnantPerson)},
        }, "Keep", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);


    }
    #endregion

    #region choices
    /// <summary>
    /// Range(0, 10) yields 0..9, so r &lt; 3 gives a 30% chance that the partner overrides and Keep
    /// runs instead. Returning true lets the dialog close.
    /// </summary>
    bool Abort(Person person)
    {
        int r = Random.Range(0, 10);
        if (r < 3)
        {
            events.GeneralAlert(string.Empty, "Your partner wants to keep the baby.");
            Keep(person);
        }
        else
        {
            events.GeneralAlert(string.Empty, "Your partner agrees with your choice.");
            EventHandler.instance.GenericEvent("\nWe decided to have an abortion.", false);
            tryforBabyButton.interactable = true;

            // The player's gender decides whose flag is cleared: the player's own, or the
            // carrier's.
            Person player = GameObject.Find("Player").GetComponent<You>();
            if (player.gender == "Female")
            {
                player.pregnant = false;
            }
            else if (player.gender == "Male")
            {
                person.pregnant = false;
            }

        }

        return true;
    }
    /// <summary>
    /// Mirrors Abort except for the logged text; no Pregnancy record is created, so no birth
    /// follows.
    /// </summary>
    bool Adopt(Person person)
    {
        int r = Random.Range(0, 10);
        if (r < 3)
        {
            events.GeneralAlert(string.Empty, "Your partner wants to keep the baby.");
            Keep(person);
        }
        else
        {
            events.GeneralAlert(string.Empty, "Your partner agrees with your choice.");
            EventHandler.instance.GenericEvent("\nWe decided to put the baby up for adoption once it's born.", false);
            tryforBabyButton.interactable = true;

            Person player = GameObject.Find("Player").GetComponent<You>();
            if (player.gender == "Female")
            {
                player.pregnant = false;
            }
            else if (player.gender == "Male")
            {
                person.pregnant = false;
            }
        }


        return true;
    }
    /// <summary>
    /// Builds the record that the birth scans look for and appends it to the carrier's list. Keep
    /// is also reached through the 30% override in Abort and Adopt.
    /// </summary>
    bool Keep(Person person)
    {
        EventHandler.instance.GenericEvent("\nWe decided to keep the child.", false);
        person.pregnant = true;

        Pregnancy pregnancy = new Pregnancy();
        pregnancy.agePregnant = person.age;
        pregnancy.dueDate = person.age + 1;
        // The pregnant person, who is the mother, is recorded.
        pregnancy.mother = person;

        // r is 1..99; values up to 95 give a single baby (95 of 99). The other 4 values draw 1 to
        // 3 babies, so even then a single baby comes one time in three.
        int r = Random.Range(1, 100);
        if (r <= 95)
        {
            pregnancy.amountOfBabies = 1;
        }
        else if (r > 95)
        {
            // Random.Range excludes the upper bound, so babies is 1, 2 or 3.
            int babies = Random.Range(1, 4);
            pregnancy.amountOfBabies = babies;
            if (babies == 2)
            {
                EventHandler.instance.GenericEvent("\nWe are having twins.", false);

            }
            else if (babies == 3)
            {
                EventHandler.instance.GenericEvent("\nWe are having triplets.", false);

            }
            else if (babies == 4)
            {
                EventHandler.instance.GenericEvent("\nWe are having quadruplets.", false);

            }
        }
        person.pregnancies.Add(pregnancy);

        return true;
    }
    #endregion
    /// <summary>
    /// The baby's gender is drawn once before the loop, so all babies of one birth share it. Births
    /// carried by the player, current partner, a former partner or a fling open one naming dialog
    /// per baby; any other carrier gets babies generated directly with an empty first name.
    /// </summary>
    public void Birth(Person person, Pregnancy pregnancy)
    {
        person.pregnant = false;

        You player = GameObject.Find("Player").GetComponent<You>();

        int r = Random.Range(0, 2);
        string gender = string.Empty;
        if (r == 0)
        {
            gender = "Male";
        }
        else if (r == 1)
        {
            gender = "Female";
        }

        for (int i = 0; i < pregnancy.amountOfBabies; i++)
        {
            // The player is recognised by its GameObject name, the same name used in the scene
            // lookups.
            if (person.name == "Player")
            {
                NameBaby(person, pregnancy, gender, i);
            }
            else
            {

                if (person == player.partner)
                {
                    NameBaby(person, pregnancy, gender, i);
                }
                else if (player.previousPartners.Contains(person))
                {
                    NameBaby(person, pregnancy, gender, i);
                }
                else if (player.flings.Contains(person))
                {
                    NameBaby(person, pregnancy, gender, i);
                }
                else
                {
                    for (int c = 0; c < pregnancy.amountOfBabies; c++)
                    {
                        if (gender == "Male")
                        {
                            GenerateBaby(string.Empty, pregnancy, person, gender);
                        }
                        else if (gender == "Female")
                        {
                            GenerateBaby(string.Empty, pregnancy, person, gender);
                        }
                    }

                }
            }

        }

    }


    /// <summary>
    /// Each dialog shows its own child number (existing children plus the baby's place in the
    /// birth), so twins opened together show consecutive numbers.
    /// </summary>
    void NameBaby(Person person, Pregnancy pregnancy, string gender, int babyNumber)
    {
        // Birth passes a zero-based index. With 2 existing children, twins get indices 0 and 1,
        // shown as #3 and #4.
        babyNumber = babyNumber + 1;
        int childrenCount = player.children.Count + babyNumber;

        Dialog babyNamerDialog = babyNamer.Template();
        // The callback reads babyName from the dialog's BabyNamerDialog component when the button
        // is clicked, not when the dialog is shown. N0 formats the number with group separators.
        babyNamerDialog.Show("Pregnant!", "Name baby #" + childrenCount.ToString("N0") + ", it's a " + gender + "!", new DialogActions{
            {"Select Name", () => ValidateBabyName(babyNamerDialog.GetComponent<BabyNamerDialog>(), babyNamerDialog.GetComponent<BabyNamerDialog>().babyName, pregnancy, person, gender)},
        }, "Select Name", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
    }

    /// <summary>
    /// Returning false when validation fails keeps the dialog open so another name can be entered.
    /// </summary>
    bool ValidateBabyName(BabyNamerDialog namerDialog, string name, Pregnancy pregnancy, Person parent, string gender)
    {
        if (!namerDialog.Validate())
        {
            return false;
        }

        GenerateBaby(name, pregnancy, parent, gender);
        return true;
    }

    /// <summary>
    /// Creates a new GameObject carrying a Person and fills it in. It names the child according to
    /// the birth country's reversedName flag and adds it to the player's children. It then logs the
    /// birth, clears flags, re-enables the button and reports the parent achievement.
    /// </summary>
    bool GenerateBaby(string firstName, Pregnancy pregnancy, Person parent, string gender)
    {
        You player = GameObject.Find("Player").GetComponent<You>();
        GameObject childObject = new GameObject();
        childObject.AddComponent<Person>();
        Person child = childObject.GetComponent<Person>();
        // The child is born where the parent giving birth lives.
        child.CountryLivingIn = parent.CountryLivingIn;
        child.countryOfBirth = parent.CountryLivingIn;
        // In the usual order the chosen name is the first name. The surname comes from a male
        // player, otherwise from the player's partner, otherwise from the carrier.
        if (child.countryOfBirth.reversedName != true)
        {
            child.firstName = firstName;
            if (player.gender == "Male")
            {
                child.surname = player.surname;
            }
            else if (player.partner != null)
            {
                child.surname = player.partner.surname;
            }
            else
            {
                child.surname = parent.surname;
            }
            child.fullName = child.firstName + " " + child.surname;
        }

        else
        {
            // With reversed names the chosen name becomes the surname. The first name is taken
            // from a male player or from the player's partner, falling back to the chosen name.
            if (player.gender == "Male")
            {
                child.firstName = player.firstName;
            }
            else if (player.partner != null)
            {
                child.firstName = player.partner.firstName;
            }
            else
            {
                child.firstName = firstName;
            }
            child.surname = firstName;

            child.fullName = child.firstName + " " + child.surname;
        }
        // Naming the GameObject after the child keeps it distinct from the "Player" name that
        // Birth tests against.
        child.name = child.fullName;

        child.gender = gender;

        player.children.Add(child);

        child.age = 0;

        child.nationality = parent.nationality;

        child.happiness = Random.Range(15, 100);

        child.StatsGeneration(child);
        child.unemployed = true;

        // For a female player the player's own flag is cleared; Birth has already cleared the
        // carrier's flag.
        if (player.gender == "Female")
        {
            EventHandler.instance.GenericEvent("\nI gave birth to " + child.firstName + ".", false);
            player.pregnant = false;
        }
        else if (player.gender == "Male")
        {
            // Without a partner only the birth is logged; the carrier's flag was already cleared
            // at the start of Birth.
            if (player.partner != null)
            {
                // The flag is cleared on the pregnancy's mother, who may be a fling or former
                // partner, so the current partner's own pregnancy is left alone.
                EventHandler.instance.GenericEvent("\n" + pregnancy.mother.firstName + " gave birth to " + child.firstName + ".", false);
                pregnancy.mother.pregnant = false;
            }
            else
            {
                EventHandler.instance.GenericEvent("\n" + child.firstName + " was born.", false);
            }
        }
        tryforBabyButton.interactable = true;

        // Reports full progress on the parent achievement; the callback ignores whether the report
        // succeeded.
        Social.ReportProgress("PARENT_ACHIEVEMENT_ID_PLACEHOLDER", 100.0f, (bool success) => {
        });

        return true;
    }


    /// <summary>
    /// Parameterless overload, separate from the Adopt(Person) pregnancy choice: it either opens
    /// the adoption offer or explains why the player is refused.
    /// </summary>
    public void Adopt()
    {
        if (canAdopt() == true)
        {
            SelectChild();
        }
        else
        {
            EventHandler.instance.GeneralAlert("Declined", "You are not eligible to adopt. \n\nYou need a personal happiness of 75 or above, and have enough bedrooms to support your children.");
        }
    }

    /// <summary>
    /// Sums bedrooms over all houses and counts children who have not moved out. Because &amp;&amp;
    /// binds tighter than ||, fame alone passes the first test, but the bedroom test still applies.
    /// For example, houses with 3 and 2 bedrooms give 5, so 4 children at home pass and 5 do not.
    /// With no houses there are 0 bedrooms, so even a famous player fails.
    /// </summary>
    bool canAdopt()
    {
        int totalBedrooms = 0;
        int totalChildren = 0;
        for (int i = 0; i < player.houses.Count; i++)
        {
            totalBedrooms = totalBedrooms + player.houses[i].numberOfBedrooms;
        }

        for (int i = 0; i < player.children.Count; i++)
        {
            if (player.children[i].movedOutOfParents == false)
            {
                totalChildren = totalChildren + 1;
            }
        }

        if (player.happiness >= 75 && player.houses.Count > 0 || player.famous == true)
        {
            if (totalChildren < totalBedrooms)
            {
                return true;
            }

        }

        return false;
    }

    /// <summary>
    /// Builds a random child with a birth country drawn from all countries, living in the player's
    /// country and taking the player's surname. Range(1, 16) gives an age of 1..15, and nationality
    /// follows the birth country.
    /// </summary>
    void SelectChild()
    {
        GameObject childObject = new GameObject();
        childObject.AddComponent<Person>();
        Person adoptedChild = childObject.GetComponent<Person>();
        // The child is built before the player decides; on Leave its GameObject is destroyed.
        adoptedChild.countryOfBirth = CountryHandler.instance.country[Random.Range(0, CountryHandler.instance.country.Count)];
        adoptedChild.CountryLivingIn = player.CountryLivingIn;
        adoptedChild.AssignGender();
        adoptedChild.firstName = adoptedChild.GetName(adoptedChild.gender);
        adoptedChild.surname = player.surname;
        adoptedChild.fullName = adoptedChild.firstName + " " + adoptedChild.surname;
        adoptedChild.name = adoptedChild.fullName;
        adoptedChild.age = Random.Range(1, 16);
        adoptedChild.nationality = adoptedChild.countryOfBirth.nationality;
        adoptedChild.happiness = Random.Range(15, 100);
        adoptedChild.StatsGeneration(adoptedChild);
        adoptedChild.unemployed = true;
        adoptedChild.adopted = true;

        string gender = string.Empty;
        if (adoptedChild.gender == "Female")
        {
            gender = "girl";
        }
        else
        {
            gender = "boy";
        }

        // Adopt hands the prepared child to adoptChild; both actions return true so the dialog
        // closes.
        adoptionWindow.Template().Show("Accepted", "You have been put forward to adopt a " + gender + " called " + adoptedChild.firstName + ", age " + adoptedChild.age.ToString() + ". \n\nWhat will you do?", new DialogActions{
            {"Adopt", () => adoptChild(adoptedChild)},
            {"Leave", () => { Destroy(adoptedChild.gameObject); return true; }},
        }, "Adopt", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
    }

    /// <summary>
    /// Adds the child and applies the same stability change as GetPregnant, but only when the
    /// player has a partner; the try-for-baby button is not touched.
    /// </summary>
    bool adoptChild(Person child)
    {
        player.children.Add(child);
        EventHandler.instance.GenericEvent("\nI adopted " + child.firstName + ".", false);
        if (player.partner != null)
        {
            if (player.relationshipStability >= 40)
            {
                player.relationshipStability = player.relationshipStability + 15;
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                {
                    player.relationshipStability = player.relationshipStability - 10;
                }
                else
                {
                    player.relationshipStability = player.relationshipStability + 10;
                }
            }
        }

        return true;
    }

}
