using System;
using System.Collections.Generic;
using System.Linq;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the paged event journal, the timeline list and the alert pop-ups. Other scripts reach it
/// through the static instance, so only one copy should survive Awake.
/// </summary>
public class EventHandler : MonoBehaviour
{
    public Dialog dialogBox;

    //Event Log
    public static EventHandler instance;
    public You player;
    private Text events;
    private ScrollRect eventsScroll;
    public EventsLogMonitor eventsMonitor;
    private SettingsHandler settingsH;
    private ColourSchemeManager cs;
    public string eventsTextColour;

    //Scroll velocity to consistently add to
    private Vector2 storedEventVelocity;

    //Stores every event message for the timeline
    public List<string> eventLog = new List<string>();
    public GameObject textTemplate;

    public List<GameObject> EventLogTextObjects = new List<GameObject>();
    public int section = 0;

    /// <summary>
    /// Sets up the single instance, finds the UI references and clears the event log
    /// </summary>
    public void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A duplicate handler destroys itself. Awake still runs to the end, so it looks up the
            // UI references and clears its own log anyway.
            Destroy(gameObject);
        }

        events = GameObject.FindGameObjectWithTag("EventsLog").GetComponent<Text>();
        eventsScroll = GameObject.Find("EventsLogScrollView").GetComponent<ScrollRect>();
        eventsMonitor = GameObject.Find("EventsText").GetComponent<EventsLogMonitor>();
        cs = GameObject.Find("Handlers").GetComponent<ColourSchemeManager>();
        // The scheme is matched by substring against the saved name, and the first match wins. If
        // no scheme matches, Find returns null and reading _text throws here.
        eventsTextColour = ColourSchemeManager.colorToHex(cs.colourSchemes.Find(x => x.schemeName.Contains(PlayerPrefs.GetString("Colour Scheme")))._text);
        settingsH = GameObject.Find("Handlers").GetComponent<SettingsHandler>();

        // Clears the timeline list in case it was already filled by serialisation when the object
        // loaded.
        eventLog.Clear();
    }

    //Event log code to allow velocity
    void OnEnable()
    {
        Canvas.ForceUpdateCanvases();
        // Applies the scroll velocity banked while the scroll view was disabled, once. The
        // canvases are rebuilt on both sides so the content size is current when the velocity
        // takes effect.
        eventsScroll.velocity += storedEventVelocity;
        storedEventVelocity = new Vector2(0f, 0f);
        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// Appends raw text to the current page, with no colour tag and no timeline entry. It uses the
    /// same rule as GenericEvent for starting a new page.
    /// </summary>
    public void AgeHeader(string eventMessage, string age)
    {
        //Create new field if past size
        GameObject currentPage = EventLogTextObjects.Where(obj => obj.name == "Page " + section).SingleOrDefault();
        if (currentPage != null)
        {
            // A page is closed once it holds 2900 characters or more, counting colour markup. The
            // message that crosses the limit still goes on the old page, and only the next one
            // opens "Page section+1".
            if (currentPage.GetComponentInChildren<Text>().text.Length >= 2900)
            {
                section++;
            }
        }

        //See if there's one already assigned
        GameObject targetPage = EventLogTextObjects.Where(obj => obj.name == "Page " + section).SingleOrDefault();
        if (targetPage != null)
        {
            //Assign text value
            targetPage.GetComponent<Text>().text += eventMessage;
        }
        else
        {
            // There is no page for this section yet, so a new one is made from the template and
            // parented under the log text.
            GameObject textUI = Instantiate(textTemplate);
            textUI.name = "Page " + section;
            textUI.GetComponent<Text>().text = eventMessage;
            textUI.transform.SetParent(events.transform);
            textUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f); //Scale is always lost for some reason

            EventLogTextObjects.Add(textUI);
        }
    }

    /// <summary>
    /// Adds entries to the event gazette, automatically broken into new lines by the text area
    /// Has a birth switch which allows us to stop scroll bar from scrolling down on age ups
    /// </summary>
    public void GenericEvent(string eventMessage, bool birth = false)
    {
        //Create new field if past size
        GameObject currentPage = EventLogTextObjects.Where(obj => obj.name == "Page " + section).SingleOrDefault();
        if (currentPage != null)
        {
            // Same 2900-character page limit as AgeHeader, checked before this message is added. A
            // page can therefore end up somewhat longer than 2900.
            if (currentPage.GetComponentInChildren<Text>().text.Length >= 2900)
            {
                section++;
            }
        }

        //See if there's one already assigned
        GameObject targetPage = EventLogTextObjects.Where(obj => obj.name == "Page " + section).SingleOrDefault();
        if (targetPage != null)
        {
            //Assign text value
            Text textBox = targetPage.GetComponent<Text>();
            string tempString = textBox.text;
            // Each entry starts on a new line and is wrapped in the scheme's text colour. The
            // colour is the one read in Awake, so a scheme change made later does not reach it.
            textBox.text = tempString + "\n" + "<color=#" + eventsTextColour + ">" + eventMessage + "</color>";
        }
        else
        {
            GameObject textUI = Instantiate(textTemplate);
            textUI.name = "Page " + section;
            textUI.GetComponent<Text>().text = "\n" + "<color=#" + eventsTextColour + ">" + eventMessage + "</color>";
            textUI.transform.SetParent(events.transform);
            textUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f); //Scale is always lost for some reason

            EventLogTextObjects.Add(textUI);
        }

        //Removes all spaces at the start of the event for the timeline
        eventMessage = eventMessage.TrimStart();
        //Add events to array for timeline feature
        instance.AddEventToArray(eventMessage);
        // When birth is true the log is not nudged, so an age-up does not scroll the view.
        if (!birth)
        {
            if (eventsScroll.enabled)
            {
                Canvas.ForceUpdateCanvases();
                eventsScroll.velocity += new Vector2(0f, settingsH.eventsLogSpeed.value);
                Canvas.ForceUpdateCanvases();
            }
            else
            {
                // A disabled ScrollRect cannot take velocity, so the push is banked and added in
                // OnEnable. Pushes add up, for example three events at speed 50 bank (0,150).
                storedEventVelocity += new Vector2(0f, settingsH.eventsLogSpeed.value);
            }
        }
    }

    public void GeneralAlert(string title, string msg) //General alert pop up
    {
        dialogBox.Template().Show(title, msg, new DialogActions() { { "Okay", Dialog.Close } }, "Okay", null, null, true, null, new Color(0, 0, 0, 0.8f));
    }

    public void AddEventToArray(string eventMessage) //Add event to array without writing event
    {
        eventLog.Add(eventMessage);
    }

    public void TweetAlert(string title, string msg, string twittermsg) //General alert pop up with option to tweet
    {
        dialogBox.Template().Show(title, msg, new DialogActions()
        {
            { "Okay", Dialog.Close },
            { "Tweet", () => sendTweet(twittermsg) }
        }, "Okay", null, null, true, null, new Color(0, 0, 0, 0.8f));
    }

    private bool sendTweet(string twittermsg) //Opens twitter on link with preloaded tweet
    {
        // The return value only exists to match the bool-returning action delegate used by the
        // dialog.
        OptionsHandler.instance.SendTweet(twittermsg, string.Empty, string.Empty, "en");
        return true;
    }
}
