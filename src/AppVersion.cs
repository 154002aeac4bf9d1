/*
 * Shows the running build's version in a text label each time the object is enabled. A coroutine
 * can instead download a version string from a URL and, when it differs, turn the label red and
 * append the new version.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AppVersion : MonoBehaviour
{
    public Text appVersionText;
    public string fileVersionURL;
    public string newVersion;

    void OnEnable()
    {
        LatestVersion();
    }

    void LatestVersion()
    {
        string currentVersion = Application.version;

        appVersionText.text = "Version " + currentVersion;

    }

    IEnumerator GetLatestVersion()
    {
        WWW www = new WWW(fileVersionURL);
        // Yielding the request suspends the coroutine until the download finishes, so the text is
        // read only after it arrives.
        yield return www;

        newVersion = www.text.Trim();

        string currentVersion = Application.version;
        appVersionText.text = "Version " + currentVersion;

        // Any difference in the downloaded text, trimmed of surrounding whitespace, counts as a new
        // version.
        if(currentVersion != newVersion)
        {
            appVersionText.color = Color.red;
            appVersionText.text += " | New version available! (" + newVersion + ")";
        }
    }
}
