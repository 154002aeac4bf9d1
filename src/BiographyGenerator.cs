/*
 * Builds the end-of-life obituary text for the player and writes it into one UI Text when the
 * component is enabled, falling back to a fixed short text when no player is assigned.
 * GenerateBiography first hides open dialogs and modal helpers. It then appends sections to one
 * string in a fixed order: the death line and funeral attendees, fame, music career, painting,
 * work or education status, prison time, net worth and the list of children. Pronouns chosen once
 * from the player's gender are reused by later sections. CloseObituary leaves the screen by
 * opening the events page through the menu handler.
 */
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Linq;

public class BiographyGenerator : MonoBehaviour
{
    public You player;
    public Text biographyText;
    public MenuHandler MH;
    public GameObject obituary;

    /// <summary>
    /// Checked against the lowercased first letter of a job title to choose between "an " and "a ".
    /// </summary>
    char[] vowels = { 'a', 'e', 'i', 'o', 'u' };

    /// <summary>
    /// Each enable rebuilds the text from the player's current state; with no player assigned, only
    /// the fixed fallback text is shown.
    /// </summary>
    void OnEnable()
    {
        if (player != null) {
            GenerateBiography ();

        } else {

            EmergencyBiography();
        }
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects, so this hides every Dialog and ModalHelper on
    /// screen at that moment so the obituary is not covered.
    /// </summary>
    void CloseDialogs ()
    {
        Dialog[] dialogs = FindObjectsOfType (typeof(Dialog)) as Dialog[];
        foreach (Dialog dialog in dialogs)
        {
            dialog.gameObject.SetActive(false);
        }

        ModalHelper[] modalHelpers = FindObjectsOfType (typeof(ModalHelper)) as ModalHelper[];
        foreach (ModalHelper mh in modalHelpers)
        {
            mh.gameObject.SetActive (false);
        }
    }

    void GenerateBiography()
    {
        // Runs before any text is built, so leftover dialogs are gone before the obituary shows.
        CloseDialogs ();

        string finalText = "\n\n<size=50><b>R.I.P.</b></size>\n\n";

        string hisHer = string.Empty;
        string heShe = string.Empty;
        string motherFather = string.Empty;

        // Any gender other than these two exact strings leaves all three words empty, so later
        // sentences print a blank where the pronoun would go.
        if (player.gender == "Male")
        {
            hisHer = "His";
            heShe = "He";
            motherFather = "Father";
        }
        else if (player.gender == "Female")
        {
            hisHer = "Her";
            heShe = "She";
            motherFather = "Mother";
        }

        // First to talk about is the obituary of the character...

        // Deceased person
        finalText += player.fullName + " died at the age of " + player.age + " from " + player.causeOfDeath + " in " + player.CountryLivingIn.countryName + ", " + hisHer.ToLower() + " funeral was attended by:\n";

        // True when anyone at all is listed as attending; "no-one" is printed only when it stays
        // false.
        bool anyoneAttended = false;

        //Parents
        if (player.mother != null && player.mother.alive && player.father != null && player.father.alive)
        {
            finalText += hisHer + " parents\n";
            anyoneAttended = true;
        }
        else if (player.mother != null && player.mother.alive || player.father != null && player.father.alive)
        {
            // Only one parent is alive here; the mother is checked first and the father is the
            // fallback.
            finalText += hisHer + (player.mother != null && player.mother.alive ? " mother\n" : " father\n");
            anyoneAttended = true;
        }

        //Partner
        if (player.partner != null)
        {
            // The partner is listed whenever one is set; this check does not look at whether the
            // partner is alive.
            finalText += hisHer + " partner\n";
            anyoneAttended = true;
        }

        //Children
        if (player.children.Count >= 0)
        {
            // A single dead child falls through to the counting branch, which counts zero and adds
            // nothing; one living child among several is listed as a child.
            if (player.children.Count == 1 && player.children [0].alive)
            {
                finalText += hisHer + " child\n";
                anyoneAttended = true;
            }
            else
            {
                int HowManyChildren = 0;
                for (int i = 0; i < player.children.Count; i++)
                {
                    if (player.children [i].alive)
                        HowManyChildren++;
                }

                if (HowManyChildren >= 2)
                {
                    finalText += hisHer + " children\n";
                    anyoneAttended = true;
                }
                else if (HowManyChildren == 1)
                {
                    finalText += hisHer + " child\n";
                    anyoneAttended = true;
                }
            }
        }

        // Only reached with the flag still false, e.g. both parents dead, no partner and no living
        // children.
        if (!anyoneAttended)
        {
            finalText += "no-one\n";
        }

        finalText += "\n";

        string article = string.Empty;

        if (player.famous)
        {
            // Things they were famous for
            finalText += player.firstName + " was famous for:\n";
            // Each reason goes on its own line under the heading.
            foreach (string reason in player.famousReasons)
            {
                finalText += reason + "\n";
            }
            finalText += "\n";
        }


        // Start the character's story of their chosen profession...

        if (player.bands.Count > 0)
        {
            finalText += player.firstName + " was ";

            // Tallies across every record of every band the player belonged to.
            int records = 0;
            int albums = 0;
            int eps = 0;
            int singles = 0;
            int certifications = 0;

            for (int i = 0; i < player.bands.Count; i++)
            {
                for (int j = 0; j < player.bands [i].records.Count; j++)
                {
                    // Sales add up across all bands, e.g. two records selling 1,500 and 2,500 give
                    // 4,000.
                    records += player.bands [i].records [j].numberOfRecordsSold;

                    // Record types are matched as exact, case-sensitive strings; other values are
                    // not counted in any of the three totals.
                    if (player.bands [i].records [j].recordType == "single")
                    {
                        singles++;
                    }
                    else if (player.bands [i].records [j].recordType == "EP")
                    {
                        eps++;
                    }
                    else if (player.bands [i].records [j].recordType == "album")
                    {
                        albums++;
                    }

                    if (player.bands [i].records [j].certification != null)
                    {
                        certifications++;
                    }
                }
            }

            // "N0" adds group separators in the current culture, e.g. 1234567 prints as 1,234,567
            // under English formatting.
            finalText += "a musician, selling over " + records.ToString("N0") + " records.\n\n";

            string possessive = string.Empty;
            // A trimmed first name ending in lowercase "s" takes only an apostrophe: "James" gives
            // "James'" and "Anna" gives "Anna's".
            if (player.firstName.Trim().EndsWith("s"))
            {
                possessive = player.firstName + "'";
            }
            else
            {
                possessive = player.firstName + "'s";
            }

            finalText += possessive + " discography contained " + singles.ToString("N0") + " single(s), " + eps.ToString("N0") + " EP(s), and " + albums.ToString("N0") + " album(s).\n\n";
        }

        if (player.totalPaintingsPainted > 0)
        {
            finalText += player.firstName + " was an artist who painted " + player.totalPaintingsPainted.ToString("N0") + " paintings, of which " + player.totalPaintingsSold.ToString("N0") + " were sold for a combined value of " + player.totalPaintingsSoldValue.ToString("N0") + ".\n\n";
        }
        // Starts a sentence that one of the branches below must finish.
        finalText += player.firstName + " was ";
        // If they were a child, too young for a job of education
        if (player.age < 6)
        {
            finalText += "still a child.\n\n";
        }
        // Otherwise...
        else
        {
            if (!player.unemployed && !player.retired)
            {
                // "engineer" starts with a vowel and gets "an "; "doctor" gets "a ".
                if (vowels.Contains(player.currentJob.jobTitle.ToLower()[0]))
                {
                    article = "an ";
                }
                else
                {
                    article = "a ";
                }

                // A time in role of zero means the job began in the last year, so a different
                // sentence is used.
                if (player.currentJob.timeInRole == 0)
                {
                    finalText += article + player.currentJob.jobTitle + ", " + player.firstName + " had only just got the job.\n\n";
                }
                else
                {
                    finalText += article + player.currentJob.jobTitle + ", " + player.firstName + " had worked in this role for " + player.currentJob.timeInRole.ToString("N0") + " year(s).\n\n";
                }

            }
            else if (player.inEducation)
            {
                finalText += "a student.\n\n";
            }
            else if (player.retired)
            {
                // An empty previous job means the player retired without ever having one.
                if (player.previousJob != string.Empty)
                {
                    if (vowels.Contains(player.previousJob.ToLower()[0]))
                    {
                        article = "an ";
                    }
                    else
                    {
                        article = "a ";
                    }
                    finalText += article + player.previousJob + ", before " + heShe.ToLower() + " retired.\n\n";
                }
                else
                {
                    finalText += "not interested in working a day job before they retired.\n\n";
                }

            }
            else if (player.unemployed && player.previousJob != string.Empty)
            {
                if (vowels.Contains(player.previousJob.ToLower()[0]))
                {
                    article = "an ";
                }
                else
                {
                    article = "a ";
                }
                finalText += article + player.previousJob + ", before " + heShe.ToLower() + " stopped working.\n\n";
            }
            else if (player.unemployed)
            {
                finalText += "not interested in working a day job.\n\n";
            }
        }

        // If they went to prison
        if (player.crimes.Count > 0)
        {
            // The float casts keep the fraction, e.g. 10 years in prison at age 40 gives 25.00
            // (%).
            float percentOfLife = ((float)player.yearsInPrison / (float)player.age) * 100.0f;
            int crimeCount = player.crimes.Count;
            finalText += player.firstName + " had spent " + player.yearsInPrison.ToString("N0") + " year(s) in prison (" + percentOfLife.ToString("0.00") + "% of " + hisHer.ToLower() + " life) for committing " + crimeCount.ToString("N0") + " crime(s).\n\n";
        }

        // How much money they had over his lifetime
        finalText += player.firstName + " had a net worth of " + player.netWorth.ToString("N0") + ".\n\n";

        // If they had children...
        if (player.children.Count > 0)
        {
            // Chooses the singular or plural noun for the count, e.g. 1 gives "child" and 3 gives
            // "children".
            string childChecker = string.Empty;

            if (player.children.Count == 1)
            {
                childChecker = "child";
            }
            else
            {
                childChecker = "children";
            }

            finalText += player.firstName + " was a " + motherFather.ToLower() + " to " + player.children.Count.ToString("N0") + " " + childChecker + ":\n";
            for (int j = 0; j < player.children.Count; j++)
            {
                string sonOrDaughter = string.Empty;

                // Any gender other than "Male" is listed as a daughter.
                if (player.children [j].gender == "Male")
                {
                    sonOrDaughter = "Son";
                } 
                else
                {
                    sonOrDaughter = "Daughter";
                }

                string alive = string.Empty;

                if (player.children [j].alive)
                {
                    alive = "alive";
                }
                else
                {
                    alive = "dead";
                }

                // A living child shows their current age; a dead child's age is given as the age
                // at death.
                if (player.children [j].alive)
                {
                    finalText += player.children [j].firstName + " " + player.children [j].surname + ", " + player.children [j].age + ", " + alive + ", (" + sonOrDaughter + ")\n";
                }
                else
                {
                    finalText += player.children [j].firstName + " " + player.children [j].surname + ", died at age " + player.children [j].age + ", (" + sonOrDaughter + ")\n";
                }

            }
        }


        // Set the text
        biographyText.text = finalText;
    }
    /// <summary>
    /// Used when no player is assigned, so no player fields are read.
    /// </summary>
    void EmergencyBiography ()
    {
        string finalText = "\n\n<size=50><b>R.I.P.</b></size>\n\n";
        finalText += "Your character was a nobody.";

        // Set the text
        biographyText.text = finalText;
    }

    /// <summary>
    /// The events page is opened first, and then this obituary object is hidden.
    /// </summary>
    public void CloseObituary()
    {
        MH.OpenEventsPage();
        obituary.SetActive(false);
    }
}
