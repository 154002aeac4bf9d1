/*
 * Prepares the jobs page when it is shown. Players not in prison see every job with its salary in
 * thousands, while prisoners see an empty list. The apply and view buttons need age 16 and no
 * prison term, and the player's current salary is shown in the same thousands form.
 */
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class JobPageHandler : MonoBehaviour
{
    public JobsHandler jobs;
    public ListView jobList;
    public You player;
    public Button applyJobs;
    public Button viewCompanyB;
    public Button viewJobReq;
    public Text currentSalary;
    void OnEnable()
	{
        if (player.prisoner == false)
        {
            LoadJobs();
        }
        else
        { 
            jobList.Clear();
        }

        ButtonChecks();
        UpdateJobPageSalary();
    }
    private void ButtonChecks() 
    {
        if (player.age >= 16 && player.prisoner == false)
        {
            applyJobs.interactable = true;
            viewCompanyB.interactable = true;
            viewJobReq.interactable = true;
        }
        else
        {
            applyJobs.interactable = false;
            viewCompanyB.interactable = false;
            viewJobReq.interactable = false;
        }
    }

    private void LoadJobs()
    {
        jobList.Clear();
        for (int i = 0; i < jobs.jobs.Count; i++)
        {
            // Integer division truncates, so a salary of 45,999 is listed as 45k.
            int tempSalary = jobs.jobs[i].annualSalary / 1000;
            jobList.Add(jobs.jobs[i].jobTitle + " (" + tempSalary.ToString() + "k)");
        }
    }

    public void UpdateJobPageSalary() 
    {
        int tempSalary = player.currentJob.annualSalary / 1000;
        currentSalary.text = "Your current salary is " + tempSalary.ToString() + "k";
    }

}
