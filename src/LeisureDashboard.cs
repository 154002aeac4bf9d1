/*
 * Runs a dashboard of leisure activities and memberships whose on/off state lives in
 * LeisureHandler flags. On enable, each button becomes usable once the player reaches its age.
 * Each public method flips one flag, posts a matching life event and relabels its button to offer
 * the opposite action.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class LeisureDashboard : MonoBehaviour
{
    public You player;
    public LeisureHandler LeisureH;

    [Header("Activties")]
    public Button publicSpeakingToggle;
    public Button studyingToggle;

    [Header("Memberships")]
    public Button artClassToggle;
    public Button gymToggle;
    public Button musicLessonsToggle;

    /// <summary>
    /// Age thresholds are 6 for studying, 12 for art class, music lessons and public speaking, and
    /// 16 for the gym; each check only turns a button on.
    /// </summary>
    private void OnEnable()
    {
        if (player.age >= 6)
        {
            studyingToggle.interactable = true;
        }

        if (player.age >= 12)
        {
            artClassToggle.interactable = true;
            musicLessonsToggle.interactable = true;
            publicSpeakingToggle.interactable = true;
        }

        if (player.age >= 16)
        {
            gymToggle.interactable = true;
        }
    }

    public void PublicSpeaking()
    {
        // The flag is flipped before the branch, so the branch reports the new state: turning an
        // activity on logs a start event and relabels the button to offer stopping.
        LeisureH.publicSpeaking = !LeisureH.publicSpeaking;

        if (LeisureH.publicSpeaking)
        {
            EventHandler.instance.GenericEvent("\nI started speaking in public.", false);
            publicSpeakingToggle.GetComponentInChildren<Text>().text = "Stop Public Speaking";
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI stopped speaking in public.", false);
            publicSpeakingToggle.GetComponentInChildren<Text>().text = "Start Public Speaking";
        }
    }

    public void Studying()
    {
        LeisureH.studying = !LeisureH.studying;

        if (LeisureH.studying)
        {
            EventHandler.instance.GenericEvent("\nI started studying in my free time.", false);
            studyingToggle.GetComponentInChildren<Text>().text = "Stop Studying";
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI stopped studying in my free time.", false);
            studyingToggle.GetComponentInChildren<Text>().text = "Start Studying";
        }
    }

    public void artClass()
    {
        LeisureH.artClass = !LeisureH.artClass;

        if (LeisureH.artClass)
        {
            EventHandler.instance.GenericEvent("\nI started going to art classes.", false);
            artClassToggle.GetComponentInChildren<Text>().text = "Stop Going To Art Class";
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI stopped going to art classes.", false);
            // Passing true lets the label be found even when its text object is inactive.
            artClassToggle.GetComponentInChildren<Text>(true).text = "Go To Art Class";
        }
    }

    public void gym()
    {
        LeisureH.gym = !LeisureH.gym;

        if (LeisureH.gym)
        {
            EventHandler.instance.GenericEvent("\nI started going to the gym.", false);
            gymToggle.GetComponentInChildren<Text>().text = "Stop Gym Membership";
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI stopped going to the gym.", false);
            gymToggle.GetComponentInChildren<Text>(true).text = "Start Gym Membership";
        }
    }

    public void musicLessons()
    {
        LeisureH.musicLessons = !LeisureH.musicLessons;

        if (LeisureH.musicLessons)
        {
            EventHandler.instance.GenericEvent("\nI started having music lessons.", false);
            musicLessonsToggle.GetComponentInChildren<Text>().text = "Stop Music Lessons";
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI stopped having music lessons.", false);
            musicLessonsToggle.GetComponentInChildren<Text>(true).text = "Start Music Lessons";
        }
    }
}
