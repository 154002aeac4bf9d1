/*
 * Fills the current job panel each time it is enabled. The branches cover prison, unemployment and
 * employment, and a retirement check runs last. Job details are shown only for a working player.
 * Otherwise the details are hidden behind a status message. ButtonCheck then sets which job
 * actions can be used, including the retirement button from age 65 and the CEO dashboard for the
 * top internal rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentJobHandler : MonoBehaviour
{
    public You player;

    public Text companyName;
    public Text jobTitle;
    public Text annualSalary;
    public Text timeInRole;
    public Text industry;
    public Text requirements;

    public GameObject noJobPanel;
    public Text noJobText;


    public Button applyJobButton;
    public Button askForRaiseButton;
    public Button quitJobButton;
    public Button ViewCompanyButton;
    public Button CEODashboardButton;
    public Button retirementButton;

    void OnEnable()
    {
        // Prison is checked before unemployment, so a jailed player always sees the prison
        // message.
        if (player.prisoner)
        {
            HidePanel();
            noJobText.text = "You are in prison!";
            ButtonCheck();
        } else if (player.unemployed)
        {
            HidePanel();
            noJobText.text = "You have no job!";
            ButtonCheck();
        }
        else
        {
            ShowPanel();
            CurrentJobDetails();
            ButtonCheck();
        }

        // Runs after the branch above, so a retired player's text and panel state replace whatever
        // that branch set.
        if (player.retired)
        {
            noJobText.text = "You have retired";
            HidePanel();
            ButtonCheck();
        }

    }
        
    void CurrentJobDetails()
    {
        companyName.text = "<b>Company Name</b> " + "\n" + player.currentJob.company.name;
        jobTitle.text = "<b>Job Title</b> " + "\n" + player.currentJob.jobTitle;
        annualSalary.text = "<b>Salary</b> " + "\n" +  player.currentJob.annualSalary.ToString("N0");
        timeInRole.text = "<b>Time In Role</b> " + "\n" + player.currentJob.timeInRole.ToString("N0") + " years";
        industry.text = "<b>Job Role</b> " + "\n" + player.currentJob.role.ToString().Replace("_", " ");
        requirements.text = "<b>Role Requirements</b> " + "\n" + player.currentJob.requirements.ToString();
    }

    public void ButtonCheck()
    {
        // A working player can quit and view the company; the raise comes back with each age-up.
        if (!player.unemployed && !player.retired)
        {
            quitJobButton.interactable = true;
            ViewCompanyButton.interactable = true;
        }
        // Retirement is offered from age 65, and only to a player who is working.
        if (player.age >= 65 && !player.unemployed && !player.retired)
        {
                retirementButton.interactable = true;
        }
        else if (player.unemployed)
        {
            askForRaiseButton.interactable = false;
            quitJobButton.interactable = false;
            ViewCompanyButton.interactable = false;
        }
        else if (player.retired)
        {
            askForRaiseButton.interactable = false;
            quitJobButton.interactable = false;
            ViewCompanyButton.interactable = false;
            retirementButton.interactable = false;

        }

        // Runs after HidePanel in every branch, so the dashboard button ends up enabled exactly
        // when the internal rank is 7.
        if (player.currentJob.internalRank == 7)
        {
            CEODashboardButton.interactable = true;
        } else
        {
            CEODashboardButton.interactable = false;
        }
    }

    public void HidePanel()
    {
        // Shows the status message in place of the six detail texts.
        noJobText.gameObject.SetActive(true);
        companyName.gameObject.SetActive(false);
        jobTitle.gameObject.SetActive(false);
        annualSalary.gameObject.SetActive(false);
        timeInRole.gameObject.SetActive(false);
        industry.gameObject.SetActive(false);
        requirements.gameObject.SetActive(false);
        CEODashboardButton.interactable = false;
        
    }

    public void ShowPanel()
    {
        noJobText.gameObject.SetActive(false);
        companyName.gameObject.SetActive(true);
        jobTitle.gameObject.SetActive(true);
        annualSalary.gameObject.SetActive(true);
        timeInRole.gameObject.SetActive(true);
        industry.gameObject.SetActive(true);
        requirements.gameObject.SetActive(true);
    }

}
