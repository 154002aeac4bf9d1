/*
 * Fills a list view with the player's past jobs, each shown as a bold title above an italic
 * company name. OnEnable and UpdateJobHistory perform the same rebuild.
 */
using System;
using UIWidgets;
using UnityEngine;

public class JobHistoryPage : MonoBehaviour
{
    public You player;
    public ListView jobHistory;

    void OnEnable()
	{
        if (jobHistory.DataSource.Count > 0)
        {
            jobHistory.DataSource.Clear();
        }

        JobsHandler.Job[] jobArray = player.jobHistory.ToArray();
        // Reversing the array puts the last entry of player.jobHistory at the top of the list.
        Array.Reverse(jobArray);

        for (int i = 0; i < jobArray.Length; i++)
        {
            jobHistory.DataSource.Add("<b>" + jobArray[i].jobTitle + "</b>\n" + "<i>" + jobArray[i].company.name + "</i>");
        }
    }

    public void UpdateJobHistory()
    {
        if (jobHistory.DataSource.Count > 0)
        {
            jobHistory.DataSource.Clear();
        }

        JobsHandler.Job[] jobArray = player.jobHistory.ToArray();
        Array.Reverse(jobArray);

        for (int i = 0; i < jobArray.Length; i++)
        {
            jobHistory.DataSource.Add("<b>" + jobArray[i].jobTitle + "</b>\n" + "<i>" + jobArray[i].company.name + "</i>");
        }
    }
}
