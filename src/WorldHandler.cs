/*
 * Runs the yearly simulation of the world. worldSim asks CountryHandler to update the countries,
 * then passes every living Person to updatePerson. updatePerson ages the person and applies health
 * loss first, and only if they survive goes on to education, relationships, bills, work and net
 * worth, in that order. Handler components are cached in Start from the object tagged Handlers, so
 * Start has to run before any update. The player is found by the object name Player and reached
 * through its You component. Events about the player's family go to EventHandler only while the
 * family notifications toggle is on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class WorldHandler : MonoBehaviour
{
    /// <summary>
    /// Cached once in Start and used without null checks by updateWork, updateHealth and
    /// updateBills.
    /// </summary>
    JobsHandler jobH;
    IllnessHandler illyH;
    CountryHandler countryH;
    LeisureHandler leisureH;
    public CountryHandler.Country[] countries;
    /// <summary>
    /// Set to a random figure by worldStartup when the component starts.
    /// </summary>
    public int worldAverageIncome;

    public void Start()
    {
        jobH = GameObject.FindGameObjectWithTag("Handlers").GetComponent<JobsHandler>();
        illyH = GameObject.FindGameObjectWithTag("Handlers").GetComponent<IllnessHandler>();
        leisureH = GameObject.FindGameObjectWithTag("Handlers").GetComponent<LeisureHandler>();

        worldStartup();
    }

    public void worldStartup()
    {
        // Unity's integer Random.Range excludes the upper bound, so the value lies between 0 and
        // 4999.
        worldAverageIncome = Random.Range(0, 5000);
    }

    /// <summary>
    /// Advances the whole world by one year, with the country update run before any person is
    /// simulated.
    /// </summary>
    public void worldSim()
    {
        //update all the countries with new information
        CountryHandler.instance.CountryYearlyUpdate();

        //sim all the people in the world
        Person[] people = FindObjectsOfType<Person>();
        // Each Person found is visited once per call; dead ones are skipped, so they neither age,
        // pay bills nor earn.
        foreach (Person person in people)
        {
            if (person.alive)
            {
                updatePerson(person);
            }
        }
    }

    /// <summary>
    /// Applies one year to a single person. Age goes up before the other steps, so the exact-age
    /// checks in updateEducation and the retirement checks in updateWork see the new age.
    /// </summary>
    public void updatePerson(Person person)
    {
        updateAge(person); //ageing all the alive npcs and player, (dead ones obviously dont age)
        updateHealth(person); //applies stat decreases
        // updateHealth can kill the person, so alive is tested again here; a person who dies this
        // year gets no education, bills, salary or net worth update.
        if (person.alive == true)
        {
            updateEducation(person); //education, and degree/grades
            updateRelationships(person); //increments the years they've been together, only getting updated the ones in relationships
            updateBills(person); //updates their expenses, as well as updates the status of their home
            updateWork(person); //updates work related stuff aswell as income
            updateNetWorth(person);
        }
    }
    #region Updates

    /// <summary>
    /// Only objects not named Player are aged here; this method leaves the player's age unchanged.
    /// </summary>
    void updateAge(Person person)
    {
        if (person.name != "Player")
        {
            person.age += 1;
        }
    }

    /// <summary>
    /// Each milestone fires only when age equals the exact value, so a person who passes that age
    /// without being simulated at it never gets the qualification. Example: intelligence 47 gives 4
    /// GCSEs at 16, so college follows at 18; intelligence 39 gives 3 and stops there.
    /// </summary>
    void updateEducation(Person person)
    {
        if (person.name != "Player")
        {
            if (person.age == 16)
            {
                person.secondarySchool = true;
                GetGrades(person);
            }
            if (person.age == 18 && person.GCSEAmount >= 4) //needs at least 4 GCSE's
            {
                person.college = true;
                GetGrades(person);
            }
            // GetGrades stores 2 to 4 A-levels, so anyone who reached college through it meets
            // this check at 21.
            if (person.age == 21 && person.ALevelAmount >= 2) //needs at least 2 A Levels to get into uni
            {
                person.university = true;
                GetDegree(person);
            }
        }
    }

    /// <summary>
    /// Sets GCSE or A-level results for a person at a school milestone. The grade letter comes only
    /// from intelligence. The GCSE count also comes from intelligence, while the A-level count
    /// comes from a random roll. Which pair of fields is written depends on the secondarySchool and
    /// college flags.
    /// </summary>
    public void GetGrades(Person person)
    {
        // Integer division: intelligence 47 gives 4 GCSEs, 9 gives 0 and 100 gives 10.
        int qualificationCount = person.intelligence / 10; //simple maths to get the amount of GCSE's/A Levels each person gets, minimum of 0 amount
        // Random.Range excludes 5, so the A-level count is 2, 3 or 4.
        int _alevelAmount = Random.Range(2, 5);

        string _grade = string.Empty;
        string _educationlevel = string.Empty;

        // The player is looked up by object name on every call, so an object named Player with a
        // You component must exist.
        Person player = GameObject.Find("Player").GetComponent<You>();

        //simple to if statements to check what grade they have gotten
        if (person.intelligence >= 0 && person.intelligence <= 15)
        {
            //U grade (BAD!)
            _grade = "U";
        }
        // The U test above is not part of this chain, but the bands do not overlap, so at most one
        // letter is set; an intelligence outside 0 to 100 leaves the grade empty.
        if (person.intelligence >= 16 && person.intelligence <= 25)
        {
            //F grade (BAD!)
            _grade = "F";
        }
        else if (person.intelligence >= 26 && person.intelligence <= 35)
        {
            //E grade (meh)
            _grade = "E";
        }
        else if (person.intelligence >= 36 && person.intelligence <= 45)
        {
            //D grade (average)
            _grade = "D";
        }
        else if (person.intelligence >= 46 && person.intelligence <= 65)
        {
            //C grade (ok)
            _grade = "C";
        }
        else if (person.intelligence >= 66 && person.intelligence <= 75)
        {
            //B grade (good)
            _grade = "B";
        }
        else if (person.intelligence >= 76 && person.intelligence <= 87)
        {
            //A grade (great)
            _grade = "A";
        }
        else if (person.intelligence >= 88 && person.intelligence <= 100)
        {
            //A* grade (excellent)
            _grade = "A*";
        }

        // College must be tested first: at 18 both flags are true, and testing secondarySchool
        // first would overwrite the GCSE results with A-level ones.
        if (person.secondarySchool && person.college)
        {
            person.ALevelAmount = _alevelAmount;
            person.ALevelGrade = _grade;
            _educationlevel = "college";
        }
        else if (person.secondarySchool)
        {
            _educationlevel = "secondary school";
            person.GCSEAmount = qualificationCount;
            person.GCSEGrade = _grade;
        }

        //this is all for goign around the players children and updating them on their education progress
        for (int i = 0; i < player.children.Count; i++)
        {
            // Only a person who is one of the player's children produces a message; everyone else
            // is graded silently.
            if (person == player.children[i])
            {
                string sonOrDaughter;
                if (player.children[i].gender == "Male")
                {
                    sonOrDaughter = "son";
                }
                else
                {
                    sonOrDaughter = "daughter";
                }
                // The event is posted only while the family notifications toggle is on; the grades
                // are stored either way.
                if (SettingsHandler.instance.familyNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nMy " + sonOrDaughter + ", " + player.children[i].firstName + ", graduated from " + _educationlevel + ".", false);
                }
            }
        }
    }

    /// <summary>
    /// Gives a degree classification from fixed intelligence bands and a subject chosen at random,
    /// then tells the player if the graduate is one of their children.
    /// </summary>
    public void GetDegree(Person person)
    {
        Person player = GameObject.Find("Player").GetComponent<You>();
        string _degreeClass = string.Empty;

        //same time if statements to check the classification right
        //no A equavilant as an ABCDE system is used in the UK
        if (person.intelligence >= 0 && person.intelligence <= 39)
        {
            // Bands are inclusive: intelligence 55 yields 2:2, 70 and above yields First, and a
            // value outside 0 to 100 leaves the class empty.
            _degreeClass = "Fail";
        }
        else if (person.intelligence >= 40 && person.intelligence <= 49)
        {
            _degreeClass = "Third";
        }
        else if (person.intelligence >= 50 && person.intelligence <= 59)
        {
            _degreeClass = "2:2";
        }
        else if (person.intelligence >= 60 && person.intelligence <= 69)
        {
            _degreeClass = "2:1";
        }
        else if (person.intelligence >= 70 && person.intelligence <= 100)
        {
            _degreeClass = "First";
        }

        // The subject is a random entry of EducationHandler.dialogLines; Random.Range excludes
        // Length, so the index stays within the array.
        person.degree = GameObject.FindGameObjectWithTag("Handlers").GetComponent<EducationHandler>().dialogLines[Random.Range(0, GameObject.FindGameObjectWithTag("Handlers").GetComponent<EducationHandler>().dialogLines.Length)];
        person.degreeClassification = _degreeClass;

        //this is all for goign around the players children and updating them on their education progress
        for (int i = 0; i < player.children.Count; i++)
        {
            if (person == player.children[i])
            {
                string sonOrDaughter;
                if (player.children[i].gender == "Male")
                {
                    sonOrDaughter = "son";
                }
                else
                {
                    sonOrDaughter = "daughter";
                }
                if (SettingsHandler.instance.familyNofitications.isOn)
                {
                    // player.children[i] is the same object as person here, so this reads the
                    // degree assigned above.
                    EventHandler.instance.GenericEvent("\nMy " + sonOrDaughter + ", " + player.children[i].firstName + ", graduated from university with a " + _degreeClass + " in " + player.children[i].degree + ".", false);
                }

            }
        }
    }

    /// <summary>
    /// Counts another year for anyone Taken or Married; other statuses keep their yearsTogether
    /// unchanged.
    /// </summary>
    void updateRelationships(Person person)
    {
        if (person.relationshipStatus == BasePerson.RelationshipStatus.Taken || person.relationshipStatus == BasePerson.RelationshipStatus.Married)
        {
            person.yearsTogether += 1;
        }
    }

    /// <summary>
    /// The companies are updated with the player's turn, so once a year and not once for every
    /// living person.
    /// </summary>
    void updateWork(Person person)
    {
        // Found by name on each call; the comparison below is by reference, so only the player's
        // own object triggers the company updates.
        Person player = GameObject.Find("Player").GetComponent<You>();
        if (person == player)
        {
            jobH.UpdatePlayerCompany();
            jobH.UpdateAllCompanies();
        }

        // Values run from 0 to 21: 5 leads to a job offer and 21 to a CEO vacancy check, each with
        // a 1 in 22 chance per year.
        int jobRoll = Random.Range(0, 22);

        // Only non-player adults aged 18 to 64 who are not retired can receive an offer.
        if (person.age < 65 && person.age >= 18 && jobRoll == 5 && person.name != "Player" && !person.retired)
        {
            person.unemployed = false;
            jobH.GenerateJobs();
            // Random.Range excludes jobs.Count, so any index from 0 to Count - 1 can be drawn.
            int newJobInDatabase = Random.Range(0, jobH.jobs.Count);
            // The offer is taken only when it pays strictly more; on equal or lower pay the
            // current job stays.
            if (person.currentJob.annualSalary < jobH.jobs[newJobInDatabase].annualSalary)
            {
                person.currentJob = jobH.jobs[newJobInDatabase];
                // The company is drawn separately from the job, from the whole companies list.
                person.currentJob.company = jobH.companies[Random.Range(0, jobH.companies.Count)];

                // Mother, father and partner get their own wording; otherwise the player's
                // children are searched for a match.
                if (person == player.mother)
                {
                    if (SettingsHandler.instance.familyNofitications.isOn)
                    {
                        EventHandler.instance.GenericEvent("\nMy Mother got a new job as a " + person.currentJob.jobTitle + " at " + person.currentJob.company.name + ".", false);
                    }
                }
                else if (person == player.father)
                {
                    if (SettingsHandler.instance.familyNofitications.isOn)
                    {
                        EventHandler.instance.GenericEvent("\nMy Father got a new job as a " + person.currentJob.jobTitle + " at " + person.currentJob.company.name + ".", false);
                    }
                }
                else if (person == player.partner)
                {
                    if (SettingsHandler.instance.familyNofitications.isOn)
                    {
                        EventHandler.instance.GenericEvent("\nMy partner got a new job as a " + person.currentJob.jobTitle + " at " + person.currentJob.company.name + ".", false);
                    }
                }
                else
                {
                    for (int i = 0; i < player.children.Count; i++)
                    {
                        if (person == player.children[i])
                        {
                            string sonOrDaughter;
                            if (player.children[i].gender == "Male")
                            {
                                sonOrDaughter = "son";
                            }
                            else
                            {
                                sonOrDaughter = "daughter";
                            }
                            if (SettingsHandler.instance.familyNofitications.isOn)
                            {
                                EventHandler.instance.GenericEvent("\nMy " + sonOrDaughter + ", " + player.children[i].firstName + ", got a new job as a " + person.currentJob.jobTitle + " at " + person.currentJob.company.name + ".", false);
                            }
                        }
                    }
                }
            }
        }

        // The female block uses the country's female retirement age and the male block below uses
        // the male age. A CEO is passed to CEORetire first and an employed person is made
        // unemployed. Then retired is set and unemployed cleared, so the person drops out of the
        // job roll and both retirement blocks from then on.
        if (person.age >= person.CountryLivingIn.retirementAgeFemale && person.gender == "Female" && person.name != "Player" && !person.retired)
        {
            if (person.currentJob.jobTitle != null && person.currentJob.jobTitle.Contains("CEO"))
            {
                GameObject.FindGameObjectWithTag("Handlers").GetComponent<JobsHandler>().CEORetire(person);
            }
            if (!person.unemployed)
            {
                person.SetUnemployed(person);
            }
            person.retired = true;
            person.unemployed = false;
            // Retirement gives a one-time happiness bonus of 25.
            person.happiness += 25;
            if (person == player.mother)
            {
                if (SettingsHandler.instance.familyNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nMy Mother retired.", false);                    
                }
            }
            else if (person == player.partner)
            {
                if (SettingsHandler.instance.familyNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nMy partner retired.", false);
                }
            }
            else
            {
                for (int i = 0; i < player.children.Count; i++)
                {
                    if (person == player.children[i])
                    {
                        string sonOrDaughter;
                        if (player.children[i].gender == "Male")
                        {
                            sonOrDaughter = "son";
                        }
                        else
                        {
                            sonOrDaughter = "daughter";
                        }
                        if (SettingsHandler.instance.familyNofitications.isOn)
                        {
                            EventHandler.instance.GenericEvent("\nMy " + sonOrDaughter + ", " + player.children[i].firstName + ", retired.", false);
                        }
                    }
                }
            }
        }

        // Same steps as the female block; only this block names the father, and only the female
        // block names the mother.
        if (person.age >= person.CountryLivingIn.retirementAgeMale && person.gender == "Male" && person.name != "Player" && !person.retired)
        {
            if (person.currentJob.jobTitle != null && person.currentJob.jobTitle.Contains("CEO"))
            {
                GameObject.FindGameObjectWithTag("Handlers").GetComponent<JobsHandler>().CEORetire(person);
            }
            if (!person.unemployed)
            {
                person.SetUnemployed(person);
            }
            person.retired = true;
            person.unemployed = false;
            person.happiness += 25;
            if (person == player.father)
            {
                if (SettingsHandler.instance.familyNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nMy Father retired.", false);
                }
            }
            else if (person == player.partner)
            {
                if (SettingsHandler.instance.familyNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nMy partner retired.", false);
                }
            }
            else
            {
                for (int i = 0; i < player.children.Count; i++)
                {
                    if (person == player.children[i])
                    {
                        string sonOrDaughter;
                        if (player.children[i].gender == "Male")
                        {
                            sonOrDaughter = "son";
                        }
                        else
                        {
                            sonOrDaughter = "daughter";
                        }
                        if (SettingsHandler.instance.familyNofitications.isOn)
                        {
                            EventHandler.instance.GenericEvent("\nMy " + sonOrDaughter + ", " + player.children[i].firstName + ", retired.", false);
                        }
                    }
                }
            }
        }

        // Pays one year of salary after tax to anyone not flagged unemployed.
        if (!person.unemployed)
        {
            setTaxRate(person);

            int salary = 0;
            if (person.taxRate != 0)
            {
                // Integer maths, rounded down: a 30000 salary at 20 percent gives 6000 tax and
                // adds 24000.
                int taxamount = person.currentJob.annualSalary * person.taxRate / 100;
                salary = person.currentJob.annualSalary - taxamount;
            }
            else
            {
                salary = person.currentJob.annualSalary;
            }
            person.bankBalance += salary;

            // A partner's salary is added in full, without tax, when the couple lives together or
            // is married.
            if (person.partner != null)
            {
                if (person.livingWithPartner || person.relationshipStatus == BasePerson.RelationshipStatus.Married)
                {
                    person.bankBalance += person.partner.currentJob.annualSalary;
                }
            }

            person.yearsOfExperience += 1; //different from the Current Job.TimeInRole, this states how many years the person has been working overall in a career
            person.currentJob.timeInRole += 1;

            // yearsOfExperience rises by one each year, so each rank text is appended once, at 10
            // and at 25 years, and only for a person whose degreeClassification is not empty.
            if (person.yearsOfExperience == 10 && person.degreeClassification != string.Empty)
            {
                person._CVRank += "Experienced";
            }
            if (person.yearsOfExperience == 25 && person.degreeClassification != string.Empty)
            {
                person._CVRank += "Xtreme";
            }
        }

        // Looks only at the first company without a CEO; the break ends the search whether or not
        // a CEO was created.
        if (jobRoll == 21)
        {
            foreach (JobsHandler.Company _c in jobH.companies)
            {
                if (_c.CEO == null)
                {
                    // If the player holds rank 6 at that company, no CEO is generated for it.
                    if (player.currentJob.company.name == _c.name && player.currentJob.internalRank == 6)
                    {
                    }
                    else
                    {
                        jobH.NewCEO(jobH.CEOGenerate(_c));
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Tax bands by annual salary: below 11000, or unemployed, pays 0; 11000 to 42999 pays 20;
    /// 43000 to 149999 pays 40; and 150000 or more pays 45 percent.
    /// </summary>
    void setTaxRate(Person person)
    {
        if (person.currentJob.annualSalary < 11000 || person.unemployed)
        {
            person.taxRate = 0;
        }
        else if (person.currentJob.annualSalary >= 11000 && person.currentJob.annualSalary < 43000)
        {
            person.taxRate = 20;
        }
        else if (person.currentJob.annualSalary >= 43000 && person.currentJob.annualSalary < 150000)
        {
            person.taxRate = 40;
        }
        else if (person.currentJob.annualSalary >= 150000)
        {
            person.taxRate = 45;
        }
    }

    /// <summary>
    /// Applies this year's health loss, a possible job loss for the player, death when health
    /// reaches 0, and the effects of each illness.
    /// </summary>
    void updateHealth(Person person)
    {
        // The range is 0 to 99, so values 0 and 1 give a 2 percent chance of losing 5 to 14
        // health; otherwise 0 to 2 is lost.
        if (Random.Range(0, 100) <= 1)
        {
            person.health -= Random.Range(5, 15);   //minor chance to take a lot of stamina off
        }
        else
        {
            person.health -= Random.Range(0, 3);    //smal stat decrease
        }

        // Both inner branches need the name Player, so other persons at low health keep their
        // jobs; the player leaves with a 1 in 4 chance per year.
        if (person.health <= 10 && !person.unemployed && !person.retired && person.fitToWork == true)
        {
            // A CEO goes through CEOHealthResign, anyone else through QuitJobHealth.
            if (person.name == "Player" && (!person.currentJob.jobTitle.Contains("CEO")))
            {
                if (Random.Range(0, 4) == 0){ jobH.QuitJobHealth(); }
            }
            else if (person.name == "Player" && person.currentJob.jobTitle.Contains("CEO"))
            {
                if (Random.Range(0, 4) == 0){ jobH.CEOHealthResign(person); }
            }
        }

        if (person.health <= 0 && person.illnesses.Count == 0) //if they have no illnesses, and their health goes to 0 they quietly died
        {
            // Under 70 the cause comes from habits first, in the order drugs, smoking, alcohol,
            // each needing at least 5 occurrences; at 70 or over the cause is natural causes.
            if (person.age < 70)
            {
                if (person.timesDrugged >= 5)
                {
                    person.death(person, "a history of drug use");
                }
                else if (person.timesSmoked >= 5)
                {
                    person.death(person, "a history of smoking");
                }
                else if (person.timesDrunk >= 5)
                {
                    person.death(person, "a history of alcohol abuse");
                }
                else
                {
                    // The range 0 to 10 gives 11 values and each maps to one cause, so a death
                    // always follows.
                    int causeRoll = Random.Range(0, 11);
                    if (causeRoll == 0)
                        person.death(person, "hypertrophic cardiomyopathy");
                    else if (causeRoll == 1)
                        person.death(person, "coronary artery abnormalities");
                    else if (causeRoll == 2)
                        person.death(person, "long QT syndrome");
                    else if (causeRoll == 3)
                        person.death(person, "brugada syndrome");
                    else if (causeRoll == 4)
                        person.death(person, "Wolff-Parkinson-White syndrome");
                    else if (causeRoll == 5)
                        person.death(person, "a brain aneurysm");
                    else if (causeRoll == 6)
                        person.death(person, "aortic dissection");
                    else if (causeRoll == 7)
                        person.death(person, "a pulmonary embolism");
                    else if (causeRoll == 8)
                        person.death(person, "acute myocardial infarction");
                    else if (causeRoll == 9)
                        person.death(person, "intracranial hemorrhage");
                    else if (causeRoll == 10)
                        person.death(person, "sudden death syndrome");
                }
            }
            else
            {
                person.death(person, "natural causes");
            }
        }
        else
        {
            // Reached when health is above 0 or the person has illnesses. ToArray takes a copy, so
            // changes made to person.illnesses during the loop do not affect which illnesses are
            // visited.
            foreach (IllnessHandler.Illness illy in person.illnesses.ToArray())
            {
                if (illy.name == "coronary heart disease" && Random.Range(0, 100) < 10) //heart attack chance of killing them
                {
                    // Values 0 to 9 out of 0 to 99 give a 10 percent chance each year.
                    illyH.HeartAttack(person);
                }

                // Depression ends once happiness is 25 or more while the depressed flag is set;
                // the flag is cleared before the cure.
                if (illy.name == "depression" && person.depressed == true && person.happiness >= 25)
                {
                    person.depressed = false;
                    illyH.cureIllness(illy, person);
                }

                if (illy.endAge == person.age) //if the person of the view has an illness that has an endage set at their current age, they will be declared healthy again
                {
                    illyH.cureIllness(illy, person);
                }
                else
                {
                    // Random.Range excludes maxHealthRisk: with 2 and 6 the loss is 2 to 5.
                    person.health -= Random.Range(illy.minHealthRisk, illy.maxHealthRisk);
                    if (person.health <= 0)
                    {
                        // A non-Disorder illness kills under its own name; a Disorder instead uses
                        // the same cause rules as a death without illness. Every death breaks the
                        // loop, so no later illness is applied to a dead person.
                        if (illy.illnessType != IllnessHandler.Illness.IllnessType.Disorder)
                        {
                            person.death(person, illy.name);
                            break;
                        }
                        else
                        {
                            if (person.age < 70)
                            {
                                if (person.timesDrugged >= 5)
                                {
                                    person.death(person, "a history of drug use");
                                    break;
                                }
                                else if (person.timesSmoked >= 5)
                                {
                                    person.death(person, "a history of smoking");
                                    break;
                                }
                                else if (person.timesDrunk >= 5)
                                {
                                    person.death(person, "a history of alcohol abuse");
                                    break;
                                }
                                else
                                {
                                    // As above, each of the 11 values picks a cause and breaks out
                                    // of the loop.
                                    int causeRoll = Random.Range(0, 11);
                                    if (causeRoll == 0)
                                    {
                                        person.death(person, "hypertrophic cardiomyopathy");
                                        break;
                                    }
                                    else if (causeRoll == 1)
                                    {
                                        person.death(person, "coronary artery abnormalities");
                                        break;
                                    }
                                    else if (causeRoll == 2)
                                    {
                                        person.death(person, "long QT syndrome");
                                        break;
                                    }
                                    else if (causeRoll == 3)
                                    {
                                        person.death(person, "brugada syndrome");
                                        break;
                                    }
                                    else if (causeRoll == 4)
                                    {
                                        person.death(person, "Wolff-Parkinson-White syndrome");
                                        break;
                                    }
                                    else if (causeRoll == 5)
                                    {
                                        person.death(person, "a brain aneurysm");
                                        break;
                                    }
                                    else if (causeRoll == 6)
                                    {
                                        person.death(person, "aortic dissection");
                                        break;
                                    }
                                    else if (causeRoll == 7)
                                    {
                                        person.death(person, "a pulmonary embolism");
                                        break;
                                    }
                                    else if (causeRoll == 8)
                                    {
                                        person.death(person, "acute myocardial infarction");
                                        break;
                                    }
                                    else if (causeRoll == 9)
                                    {
                                        person.death(person, "intracranial hemorrhage");
                                        break;
                                    }
                                    else if (causeRoll == 10)
                                    {
                                        person.death(person, "sudden death syndrome");
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                person.death(person, "natural causes");
                                break;
                            }
                        }
                    }
                }
            }
            // Runs after the illness loop whether or not the player died in it; the death branch
            // for people without illnesses never reaches this call.
            if (person.name == "Player")
            {
                illyH.GiveIllness(person);
            }
        }
    }


    /// <summary>
    /// Rebuilds monthly outgoings from zero each year and takes twelve months of them from the bank
    /// balance. Example: employed and moved out at 500, a partner living together at 150 and 150,
    /// one child at home at 200 and the gym at 100 make 1100 a month, so 13200 is deducted.
    /// </summary>
    void updateBills(Person person)
    {
        person.monthlyOutgoings = 0;
        // Employed people living on their own pay 400 to 599; employed people at home pay 200 to
        // 299 plus the fixed 200 below; unemployed people pay neither.
        if (!person.unemployed && person.movedOutOfParents)
        {
            person.monthlyOutgoings += Random.Range(400, 600);
        }
        else if (!person.unemployed)
        {
            person.monthlyOutgoings += Random.Range(200, 300);
        }
        // Any partner adds 100 to 199, and living together adds a second 100 to 199.
        if (person.partner != null)
        {
            person.monthlyOutgoings += Random.Range(100, 200);
        }
        if (person.partner != null && person.livingWithPartner)
        {
            person.monthlyOutgoings += Random.Range(100, 200);
        }
        if (!person.unemployed && !person.movedOutOfParents)
        {
            person.monthlyOutgoings += 200;
        }
        // Adds 200 a month for each child who has not moved out.
        for (int i = 0; i < person.children.Count; i++)
        {
            if (!person.children[i].movedOutOfParents)
            {
                person.monthlyOutgoings += 200;
            }
        }

        for (int i = 0; i < person.houses.Count; i++)
        {
            person.monthlyOutgoings += person.houses[i].bills;
            // Integer division: an annualTax of 1000 adds 83 a month.
            person.monthlyOutgoings += person.houses[i].annualTax / 12;

            // Mortgage payments run only while repaymentTerm is above 0 and the house is not
            // owned.
            if (person.houses[i].mortgage.repaymentTerm > 0)
            {
                if (!person.houses[i].owned)
                {
                    // Edits are made on a local copy of the entry and stored back into the list.
                    // Example: value 120000, totalPaid 0, monthlyAmount 1000 and term 10 give
                    // totalPaid 12000, mortgageLeft 108000, monthlyAmount 108000 / 10 / 12 = 900
                    // and term 9.
                    HouseHandler.House house = person.houses[i];
                    house.mortgage.totalPaid += house.mortgage.monthlyAmount * 12; //how much have they paid so far on the mortgage?
                    house.mortgage.mortgageLeft = house.value - house.mortgage.totalPaid; //how much left on their mortgage?
                    house.mortgage.monthlyAmount = house.mortgage.mortgageLeft / house.mortgage.repaymentTerm / 12; //change the repayments so they are accurate with the year left
                    house.mortgage.repaymentTerm -= 1; 
                    person.houses[i] = house;
                    person.monthlyOutgoings += person.houses[i].mortgage.monthlyAmount;
                    // Interest is charged on the recomputed monthly amount, rounded down: 900 at 5
                    // percent adds 45.
                    person.monthlyOutgoings += person.houses[i].mortgage.monthlyAmount * house.mortgage.interestRate / 100;
                    // In the last year the monthly amount above pays off the remaining balance,
                    // which is then counted as paid. Only the player's house is marked owned; for
                    // others the term of 0 stops further mortgage charges through the check above.
                    if (house.mortgage.repaymentTerm == 0)
                    {
                        //they've finally paid it off
                        house.mortgage.totalPaid += house.mortgage.mortgageLeft;
                        // Stores the paid-off total back into the list.
                        person.houses[i] = house;

                        // Only the player gets the message, a happiness bonus of 50, the owned
                        // flag, a reset of bank warnings and a higher owned-house count.
                        if (person.name == "Player")
                        {
                            EventHandler.instance.GenericEvent("\nI've paid off my mortgage for the house (" + house.name + ")", false);
                            person.happiness += 50;
                            HouseHandler.House ownedHouse = person.houses[i];
                            ownedHouse.owned = true;
                            ownedHouse.mortgage.bankWarnings = 0;
                            person.GetComponent<You>().amountOfOwnedHouses++;
                            person.houses[i] = ownedHouse;

                            if (person.GetComponent<You>().amountOfOwnedHouses >= 5)
                            {
                                // Reported each time a house is paid off while the owned count is
                                // 5 or more; the callback ignores the result.
                                Social.ReportProgress("ACHIEVEMENT_ID_OWN_FIVE_HOUSES", 100.0, (bool success) => { });
                            }
                        }
                    }
                }
            }
        }

        // These flags are the player's memberships in LeisureHandler, so only the player pays them.
        if (leisureH.artClass && person.name == "Player")
        {
            person.monthlyOutgoings += 60;
        }
        if (leisureH.gym && person.name == "Player")
        {
            person.monthlyOutgoings += 100;
        }
        if (leisureH.musicLessons && person.name == "Player")
        {
            person.monthlyOutgoings += 80;
        }

        // monthlyOutgoings is a monthly figure, so a year costs twelve times it.
        person.bankBalance -= person.monthlyOutgoings * 12;
    }

    /// <summary>
    /// Recomputes net worth from zero: bank balance plus the current annual salary plus the full
    /// value of every house and car; mortgage still owed is not subtracted.
    /// </summary>
    public void updateNetWorth(Person person)
    {
        person.netWorth = 0;
        person.netWorth += person.bankBalance;
        person.netWorth += person.currentJob.annualSalary;
        if (person.houses.Count > 0)
        {
            for (int i = 0; i < person.houses.Count; i++)
            {
                person.netWorth += person.houses[i].value;
            }
        }
        if (person.cars.Count > 0)
        {
            for (int i = 0; i < person.cars.Count; i++)
            {
                person.netWorth += person.cars[i].value;
            }
        }

        // Reported on every yearly update while the player's net worth is 1000000 or more; the
        // callback ignores the result.
        if (person.name == "Player" && person.netWorth >= 1000000L)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_MILLIONAIRE", 100.0, (bool success) => { });
        }
    }
    #endregion
}
