/*
 * Resizes the event log text to a height estimated from the player's age and the number of log
 * entries. This runs from Update until the updated flag becomes true.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventsLogMonitor : MonoBehaviour
{
    public Text EventsLogText;
    public Scrollbar eventsVerticalScrollbar;

    public bool updated;

	void Update () 
    {
        if (EventsLogText.rectTransform.offsetMax.y < 0) {
            
        }

        if (!updated)
        {
            MakeTheSizeRightAgain ();
        }

    }

    public void MakeTheSizeRightAgain(){
        float minHeight = 0;
        float maxHeight = 0;

        minHeight = Mathf.Min (minHeight, EventsLogText.rectTransform.offsetMin.y);
        maxHeight = Mathf.Max (maxHeight, EventsLogText.rectTransform.offsetMax.y);

        You player = GameObject.Find ("Player").GetComponent<You> ();

        float yDimensions = 0;

        // Bands get a larger factor, e.g. at age 20 the height is 7000 plus the entry count,
        // against 6300 without bands.
        if (player.bands.Count > 0)
        {
            yDimensions = player.age * 3.5f * 100 + EventHandler.instance.eventLog.Count;
        } else
        {
            yDimensions = player.age * 3.5f * 90 + EventHandler.instance.eventLog.Count;
        }

        EventsLogText.rectTransform.sizeDelta = new Vector2(EventsLogText.rectTransform.sizeDelta.x, yDimensions);
        // Under 15, the top offset is set to 30% of the computed height.
        if(player.age < 15)
        {
            EventsLogText.rectTransform.offsetMax = new Vector2(EventsLogText.rectTransform.offsetMax.x, yDimensions * 0.3f);
        }
        updated = true;
    }
}
