/*
 * Runs the player's children page: it fills a list view with one entry per child and offers
 * actions on the chosen child. SelectChild caches the list index, and each action uses that index
 * as a position in player.children, which matches because LoadChildren adds the entries in the
 * same order. Each action first checks that the list has a selection, then checks the action's own
 * age and living conditions, showing an alert for the first one that fails. Actions that succeed
 * change the child, or remove them from player.children, and record the change as an event.
 */
using UnityEngine;
using UIWidgets;
using System.Collections.Generic;

public class ChildrenPageManager : MonoBehaviour
{
    public You player;
    	
    public ListView childrenList;
    public JobsHandler jobH;

    /// <summary>
    /// Set by SelectChild; it is only valid while the list still matches player.children.
    /// </summary>
    int selectedChildInt;
    public Dialog childDialog;

    void OnEnable()
    {
        LoadChildren();
    }

    /// <summary>
    /// Rebuilt on each enable and after an abandonment, so list positions keep matching
    /// player.children indices.
    /// </summary>
    void LoadChildren()
    {
        childrenList.Clear();
        for (int i = 0; i < player.children.Count; i++)
        {
            childrenList.Add(player.children[i].firstName + " " + player.children[i].surname + " (Age " + player.children[i].age.ToString("N0") + ")");
        }
    }

    public void SelectChild()
    {
        // Must be called when the selection changes, because the actions read this cached index
        // and not the live selection.
        selectedChildInt = childrenList.SelectedIndex;
    }

    public void ViewChild()
    {
        // The live selection must not be -1, but the child itself is read through the cached
        // index.
        if (childrenList.SelectedIndex != -1)
        {
            Person child = player.children[selectedChildInt];
            // Shows a modal dialog built from the childDialog template, with the child's personal,
            // location, education, work and stats details as its body and a single Close action.
            childDialog.Template().Show(child.fullName + " (Age " + child.age.ToString("N0") + ")",
                "<b>Personal</b>\n" +
            "Sex: " + child.gender + "\n" + "Adopted: " + child.adopted + "\n" + "Living with parents: " + !child.movedOutOfParents + "\n\n" +
            "Alive: " + child.alive + "\n\n" +
            "<b>Geographical</b>\n" +      
            "Country of Birth: " + child.countryOfBirth.countryName + "\n" + "Country Living In: " + child.CountryLivingIn.countryName + "\n\n" +
            "<b>Education</b>\n" +
            "School: " + child.secondarySchool + "\n" + "Higher Education: " + child.college + "\n" + "University: " + child.university + "\n\n" +
            "<b>Work</b>\n" +
            "Job Title: " + child.currentJob.jobTitle + " | " + "Salary: " + child.currentJob.annualSalary.ToString("N0") + "\n\n" +
            "<b>Stats</b>\n" +
            "Appearance: " + child.appearance.ToString("N0") + "\n" +
            "Fitness: " + child.fitness.ToString("N0") + "\n" +
            "Intelligence: " + child.intelligence.ToString("N0") + "\n" +
            "Musical: " + child.musical.ToString("N0") + "\n" +
            "Painting: " + child.artistic.ToString("N0") + "\n" +
            "Social: " + child.social.ToString("N0") + "\n",
            new DialogActions { { "Close", Dialog.Close } },
            "Close", 
            null, 
            null, 
            true, 
            null,
            new Color (0, 0, 0, 0.8f),
            null);

        } else
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a child...");
        }
    }

    public void KickOutChild()
    {
        if (childrenList.SelectedIndex != -1)
        {
            Person child = player.children [selectedChildInt];

            // The checks run in order, so a child under 12 gets the age message even if they have
            // already moved out.
            if (child.age < 12)
            {
                EventHandler.instance.GeneralAlert("Try Again", child.firstName + " is too young to kick out.");
            } else if (child.movedOutOfParents)
            {
                EventHandler.instance.GeneralAlert("Try Again", child.firstName + " does not live with you.");
            } else if (!child.movedOutOfParents && child.CountryLivingIn.countryName != player.CountryLivingIn.countryName)
            {
                EventHandler.instance.GeneralAlert("Try Again", child.firstName + " lives in a different country, you can't kick them out.");
            } else
            {
                // Only sets the flag; the child stays in player.children and in the list.
                child.movedOutOfParents = true;
                EventHandler.instance.GeneralAlert("Harsh", "You kicked " + child.firstName + " out of the house.");
                EventHandler.instance.GenericEvent("\nI kicked " + child.firstName + " out of the house.");
            }
        }
        else
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a child...");
        }
    }

    public void PressureChildJob()
    {
        if (childrenList.SelectedIndex != -1)
        {
            Person child = player.children [selectedChildInt];

            // The order is age 16, having a job, living elsewhere, then a different country; only
            // a child who passes all four reaches the coin flip.
            if (child.age < 16)
            {
                EventHandler.instance.GeneralAlert("Try Again", child.firstName + " is too young to get a job.");
            } else if (!child.unemployed)
            {
                EventHandler.instance.GeneralAlert("Try Again", child.firstName + " has a job.");
            } else if (child.movedOutOfParents)
            {
                EventHandler.instance.GeneralAlert("Try Again", child.firstName + " does not live with you, and will not listen to you.");
            } else if (!child.movedOutOfParents && child.CountryLivingIn.countryName != player.CountryLivingIn.countryName)
            {
                EventHandler.instance.GeneralAlert("Try Again", child.firstName + " lives in a different country, and will not listen to you.");
            } else if (Random.Range(0, 2) == 0)
            {
                // Random.Range(0, 2) returns 0 or 1, so half of all attempts that pass the checks
                // end in a refusal.
                EventHandler.instance.GeneralAlert("Still Unemployed", child.firstName + " does not want to get a job.");
            } else
            {
                // A random listed job and a random company are picked independently of each other.
                int RandomElement = Random.Range(0, jobH.jobs.Count);
                // Job is a struct, so the child gets a copy of the listed job and its company is
                // set on that copy alone.
                child.currentJob = jobH.jobs[RandomElement];
                child.currentJob.company = jobH.companies[Random.Range(0, jobH.companies.Count)];
                child.unemployed = false;
                EventHandler.instance.GeneralAlert("Employed", child.firstName + " got a new job as a " + child.currentJob.jobTitle + " at " + child.currentJob.company.name + ".");
                EventHandler.instance.GenericEvent("\n" + child.firstName + " got a new job as a " + child.currentJob.jobTitle + " at " + child.currentJob.company.name + ".");


            }
        }
        else
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a child...");
        }
    }

    public void AbandonChild()
    {
        if (childrenList.SelectedIndex != -1)
        {
            Person child = player.children [selectedChildInt];

            if (child.age < 12)
            {
                EventHandler.instance.GeneralAlert("Try Again", child.firstName + " is too young to abandon.");
            } else
            {
                // The child is removed from the player's list, and the list view is rebuilt so
                // later indices line up again.
                player.children.Remove(child);
                LoadChildren();
                EventHandler.instance.GeneralAlert("Harsh", "You abandoned " + child.firstName + ".");
                EventHandler.instance.GenericEvent("\nI abandoned " + child.firstName + ".");
                                
            }
        }
        else
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a child...");
        }
    }
}
