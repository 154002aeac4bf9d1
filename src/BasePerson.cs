/*
 * Stores one person's state as a Unity component and provides the routines that generate and
 * change a Person: gender, names, birth country, traits and health, jobs, relationships, housing
 * and death. Most routines take the Person to act on as an argument rather than using this
 * component, and several recognise the player by a GameObject name of "Player". CompleteGeneration
 * reads the living country from the object tagged "Player", derives the birth country from it,
 * then draws names from that country's lists. death settles a cause and tells the player about a
 * relative's death. For the player it also calls AgeHandler.DeadButtonDisable and reports stats.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; //To load scenes
using UnityEngine.UI;
using UnityEngine.Analytics; //Used to collect App data on things like age and what they did

public class BasePerson : MonoBehaviour
{
    [Header("Personal")]
    public string firstName;
    public string surname;
    public string fullName;
    public string gender;
    public int age;
    public int health;
    public string nationality;
    /// <summary>
    /// The Range attribute only bounds the Inspector slider; code such as MakeHomeless and death
    /// subtracts from happiness directly with no clamp.
    /// </summary>
    [Range(0, 100)]
    public int happiness;
    public bool depressed;

    [Header("Family")]
    public Person father;
    public Person mother;
    public bool adopted;
    /// <summary>
    /// The lists are created here so code can read Count and add items on a fresh person without
    /// null checks.
    /// </summary>
    public List<IllnessHandler.Illness> illnesses = new List<IllnessHandler.Illness>();
    public List<Person> siblings = new List<Person>();
    public List<Person> children = new List<Person>();


    [Header("Country")]
    public CountryHandler.Country countryOfBirth;
    public CountryHandler.Country CountryLivingIn;
    public CountryHandler.Country previousCountry;

    [Header("Traits")]
    [Range(0, 100)]
    public int artistic;
    [Range(0, 100)]
    public int appearance;
    [Range(0, 100)]
    public int fitness;
    [Range(0, 100)]
    public int intelligence;
    [Range(0, 100)]
    public int musical;
    [Range(0, 100)]
    public int social;

    [Header("Education")]
    public bool secondarySchool;
    public int GCSEAmount;
    public string GCSEGrade;
    public bool college;
    public int ALevelAmount;
    public string ALevelGrade;
    public bool university;
    public string degree;
    public string degreeClassification;
    public string _CVRank;
    public int degreeCount;
    public bool inEducation;
    public bool dropout;

    [Header("Job")]
    public JobsHandler.Job currentJob;
    public List<JobsHandler.Job> jobHistory = new List<JobsHandler.Job>();
    public int yearsOfExperience;
    public bool retired;
    public bool unemployed;
    public bool fitToWork;

    [Header("Finance")]
    public long bankBalance;
    public int taxRate;
    public int monthlyOutgoings;
    public long netWorth;
    public bool movedOutOfParents;

    [Header("Home")]
    public List<HouseHandler.House> houses = new List<HouseHandler.House>();

    [Header("Cars")]
    public List<CarHandler.Car> cars = new List<CarHandler.Car>();

    [Header("Romance")]
    public int relationshipStability;
    public Person partner;
    public BasePerson.PartnerPersonalityType partnerPersonality;
    public List<Person> flings = new List<Person>();
    public List<Person> previousPartners = new List<Person>();
    public BasePerson.RelationshipStatus relationshipStatus;
    public int timesArgued;
    public int yearsTogether;
    public bool married;
    public RomanceHandler.Wedding[] weddings;
    public bool pregnant;
    public List<PregnancyHandler.Pregnancy> pregnancies = new List<PregnancyHandler.Pregnancy>();
    public bool livingWithPartner;

    [Header("Sexuality")]
    public bool heterosexual;
    public bool bisexual;
    public bool homosexual;

    [Header("Luxuries")]
    public HolidayHandler.Holiday[] holidays;

    [Header("Crimes")]
    public bool prisoner;
    public VicesHandler.Drug[] drugsTaken;
    public int timesDrugged;
    public int timesSmoked;
    public int timesDrunk;
    public List<PrisonHandler.PrisonSentence> crimes = new List<PrisonHandler.PrisonSentence>();
    public int policeWarnings;
    public int yearsInPrison;
    public bool immigrant;

    [Header("Other")]
    public bool alive;
    public bool drivingLicense;
    public bool famous;
    public List<string> famousReasons = new List<string>();
    public string causeOfDeath;
    public bool paralysed;
    public bool transgender;
    public List<IllnessHandler.Injuries> injuries = new List<IllnessHandler.Injuries>();

    [Header("Genetics")]
    public string traitType;
    public bool infertile;

    public void Start()
    {
        alive = true; //Set alive, because no one will be dead from the start
        fitToWork = true; //Changed when pregnant, etc to make sure they stay in.
        // Health is chosen from age, so age has to be set before Start runs; a component added
        // with AddComponent keeps whatever age is assigned right after it until Start runs.
        StatsGeneration(this.GetComponent<Person>());
        this.GetComponent<Person>().EducationUpToSpeed(this.GetComponent<Person>()); //Checks that the education is correct for the age.
    }

    /// <summary>
    /// Needs countryOfBirth already set. With about a 5% chance, if the country allows it, two
    /// first names are drawn separately and joined with a space, so both can be the same name.
    /// </summary>
    public void GeneratePerson()
    {
        AssignGender();
        if (Random.value > 0.95f && countryOfBirth.doubleBarrel) firstName = GetName(gender) + " " + GetName(gender);
        else firstName = GetName(gender);
    }

    public void AssignGender()
    {
        // Random.Range with ints excludes the upper bound, so this yields only 0 or 1 and one of
        // the two branches always sets gender.
        int genderInt = Random.Range(0, 2);
        if (genderInt == 0) gender = "Male";
        else if (genderInt == 1) gender = "Female";
    }

    /// <summary>
    /// Matching is exact and case-sensitive, and any other value returns null. The chosen country's
    /// name lists must not be empty, since Count is the exclusive upper bound of the index.
    /// </summary>
    public string GetName(string g)
    {
        if (g == "Male") return countryOfBirth.maleNames[UnityEngine.Random.Range(0, countryOfBirth.maleNames.Count)]; //Male
        else if (g == "Female") return countryOfBirth.femaleNames[UnityEngine.Random.Range(0, countryOfBirth.femaleNames.Count)]; //Female
        return null;
    }

    public string GetSurname()
    {
        return countryOfBirth.surnames[UnityEngine.Random.Range(0, countryOfBirth.surnames.Count)];
    }

    /// <summary>
    /// Precondition: CountryLivingIn is already set. roll is 0 to 99: 0 to 89 (90%) keeps the
    /// living country, and 90 to 99 picks uniformly from all countries, which may be the living
    /// country again.
    /// </summary>
    public CountryHandler.Country GetCountryOfBirth()
    {
        int roll = Random.Range(0, 100);
        CountryHandler.Country returnCountry;
        if (roll < 90) returnCountry = CountryLivingIn;
        else
        {
            int countryIndex = Random.Range(0, CountryHandler.instance.country.Count);
            returnCountry = CountryHandler.instance.country[countryIndex];
        }
        return returnCountry;
    }

    public void StatsGeneration(Person person)
    {
        // Each trait is drawn from 0 to 99 because the integer upper bound is exclusive.
        person.artistic = Random.Range(0, 100);
        person.appearance = Random.Range(0, 100);
        person.fitness = Random.Range(0, 100);
        person.intelligence = Random.Range(0, 100);
        person.musical = Random.Range(0, 100);
        person.social = Random.Range(0, 100);

        // Health bands by age: 0 gives 90-99, 1 to 19 falls to the last branch for 70-89, 20-39
        // gives 50-69, 40-59 gives 35-49, and 60 or more gives 20-34. For example, age 45 lands in
        // 35-49.
        if (person.age == 0) person.health = Random.Range(90, 100);
        else if (person.age < 40 && person.age >= 20) person.health = Random.Range(50, 70);
        else if (person.age < 60 && person.age >= 40) person.health = Random.Range(35, 50);
        else if (person.age >= 60) person.health = Random.Range(20, 35);
        else person.health = Random.Range(70, 90);
    }

    /// <summary>
    /// Order matters: the living country must be read before GetCountryOfBirth uses it, and the
    /// birth country must be set before names are drawn from its lists.
    /// </summary>
    public void CompleteGeneration()
    {
        // Requires an active GameObject tagged "Player" carrying a You component; every generated
        // person shares the player's country of residence.
        CountryLivingIn = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().CountryLivingIn;
        countryOfBirth = GetCountryOfBirth();
        nationality = countryOfBirth.nationality;
        AssignGender();
        firstName = GetName(gender);

        // About one in twenty people from a country that allows it get a hyphenated surname made
        // of two separate draws.
        if (Random.value > 0.95f && countryOfBirth.doubleBarrel) surname = GetSurname() + "-" + GetSurname();
        else surname = GetSurname();

        // Countries flagged reversedName put the surname first, so surname S and first name F give
        // "S F".
        if (!countryOfBirth.reversedName) fullName = firstName + " " + surname;
        else fullName = surname + " " + firstName;

        // The GameObject name matters because other methods treat a person named exactly "Player"
        // as the player.
        this.name = fullName;

        // Happiness is 15-99 and health below is 1-99, with the upper bound excluded.
        happiness = Random.Range(15, 100);

        health = Random.Range(1, 100);
        unemployed = true; //Set unemployed to true for the start.
    }

    public void BecomeParalysed(Person person)
    {
        person.paralysed = true;
        if (person.drivingLicense)
        {
            if (person.name == "Player") EventHandler.instance.GenericEvent("\nI have had my driving license revoked.", false);
            person.drivingLicense = false;
        }
    }

    /// <summary>
    /// Rather than clearing currentJob, gives it a fresh Job and Company. Code that reads
    /// currentJob.company or internalRank (death checks rank 7) still finds an object, with zeroed
    /// counters.
    /// </summary>
    public void SetUnemployed(Person person)
    {
        person.currentJob = new JobsHandler.Job();
        person.currentJob.company = new JobsHandler.Company();
        person.currentJob.timeInRole = 0; //They have no job so shouldn't count to "pensions", etc.
        person.currentJob.internalRank = 0;
        person.unemployed = true;
        person.taxRate = 0;
    }

    /// <summary>
    /// Requires a non-null partner, since the partner's counters are reset before any check. The
    /// widowed path changes only this person's status; the divorce and single paths set both sides.
    /// </summary>
    public void MakeSingle(Person person, bool partnerDied)
    {
        person.timesArgued = 0;
        person.partner.timesArgued = 0;
        person.yearsTogether = 0;
        person.partner.yearsTogether = 0;
        // Married plus partnerDied becomes Widowed, and married without it becomes Divorced. Any
        // other status, including Engaged or Taken, becomes Single for both.
        if (person.relationshipStatus == BasePerson.RelationshipStatus.Married && partnerDied)
        {
            person.relationshipStatus = BasePerson.RelationshipStatus.Widowed;

        }
        else if (person.relationshipStatus == BasePerson.RelationshipStatus.Married)
        {
            person.partner.relationshipStatus = BasePerson.RelationshipStatus.Divorced;
            person.relationshipStatus = BasePerson.RelationshipStatus.Divorced;

        }
        else
        {
            person.partner.relationshipStatus = BasePerson.RelationshipStatus.Single;
            person.relationshipStatus = BasePerson.RelationshipStatus.Single;
        }

        // The partner's back-reference is cleared first, because once person.partner is null the
        // partner can no longer be reached.
        person.partner.partner = null;
        person.partner = null;

        if (person.livingWithPartner)
        {
            person.livingWithPartner = false;
        }
    }

    public void MoveIntoHouse(HouseHandler.House house, Person person)
    {
        // Add does not check for duplicates, so moving the same person in twice lists them twice.
        house.occupants.Add(person);
        house.livingIn = true;
    }

    public void MoveOutHouse(HouseHandler.House house, Person person)
    {
        house.occupants.Remove(person);
    }

    public void MakeHomeless(Person person)
    {
        // The happiness drop applies to anyone, but the event message and marking children as
        // moved out only happen for the player.
        person.happiness -= 50; //Because their happiness has to drop for becoming homeless.
        if (person.name == "Player")
        {
            EventHandler.instance.GenericEvent("\nI am now homeless.", false);
            if (person.children.Count > 0) //If they have children
            {
                foreach (Person child in person.children) //Each of their children.
                {
                    child.movedOutOfParents = true; //Because their house is gone.
                }
            }
        }
    }

    public void death(Person person, string deathCause)
    {
        // The player is found by GameObject name here, while CompleteGeneration finds it by tag;
        // both must point at the same object.
        Person player = GameObject.Find("Player").GetComponent<You>();
        if (deathCause == "natural causes")
        {
            // A car accident injury recorded at this age or one year earlier replaces natural
            // causes. For example, if injured at 30, a natural death at 30 or 31 is reported as
            // accident complications.
            for (int i = 0; i < person.injuries.Count; i++)
            {
                if ((person.injuries[i].name == "car accident" && person.age == person.injuries[i].ageInjured) || (person.injuries[i].name == "car accident" && person.age == (person.injuries[i].ageInjured+1)))
                {
                    deathCause = "complications from their injuries after a car accident";
                }
            }
        }
        // Runs after the injury check, so once the cause has become accident complications an
        // illness cannot override it.
        if (person.illnesses.Count > 0 && deathCause == "natural causes")//Overwrites if they have any long term illness other than "natural causes
        {
            int deathDecider = Random.Range(0, person.illnesses.Count); //So that it's randomly picked from the ones they have.
            deathCause = "prolonged suffering of " + person.illnesses[deathDecider].name;
        }

        person.causeOfDeath = deathCause;

        if (person.currentJob.internalRank == 7)
        {
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<JobsHandler>().CEODeath(person); //Makes their company not have a CEO anymore.
        }

        // Mother, father, partner and child cases are exclusive, so one death produces at most one
        // family message. The loss is age divided by two with integer division, so a parent dying
        // at 75 costs 37 happiness.
        if (person == player.mother)
        {
            if (SettingsHandler.instance.familyNofitications.isOn) EventHandler.instance.GenericEvent("\nMy Mother died at the age of " + person.age + " from " + deathCause + ".", false);
            player.happiness -= (person.age / 2);
        }
        else if (person == player.father)
        {
            if (SettingsHandler.instance.familyNofitications.isOn) EventHandler.instance.GenericEvent("\nMy Father died at the age of " + person.age + " from " + deathCause + ".", false);
            player.happiness -= (person.age / 2);
        }
        else if (person == player.partner)
        {
            if (SettingsHandler.instance.familyNofitications.isOn) EventHandler.instance.GenericEvent("\nMy partner died at the age of " + person.age + " from " + deathCause + ".", false);
            player.happiness -= (person.age / 2);
            // Passing true makes a married player Widowed. This must happen while player.partner
            // still points at the dead person, since MakeSingle clears it.
            MakeSingle(player, true);
            PartnerPageHandler partnersPageHandler = GameObject.Find("Handlers").GetComponent<RomanceHandler>().PPH;
            partnersPageHandler.LosePartner();
        }
        else
        {
            for (int i = 0; i < player.children.Count; i++)
            {
                if (person == player.children[i])
                {
                    string sonOrDaughter;
                    // Any gender other than exactly "Male" is reported as a daughter.
                    if (player.children[i].gender == "Male") sonOrDaughter = "son";
                    else sonOrDaughter = "daughter";
                    if (SettingsHandler.instance.familyNofitications.isOn) EventHandler.instance.GenericEvent("\nMy " + sonOrDaughter + ", " + player.children[i].firstName + ", died at the age of " + person.age + " from " + deathCause + ".", false);
                }
            }
        }

        if (person.name == "Player")
        {
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<AgeHandler>().DeadButtonDisable();
            // The alive check keeps a second call on an already dead player from logging the death
            // again.
            if(person.alive) EventHandler.instance.GenericEvent("\nI died.", false);
            deathStats(person);
        }
        // Set last so the check above still sees the earlier state.
        person.alive = false;
    }

    private void deathStats(Person player)
    {
        // Only the analytics event is gated by this setting; the leaderboard and achievement
        // reports below are sent every time.
        if (SettingsHandler.instance.analyticsSending.isOn)
        {
            string analytic_Name = "deathStats";
            
            //Had to be a Dictionary because of the Key/Value setup.
            Dictionary<string, object> analytic_Data = new Dictionary<string, object>()
            {
                {"firstName", player.firstName},
                {"surname", player.surname},
                {"gender", player.gender},
                {"age", player.age},
                {"birthCountry", player.countryOfBirth.countryName},
                {"livingCountry", player.CountryLivingIn.countryName},
                {"nationality", player.nationality},
                {"causeOfDeath", player.causeOfDeath},
                {"netWorth", player.netWorth},
                {"bankBalance", player.bankBalance}
            };

            Analytics.CustomEvent(analytic_Name, analytic_Data); //Send the analytic to Unity
        }

        // The callbacks discard the success flag, so a failed report is neither retried nor shown.
        Social.ReportScore(player.age, "LEADERBOARD_AGE_ID", success => { });
        Social.ReportScore(player.netWorth, "LEADERBOARD_NET_WORTH_ID", success => { });
        Social.ReportProgress("ACHIEVEMENT_DEATH_ID", 100.0f, success => { });
    }

    public enum PartnerPersonalityType
    {
        Crazy,
        Normal
    }

    public enum RelationshipStatus
    {
        Single,
        Taken,
        Engaged,
        Married,
        Separated,
        Widowed,
        Divorced
    }
}
