/*
 * Holds the player's own state on top of the shared person fields and builds a fresh life when the
 * scene starts. Awake publishes the static instance; Start sets baseline values and then either
 * copies a custom character or rolls a random one. Both routes run in the same order: father,
 * mother, stats averaged from the parents, age header, birth events and alert, CV title,
 * analytics, parent summary, company names, and then the lives counter that can trigger an
 * interval ad. That order must hold, because GenerateMother reads the father and PlayerStats reads
 * both parents.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class You : Person {

    /// <remarks>
    /// Puts an instance of player into instance, used for generic events
    /// </remarks>
    public static You instance;

    /// <remarks>
    /// Defines player icon and its associated variables
    /// </remarks>
    [Header("Minor Details")]
    public Sprite maleIcon;
    public Sprite femaleIcon;
    public Image personalIcon;

    public string previousJob;

    // Variables for artist career reputation
    public int artistReputation = 0;
    public int totalPaintingsPainted = 0;
    public int totalPaintingsSold = 0;
    public int totalPaintingsSoldValue = 0;

    [Header("Achievements Variables")]
    public int amountOfFights;
    public int amountOfOwnedHouses;

    Text events;
    You player;

    EventHandler eventsH;


    /// <summary>
    /// Variables related to the player being on social media
    /// </summary>
    [Header("Social Media")]
    public bool onSocialMedia = false;
    public long socialMediaFollowers = 0;
    public int timesPicturesOfYouDrunk = 0;
    public int timesCelebritySelfies = 0;
    
    // variables for bands
    [Header("Music Career")]
    public List<BandHandler.Artist> bands = new List<BandHandler.Artist>();

    // variables for visual arts
    [Header("Artist Career")]
    public List<ArtistHandler.Painting> paintings = new List<ArtistHandler.Painting>();

    void Awake()
    {
        instance = this;
    }

    /// <remarks>
    /// Initialises game by generating the player and parents
    /// </remarks>
    void Start()
    {
        // An empty Colour Scheme preference is replaced with a default scheme name and saved.
        if(PlayerPrefs.GetString("Colour Scheme") == string.Empty)
        {
            PlayerPrefs.SetString("Colour Scheme", "InstCoffee");
        }

        // The EventHandler is found on the object named EventSystem and kept for the birth alert.
        eventsH = GameObject.Find("EventSystem").GetComponent<EventHandler>();
        // Baseline values are set before generation, so the new life starts at age 0, alive, able
        // to work and unemployed.
        age = 0;
        health = 100;
        alive = true;
        fitToWork = true;
        unemployed = true;
        if (CustomCharacterHandler.instance.CustomCharacter)
        {
            GenerateCustomCharacter();
        }
        else
        {
            GeneratePlayer();
        }
        // The tutorial alert appears only while the regularPlayer key is absent; the key is
        // written straight after, so later launches skip it.
        if (!PlayerPrefs.HasKey("regularPlayer"))
        {
            EventHandler.instance.GeneralAlert("Tutorial", "Hey! Thanks for checking out InstLife.\n\nThe age button below is the most important button in the game. Tap this to progress through years of your character's life.\n\nEach tab at the top of the screen controls different parts of your life, take some time to have a look at what options are available.\n\nDue to the fast-paced nature of the game, we have not added saving. Answer phone calls and messages at the risk of your InstLife!");
            PlayerPrefs.SetInt("regularPlayer", 1);
        }
    }

    /// <summary>
    /// Defines command variables to set initial player attributes when the player is generated.
    /// This method randomly attributes a country of birth, according to the number of countries added to the CountryHandler ScriptableObject. This means that any theoretical amount of countries can be
    /// added into this randomisation without any changes here.
    /// This method also calls the AssignGender method, and then generates the father and mother. This method then caps of birth and name into a BIRTH! event, and calls the relevant
    /// subhandlers that require being ran at birth, usually methods that attribuite something to the player.
    /// </summary>
    void GeneratePlayer()
    {
        //\\\\\\\\\\\\\\\Country Generation///////////////

        countryOfBirth = CountryHandler.instance.country[UnityEngine.Random.Range(0, CountryHandler.instance.country.Count)];
        CountryLivingIn = countryOfBirth;
        nationality = countryOfBirth.nationality;

        ////////////////////////////////////////////////

        AssignGender();
        // When the birth country has reversedName set, firstName holds the family name and surname
        // holds the given name, so fullName puts the family name first.
        if (countryOfBirth.reversedName == false)
        {
            firstName = GetName(gender);
            surname = GetSurname();
            fullName = firstName + " " + surname;
        }
        else if (countryOfBirth.reversedName == true)
        {
            firstName = GetSurname();
            surname = GetName(gender);
            fullName = firstName + " " + surname;
        }

        // Happiness starts full; the other stats come from PlayerStats below.
        happiness = 100;

        // The father must be generated before the mother, because the mother's names and age are
        // built from the father's values.
        GenerateFather();
        GenerateMother();
        PlayerStats();

        // The age header is added before the birth lines so that they sit beneath it.
        GameObject.Find("Handlers").GetComponent<AgeHandler>().AgeHeader();
        EventHandler.instance.GenericEvent("You were born a " + gender.ToLower() + ", in " + countryOfBirth.countryName + ".", true);
        EventHandler.instance.GenericEvent("\nYour name is " + fullName + ".", true);
        eventsH.GeneralAlert("A New Life", "You were born a " + gender + ", in " + countryOfBirth.countryName + ". \n\nYou have been named " + fullName + ". \n\nYou are " + nationality + ".");
        GameObject.Find("Handlers").GetComponent<EducationHandler>().TitleCV();
        birthStats();
        parentalInformation();
        GameObject.Find("Handlers").GetComponent<JobsHandler>().ConstructCompanyNames();
        // Each generated life increases the shared lives counter; once it reaches adInterval, an
        // interval ad is requested.
        AdManager.instance.currentLivesCounter += 1;

        if (AdManager.instance.currentLivesCounter >= AdManager.instance.adInterval)
        {
            AdManager.instance.ShowIntervalAd();
        }
    }

    /// <summary>
    /// Like GeneratePlayer but takes every detail from CustomCharacterHandler. It never calls
    /// AssignGender, so the icon sprite is set here from the chosen gender.
    /// </summary>
    void GenerateCustomCharacter()
    {
        // The flag is cleared first, so the next life generated by Start is random unless the flag
        // is set again.
        CustomCharacterHandler.instance.CustomCharacter = false;

        //\\\\\\\\\\\\\\\Country Generation///////////////

        countryOfBirth = CustomCharacterHandler.instance.countryOfBirth;
        // The custom country serves as both birth and living country; nationality comes from the
        // handler rather than from the country.
        CountryLivingIn = CustomCharacterHandler.instance.countryOfBirth;
        nationality = CustomCharacterHandler.instance.nationality;
        gender = CustomCharacterHandler.instance.gender;
        // Any gender other than Male gets the female icon.
        personalIcon.sprite = gender == "Male" ? maleIcon : femaleIcon;
        firstName = CustomCharacterHandler.instance.firstname;
        surname = CustomCharacterHandler.instance.surname;
        fullName = firstName + " " + surname;

        ////////////////////////////////////////////////

        happiness = 100;

        GenerateFather();
        GenerateMother();
        PlayerStats();

        GameObject.Find("Handlers").GetComponent<AgeHandler>().AgeHeader();
        EventHandler.instance.GenericEvent("You were born a " + gender.ToLower() + ", in " + countryOfBirth.countryName + ".", true);
        EventHandler.instance.GenericEvent("\nYour name is " + fullName + ".", true);
        eventsH.GeneralAlert("A New Life", "You were born a " + gender + ", in " + countryOfBirth.countryName + ". \n\nYou have been named " + fullName + ". \n\nYou are " + nationality + ".");
        GameObject.Find("Handlers").GetComponent<EducationHandler>().TitleCV();
        birthStats();
        parentalInformation();
        GameObject.Find("Handlers").GetComponent<JobsHandler>().ConstructCompanyNames();
        AdManager.instance.currentLivesCounter += 1;

        if (AdManager.instance.currentLivesCounter >= AdManager.instance.adInterval)
        {
            AdManager.instance.ShowIntervalAd();
        }
    }


    /// <summary>
    /// <para>
    /// This method randomly assigns the player a gender. 
    /// </para>
    /// <para>
    /// This method also assigns the matching icon sprite. As the player is an entity of a separate nature to this, it is handled here.
    /// </para>
    /// </summary>
    void AssignGender()
    {
        // Integer Range(0, 2) yields only 0 or 1, so one of the two branches always runs.
        int randomGender = UnityEngine.Random.Range(0, 2);

        if (randomGender == 0)
        {
            gender = "Male";
            personalIcon.sprite = maleIcon;
        }
        else if (randomGender == 1)
        {
            gender = "Female";
            personalIcon.sprite = femaleIcon;
        }
    }

    public void GenerateFather()
    {
        //\\\\\\\\\\\\\\\Biological Father Generation +  Birth Caps/////////////
        GameObject newFather = new GameObject();
        newFather.AddComponent<Person>();
        father = newFather.GetComponent<Person>();
        father.CompleteGeneration();
        father.gender = "Male";
        // The father shares the player's family name: in the surname field normally, or in the
        // firstName field when names are reversed.
        if (countryOfBirth.reversedName == false)
        {
            father.firstName = father.GetName(father.gender);
            father.surname = this.surname;
            father.fullName = father.firstName + " " + father.surname;
        }
        else if (countryOfBirth.reversedName == true)
        {
            father.firstName = this.firstName;
            father.surname = father.GetName(father.gender);
            father.fullName = father.firstName + " " + father.surname;
        }
        newFather.name = father.fullName;
        // Integer Range excludes the top value, so the father is 15 to 51 years old and his
        // happiness is 15 to 99.
        father.age = UnityEngine.Random.Range(15, 52);
        // Nationality, living country and the child link all come from the object tagged Player.
        father.nationality = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().nationality;
        father.happiness = UnityEngine.Random.Range(15, 100);
        father.CountryLivingIn = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().countryOfBirth;
        father.children.Add(GameObject.FindGameObjectWithTag("Player").GetComponent<You>());
        // Stats come before EducationUpToSpeed, which uses the age set above: a father of 15 gets
        // no schooling, while one of 17 gets secondary school and grades.
        StatsGeneration(father);
        father.GetComponent<Person>().EducationUpToSpeed(father.GetComponent<Person>());
    }
    /// <summary>
    /// This method works like GenerateFather, but generates the biological mother.
    /// </summary>
    public void GenerateMother()
    {
        //\\\\\\\\\\\\\\\Biological Mother Generation +  Birth Caps/////////////
        GameObject newMother = new GameObject();
        newMother.AddComponent<Person>();
        mother = newMother.GetComponent<Person>();
        mother.CompleteGeneration();
        mother.gender = "Female";
        if (countryOfBirth.reversedName == false)
        {
            // On one draw in three the mother gets a surname of her own and the pair is marked
            // Taken; otherwise she takes the father's family name and the pair is marked Married.
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                mother.firstName = mother.GetName(mother.gender);
                mother.surname = GetSurname();
                mother.fullName = mother.firstName + " " + mother.surname;
                mother.relationshipStatus = BasePerson.RelationshipStatus.Taken;
                father.relationshipStatus = BasePerson.RelationshipStatus.Taken;
            }
            else
            {
                mother.firstName = mother.GetName(mother.gender);
                mother.surname = father.surname;
                mother.fullName = mother.firstName + " " + mother.surname;
                mother.relationshipStatus = BasePerson.RelationshipStatus.Married;
                father.relationshipStatus = BasePerson.RelationshipStatus.Married;
            }
        }
        else if (countryOfBirth.reversedName == true)
        {
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                mother.firstName = GetSurname();
                mother.surname = mother.GetName(mother.gender);
                mother.fullName = mother.firstName + " " + mother.surname;
                mother.relationshipStatus = BasePerson.RelationshipStatus.Taken;
                father.relationshipStatus = BasePerson.RelationshipStatus.Taken;
            }
            else
            {
                mother.firstName = father.firstName;
                mother.surname = mother.GetName(mother.gender);
                mother.fullName = mother.firstName + " " + mother.surname;
                mother.relationshipStatus = BasePerson.RelationshipStatus.Married;
                father.relationshipStatus = BasePerson.RelationshipStatus.Married;
            }
        }
        newMother.name = mother.fullName;
        // For the age gap, randomChance is 0 to 99, smallAgeGap is 0 to 3 and mediumAgeGap is 4 to
        // 14. A father of 50 or over always gets a mother 0 to 3 years younger. Otherwise, 71
        // rolls in 100 give a coin-flip gap of up to 3 either way. Rolls 71 to 90 with a father of
        // 35 or over give a mother either 4 to 14 years older or 0 to 3 younger. For example,
        // father 40, roll 80, coin 1 and mediumAgeGap 9 give a mother of 49.
        int randomChance = UnityEngine.Random.Range(0, 100);
        int smallAgeGap = UnityEngine.Random.Range(0, 4);
        int mediumAgeGap = UnityEngine.Random.Range(4, 15);
        if (father.age >= 50)
        {
            mother.age = father.age - smallAgeGap;
        }
        else if (randomChance >= 0 && randomChance <= 70)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                mother.age = father.age + smallAgeGap;
            }
            else
            {
                mother.age = father.age - smallAgeGap;
            }
        }
        else if (randomChance > 70 && randomChance <= 90 && father.age >= 35)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                mother.age = father.age + mediumAgeGap;
            }
            else
            {
                mother.age = father.age - smallAgeGap;
            }
        }
        else if (randomChance > 90 && father.age >= 50)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                mother.age = father.age + smallAgeGap;
            }
            else
            {
                mother.age = father.age - smallAgeGap;
            }
        }
        else
        {
            // Every other case, including a father under 35 with a roll over 70, gets the small
            // gap either way, so a father of 15 can have a mother aged 12 to 18.
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                mother.age = father.age + smallAgeGap;
            }
            else
            {
                mother.age = father.age - smallAgeGap;
            }
        }
        mother.nationality = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().nationality;
        mother.happiness = UnityEngine.Random.Range(15, 100);
        mother.CountryLivingIn = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().countryOfBirth;
        mother.children.Add(GameObject.FindGameObjectWithTag("Player").GetComponent<You>());
        // The partners are linked both ways, and both statuses end as Married whichever naming
        // branch ran above.
        mother.partner = father;
        mother.relationshipStatus = BasePerson.RelationshipStatus.Married;
        father.partner = mother;
        father.relationshipStatus = BasePerson.RelationshipStatus.Married;
        // As with the father, education depends on the age just set for the mother.
        StatsGeneration(mother);
        mother.GetComponent<Person>().EducationUpToSpeed(mother.GetComponent<Person>());
    }

    void PlayerStats()
    {
        //\\\\\\\\\\\\\\\Stat Generation///////////////
        int randomTraitType = UnityEngine.Random.Range(0, 100);
        // The roll is 0 to 99: 0–24 gives AA, 25–74 gives AS and 75–99 gives SS.
        if (randomTraitType >= 0 && randomTraitType < 25)
        {
            traitType = "AA";
        }
        else if (randomTraitType >= 25 && randomTraitType < 50)
        {
            traitType = "AS";
        }
        else if (randomTraitType >= 50 && randomTraitType < 75)
        {
            traitType = "AS";
        }
        else if (randomTraitType >= 75 && randomTraitType <= 100)
        {
            traitType = "SS";
        }
        if (traitType == "AS")
        {
            // In either branch, each stat is the parents' average; for example, 70 and 40 give 55.
            artistic = ((father.artistic + mother.artistic) / 2);
            appearance = ((father.appearance + mother.appearance) / 2);
            fitness = ((father.fitness + mother.fitness) / 2);
            intelligence = ((father.intelligence + mother.intelligence) / 2);
            musical = ((father.musical + mother.musical) / 2);
            social = ((father.social + mother.social) / 2);
        }
        else if (traitType == "AA" || traitType == "SS")
        {
            artistic = ((father.artistic + mother.artistic) / 2);
            appearance = ((father.appearance + mother.appearance) / 2);
            fitness = ((father.fitness + mother.fitness) / 2);
            intelligence = ((father.intelligence + mother.intelligence) / 2);
            musical = ((father.musical + mother.musical) / 2);
            social = ((father.social + mother.social) / 2);
        }
    }

    void birthStats()
    {
        // analytics
        if (SettingsHandler.instance.analyticsSending.isOn)
        {
            // The event is sent only while the analytics toggle is on, as one custom event named
            // birthStats carrying name, gender, birth country and nationality.
            string key = "birthStats";
            var parameters = new Dictionary<string, object>();
            parameters.Add("firstName", firstName);
            parameters.Add("surname", surname);
            parameters.Add("gender", gender);
            parameters.Add("birthCountry", countryOfBirth.countryName);
            parameters.Add("nationality", nationality);
            UnityEngine.Analytics.Analytics.CustomEvent(key, parameters);
        }
    }

    void parentalInformation()
    {
        string sonOrDaughter = string.Empty;
        // Gender is compared in lower case; any other value leaves the word empty in the parent
        // line.
        if (gender.ToLower() == "male")
        {
            sonOrDaughter = "son";
        }
        else if (gender.ToLower() == "female")
        {
            sonOrDaughter = "daughter";
        }
        // Lists the father and then the mother, with their ages at the player's birth, for example
        // a father of 40 and a mother of 37.
        EventHandler.instance.GenericEvent("\nYou are the " + sonOrDaughter + " of: \n" + father.fullName + " (Father), " + father.age + ". \n" + mother.fullName + " (Mother), " + mother.age + ".", true);
    }
}
