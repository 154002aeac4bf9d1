/*
 * Loads a text asset into a UI Text when the object wakes, then sizes the text rect so its height
 * is the line count times the font size.
 */
using UnityEngine;
using UnityEngine.UI;

public class Changelog : MonoBehaviour
{
    public TextAsset changelog;
    public Text changelogLocation;

    public string[] totalLines;

    void Awake()
    {
        // Must run before AutoFitText, which reads the line count from totalLines.
        ReadChangelog();
        changelogLocation.text = changelog.text;
        AutoFitText();
    }

    void ReadChangelog()
    {
        if (changelog != null)
        {             
            totalLines = changelog.text.Split('\n');
        }
        System.Array.Resize(ref totalLines, totalLines.Length);
    }

    void AutoFitText()
    {
        // One font-size unit per line, e.g. 40 lines at font size 14 give a height of 560.
        int height = totalLines.Length * changelogLocation.fontSize;


        changelogLocation.rectTransform.sizeDelta = new Vector2 (0, height);
        // Sets the top offset to zero so the resized text stays pinned at the top edge.
        changelogLocation.rectTransform.offsetMax = new Vector2 (changelogLocation.rectTransform.offsetMax.x, 0);
    }

}
