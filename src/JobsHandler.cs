/*
 * Generates and runs the job market and companies of a life simulation. Name fragments loaded from
 * text assets at Start are combined into job titles and company names, and keyword matches on each
 * title set its salary, role, requirements and internal rank. Companies are value-type structs.
 * Each change is made on a copy and written back by index into the companies list, while jobs and
 * the player's current job keep their own copies, which UpdatePlayerCompany re-syncs.
 * ConstructCompanyNames has to fill the companies list before the job builders run, because each
 * job draws its company from it. Player actions (applying, raises, promotions, quitting, retiring,
 * CEO decisions) and the yearly pass in yearlyJobStuff then change the player's job, the company
 * list and the UI buttons, and report through EventHandler alerts and life-log entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
using Random = UnityEngine.Random;

/// <summary>
/// Holds the job and company state for one scene. The builders index the fragment arrays that Start
/// fills from the text assets, so they only work once those arrays hold entries.
/// </summary>
public class JobsHandler : MonoBehaviour
{
    /// <summary>
    /// Each text asset holds one job-title fragment per line. A generated title takes its first,
    /// second and third word from these three assets, in that order.
    /// </summary>
    public TextAsset jobNamesOne;
    public TextAsset jobNamesTwo;
    public TextAsset jobNamesThree;

    /// <summary>
    /// These three buttons are enabled when the player gets a job and disabled on quitting, losing
    /// health, being fired or retiring. The raise button is also disabled after every raise
    /// request, so there is one request per enablement.
    /// </summary>
    public Button quitJob;
    public Button raiseButton;
    public Button viewCompanyDeets;

    /// <summary>
    /// Shows the tick or cross sprite that qualJob picks for the selected job.
    /// </summary>
    public Image qual;

    /// <summary>
    /// Filled by the Load methods by splitting the text on newline. An array keeps its serialized
    /// contents when its text asset is unassigned.
    /// </summary>
    public string[] FirstPart;
    public string[] SecondPart;
    public string[] ThirdPart;

    /// <summary>
    /// jobList's DataSource holds the display strings of the offered jobs. Rows are matched to jobs
    /// by substring of the job title.
    /// </summary>
    public ListView jobList;
    public ListView jobHistory;

    /// <summary>
    /// Title of the selected row with any text from its first "(" cut off. qualJob, ApplyForJob and
    /// the detail views use it to find the Job.
    /// </summary>
    public string selectedJobName;

    /// <summary>
    /// Offered jobs. Job is a struct, so each entry is an independent copy, and editing one never
    /// changes the player's currentJob.
    /// </summary>
    public List<Job> jobs = new List<Job>();
    /// <summary>
    /// Generated companies. Company is a struct, so code reads an entry into a local, edits it and
    /// stores it back at the same index.
    /// </summary>
    public List<Company> companies = new List<Company>();
    private You player;
    /// <summary>
    /// Found in Start by GameObject name. Other methods call EventHandler.instance directly for
    /// their alerts and log entries.
    /// </summary>
    private EventHandler events;
    public JobPageHandler JPH;
    public RomanceHandler romanceH;

    public TextAsset companyNamesOne;
    public TextAsset companyNamesTwo;

    public string[] companyFirstPart;
    public string[] companySecondPart;

    /// <summary>
    /// One promotion title per line. Entry n-1 replaces the last word of a title when the holder
    /// reaches internal rank n, and entry 6 follows the company name at rank 7.
    /// </summary>
    public TextAsset promotionTitles;
    public string[] promotionList;

    public Sprite tick;
    public Sprite cross;
    public Dialog dialogBox;
    public Dialog companyDetails;
    public Dialog jobPromotionDialog;

    public CurrentJobHandler CJH;

    [Header("CEO")]
    private Person _CEO;
    public Dialog SellCompanyD;
    public GameObject CEODashboard;

    public Dialog stockSplit;
    public Dialog reverseSplit;

    public CEODashboardController CEODC;
    /// <summary>
    /// Set by CEO_RecruitmentDrive and cleared during BoardCheckCompany, so the flag lasts until
    /// the next yearly pass.
    /// </summary>
    public bool recruitmentDriveUsed;

    public void Start()
    {
        // Needs a GameObject tagged Player that carries You and one named EventSystem that carries
        // EventHandler. If either is missing, these lookups throw.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<You>();
        events = GameObject.Find("EventSystem").GetComponent<EventHandler>();
        // Each loader reads only its own asset, so their order among themselves does not matter.
        LoadJobNamesOne();
        LoadJobNamesTwo();
        LoadJobNamesThree();
        LoadCompanyNamesOne();
        LoadCompanyNamesTwo();
        LoadPromotionTitles();
    }

    public void LoadJobNamesOne()
    {
        if (jobNamesOne != null)
        {
            // Splitting on '\n' gives one entry per line. Text that ends in a newline adds an
            // empty last entry.
            FirstPart = (jobNamesOne.text.Split('\n'));
        }
    }
    public void LoadJobNamesTwo()
    {
        if (jobNamesTwo != null)
        {
            SecondPart = (jobNamesTwo.text.Split('\n'));
        }
    }
    public void LoadJobNamesThree()
    {
        if (jobNamesThree != null)
        {
            ThirdPart = (jobNamesThree.text.Split('\n'));
        }
    }
    public void LoadPromotionTitles()
    {
        if (promotionTitles != null)
        {
            promotionList = (promotionTitles.text.Split('\n'));
        }
    }
    public void LoadCompanyNamesOne()
    {
        if (companyNamesOne != null)
        {
            companyFirstPart = (companyNamesOne.text.Split('\n'));
        }
    }
    public void LoadCompanyNamesTwo()
    {
        if (companyNamesTwo != null)
        {
            companySecondPart = (companyNamesTwo.text.Split('\n'));
        }
    }

    /// <summary>
    /// Clears the list and builds 30 jobs. Each job's company gets only a name drawn from
    /// companies; its other Company fields stay at their default values. The companies list must be
    /// non-empty here.
    /// </summary>
    public void GenerateJobs()
    {
        jobs.Clear();
        for (int i = 0; i < 30; i++)
        {
            Job _temp = new Job();
            // Random.Range with int arguments excludes the maximum, so each index falls between 0
            // and Length-1.
            int FirstPartInt = Random.Range(0, FirstPart.Length);
            int SecondPartInt = Random.Range(0, SecondPart.Length);
            int ThirdPartInt = Random.Range(0, ThirdPart.Length);
            // If the second fragment equals the first, it is drawn again once. The new draw is not
            // checked again, so a repeat is less likely but still possible.
            if (Equals(SecondPart.GetValue(SecondPartInt), FirstPart.GetValue(FirstPartInt))) // Check for duplicates
            {
                Debug.Log("Repicking " + SecondPart.GetValue(SecondPartInt));
                SecondPartInt = Random.Range(0, SecondPart.Length);
            }

            // The same single re-draw, for a third fragment equal to the second (which may itself
            // have been re-drawn).
            if (Equals(ThirdPart.GetValue(ThirdPartInt), SecondPart.GetValue(SecondPartInt))) // Check for duplicates
            {
                Debug.Log("Repicking " + ThirdPart.GetValue(ThirdPartInt));
                ThirdPartInt = Random.Range(0, ThirdPart.Length);
            }

            string combineTitle;
            // A second fragment containing the character 0 means no middle word. Fragments A, x0,
            // C give "A C"; otherwise the title is "A B C" with single spaces.
            if (SecondPart.GetValue(SecondPartInt).ToString().Contains("0"))
            {
                combineTitle = FirstPart.GetValue(FirstPartInt) + " " + ThirdPart.GetValue(ThirdPartInt);
                _temp.jobTitle = combineTitle;
            } else
            {
                combineTitle = FirstPart.GetValue(FirstPartInt) + " " + SecondPart.GetValue(SecondPartInt) + " " + ThirdPart.GetValue(ThirdPartInt);
                _temp.jobTitle = combineTitle;
            }
            // Salary, role, requirements and rank are all read from the finished title by keyword
            // substrings. Any of the three words can trigger them.
            _temp.annualSalary = getSalary(_temp.jobTitle);
            _temp.company.name = GetCompanyName();
            _temp.role = GetJobRole(_temp.jobTitle);
            _temp.requirements = GetRoleRequirements(_temp.jobTitle);
            _temp.internalRank = getInternalRank(_temp.jobTitle);
            jobs.Add(_temp);
        }
    }

    /// <summary>
    /// Appends 30 more jobs without clearing the list or re-drawing duplicates. It then gives the
    /// player's father and mother a random job from the whole list, which can include jobs made
    /// earlier.
    /// </summary>
    public void AssignParents()
    {
        for (int i = 0; i < 30; i++)
        {
            Job _temp = new Job();
            int FirstPartInt = Random.Range(0, FirstPart.Length);
            int SecondPartInt = Random.Range(0, SecondPart.Length);
            int ThirdPartInt = Random.Range(0, ThirdPart.Length);

            string combineTitle;
            if (SecondPart.GetValue(SecondPartInt).ToString().Contains("0"))
            {
                combineTitle = FirstPart.GetValue(FirstPartInt) + " " + ThirdPart.GetValue(ThirdPartInt);
                _temp.jobTitle = combineTitle;
            } else
            {
                combineTitle = FirstPart.GetValue(FirstPartInt) + " " + SecondPart.GetValue(SecondPartInt) + " " + ThirdPart.GetValue(ThirdPartInt);
                _temp.jobTitle = combineTitle;
            }
            _temp.annualSalary = getSalary(_temp.jobTitle);
            _temp.company.name = GetCompanyName();
            _temp.role = GetJobRole(_temp.jobTitle);
            _temp.requirements = GetRoleRequirements(_temp.jobTitle);
            _temp.internalRank = getInternalRank(_temp.jobTitle);
            jobs.Add(_temp);
        }
        // Each parent gets a copy of the chosen Job struct. Both can receive the same title.
        player.father.currentJob = jobs[Random.Range(0, jobs.Count)];
        player.mother.currentJob = jobs[Random.Range(0, jobs.Count)];
    }

    /// <summary>
    /// Works like GenerateJobs, except that each job takes a full copy of a random Company,
    /// including its CEO reference and share data, not just a name. companies must be non-empty.
    /// </summary>
    public void ConstructJobNames()
    {
        jobs.Clear();
        for (int i = 0; i < 30; i++)
        {
            Job _temp = new Job();
            int FirstPartInt = Random.Range(0, FirstPart.Length);
            int SecondPartInt = Random.Range(0, SecondPart.Length);
            int ThirdPartInt = Random.Range(0, ThirdPart.Length);
            if (Equals(SecondPart.GetValue(SecondPartInt), FirstPart.GetValue(FirstPartInt))) // Check for duplicates
            {
                SecondPartInt = Random.Range(0, SecondPart.Length);
            }

            if (Equals(ThirdPart.GetValue(ThirdPartInt), SecondPart.GetValue(SecondPartInt))) // Check for duplicates
            {
                ThirdPartInt = Random.Range(0, ThirdPart.Length);
            }

            string combineTitle;
            if (SecondPart.GetValue(SecondPartInt).ToString().Contains("0"))
            {
                combineTitle = FirstPart.GetValue(FirstPartInt) + " " + ThirdPart.GetValue(ThirdPartInt);
                _temp.jobTitle = combineTitle;
            } else
            {
                combineTitle = FirstPart.GetValue(FirstPartInt) + " " + SecondPart.GetValue(SecondPartInt) + " " + ThirdPart.GetValue(ThirdPartInt);
                _temp.jobTitle = combineTitle;
            }
            _temp.annualSalary = getSalary(_temp.jobTitle);
            // The copy is taken at this moment. Later changes to the companies list do not reach
            // this job.
            _temp.company = companies[Random.Range(0, companies.Count)];
            _temp.role = GetJobRole(_temp.jobTitle);
            _temp.requirements = GetRoleRequirements(_temp.jobTitle);
            _temp.internalRank = getInternalRank(_temp.jobTitle);
            jobs.Add(_temp);
        }
    }

    /// <summary>
    /// Rebuilds 10 companies. Names containing Ltd/Limited are small and private; Airway/Corp/Inc
    /// names are large and public; other names go public with a 50% chance. A company whose name
    /// repeats an earlier one's is then dropped.
    /// </summary>
    public void ConstructCompanyNames()
    {
        // Each pass starts from an empty list, so every company below is new.
        companies.Clear();
        for (int i = 0; i < 10; i++)
        {
            Company _temp = new Company();
            int FirstPartInt = Random.Range(0, companyFirstPart.Length);
            int SecondPartInt = Random.Range(0, companySecondPart.Length);
            // A first fragment containing the <randomSurname> token becomes a surname from the
            // player's country. Half the time the second fragment follows it; otherwise the fixed
            // suffix " & Sons" does.
            if (companyFirstPart.GetValue(FirstPartInt).ToString().Contains("<randomSurname>"))
            {
                if (Random.Range(0, 2) == 1)
                {
                    _temp.name = player.CountryLivingIn.surnames[Random.Range(0, player.CountryLivingIn.surnames.Count)] + " " + companySecondPart.GetValue(SecondPartInt);
                } else
                {
                    _temp.name = player.CountryLivingIn.surnames[Random.Range(0, player.CountryLivingIn.surnames.Count)] + " & Sons";
                }
            } else
            {
                _temp.name = companyFirstPart.GetValue(FirstPartInt) + " " + companySecondPart.GetValue(SecondPartInt);
                // Fragments containing Inst are joined without a space. The exact InstCoffee
                // fragment gives just that name, which jobSuccess checks for an achievement.
                if (companyFirstPart.GetValue(FirstPartInt).ToString().Contains("Inst"))
                {
                    _temp.name = companyFirstPart.GetValue(FirstPartInt) + "" + companySecondPart.GetValue(SecondPartInt);
                }
                if (companyFirstPart.GetValue(FirstPartInt).ToString().Contains("InstCoffee"))
                {
                    _temp.name = "InstCoffee";
                }
            }
            // The industry comes from the second fragment alone, even when the "& Sons" form left
            // that fragment out of the name.
            _temp.industry = GetCompanyIndustry(companySecondPart[SecondPartInt]);
            // Size and listing follow the name, tested in order, so a name holding both Ltd and
            // Corp counts as Ltd. Ltd companies get 5–15 staff and a value of 10–749999;
            // Airway/Corp/Inc companies get 1000–24999 staff and are listed.
            if (_temp.name.Contains("Ltd") || _temp.name.Contains("Limited"))
            {
                _temp.amountOfEmployees = Random.Range(5, 16);
                _temp.privateIPO = true;
                _temp.value = Random.Range(10, 750000);
            } else if (_temp.name.Contains("Airway") || _temp.name.Contains("Corp") || _temp.name.Contains("Corporation") || _temp.name.Contains("Inc"))
            {
                _temp.amountOfEmployees = Random.Range(1000, 25000);
                _temp = companyGoesPublic(_temp);
            } else
            {
                // A name with none of these markers gets 16–999 staff and a coin flip for listing.
                // The private branch sets a value below the staff count, so 400 staff gives a
                // value of 0–399.
                _temp.amountOfEmployees = Random.Range(16, 1000);
                int companyGoesPublicInt = Random.Range(0, 2);
                if (companyGoesPublicInt == 0)
                {
                    _temp = companyGoesPublic(_temp);
                } else
                {
                    _temp.privateIPO = true;
                    _temp.value = Random.Range(0, _temp.amountOfEmployees);
                }
            }
            // The returned Person must be stored here. _temp is a local copy not yet in the list,
            // so the write-back loop inside CEOGenerate cannot reach it.
            _temp.CEO = CEOGenerate(_temp);
            // Applied after pricing, so a listed Inst company is worth ten times shares × whole
            // price: 1000 shares at 200 gives 2,000,000.
            if (_temp.name.Contains("Inst"))
            {
                _temp.value = _temp.value * 10;
            }
            companies.Add(_temp);
        }
        // Duplicate names are removed after the loop, so the final list can hold fewer than 10
        // companies.
        MakeCompaniesUnique();
    }

    /// <summary>
    /// Keeps the first company of each name and drops later ones, destroying their CEO GameObjects
    /// along with them.
    /// </summary>
    private void MakeCompaniesUnique()
    {
        for (int i = 0; i < companies.Count; i++)
        {
            // FindIndex returns the first index holding this name, so a smaller index means an
            // earlier duplicate. For names A, B, A, the entry at index 2 finds 0 and is removed.
            if (companies.FindIndex(x => x.name == companies[i].name) < i)
            {
                Destroy(companies[i].CEO.gameObject);
                // The post-decrement makes the loop check index i again, which now holds the
                // element that followed the removed one.
                companies.RemoveAt(i--);
            }
        }
    }

    /// <summary>
    /// Checks run in order and the first match wins, so "SVP" and "EVP" are tested before the "VP"
    /// they contain.
    /// </summary>
    public int getInternalRank(string keyword)
    {
        // A title with none of these keywords stays at rank 0, the bottom of the ladder that
        // jobPromotion climbs.
        int internalRank = 0;
        if (keyword.Contains("Team Leader"))
        {
            internalRank = 1;
        } else if (keyword.Contains("Manager"))
        {
            internalRank = 2;
        } else if (keyword.Contains("Director"))
        {
            internalRank = 3;
        } else if (keyword.Contains("SVP"))
        {
            internalRank = 5;
        } else if (keyword.Contains("EVP"))
        {
            internalRank = 6;
        } else if (keyword.Contains("VP"))
        {
            internalRank = 4;
        } else if (keyword.Contains("CEO"))
        {
            internalRank = 7;
        }
        return internalRank;
    }



    /// <summary>
    /// Every check runs, so the last matching keyword sets the salary. "Graduate Teacher" first
    /// rolls the Graduate range, then Teacher's 25000–29999 replaces it. A title with no match
    /// returns 0, and each range excludes its upper bound.
    /// </summary>
    public int getSalary(string keyword)
    {
        int salary = 0;

        if (keyword.Contains("Administrator"))
        {
            salary = Random.Range(19000, 23000);
        }
        if (keyword.Contains("Aid"))
        {
            salary = Random.Range(19000, 21000);
        }
        if (keyword.Contains("Agent"))
        {
            salary = Random.Range(14000, 23000);
        }
        if (keyword.Contains("Analyst"))
        {
            salary = Random.Range(35000, 50000);
        }
        if (keyword.Contains("Cashier"))
        {
            salary = Random.Range(10000, 12000);
        }
        if (keyword.Contains("Counselor"))
        {
            salary = Random.Range(30000, 40000);
        }
        if (keyword.Contains("Director"))
        {
            salary = Random.Range(45000, 80000);
        }
        if (keyword.Contains("Doctor"))
        {
            salary = Random.Range(55000, 80000);
        }
        if (keyword.Contains("Engineer"))
        {
            salary = Random.Range(17000, 30000);
        }
        if (keyword.Contains("Graduate"))
        {
            salary = Random.Range(20000, 27000);
        }
        if (keyword.Contains("Inspector"))
        {
            salary = Random.Range(12000, 19000);
        }
        if (keyword.Contains("Intern"))
        {
            salary = Random.Range(10000, 14000);
        }
        if (keyword.Contains("Manager"))
        {
            salary = Random.Range(27000, 35000);
        }
        if (keyword.Contains("Operator") || keyword.Contains("Controller") || keyword.Contains("Monitor"))
        {
            salary = Random.Range(13000, 19000);
        }
        if (keyword.Contains("Packer"))
        {
            salary = Random.Range(10000, 15000);
        }
        if (keyword.Contains("Practitioner"))
        {
            salary = Random.Range(18000, 24000);
        }
        if (keyword.Contains("Professor"))
        {
            salary = Random.Range(35000, 50000);
        }
        // "VP" also matches SVP and EVP, so all three share 65000–103999. Because this check comes
        // after Manager and Director, it overrides them.
        if (keyword.Contains("VP"))
        {
            salary = Random.Range(65000, 104000);
        }
        if (keyword.Contains("Programmer") || keyword.Contains("Developer"))
        {
            salary = Random.Range(42000, 62000);
        }
        if (keyword.Contains("Representative"))
        {
            salary = Random.Range(14000, 19000);
        }
        if (keyword.Contains("Salesperson"))
        {
            salary = Random.Range(35000, 45000);
        }
        if (keyword.Contains("Scientist") || keyword.Contains("Biologist"))
        {
            salary = Random.Range(37000, 46000);
        }
        if (keyword.Contains("Specialist"))
        {
            salary = Random.Range(15000, 21000);
        }
        if (keyword.Contains("Technician"))
        {
            salary = Random.Range(20000, 29000);
        }
        if (keyword.Contains("Teacher"))
        {
            salary = Random.Range(25000, 30000);
        }
        if (keyword.Contains("Team Leader"))
        {
            salary = Random.Range(26000, 30000);
        }
        if (keyword.Contains("Transporter"))
        {
            salary = Random.Range(25000, 29000);
        }
        if (keyword.Contains("Worker"))
        {
            salary = Random.Range(15000, 19000);
        }
        return salary;
    }


    /// <summary>
    /// Picks a random company and returns its name trimmed. The companies list must be non-empty,
    /// since index 0 of an empty list throws.
    /// </summary>
    public string GetCompanyName()
    {
        int companyIndex = Random.Range(0, companies.Count);
        string companyName = companies[companyIndex].name;
        return companyName.Trim();
    }

    /// <summary>
    /// Defaults to Non_Specific, and as in getSalary the last matching keyword decides. A title
    /// whose only keyword is CEO stays Non_Specific.
    /// </summary>
    public Job.Role GetJobRole(string keyword)
    {
        Job.Role jobRole = Job.Role.Non_Specific;
        if (keyword.Contains("Administrator"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        if (keyword.Contains("Aid"))
        {
            jobRole = Job.Role.Medical_Practice;
        }
        if (keyword.Contains("Agent"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        if (keyword.Contains("Analyst"))
        {
            jobRole = Job.Role.Information_Technology;
        }
        if (keyword.Contains("Cashier"))
        {
            jobRole = Job.Role.Retail;
        }
        if (keyword.Contains("Counselor"))
        {
            jobRole = Job.Role.Medical_Practice;
        }
        if (keyword.Contains("Director"))
        {
            jobRole = Job.Role.Management;
        }
        if (keyword.Contains("Doctor"))
        {
            jobRole = Job.Role.Medical_Practice;
        }
        if (keyword.Contains("Engineer"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        if (keyword.Contains("Graduate"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        if (keyword.Contains("Inspector"))
        {
            jobRole = Job.Role.Manufacturing;
        }
        if (keyword.Contains("Intern"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        if (keyword.Contains("Manager"))
        {
            jobRole = Job.Role.Management;
        }
        if (keyword.Contains("Operator") || keyword.Contains("Controller") || keyword.Contains("Monitor"))
        {
            jobRole = Job.Role.Machinery;
        }
        if (keyword.Contains("Packer"))
        {
            jobRole = Job.Role.Manufacturing;
        }
        if (keyword.Contains("Practitioner"))
        {
            jobRole = Job.Role.Medical_Practice;
        }
        if (keyword.Contains("Professor"))
        {
            jobRole = Job.Role.Education;
        }
        if (keyword.Contains("VP"))
        {
            jobRole = Job.Role.Management;
        }
        if (keyword.Contains("Programmer") || keyword.Contains("Developer"))
        {
            jobRole = Job.Role.Information_Technology;
        }
        if (keyword.Contains("Representative"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        if (keyword.Contains("Salesperson"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        if (keyword.Contains("Scientist") || keyword.Contains("Biologist"))
        {
            jobRole = Job.Role.Science;
        }
        if (keyword.Contains("Specialist"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        if (keyword.Contains("Technician"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        if (keyword.Contains("Teacher"))
        {
            jobRole = Job.Role.Education;
        }
        if (keyword.Contains("Team Leader"))
        {
            jobRole = Job.Role.Management;
        }
        if (keyword.Contains("Transporter"))
        {
            jobRole = Job.Role.Transportation;
        }
        if (keyword.Contains("Worker"))
        {
            jobRole = Job.Role.Non_Specific;
        }
        return jobRole;
    }

    /// <summary>
    /// The last match wins: "Graduate Analyst" gets Graduate because Graduate is tested after
    /// Analyst. qualJob and ApplyForJob compare the enum's name to the player's CV, and
    /// viewJobDetails turns it into text.
    /// </summary>
    public Job.jobRequirements GetRoleRequirements(string keyword)
    {
        Job.jobRequirements jobRequirements = Job.jobRequirements.None;
        if (keyword.Contains("Administrator"))
        {
            jobRequirements = Job.jobRequirements.None;
        }
        if (keyword.Contains("Aid"))
        {
            jobRequirements = Job.jobRequirements.Low;
        }
        if (keyword.Contains("Agent"))
        {
            jobRequirements = Job.jobRequirements.None;
        }
        if (keyword.Contains("Analyst"))
        {
            jobRequirements = Job.jobRequirements.Computer;
        }
        if (keyword.Contains("Cashier"))
        {
            jobRequirements = Job.jobRequirements.None;
        }
        // CEO is tested only here, so a title containing CEO needs Xtreme unless a later keyword
        // in the title overrides it.
        if (keyword.Contains("CEO"))
        {
            jobRequirements = Job.jobRequirements.Xtreme;
        }
        if (keyword.Contains("Counselor"))
        {
            jobRequirements = Job.jobRequirements.Medium;
        }
        if (keyword.Contains("Director"))
        {
            jobRequirements = Job.jobRequirements.Experienced;
        }
        if (keyword.Contains("Doctor"))
        {
            jobRequirements = Job.jobRequirements.Medical;
        }
        if (keyword.Contains("Engineer"))
        {
            jobRequirements = Job.jobRequirements.Medium;
        }
        if (keyword.Contains("Graduate"))
        {
            jobRequirements = Job.jobRequirements.Graduate;
        }
        if (keyword.Contains("Inspector"))
        {
            jobRequirements = Job.jobRequirements.None;
        }
        if (keyword.Contains("Intern"))
        {
            jobRequirements = Job.jobRequirements.None;
        }
        if (keyword.Contains("Manager"))
        {
            jobRequirements = Job.jobRequirements.Medium;
        }
        if (keyword.Contains("Operator") || keyword.Contains("Controller") || keyword.Contains("Monitor"))
        {
            jobRequirements = Job.jobRequirements.Low;
        }
        if (keyword.Contains("Packer"))
        {
            jobRequirements = Job.jobRequirements.None;
        }
        if (keyword.Contains("Practitioner"))
        {
            jobRequirements = Job.jobRequirements.Medical;
        }
        if (keyword.Contains("Professor"))
        {
            jobRequirements = Job.jobRequirements.Education;
        }
        if (keyword.Contains("VP"))
        {
            jobRequirements = Job.jobRequirements.Xtreme;
        }
        if (keyword.Contains("Programmer") || keyword.Contains("Developer"))
        {
            jobRequirements = Job.jobRequirements.Computer;
        }
        if (keyword.Contains("Representative"))
        {
            jobRequirements = Job.jobRequirements.None;
        }
        if (keyword.Contains("Salesperson"))
        {
            jobRequirements = Job.jobRequirements.Medium;
        }
        if (keyword.Contains("Scientist") || keyword.Contains("Biologist"))
        {
            jobRequirements = Job.jobRequirements.Science;
        }
        if (keyword.Contains("Specialist"))
        {
            jobRequirements = Job.jobRequirements.Low;
        }
        if (keyword.Contains("Technician"))
        {
            jobRequirements = Job.jobRequirements.Low;
        }
        if (keyword.Contains("Teacher"))
        {
            jobRequirements = Job.jobRequirements.Education;
        }
        if (keyword.Contains("Team Leader"))
        {
            jobRequirements = Job.jobRequirements.Low;
        }
        if (keyword.Contains("Transporter"))
        {
            jobRequirements = Job.jobRequirements.None;
        }
        if (keyword.Contains("Worker"))
        {
            jobRequirements = Job.jobRequirements.None;
        }
        return jobRequirements;
    }

    /// <summary>
    /// Unlike the other keyword maps, this is an else-if chain, so the first match decides.
    /// </summary>
    public Company.Industry GetCompanyIndustry(string keyword)
    {
        Company.Industry companyIndustry = Company.Industry.Non_Specific;
        if (keyword.Contains("Airways") || keyword.Contains("Motors") || keyword.Contains("Rail") || keyword.Contains("Mechanics"))
        {
            companyIndustry = Company.Industry.Transportation;
        } else if (keyword.Contains("Finance") || keyword.Contains("Money") || keyword.Contains("Capital"))
        {
            companyIndustry = Company.Industry.Financial_Services;
        } else if (keyword.Contains("Labs") || keyword.Contains("Research"))
        {
            companyIndustry = Company.Industry.Science;
        } else if (keyword.Contains("Marketing"))
        {
            companyIndustry = Company.Industry.Marketing;
        } else if (keyword.Contains("Real Estate"))
        {
            companyIndustry = Company.Industry.Real_Estate;
        } else if (keyword.Contains("Recruitment"))
        {
            companyIndustry = Company.Industry.Recruitment;
        } else if (keyword.Contains("Retail") || keyword.Contains("Supermarket") || keyword.Contains("Vape"))
        {
            companyIndustry = Company.Industry.Retail;
        } else if (keyword.Contains("Steel") || keyword.Contains("Electronics"))
        {
            companyIndustry = Company.Industry.Manufacturing;
        } else if (keyword.Contains("Tech") || keyword.Contains("Games") || keyword.Contains("Systems") || keyword.Contains("Digital") || keyword.Contains("Computers"))
        {
            companyIndustry = Company.Industry.Information_Technology;
        } else
        {
            // An unmatched fragment gets a random industry. The int Random.Range(0, 11) yields
            // 0–10, which in the enum's order covers Non_Specific through Retail and never Science
            // or Transportation.
            companyIndustry = (Company.Industry)Random.Range(0, 11);
        }
        return companyIndustry;
    }

    /// <summary>
    /// Reads the selected display string and cuts it at the first "(", so "Senior Analyst (Retail)"
    /// becomes "Senior Analyst". A "(" at index 0 is left in place.
    /// </summary>
    public void SelectJob()
    {
        selectedJobName = jobList.DataSource[jobList.SelectedIndex];
        int cut = selectedJobName.IndexOf("(");
        if (cut > 0)
        {
            selectedJobName = selectedJobName.Substring(0, cut).Trim();
        }
        qualJob();
    }

    /// <summary>
    /// A Transporter job always needs a driving license. Otherwise the requirement's enum name,
    /// such as "Medium", must appear in the player's _CVRank for a tick.
    /// </summary>
    public void qualJob()
    {
        if (selectedJobName.Contains("Transporter") && !player.drivingLicense)
        {
            qual.sprite = cross;
        } else if (player._CVRank.Contains(GetRoleRequirements(selectedJobName).ToString()))
        {
            qual.sprite = tick;
        } else
        {
            qual.sprite = cross;
        }
    }

    /// <summary>
    /// Checks run in priority order: no selection, unfit, no license, drunk photos, then the
    /// interview roll. Each step short-circuits the ones after it.
    /// </summary>
    public void ApplyForJob()
    {
        // The job is looked up before the selection check. The first job whose title contains the
        // selected name is used, so two postings with the same title resolve to the same one.
        Job tempJob = jobs.Find(x => x.jobTitle.Contains(selectedJobName));

        // Drawn now but used only in the final interview roll, where values 25–99 pass, a 75%
        // chance.
        int chance = Random.Range(0, 100);
        if (jobList.SelectedIndex == -1)
        {
            events.GeneralAlert("Try Again", "You haven't selected a job...");
        } else if (!player.fitToWork)
        {
            events.GeneralAlert("Health Issues", "You are not fit to work.");
        } else if (jobList.SelectedIndex != -1 && tempJob.jobTitle.Contains("Transporter") && !player.drivingLicense)
        {
            events.GeneralAlert("No License", "You need a driving license for this job.");
        } else if (Random.Range(0, 100) <= 3 && player.timesPicturesOfYouDrunk >= 1 && player.onSocialMedia)
        {
            events.GeneralAlert("Whoops!", "The company saw your drunk pictures on social media and decided not to go ahead with an interview.");
            // From this branch onward, every outcome withdraws the posting from both jobs and the
            // displayed list, so each posting can be tried once.
            jobs.Remove(tempJob);
            // The display row is found by substring of the title, so the first row containing it
            // is the one removed.
            string data = jobList.DataSource.Find(x => x.Contains(tempJob.jobTitle));
            jobList.DataSource.Remove(data);
            jobList.UpdateItems();
        } else
        {
            int foundOut = Random.Range(0, 100);

            // This check runs before the result. If the manager finds out (foundOut 0–10, an 11%
            // chance), the player may be fired, and the application still continues.
            if (!player.unemployed && !player.retired && foundOut <= 10)
            {
                findOutAboutInterview();
            }
            // The player must be qualified and pass the 75% roll. Failing either shows the same
            // "no interview" message.
            if (player._CVRank.Contains(GetRoleRequirements(tempJob.jobTitle).ToString()) && chance >= 25)
            {
                jobSuccess(tempJob);

                jobs.Remove(tempJob);
                string data = jobList.DataSource.Find(x => x.Contains(tempJob.jobTitle));
                jobList.DataSource.Remove(data);
                jobList.UpdateItems();
            } else
            {
                events.GeneralAlert("Bad News", "You didn't get an interview.");
                jobs.Remove(tempJob);
                string data = jobList.DataSource.Find(x => x.Contains(tempJob.jobTitle));
                jobList.DataSource.Remove(data);
                jobList.UpdateItems();
            }
        }
    }

    /// <summary>
    /// previousJob is copied before currentJob is overwritten. An unemployed player keeps the
    /// previousJob they already had.
    /// </summary>
    private void jobSuccess(Job tempJob)
    {
        if (!player.unemployed)
        {
            player.previousJob = player.currentJob.jobTitle;
        }

        if (player.retired)
        {
            player.retired = false;
            EventHandler.instance.GenericEvent("\nI have come out of retirement.", false);
        }

        // The player gets a copy of the offered job, so their job changes independently of the
        // posting just removed from jobs.
        player.currentJob = tempJob;
        events.GeneralAlert("Nice One", "You got the job as a " + player.currentJob.jobTitle + " at " + player.currentJob.company.name + ".");
        EventHandler.instance.GenericEvent("\nI started my new job as a " + player.currentJob.jobTitle + " at " + player.currentJob.company.name + ".", false);
        player.jobHistory.Add(tempJob);
        player.unemployed = false;
        raiseButton.interactable = true;
        quitJob.interactable = true;
        viewCompanyDeets.interactable = true;
        JPH.UpdateJobPageSalary();
        // Social.ReportProgress reports 100% progress on the named achievement. The callback
        // ignores whether it succeeded.
        Social.ReportProgress("ACHIEVEMENT_NINE_TO_FIVE_ID", 100.00f, (bool success) => {});
        if (tempJob.company.name == "InstCoffee")
        {
            Social.ReportProgress("ACHIEVEMENT_MORNINGS_ARE_FOR_COFFEE_ID", 100.00f, (bool success) => { });
        }
    }

    /// <summary>
    /// Costs 5 happiness, and a tempfired roll of 0–9 (10%) fires the player through GetFired.
    /// </summary>
    private void findOutAboutInterview()
    {
        events.GeneralAlert("Bad News", "Your manager has found out about your job application!");
        EventHandler.instance.GenericEvent("\nMy manager found out about my job application for another role!", false);
        player.happiness -= 5;
        int tempfired = Random.Range(0, 100);
        if (tempfired < 10)
        {
            GetFired(player);
        }
    }

    /// <summary>
    /// Raises any Person one rank. New ranks 1–6 swap the last title word for promotionList[rank-1]
    /// with a 5–24% raise. Rank 7 needs the person's company copy to have no CEO; it then titles
    /// them "company name + entry 6", gives a 50% raise and sets them as CEO on matching list
    /// entries. In every other case the increment is undone.
    /// </summary>
    public void jobPromotion(Person person)
    {
        string modJobName = string.Empty;
        int payriseBracket = 0;

        person.currentJob.internalRank++;

        if (person.currentJob.internalRank < 7)
        {
            payriseBracket = Random.Range(5, 25);
            // String.Replace swaps every occurrence of the last word. "Sales Worker" at new rank 1
            // becomes "Sales " followed by promotionList[0], and if the same word appears earlier
            // in the title it changes there too.
            modJobName = person.currentJob.jobTitle.Replace(person.currentJob.jobTitle.Substring(person.currentJob.jobTitle.LastIndexOf(' ') + 1).Trim(), promotionList[person.currentJob.internalRank - 1]).Trim();
            if (person.currentJob.internalRank == 3)
            {
                // At rank 3 the word Team is removed from the title and the result is trimmed.
                modJobName = modJobName.Replace("Team", null).Trim();
            }
            person.currentJob.jobTitle = modJobName;
            PromoteMSG(person, payriseBracket);
        } else if (person.currentJob.internalRank == 7 && person.currentJob.company.CEO == null)
        {
            payriseBracket = 50;
            person.currentJob.jobTitle = person.currentJob.company.name + " " + promotionList[person.currentJob.internalRank - 1].Trim();
            for (int i = 0; i < companies.Count; i++)
            {
                if (companies[i].name == person.currentJob.company.name)
                {
                    Company _temp = companies[i];
                    _temp.CEO = person;
                    // The write-back is needed because companies[i] returns a copy of the struct.
                    companies[i] = _temp;
                }
            }

            if (person.name == "Player")
            {
                Social.ReportProgress("ACHIEVEMENT_THATS_THE_TOP_ID", 100.00f, (bool success) => { });
            }
            PromoteMSG(person, payriseBracket);
        } else
        {
            // Undoing the increment leaves the rank unchanged when no promotion applies, for
            // example at rank 7 or when the company already has a CEO.
            person.currentJob.internalRank--;
        }
    }

    /// <summary>
    /// Builds only a preview title from the next rank and shows an Accept/Decline dialog. Nothing
    /// changes until acceptJobPromotion runs.
    /// </summary>
    public void jobPromotionPlayer()
    {
        int nextRank = player.currentJob.internalRank + 1;
        string modJobName = player.currentJob.jobTitle.Replace(player.currentJob.jobTitle.Substring(player.currentJob.jobTitle.LastIndexOf(' ') + 1).Trim(), promotionList[nextRank - 1]).Trim();
        if (nextRank == 3)
        {
            modJobName = modJobName.Replace("Team", null).Trim();
        }

        jobPromotionDialog.Template().Show("Promotion!", "You have been offered a promotion! \n\nYour new job role will be <b>" + modJobName + "</b>.", new DialogActions() { { "Accept", acceptJobPromotion }, { "Decline", Dialog.Close } }, "Accept", null, null, true, null, new Color(0f, 0f, 0f, 0.8f));
    }

    /// <summary>
    /// Applies jobPromotion's rules to the player. The rank is incremented here, not in the
    /// preview. It returns true because the dialog action delegate needs a bool.
    /// </summary>
    private bool acceptJobPromotion()
    {
        string modJobName = string.Empty;
        int payriseBracket = 0;

        player.currentJob.internalRank++;

        if (player.currentJob.internalRank < 7)
        {
            payriseBracket = Random.Range(5, 25);
            modJobName = player.currentJob.jobTitle.Replace(player.currentJob.jobTitle.Substring(player.currentJob.jobTitle.LastIndexOf(' ') + 1), promotionList[player.currentJob.internalRank - 1]).Trim();
            if (player.currentJob.internalRank == 3)
            {
                modJobName = modJobName.Replace("Team", null).Trim();
            }
            player.currentJob.jobTitle = modJobName;
            PromoteMSG(player, payriseBracket);
        } else if (player.currentJob.internalRank == 7 && player.currentJob.company.CEO == null)
        {
            payriseBracket = 50;
            player.currentJob.jobTitle = player.currentJob.company.name + " " + promotionList[player.currentJob.internalRank - 1].Trim();
            for (int i = 0; i < companies.Count; i++)
            {
                if (companies[i].name == player.currentJob.company.name)
                {
                    Company _temp = companies[i];
                    _temp.CEO = player;
                    companies[i] = _temp;
                }
            }

            if (player.name == "Player")
            {
                Social.ReportProgress("ACHIEVEMENT_THATS_THE_TOP_ID", 100.00f, (bool success) => { });
            }
            PromoteMSG(player, payriseBracket);
        } else
        {
            player.currentJob.internalRank--;
        }
        return true;
    }

    /// <summary>
    /// Shared effects of a promotion: the percentage raise, time in role reset to 0, the role set
    /// to Management, 5 more happiness, and a history entry. Alerts and the life-log entry appear
    /// only for the Person named "Player".
    /// </summary>
    private void PromoteMSG(Person person, int payriseBracket)
    {
        if (person.name == "Player")
        {
            events.GeneralAlert("Nice One", "You have been promoted!");
            player.previousJob = player.currentJob.jobTitle;
            EventHandler.instance.GenericEvent("\nI have been promoted to " + person.currentJob.jobTitle + ", with a payrise of " + payriseBracket + "%.", false);
        }
        // Multiplying before dividing keeps integer precision: 30000 × 12 / 100 adds 3600, giving
        // 33600.
        person.currentJob.annualSalary += (payriseBracket * person.currentJob.annualSalary) / 100;
        person.currentJob.timeInRole = 0;
        person.currentJob.role = Job.Role.Management;
        person.happiness += 5;
        // jobHistory receives a copy of the job as it stands after the promotion.
        person.jobHistory.Add(person.currentJob);
    }

    /// <summary>
    /// raiseChance is 0–7, and only 0 or 1 approves, a 25% chance. The board or the manager is
    /// named depending on whether the title contains CEO.
    /// </summary>
    public void AskForRaise()
    {
        int raiseChance = Random.Range(0, 8);

        if (raiseChance <= 1)
        {
            if (player.currentJob.jobTitle.Contains("CEO"))
            {
                events.GeneralAlert("Work Raise", "Your raise request was approved by the board of directors.");
            } else
            {
                events.GeneralAlert("Work Raise", "Your raise request was approved by your manager.");
            }
            GetARaise();
        } else
        {
            if (player.currentJob.jobTitle.Contains("CEO"))
            {
                events.GeneralAlert("Work Raise", "Your raise request was dismissed by the board of directors.");
            } else
            {
                events.GeneralAlert("Work Raise", "Your raise request was dismissed by your manager.");
            }
        }
        // Disabled after either outcome, so another request waits until something enables the
        // button again.
        raiseButton.interactable = false;
    }

    /// <summary>
    /// The raise is 1–4%, plus 2 happiness per percent. A salary of 40000 at 3% gains 1200.
    /// </summary>
    private void GetARaise()
    {
        int raiseAmount = Random.Range(1, 5);
        EventHandler.instance.GenericEvent("\nI got a raise of " + raiseAmount + "% at work.", false);
        player.currentJob.annualSalary += (raiseAmount * player.currentJob.annualSalary) / 100;
        player.happiness += raiseAmount * 2;
        Social.ReportProgress("ACHIEVEMENT_IM_AT_YOUR_SERVICE_ID", 100.00f, (bool success) => { });
    }

    /// <summary>
    /// Asks for confirmation. YesQuitJob runs QuitJob and returns true, as the dialog action
    /// delegate requires.
    /// </summary>
    public void QuitJobButton()
    {
        dialogBox.Template().Show("Quit Job", "Are you sure you want to quit your job?", new DialogActions() { { "Yes", YesQuitJob }, { "No", Dialog.Close } }, "Yes", null, null, true, null, new Color(0f, 0f, 0f, 0.8f));
    }

    private bool YesQuitJob()
    {
        QuitJob();
        return true;
    }

    /// <summary>
    /// Acts only while the player is employed. previousJob is recorded before SetUnemployed, and
    /// then the three job buttons are disabled.
    /// </summary>
    public void QuitJob()
    {
        if (!player.unemployed)
        {
            events.GeneralAlert("Finally", "You quit your job.");
            player.previousJob = player.currentJob.jobTitle;
            EventHandler.instance.GenericEvent("\nI left my job working as a " + player.currentJob.jobTitle + ".", false);
            player.SetUnemployed(player);
            quitJob.interactable = false;
            raiseButton.interactable = false;
            viewCompanyDeets.interactable = false;
            CJH.HidePanel();
        }
    }

    /// <summary>
    /// fitToWork is cleared even when the player is already unemployed. That blocks ApplyForJob and
    /// the yearly job events.
    /// </summary>
    public void QuitJobHealth()
    {
        player.fitToWork = false;
        if (!player.unemployed)
        {
            player.previousJob = player.currentJob.jobTitle;
            events.GeneralAlert("Health Issues", "You are no longer fit for work due to health issues.");
            EventHandler.instance.GenericEvent("\nI left my job working as a " + player.currentJob.jobTitle + " because of my health.", false);
            player.SetUnemployed(player);
            quitJob.interactable = false;
            raiseButton.interactable = false;
            viewCompanyDeets.interactable = false;
            CJH.HidePanel();
        }
    }

    /// <summary>
    /// Takes any Person, but the alert and the life-log entry appear only for the one named
    /// "Player". previousJob, the buttons and CJH.HidePanel are always applied to the player.
    /// </summary>
    public void GetFired(Person person)
    {
        if (person.name == "Player")
        {
            events.GeneralAlert("Bad News", "You have been fired!");
            EventHandler.instance.GenericEvent("\nI was fired from my job as a " + person.currentJob.jobTitle + ".", false);
        }
        player.previousJob = player.currentJob.jobTitle;
        person.happiness -= 10;
        person.SetUnemployed(person);

        quitJob.interactable = false;
        raiseButton.interactable = false;
        viewCompanyDeets.interactable = false;
        CJH.HidePanel();

        // With a partner, a Crazy personality always starts an argument. Any other personality
        // argues on rolls 0–90, a 91% chance.
        if (player.partner != null)
        {
            if (player.partnerPersonality == BasePerson.PartnerPersonalityType.Crazy)
            {
                romanceH.argument("I was fired from my job");
            } else
            {
                if (Random.Range(0, 100) <= 90)
                {
                    romanceH.argument("I was fired from my job");
                }
            }
        }
    }

    /// <summary>
    /// The yearly entry point. The board reviews every company on each call; job events run only
    /// while the player is employed, not retired and fit to work.
    /// </summary>
    public void yearlyJobStuff()
    {
        BoardCheckCompany();
        if (!player.unemployed && !player.retired && player.fitToWork)
        {
            jobEvents();
        }
    }

    /// <summary>
    /// Lists a company on the market: builds a ticker, draws shares and a price, and sets its value
    /// and benchmark. Callers store the returned struct, since the argument is a copy.
    /// </summary>
    public Company companyGoesPublic(Company _company)
    {
        _company.publicIPO = true;
        string[] split = _company.name.Split(' ');
        foreach (string word in split)
        {
            // A ticker is the first letter of each space-separated word, so "North Star Tech"
            // gives "NST". A new Company's stockTicker starts as null, and null + string gives the
            // string; a company that already has a ticker gets the letters appended.
            _company.stockTicker += word.Substring(0, 1);
        }
        // Strings are immutable, so the upper-cased ticker is assigned back.
        _company.stockTicker = _company.stockTicker.ToUpper();

        // sharesPerCount is staff × 1–74. Random.Range(s, 2s) − s then gives 0 to s−1: 100 staff ×
        // 10 = 1000, which yields 0–999 shares.
        int sharesPerCount = (_company.amountOfEmployees) * Random.Range(1, 75);
        _company.sharesOutstanding = Random.Range(sharesPerCount, sharesPerCount * 2) - sharesPerCount;

        if (_company.name.Contains("Inst"))
        {
            // Random.Range with float arguments includes both bounds.
            _company.sharePrice = Random.Range(150f, 300f);
        } else
        {
            _company.sharePrice = Random.Range(1f, 150f);
        }

        // The price is cut to a whole number before multiplying, so 500 shares at 12.9 are worth
        // 500 × 12 = 6000.
        _company.value = _company.sharesOutstanding * (int)_company.sharePrice;
        // The benchmark starts at the listing value. fiveYearCheck restarts, so the first board
        // review comes on the sixth yearly pass.
        _company.valueBenchmark = _company.value;
        _company.fiveYearCheck = 0;

        return _company;
    }

    /// <summary>
    /// A single roll, tempEvent from 0 to 99, decides between a promotion offer, a raise and a drug
    /// test.
    /// </summary>
    public void jobEvents()
    {
        int tempEvent = Random.Range(0, 100);

        // && binds tighter than ||, and the parentheses nest as A || (B || (C || D)). A roll under
        // 15 qualifies with Business in the CV or a Corp company; a roll under 10 qualifies with
        // High or Experienced requirements. Every clause also needs 2+ years in role and a rank
        // below 7.
        if (tempEvent < 15 && player.currentJob.timeInRole >= 2 && player.currentJob.internalRank < 7 && player._CVRank.Contains("Business") ||
            (tempEvent < 10 && player.currentJob.timeInRole >= 2 && player.currentJob.internalRank < 7 && player.currentJob.requirements == Job.jobRequirements.High || // 10
            (tempEvent < 10 && player.currentJob.timeInRole >= 2 && player.currentJob.internalRank < 7 && player.currentJob.requirements == Job.jobRequirements.Experienced || // 10
            (tempEvent < 15 && player.currentJob.timeInRole >= 2 && player.currentJob.internalRank < 7 && player.currentJob.company.name.Contains("Corp")))))// 15
        {
            // Social must be at least rank × 10, so rank 3 needs 30. From rank 6, the offer comes
            // only while the player's company copy has no CEO.
            if (player.social >= player.currentJob.internalRank * 10)
            {
                if (player.currentJob.internalRank < 6)
                {
                    jobPromotionPlayer();
                } else if (player.currentJob.internalRank == 6 && player.currentJob.company.CEO == null)
                {
                    jobPromotionPlayer();
                }
            }
        } else if (tempEvent == 13)
        {
            GetARaise();
        } else if (tempEvent >= 95 && !player.currentJob.jobTitle.Contains("CEO"))
        {
            RandomDrugTest();
        }

        // Followers grow by 2–9 on every call, whatever the roll.
        player.socialMediaFollowers += Random.Range(2, 10);
    }

    /// <summary>
    /// Offers retirement only to a working, unretired player with a positive balance whose age
    /// exactly equals the country's retirement age for their gender.
    /// </summary>
    public void retirementConditions()
    {
        if (player.bankBalance > 0)
        {
            if (player.gender == "Male" && player.age == player.CountryLivingIn.retirementAgeMale || player.gender == "Female" && player.age == player.CountryLivingIn.retirementAgeFemale)
            {
                if (!player.retired && !player.unemployed)
                {
                    long yearsWealthy = 0;
                    if (player.monthlyOutgoings > 0)
                    {
                        // The comfortable age is balance / (monthly × 12) + age, using integer
                        // division. A balance of 240000 with 1000 a month at 65 gives 20 + 65 =
                        // 85.
                        yearsWealthy = (player.bankBalance / (player.monthlyOutgoings * 12)) + player.age;
                        dialogBox.Template().Show("Hard Work Pays Off!", "You're old enough to retire.\n\nYou have enough savings to live comfortably until you're " + yearsWealthy.ToString("N0") + " years old.", new DialogActions() { { "Retire", retire }, { "Keep Working", notRetire } }, "Retire", null, null, true, null, new Color(0f, 0f, 0f, 0.8f));
                    } else
                    {
                        dialogBox.Template().Show("Hard Work Pays Off!", "You're old enough to retire.\n\nYou do not have enough money to live comfortably.", new DialogActions() { { "Retire Anyway", retire }, { "Keep Working", notRetire } }, "Retire Anyway", null, null, true, null, new Color(0f, 0f, 0f, 0.8f));
                    }
                }
            }
        }
    }

    /// <summary>
    /// The button path retires without a dialog, then refreshes CJH's buttons and disables its
    /// retirement button.
    /// </summary>
    public void retireButtonFunction()
    {
        retire();
        CJH.ButtonCheck();
        CJH.HidePanel();
        CJH.retirementButton.interactable = false;
    }

    /// <summary>
    /// Runs as a dialog action. QuitJob runs first so the departure is logged. Then unemployed is
    /// cleared, which keeps retirement a separate state from unemployment.
    /// </summary>
    public bool retire()
    {
        EventHandler.instance.GenericEvent("\nI decided to retire.", false);
        if (!player.unemployed)
        {
            QuitJob();
        }
        player.retired = true;
        player.unemployed = false;
        player.happiness += 25;
        return true;
    }

    public bool notRetire()
    {
        EventHandler.instance.GenericEvent("\nI decided not to retire.", false);
        return true;
    }

    /// <summary>
    /// Looks up the list entry whose name contains the player's company name, so the dialog shows
    /// the list's current figures rather than the player's copy. The values are pushed into
    /// CurrentCompanyDetails after Show.
    /// </summary>
    public void viewCompanyDetails()
    {
        Company Comp = companies.Find(x => x.name.Contains(player.currentJob.company.name));
        Dialog detailsDialog = companyDetails.Template();
        detailsDialog.Show(Comp.name, null, new DialogActions() { { "Close", Dialog.Close } }, "Close", null, null, true, null, new Color(0f, 0f, 0f, 0.8f));
        if (Comp.CEO != null)
        {
            detailsDialog.GetComponent<CurrentCompanyDetails>().CEOName = Comp.CEO.fullName;
        } else
        {
            detailsDialog.GetComponent<CurrentCompanyDetails>().CEOName = "No CEO";
        }
        detailsDialog.GetComponent<CurrentCompanyDetails>().industry = Comp.industry.ToString();
        detailsDialog.GetComponent<CurrentCompanyDetails>().amountEmployees = Comp.amountOfEmployees;
        detailsDialog.GetComponent<CurrentCompanyDetails>().publicIPO = Comp.publicIPO;
        detailsDialog.GetComponent<CurrentCompanyDetails>().stockTicker = Comp.stockTicker;
        detailsDialog.GetComponent<CurrentCompanyDetails>().sharePrice = Comp.sharePrice;
        detailsDialog.GetComponent<CurrentCompanyDetails>().value = Comp.value;
    }

    /// <summary>
    /// Turns the requirement's enum name into text, with Transporter taking priority. High and
    /// Experienced share the same text. The other members fall through to the degree wording, so
    /// Medical reads "a Medical degree".
    /// </summary>
    public void viewJobDetails()
    {
        string requirements = string.Empty;

        if (jobList.SelectedIndex != -1)
        {
            if (selectedJobName.Contains("Transporter"))
            {
                requirements = "a driving license";
            } else if (GetRoleRequirements(selectedJobName).ToString() == "None")
            {
                requirements = "no qualifications or experience";
            } else if (GetRoleRequirements(selectedJobName).ToString() == "Low")
            {
                requirements = "a secondary school education";
            } else if (GetRoleRequirements(selectedJobName).ToString() == "Medium")
            {
                requirements = "a college and university education";
            } else if (GetRoleRequirements(selectedJobName).ToString() == "High")
            {
                requirements = "a college and university education + 10 years of working experience";
            } else if (GetRoleRequirements(selectedJobName).ToString() == "Experienced")
            {
                requirements = "a college and university education + 10 years of working experience";
            } else if (GetRoleRequirements(selectedJobName).ToString() == "Xtreme")
            {
                requirements = "a college and university education + 25 years of working experience";
            } else if (GetRoleRequirements(selectedJobName).ToString() == "Graduate")
            {
                requirements = "a university education";
            } else
            {
                requirements = "a " + GetRoleRequirements(selectedJobName).ToString() + " degree";
            }
            EventHandler.instance.GeneralAlert(selectedJobName, "This job requires " + requirements + ".");
        } else
        {
            events.GeneralAlert("Try Again", "You haven't selected a job...");
        }
    }

    /// <summary>
    /// Same display as viewCompanyDetails, for the selected posting. It goes from title to job to
    /// company, each by substring match.
    /// </summary>
    public void viewCompanyDetailsMarket()
    {
        if (jobList.SelectedIndex != -1)
        {
            Job tempJob = jobs.Find(x => x.jobTitle.Contains(selectedJobName));
            Company Comp = companies.Find(x => x.name.Contains(tempJob.company.name));
            Dialog detailsDialog = companyDetails.Template();
            detailsDialog.Show(Comp.name, null, new DialogActions() { { "Close", Dialog.Close } }, "Close", null, null, true, null, new Color(0f, 0f, 0f, 0.8f));
            if (Comp.CEO != null)
            {
                detailsDialog.GetComponent<CurrentCompanyDetails>().CEOName = Comp.CEO.fullName;
            } else
            {
                detailsDialog.GetComponent<CurrentCompanyDetails>().CEOName = "No CEO";
            }
            detailsDialog.GetComponent<CurrentCompanyDetails>().industry = Comp.industry.ToString();
            detailsDialog.GetComponent<CurrentCompanyDetails>().amountEmployees = Comp.amountOfEmployees;
            detailsDialog.GetComponent<CurrentCompanyDetails>().publicIPO = Comp.publicIPO;
            detailsDialog.GetComponent<CurrentCompanyDetails>().stockTicker = Comp.stockTicker;
            detailsDialog.GetComponent<CurrentCompanyDetails>().sharePrice = Comp.sharePrice;
            detailsDialog.GetComponent<CurrentCompanyDetails>().value = Comp.value;
        } else
        {
            events.GeneralAlert("Try Again", "You haven't selected a job...");
        }
    }

    /// <summary>
    /// Only the most recent drug counts. The player is fired when it was taken within 2 years and
    /// is detectable: a drug taken at 28 is caught at 30.
    /// </summary>
    public void RandomDrugTest()
    {
        events.GeneralAlert("Drug Test", "You had to take a drug test at work.");
        EventHandler.instance.GenericEvent("\nI had to take a drug test at work.", false);
        if (player.drugsTaken.Length > 0)
        {
            VicesHandler.Drug lastTakenDrug = player.drugsTaken.Last();

            if (player.age - lastTakenDrug.ageTaken <= 2 && lastTakenDrug.detectable)
            {
                EventHandler.instance.GenericEvent("\nThe drug test results found " + lastTakenDrug.name + " in my body.", false);
                GetFired(player);
            } else
            {
                EventHandler.instance.GenericEvent("\nThe drug test results were clear.", false);
            }
        } else
        {
            EventHandler.instance.GenericEvent("\nThe drug test results were clear.", false);
        }

    }

    /// <summary>
    /// The death is logged only for a non-player CEO of the player's company. The CEO is cleared on
    /// every list entry with that exact name.
    /// </summary>
    public void CEODeath(Person person)
    {
        if (person.currentJob.company.name == player.currentJob.company.name && person.name != "Player")
        {
            EventHandler.instance.GenericEvent("\n" + person.fullName + ", CEO of " + person.currentJob.company.name + ", has passed away from " + person.causeOfDeath + " at the age of " + person.age + ".", false);
        }
        for (int i = 0; i < companies.Count; i++)
        {
            if (companies[i].name == person.currentJob.company.name)
            {
                Company _temp = companies[i];
                _temp.CEO = null;
                companies[i] = _temp;
            }
        }
    }

    /// <summary>
    /// Only logs the appointment, and only for a non-player joining the player's company. No
    /// company data changes here.
    /// </summary>
    public void NewCEO(Person person)
    {
        if (person.currentJob.company.name == player.currentJob.company.name && person.name != "Player")
        {
            EventHandler.instance.GenericEvent("\n" + person.fullName + ", has become CEO of " + person.currentJob.company.name + ".", false);
        }
    }

    /// <summary>
    /// Clears the CEO like CEODeath, then makes the person unemployed and retired with 25 more
    /// happiness.
    /// </summary>
    public void CEORetire(Person person)
    {
        if (person.currentJob.company.name == player.currentJob.company.name && person.name != "Player")
        {
            EventHandler.instance.GenericEvent("\n" + person.fullName + ", CEO of " + person.currentJob.company.name + ", has retired.", false);
        }
        for (int i = 0; i < companies.Count; i++)
        {
            if (companies[i].name == person.currentJob.company.name)
            {
                Company _temp = companies[i];
                _temp.CEO = null;
                companies[i] = _temp;
            }
        }
        person.SetUnemployed(person);
        person.retired = true;
        person.happiness += 25;
    }

    /// <summary>
    /// Logs in the third person for an NPC or in the first person for the player, in either case
    /// only for the player's company. It then clears the CEO and makes the person unemployed.
    /// </summary>
    public void CEOHealthResign(Person person)
    {
        if (person.currentJob.company.name == player.currentJob.company.name && person.name != "Player")
        {
            EventHandler.instance.GenericEvent("\n" + person.fullName + " has stepped down as CEO of " + person.currentJob.company.name + " due to their health.", false);
        } else if (person.currentJob.company.name == player.currentJob.company.name && person.name == "Player")
        {
            EventHandler.instance.GenericEvent("\nI was forced to step down as CEO of " + person.currentJob.company.name + " because of my health.", false);
        }
        for (int i = 0; i < companies.Count; i++)
        {
            if (companies[i].name == person.currentJob.company.name)
            {
                Company _temp = companies[i];
                _temp.CEO = null;
                companies[i] = _temp;
            }
        }
        person.SetUnemployed(person);
    }

    private void RemoveCEO(Person person)
    {
        Company Comp = companies.Find(x => x.CEO.fullName.Contains(person.fullName));
        Comp.CEO = null;
    }

    /// <summary>
    /// The roll is 1–4, and each specific reason also needs its condition, otherwise the generic
    /// reason is used. Roll 1 at age 40 gives "not the right person". The pronoun stays empty for a
    /// gender other than Male or Female.
    /// </summary>
    private string ResignReason(Person person)
    {
        int reasonRoll = Random.Range(1, 5);
        string resignReason = string.Empty;

        string pronoun = string.Empty;
        if (person.name != "Player")
        {
            if (person.gender == "Male")
            {
                pronoun = "he";
            } else if (person.gender == "Female")
            {
                pronoun = "she";
            }

            if (reasonRoll == 1 && person.age >= 55)
            {
                resignReason = pronoun + " is too old";
            } else if (reasonRoll == 2 && person.crimes.Count > 0)
            {
                resignReason = pronoun + " has a criminal record";
            } else if (reasonRoll == 3 && person.illnesses.Count > 0)
            {
                resignReason = pronoun + " is ill";
            } else if (reasonRoll == 4)
            {
                resignReason = " of personal reasons";
            } else
            {
                resignReason = pronoun + " is not the right person for the job";
            }
        } else
        {
            if (reasonRoll == 1 && person.age >= 55)
            {
                resignReason = "I am too old";
            } else if (reasonRoll == 2 && person.crimes.Count > 0)
            {
                resignReason = "I have a criminal record";
            } else if (reasonRoll == 3 && person.illnesses.Count > 0)
            {
                resignReason = "I am ill";
            } else if (reasonRoll == 4)
            {
                resignReason = " of personal reasons";
            } else
            {
                resignReason = pronoun + " I am not the right person for the job";
            }
        }
        return resignReason;
    }

    /// <summary>
    /// Creates a new GameObject with a Person component, fills it as a rank-7 CEO of the given
    /// company, and returns it.
    /// </summary>
    public Person CEOGenerate(Company company)
    {
        GameObject newPersonGO = new GameObject();
        // _CEO is one shared field reused by every call. Callers keep the returned reference
        // instead.
        _CEO = newPersonGO.AddComponent<Person>();

        int countryIndex = Random.Range(0, CountryHandler.instance.country.Count);
        _CEO.countryOfBirth = CountryHandler.instance.country[countryIndex];
        _CEO.CountryLivingIn = player.CountryLivingIn;
        int genderRoll = Random.Range(0, 2);
        if (genderRoll == 0)
        {
            _CEO.gender = "Male";
        } else if (genderRoll == 1)
        {
            _CEO.gender = "Female";
        }

        // When the birth country allows double barrels, there is a 5% chance of a double first
        // name and a separate 5% chance of a hyphenated surname.
        if (Random.value > 0.95f && _CEO.countryOfBirth.doubleBarrel)
        {
            _CEO.firstName = _CEO.GetName(_CEO.gender) + " " + _CEO.GetName(_CEO.gender);
        } else
        {
            _CEO.firstName = _CEO.GetName(_CEO.gender);
        }

        if (Random.value > 0.95f && _CEO.countryOfBirth.doubleBarrel)
        {
            _CEO.surname = _CEO.GetSurname() + "-" + _CEO.GetSurname();
        } else
        {
            _CEO.surname = _CEO.GetSurname();
        }

        // Countries with reversedName put the surname before the first name.
        if (!_CEO.countryOfBirth.reversedName)
        {
            _CEO.fullName = _CEO.firstName + " " + _CEO.surname;
        } else
        {
            _CEO.fullName = _CEO.surname + " " + _CEO.firstName;
        }

        newPersonGO.name = _CEO.fullName;
        // Age is 25–54, happiness 15–99 and health 1–99, because int Random.Range excludes the
        // maximum.
        _CEO.age = Random.Range(25, 55);
        _CEO.happiness = Random.Range(15, 100);
        _CEO.nationality = _CEO.countryOfBirth.nationality;
        _CEO.health = Random.Range(1, 100);

        _CEO.unemployed = false;
        _CEO.currentJob.company = company;
        _CEO.currentJob.annualSalary = Random.Range(100000, 175000);
        _CEO.currentJob.internalRank = 7;
        _CEO.currentJob.jobTitle = company.name + " CEO";
        _CEO.currentJob.requirements = Job.jobRequirements.Xtreme;
        _CEO.currentJob.role = Job.Role.Management;
        _CEO.currentJob.timeInRole = Random.Range(0, 5);
        // Integer division of age by 5: age 42 with 3 years in role gives 3 + 8 = 11.
        _CEO.yearsOfExperience = _CEO.currentJob.timeInRole + (_CEO.age / 5);

        // List entries that already carry this company's name get the new CEO written back, since
        // entries are copies.
        for (int i = 0; i < companies.Count; i++)
        {
            if (companies[i].name == company.name)
            {
                Company _temp = companies[i];
                _temp.CEO = _CEO;
                companies[i] = _temp;
            }
        }
        // Sets the CEO on the person's own copy of the company, so the CEO's job refers back to
        // them.
        _CEO.currentJob.company.CEO = _CEO;
        return _CEO;
    }

    /// <summary>
    /// The button labels pass "Keep Profit" or "Split With Employees". These must match
    /// SellCompany's strings exactly, or neither payout branch runs, though the sale still steps
    /// the player down.
    /// </summary>
    public void SellCompanyDialog()
    {
        Company Comp = companies.Find(x => x.name.Contains(player.currentJob.company.name));

        SellCompanyD.Template().Show("Time To Sell?", "Do you want to sell your company for " + Comp.value.ToString("N0") + "?",
            new DialogActions() { { "Keep Profit", () => SellCompany("Keep Profit") }, { "Split Profit", () => SellCompany("Split With Employees") }, { "Retract Sale", Dialog.Close } }, "Yes", null, null, true, null, new Color(0f, 0f, 0f, 0.8f));
    }

    public bool SellCompany(string sellSituation)
    {
        Company Comp = companies.Find(x => x.name.Contains(player.currentJob.company.name));

        EventHandler.instance.GenericEvent("\nI have sold, and stepped down as CEO of " + Comp.name + ".", false);
        // CEOGenerate installs the new CEO in the matching list entries before the payout is
        // logged.
        EventHandler.instance.GenericEvent("\n" + CEOGenerate(Comp).fullName + " has been appointed CEO of " + Comp.name + " after the sale.", false);
        if (sellSituation == "Keep Profit")
        {
            EventHandler.instance.GenericEvent("\nI kept all of the profit and made " + Comp.value.ToString("N0") + ".", false);
            player.bankBalance += Comp.value;
        } else if (sellSituation == "Split With Employees")
        {
            int splitBonus = 0;
            if (player.currentJob.company.value > 0)
            {
                // Each person's share is value divided by staff: 1,000,000 across 200 employees
                // gives 5000 each. The guard reads the player's own company copy.
                splitBonus = (int)Comp.value / Comp.amountOfEmployees;
            } else
            {
                splitBonus = 0;
            }
            EventHandler.instance.GenericEvent("\nI split the profit with all of the employees, we made " + splitBonus.ToString("N0") + " each.", false);
            player.bankBalance += splitBonus;
            player.happiness += 25;
        }
        // In every case the player leaves the job and the CEO dashboard is hidden.
        player.SetUnemployed(player);

        CJH.ButtonCheck();
        CJH.HidePanel();
        CEODashboard.SetActive(false);

        return true;
    }

    /// <summary>
    /// Refreshes the player's company copy from the list entry with the exact same name: CEO,
    /// staff, shares, price and value. Name, industry and ticker keep whatever the copy already
    /// had.
    /// </summary>
    public void UpdatePlayerCompany()
    {
        for (int i = 0; i < companies.Count; i++)
        {
            if (companies[i].name == player.currentJob.company.name)
            {
                Company _temp = player.currentJob.company;
                _temp.CEO = companies[i].CEO;
                _temp.amountOfEmployees = companies[i].amountOfEmployees;
                _temp.sharesOutstanding = companies[i].sharesOutstanding;
                _temp.sharePrice = companies[i].sharePrice;
                _temp.value = companies[i].value;
                player.currentJob.company = _temp;
            }
        }
    }

    /// <summary>
    /// A yearly drift in staff for every company, plus share count, price and value for listed
    /// ones.
    /// </summary>
    public void UpdateAllCompanies()
    {
        for (int i = 0; i < companies.Count; i++)
        {
            Company _temp = companies[i];
            if (_temp.amountOfEmployees <= 50)
            {
                // Companies with 50 or fewer staff grow by 33%, rounded by Convert.ToInt32 to the
                // nearest value with ties to even. 30 staff gains 10 (from 9.9); 1 staff gains 0
                // (from 0.33) and stays at 1.
                int amountOfEmployeesIncrease = Convert.ToInt32(_temp.amountOfEmployees * 0.33);
                _temp.amountOfEmployees += amountOfEmployeesIncrease;
            } else
            {
                int staffDrift = Convert.ToInt32(_temp.amountOfEmployees * 0.02);
                // Larger companies drift by up to 2%. The int range excludes its maximum, so 1000
                // staff becomes 980–1019.
                _temp.amountOfEmployees = Random.Range(_temp.amountOfEmployees - staffDrift, _temp.amountOfEmployees + staffDrift);
            }

            if (companies[i].publicIPO)
            {
                int sharesChange = Convert.ToInt32(_temp.sharesOutstanding * 0.01);
                // Rolls 0–2 of 0–9 (30%) shrink the share count by 2%; the rest grow it by 1%.
                if (Random.Range(0, 10) <= 2)
                {
                    _temp.sharesOutstanding -= sharesChange * 2;
                } else
                {
                    _temp.sharesOutstanding += sharesChange;
                }

                // The price step is a whole number: a price of 40 gives 0.8, which rounds to 1.
                // Prices below 25 round to a step of 0 and stay where they are.
                int sharePriceStep = Convert.ToInt32(_temp.sharePrice * 0.02);
                float newSharePrice = 0;

                if (Random.Range(0, 2) == 0)
                {
                    newSharePrice = _temp.sharePrice - sharePriceStep;
                } else
                {
                    // newSharePrice starts at 0, so += here is the same as a plain assignment.
                    newSharePrice += _temp.sharePrice + sharePriceStep;
                }

                _temp.sharePrice = newSharePrice;

                // Value is computed from this year's shares and price, just updated on _temp.
                _temp.value = _temp.sharesOutstanding * (int)_temp.sharePrice;
            }
            companies[i] = _temp;
        }
    }

    /// <summary>
    /// The three labels pass strings that SplitStock compares exactly.
    /// </summary>
    public void StockSplitDialog()
    {
        stockSplit.Template().Show("Stock Split", "Choose your stock split.", new DialogActions() { { "2-for-1", () => SplitStock("2-for-1") }, { "3-for-1", () => SplitStock("3-for-1") }, { "3-for-2", () => SplitStock("3-for-2") } }, "2-for-1", null, null, true, null, new Color(0f, 0f, 0f, 0.8f));
    }

    /// <summary>
    /// Approved one time in three. Comp is a copy found by name containment; it is edited and then
    /// written back to the entries with the exact same name. The company's value is left unchanged.
    /// </summary>
    public bool SplitStock(string splitSituation)
    {
        Company Comp = companies.Find(x => x.name.Contains(player.currentJob.company.name));

        if (Random.Range(0, 3) == 0)
        {
            if (splitSituation == "2-for-1")
            {
                // A 2-for-1 split turns a price of 40 and 1000 shares into 20 and 2000.
                Comp.sharePrice = Comp.sharePrice / 2;
                Comp.sharesOutstanding = Comp.sharesOutstanding * 2;
            } else if (splitSituation == "3-for-1")
            {
                Comp.sharePrice = Comp.sharePrice / 3;
                Comp.sharesOutstanding = Comp.sharesOutstanding * 3;
            } else if (splitSituation == "3-for-2")
            {
                Comp.sharePrice = Comp.sharePrice / 1.5f;
                // Shares are truncated, so 1001 × 1.5 = 1501.5 becomes 1501.
                Comp.sharesOutstanding = (int)(Comp.sharesOutstanding * 1.5f);
            }

            EventHandler.instance.GeneralAlert("Approved", "The board of directors approved a " + splitSituation + " stock split.");
            EventHandler.instance.GenericEvent("\nThe board of directors approved a " + splitSituation + " stock split.", false);

            for (int i = 0; i < companies.Count; i++)
            {
                if (companies[i].name == Comp.name)
                {
                    Company _temp = companies[i];
                    _temp.sharePrice = Comp.sharePrice;
                    _temp.sharesOutstanding = Comp.sharesOutstanding;

                    companies[i] = _temp;
                }
            }

            CEODC.updateCompanyStats();
        } else
        {
            EventHandler.instance.GeneralAlert("Not Approved", "The board of directors did not approve a " + splitSituation + " stock split.");
        }
        return true;
    }

    /// <summary>
    /// A 1-for-10 reverse split, approved one time in three. Shares use integer division, so 1005
    /// become 100 while the price is multiplied by ten.
    /// </summary>
    public void ReverseSplit()
    {
        string splitSituation = "1-for-10";
        Company Comp = companies.Find(x => x.name.Contains(player.currentJob.company.name));

        if (Random.Range(0, 3) == 0)
        {
            Comp.sharePrice = Comp.sharePrice * 10;
            Comp.sharesOutstanding = Comp.sharesOutstanding / 10;

            EventHandler.instance.GeneralAlert("Approved", "The board of directors approved a " + splitSituation + " reverse stock split.");
            EventHandler.instance.GenericEvent("\nThe board of directors approved a " + splitSituation + " reverse stock split.", false);

            for (int i = 0; i < companies.Count; i++)
            {
                if (companies[i].name == Comp.name)
                {
                    Company _temp = companies[i];
                    _temp.sharePrice = Comp.sharePrice;
                    _temp.sharesOutstanding = Comp.sharesOutstanding;

                    companies[i] = _temp;
                }
            }
            CEODC.updateCompanyStats();
        } else
        {
            EventHandler.instance.GeneralAlert("Not Approved", "The board of directors did not approve a " + splitSituation + " reverse stock split.");
        }

    }

    /// <summary>
    /// Approved one time in three. companyGoesPublic rewrites the share data, value and benchmark
    /// on the list entry. Comp is then looked up again, because the earlier local is a stale copy
    /// without the ticker.
    /// </summary>
    public void CEOGoPublic()
    {
        Company Comp = companies.Find(x => x.name.Contains(player.currentJob.company.name));

        if (Random.Range(0, 3) == 0)
        {
            for (int i = 0; i < companies.Count; i++)
            {
                if (companies[i].name == Comp.name)
                {
                    Company _temp = companies[i];
                    _temp = companyGoesPublic(_temp);
                    companies[i] = _temp;
                }
            }
            Comp = companies.Find(x => x.name.Contains(player.currentJob.company.name));

            EventHandler.instance.GeneralAlert("Approved", "The board of directors approved an IPO. \n\nYou now run a public company under the stock ticker " + Comp.stockTicker + ".");
            EventHandler.instance.GenericEvent("\nThe board of directors approved an IPO.", false);
            EventHandler.instance.GenericEvent("\n" + Comp.name + " has gone public with the stock ticker " + Comp.stockTicker + ".", false);

            CEODC.updateCompanyStats();
        } else
        {
            EventHandler.instance.GeneralAlert("Not Approved", "The board of directors did not approve an IPO.");
        }

    }

    /// <summary>
    /// Advances each company's counter and reviews its value against the benchmark on every sixth
    /// pass.
    /// </summary>
    public void BoardCheckCompany()
    {
        for (int i = 0; i < companies.Count; i++)
        {
            Company _temp = companies[i];
            // Set to false inside the loop, so any pass over at least one company clears the flag.
            recruitmentDriveUsed = false;
            _temp.fiveYearCheck++;
            // The counter starts at 0 after listing, so > 5 triggers on the sixth increment and
            // then restarts.
            if (_temp.fiveYearCheck > 5)
            {
                _temp.fiveYearCheck = 0;
                // If the value is below the benchmark, any CEO is removed and the player is fired
                // if they hold the post. The benchmark is lowered to a random point between the
                // value and the old benchmark: a value of 800 against 1000 gives 800–1000.
                if (_temp.value < _temp.valueBenchmark)
                {
                    if (_temp.CEO != null && _temp.CEO.currentJob.company.name == player.currentJob.company.name && _temp.CEO == player)
                    {
                        EventHandler.instance.GenericEvent("\nI was forced to step down as CEO of " + player.currentJob.company.name + " because I failed to keep the value of the company in line with the board's expectations.", false);
                        GetFired(player);
                    } else if (_temp.CEO != null && _temp.name == player.currentJob.company.name)
                    {
                        EventHandler.instance.GenericEvent("\n" + _temp.CEO.fullName + ", CEO of " + _temp.CEO.currentJob.company.name + ", was forced to step down due to failing to keep the value of the company in line with the board's expectations.", false);
                    }
                    if (_temp.CEO != null)
                    {
                        _temp.CEO.SetUnemployed(_temp.CEO);
                        _temp.CEO = null;
                    }
                    _temp.valueBenchmark = (long)Random.Range((float)_temp.value, (float)_temp.valueBenchmark);
                } else
                {
                    // Otherwise the benchmark rises toward the value. A company never listed
                    // starts with a benchmark of 0, so it passes and gets a benchmark of 0 up to
                    // its value.
                    _temp.valueBenchmark = (long)Random.Range((float)_temp.valueBenchmark, (float)_temp.value);
                }
            }
            companies[i] = _temp;
        }
    }

    /// <summary>
    /// Staff grow by 10% and the price falls by 5%, both truncated to whole units. 500 staff gains
    /// 50, and a price of 48.6 loses 2 to become 46.6.
    /// </summary>
    public void CEO_RecruitmentDrive()
    {
        Company Comp = companies.Find(x => x.name.Contains(player.currentJob.company.name));

        int tempEmployeeIncrease = 0;
        for (int i = 0; i < companies.Count; i++)
        {
            if (companies[i].name == Comp.name)
            {
                Company _temp = companies[i];
                tempEmployeeIncrease = (int)(_temp.amountOfEmployees * 0.1f);
                _temp.amountOfEmployees += (int)(_temp.amountOfEmployees * 0.1f);

                _temp.sharePrice -= (int)(_temp.sharePrice * 0.05f);
                companies[i] = _temp;
            }
        }

        EventHandler.instance.GenericEvent("\nWe hired " + tempEmployeeIncrease.ToString("N0") + " staff.", false);
        EventHandler.instance.GeneralAlert("Recruitment", "You hired " + tempEmployeeIncrease.ToString("N0") + " staff.");
        recruitmentDriveUsed = true;
        CEODC.updateCompanyStats();
    }

    /// <summary>
    /// Serializable value type, so each assignment, list read or history add makes a separate copy.
    /// </summary>
    [Serializable]
    public struct Job
    {
        public enum Role
        {
            Non_Specific,
            Education,
            Financial_Services,
            Information_Technology,
            Machinery,
            Management,
            Manufacturing,
            Medical_Practice,
            Retail,
            Science,
            Transportation,
        }

        /// <summary>
        /// Member names are compared as strings against the player's CV and in viewJobDetails, so
        /// renaming a member changes who qualifies.
        /// </summary>
        public enum jobRequirements
        {
            None,
            Low,
            Medium,
            High,
            Experienced,
            Xtreme,
            Education,
            Science,
            Graduate,
            Computer,
            Medical
        }

        public string jobTitle;
        public Company company;
        public int annualSalary;
        public jobRequirements requirements;
        public Role role;
        public int timeInRole;
        public int internalRank;

    }

    /// <summary>
    /// Serializable value type. Copies share the same CEO Person reference, while every other field
    /// is copied.
    /// </summary>
    [Serializable]
    public struct Company
    {
        /// <summary>
        /// The order matters, because GetCompanyIndustry casts the numbers 0–10 to this enum.
        /// </summary>
        public enum Industry
        {
            Non_Specific,
            Education,
            Financial_Services,
            Information_Technology,
            Machinery,
            Manufacturing,
            Marketing,
            Medical_Practice,
            Real_Estate,
            Recruitment,
            Retail,
            Science,
            Transportation,
        }

        public string name;
        public Industry industry;
        public int amountOfEmployees;
        /// <summary>
        /// publicIPO is set by companyGoesPublic; privateIPO is set for companies left unlisted in
        /// ConstructCompanyNames.
        /// </summary>
        public bool publicIPO;
        public bool privateIPO;
        public string stockTicker;
        public float sharePrice;
        public int sharesOutstanding;
        /// <summary>
        /// For a listed company this is shares × whole share price, recomputed by companyGoesPublic
        /// and UpdateAllCompanies.
        /// </summary>
        public long value;
        public Person CEO;
        /// <summary>
        /// valueBenchmark and fiveYearCheck drive BoardCheckCompany's periodic review of the
        /// company's value.
        /// </summary>
        public long valueBenchmark;
        public int fiveYearCheck;
    }
}
