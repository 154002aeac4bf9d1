/*
 * Lets the player pick a career from a list and opens that career's dashboard panel only when its
 * rules pass, otherwise showing an alert. SelectCareer records the chosen row name and enables the
 * open button. OpenDashboard then checks age, CEO rank and prison status for the recorded name.
 * The player component is looked up in Start, so Start must run before the checks.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
using Random = UnityEngine.Random; 
using System;

public class CareerHandler : MonoBehaviour
{
    public ListView careerList; //allows the player to select a career
    public string selectedCareerName;
    public Button openCareerDashboard; //this gets enabled when a career is selected

    private You player;

    [Header("Artist")]
    public GameObject ArtistCareerDashboard;

    [Header("CEO")]
    public GameObject CEOCareerDashboard;

    [Header("Music")]
    public GameObject MusicCareerDashboard;


    private void Start()
    {
        // If no object is named "Player", Find returns null and this line throws.
        player = GameObject.Find("Player").GetComponent<You>();
    }

    public void SelectCareer()
    {
        // The row text is used as it is, so it must match "Artist", "CEO" or "Music" exactly for
        // OpenDashboard to act.
        selectedCareerName = careerList.DataSource[careerList.SelectedIndex];
        openCareerDashboard.interactable = true;
    }

    /// <summary>
    /// Sets the open button by the same age and rank rules as OpenDashboard but without the prison
    /// test; an unknown name leaves the button unchanged.
    /// </summary>
    void CheckCareerElgibility(string careerName)
    {
        if (careerName == "Artist")
        {
            if(player.age >= 10) //requires the character to be 10 years old minmum
            {
                openCareerDashboard.interactable = true;
            } else
            {
                openCareerDashboard.interactable = false;
            }
        } else if(careerName == "CEO")
        {
            if (player.currentJob.internalRank == 7) //requires the character to be the CEO of a company
            {
                openCareerDashboard.interactable = true;
            }
            else
            {
                openCareerDashboard.interactable = false;
            }
        } else if (careerName == "Music")
        {
            if (player.age >= 12) //requires the character to be 12 years old minmum
            {
                openCareerDashboard.interactable = true;
            }
            else
            {
                openCareerDashboard.interactable = false;
            }
        }
    }

    public void OpenDashboard()
    {

        // Artist requires age 10 but, unlike CEO and Music, is not blocked in prison; a name
        // matching none of the three does nothing.
        if (selectedCareerName == "Artist")
        {
            if (player.age >= 10) //requires the character to be 10 years old minmum
            {
                ArtistCareerDashboard.SetActive(true);
            } else
            {
               
                EventHandler.instance.GeneralAlert(":(", "You have to be 10 or older to access this career.");
            }
        } else if (selectedCareerName == "CEO")
        {
            // Prison is checked before the career's own rule, so a prisoner gets the prison alert
            // even when also ineligible.
            if (!player.prisoner)
            {
                if (player.currentJob.internalRank == 7) //requires the character to be the CEO of a company
                {
                    CEOCareerDashboard.SetActive(true);
                }
                else
                {
                    EventHandler.instance.GeneralAlert(":(", "You have to be CEO of a company to access this career.");
                }
            } else
            {
                EventHandler.instance.GeneralAlert(":(", "You can't access this career when in prison.");
            }
        } else if (selectedCareerName == "Music")
        {
            if (!player.prisoner)
            {
                if (player.age >= 12) //requires the character to be 12 years old minmum
                {
                    MusicCareerDashboard.SetActive(true);
                }
                else
                {
                    EventHandler.instance.GeneralAlert(":(", "You have to be 12 or older to access this career.");
                }
            } else
            {
                EventHandler.instance.GeneralAlert(":(", "You can't access this career when in prison.");
            }
        }
    }

    public void OpenCEODashboard()
    {
        // Opens the CEO panel without the rank or prison checks that OpenDashboard applies.
        CEOCareerDashboard.SetActive(true);
    }

    public void CloseArtistDashboard()
    {
        ArtistCareerDashboard.SetActive(false);
    }

    public void CloseCEODashboard()
    {
        CEOCareerDashboard.SetActive(false);
    }

    public void CloseMusicDashboard()
    {
        MusicCareerDashboard.SetActive(false);
    }
}
