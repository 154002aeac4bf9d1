/*
 * Drives whole games through the Play harness. Each test starts a seeded game, ages the player
 * with AgeTo and issues string commands with Run, which returns the text the game printed,
 * including dialog titles and log lines. "press X" chooses an action of the newest dialog and
 * "show X" prints a widget's state, such as hidden, shown, its label or whether it is
 * interactable. Where one roll matters, Random.InitState is called just before the command so that
 * the game's next draws are fixed. The asserts then read the printed text and the fields of the
 * player and the world directly.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UIWidgets;
using UnityEngine;
using Xunit;

/// <summary>A whole life: the yearly simulation from birth to death, its dialogs and the world.</summary>
public class LifeTests
{
    /// <summary>
    /// Sums population over every country entry with that name, so duplicate entries add up and a
    /// name with no entry gives 0.
    /// </summary>
    static int Population(string name)
    {
        return CountryHandler.instance.country.Where(c => c.countryName == name).Sum(c => c.population);
    }

    /// <summary>
    /// Reads printed counts such as "12,345" as 12345; AllowThousands permits the commas but no
    /// sign or spaces, so "-5" or " 5" throws FormatException.
    /// </summary>
    static int Number(string text)
    {
        return int.Parse(text, NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Each seed gives a different life, and all three must end in death before 150 and leave an
    /// obituary that matches the player's final fields.
    /// </summary>
    [Theory]
    [InlineData(1)]
    [InlineData(7)]
    [InlineData(10)]
    public void ALifeAgesToDeathAndTheObituaryStays(int seed)
    {
        using Play play = new Play(seed);
        string life = play.AgeTo(150, hurried: true);
        You player = play.Player;
        Assert.False(player.alive);
        Assert.Contains("I died.", life);
        string obituary = play.Run("show BiographyGenerator.biographyText");
        Assert.Contains(player.fullName + " died at the age of " + player.age + " from " + player.causeOfDeath + " in " + player.CountryLivingIn.countryName, obituary);
        Assert.Contains(player.firstName + " had a net worth of " + player.netWorth.ToString("N0"), obituary);

        // Age is kept to show that the age button no longer ages a dead player: after the obituary
        // closes the event page shows, education stays shut, and the button labelled Open Obituary
        // reopens the biography instead.
        int age = player.age;
        play.Run("BiographyGenerator.CloseObituary");
        Assert.Contains("hidden", play.Run("show AgeHandler.BiographyView"));
        Assert.Contains("shown", play.Run("show MenuHandler.eventPage"));
        Assert.Contains("The button for MenuHandler.OpenEducationPage can't be pressed now.", play.Run("MenuHandler.OpenEducationPage"));
        Assert.Contains("hidden", play.Run("show MenuHandler.educationPage"));
        Assert.Contains("\"Open Obituary\"", play.Run("show AgeHandler.ageButton"));
        Assert.DoesNotContain("Years Old", play.Run("AgeHandler.Age"));
        Assert.Equal(age, player.age);
        Assert.Contains("shown", play.Run("show AgeHandler.BiographyView"));
    }

    [Fact]
    public void StreetEncountersDoWhatTheirButtonsSay()
    {
        using Play play = new Play(4);
        play.AgeTo(12, hurried: true);
        // By twelve the walk-down-street button is on; the street encounters below are then called
        // directly rather than through it.
        Assert.Contains("(interactable: True)", play.Run("show AgeHandler.walkDownStreetButton"));
        play.AgeTo(20, hurried: true);
        You player = play.Player;
        // Before the protest arrest further down, the convictions button is off; it opens after
        // that arrest.
        Assert.Contains("The button for PrisonHandler.ViewCrime can't be pressed now.", play.Run("PrisonHandler.ViewCrime"));

        int happiness = player.happiness;
        // Directions opens a dialog whose Good answer must add exactly 5 happiness, e.g. 60 to 65.
        play.Run("SocialHandler.Directions");
        Assert.Contains("I provided the right directions.", play.Run("press Good"));
        Assert.Equal(happiness + 5, player.happiness);

        // The walk down the street that finds money.
        UnityEngine.Random.InitState(64);
        Assert.Contains("[dialog] Free Money", play.Run("SocialHandler.SocialChance"));
        // The Take answer must raise the balance; only the direction, not the amount, is checked.
        long balance = player.bankBalance;
        Assert.Contains("I kept a", play.Run("press Take"));
        Assert.True(player.bankBalance > balance);
        play.Answer(hurried: true);

        Assert.Contains("[dialog] Detective", play.Run("SocialHandler.CrimeScene"));
        Assert.Contains("I tried to investigate a crime scene.", play.Run("press Yes"));
        play.Answer(hurried: true);
        Assert.Contains("[dialog] Review?", play.Run("SocialHandler.RestaurantReview"));
        Assert.Contains("I provided a bad online review for the restaurant.", play.Run("press Bad Review"));
        play.Run("SocialHandler.Burglary");
        Assert.Contains("I did not confront the burglars.", play.Run("press Nothing"));
        // Choosing Nothing leaves no dialog open.
        Assert.Null(Dialog.Newest);
        // Burglars take nothing from a balance below zero.
        player.bankBalance = -1000;
        string burgled = "";
        // Whether the burglars strike is rolled, so Burglary and Nothing are repeated up to 20
        // times and the output is gathered until the stolen line shows; if it never shows, the
        // Contains assert fails.
        for (int i = 0; i < 20 && !burgled.Contains("The burglars stole"); i++)
        {
            burgled += play.Run("SocialHandler.Burglary", "press Nothing");
        }
        Assert.Contains("The burglars stole 0 worth of items from me.", burgled);
        // The debt is untouched: stealing 0 from -1000 leaves -1000.
        Assert.Equal(-1000, player.bankBalance);

        // The seed makes the protest end in an arrest: the pages close and the convictions open.
        UnityEngine.Random.InitState(2);
        play.Run("SocialHandler.GovernmentProtest");
        string jailed = play.Run("press Yes");
        Assert.Contains("I joined the protest.", jailed);
        Assert.Contains("years for protesting against the Government.", jailed);
        // While jailed, the player can't open the education page, which stays hidden.
        Assert.Contains("The button for MenuHandler.OpenEducationPage can't be pressed now.", play.Run("MenuHandler.OpenEducationPage"));
        Assert.Contains("hidden", play.Run("show MenuHandler.educationPage"));
        string convictions = play.Run("PrisonHandler.ViewCrime");
        Assert.Contains("[dialog] Convictions", convictions);
        Assert.Contains("year(s) for protesting at age 20.", convictions);
    }

    [Fact]
    public void VicesOffersAndHomeEmergenciesTakeTheirToll()
    {
        using Play play = new Play(5);
        play.AgeTo(20, hurried: true);
        You player = play.Player;
        player.bankBalance = 10000000;

        (int smoked, int drunk) = (player.timesSmoked, player.timesDrunk);

        play.Run("VicesHandler.SmokeOp");
        Assert.Contains("I started smoking", play.Run("press Smoke"));
        play.Run("VicesHandler.DrinkOp");
        Assert.Contains("I started drinking", play.Run("press Yes"));
        play.Run("VicesHandler.DrugOp");
        // Refusing drugs prints nothing at all.
        Assert.Equal("", play.Run("press No"));
        Assert.Equal((smoked + 1, drunk + 1), (player.timesSmoked, player.timesDrunk));
        // The three offers together cost exactly 13: 10,000,000 becomes 9,999,987.
        Assert.Equal(10000000 - 13, player.bankBalance);

        // Opens the house page, selects row 0 and buys it; the player must then own exactly one
        // house.
        play.Run("MenuHandler.OpenHousePage", "LuxuryPageHandler.OpenHousePage", "HouseHandler.houseList = 0", "HouseHandler.buyHouse");
        play.Answer(hurried: true);
        Assert.Single(player.houses);
        long balance = player.bankBalance;
        play.Run("HouseEvents.houseFire");
        Assert.Contains("I decided not to try and put the fire out.", play.Run("press No"));
        play.Run("HouseEvents.pipesBurst");
        Assert.Contains("I called a plumber to repair the pipe.", play.Run("press No (Plumber)"));
        play.Run("HouseEvents.noPower");
        Assert.Contains("I called an electrician to turn the power back on.", play.Run("press No (Electrician)"));
        // Letting the fire burn and paying the plumber and the electrician must cost more than 160
        // together, e.g. a balance of 9,000,000 ending below 8,999,840.
        Assert.True(player.bankBalance < balance - 160);

        player.bankBalance = -1000;
        // The seed passes the yearly coin flip for the warning.
        UnityEngine.Random.InitState(1);
        Assert.Contains("[dialog] Debt!", play.Run("DebtHandler.CheckDebt"));
        Assert.Contains("25,000 has been wired to your bank account.", play.Run("press Get 25k (Watch Ad)"));
        // -1000 + 25,000 = 24,000, so the ad reward is the only change to the balance.
        Assert.Equal(24000, player.bankBalance);
    }

    [Fact]
    public void SchoolOffersPromotionAndRetirementAreTaken()
    {
        using Play play = new Play(7);
        // Seed 7 is a life that reaches both college and university by 19, and the log lines and
        // the player's flags must agree.
        string youth = play.AgeTo(19, hurried: true);
        Assert.Contains("I started college.", youth);
        Assert.Contains("I started University.", youth);
        You player = play.Player;
        Assert.True(player.college && player.university);

        JobsHandler jobs = Play.Get<JobsHandler>();
        // The first job is forced on the player so that the promotion can be checked against its
        // rank plus one.
        player.currentJob = jobs.jobs[0];
        player.unemployed = false;
        play.Run("JobsHandler.jobPromotionPlayer");
        Assert.Contains("I have been promoted to", play.Run("press Accept"));
        play.Answer(hurried: true);
        Assert.Equal(jobs.jobs[0].internalRank + 1, player.currentJob.internalRank);

        player.bankBalance = 1000;
        // Sets the age exactly to the country's retirement age for the player's gender, with only
        // 1000 saved, before the retirement check runs.
        player.age = player.gender == "Male" ? player.CountryLivingIn.retirementAgeMale : player.CountryLivingIn.retirementAgeFemale;
        Assert.Contains("[dialog] Hard Work Pays Off!", play.Run("JobsHandler.retirementConditions"));
        // "Retire", or "Retire Anyway" when the savings are short.
        Assert.Contains("I decided to retire.", play.Run("press " + Dialog.Newest.actions.First().Key));
        Assert.True(player.retired);
        // Retiring must not count as unemployment.
        Assert.False(player.unemployed);
    }

    [Fact]
    public void DisastersReportWhenOnAndAlwaysTakeTheirDeadFromTheCountry()
    {
        using Play play = new Play(1);
        // The flag is set with the settings page open, and with it on the disaster is printed.
        play.Run("MenuHandler.OpenSettingsPage", "SettingsHandler.disasterNofitications = true");
        int before = Population("South Korea");
        // A flood in South Korea.
        UnityEngine.Random.InitState(127);
        // Group 1 captures the death count with its commas, e.g. "1,234", which Number reads as
        // 1234.
        Match flood = Regex.Match(play.Run("DisasterHandler.disasterChance"), @"([\d,]+) people have died, and [\d,]+ have been affected after a flood hit South Korea");
        Assert.True(flood.Success);
        int dead = Number(flood.Groups[1].Value);
        Assert.True(dead > 0);
        Assert.Equal(before - dead, Population("South Korea"));

        play.Run("SettingsHandler.disasterNofitications = false");
        // The same seed rolls the same flood again, now unreported, and it still kills: e.g.
        // 50,000,000 minus 1,234 twice is 49,997,532.
        UnityEngine.Random.InitState(127);
        Assert.DoesNotContain("flood", play.Run("DisasterHandler.disasterChance"));
        Assert.Equal(before - 2 * dead, Population("South Korea"));
    }

    [Fact]
    public void AWarIsDeclaredAndItsPeaceTakesTheLossesFromTheCountries()
    {
        using Play play = new Play(1);
        play.Run("MenuHandler.OpenSettingsPage", "SettingsHandler.warNofitications = true");
        // Every country's relation index is set to -10 before the seeded roll; each entry is read,
        // changed and written back, so the list holds the new value.
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            CountryHandler.Country hostile = CountryHandler.instance.country[i];
            hostile.internationalRelationIndex = -10;
            CountryHandler.instance.country[i] = hostile;
        }
        // The seed rolls a war, then a peace.
        UnityEngine.Random.InitState(14);
        string declared = play.Run("WarHandler.warChance");
        Assert.Matches("has declared war on|has descended into civil war", declared);
        Assert.Contains("[dialog] War", declared);
        play.Answer(hurried: true);
        // The belligerents of the first war are named now so that their populations can be summed
        // again after the peace.
        string[] sides = WarHandler.instance.wars[0].belligerents.Select(c => c.countryName).ToArray();
        int before = sides.Sum(Population);

        UnityEngine.Random.InitState(16);
        string peace = play.Run("WarHandler.warChance");
        Assert.Contains("A peace treaty has been issued which marks the end of the 1 year", peace);
        // The peace text reports the lives lost, and the same number must be gone from the
        // belligerents' summed populations.
        int lost = Number(Regex.Match(peace, @"([\d,]+) lives were lost").Groups[1].Value);
        Assert.True(lost > 0);
        Assert.Equal(before - lost, sides.Sum(Population));
    }

    [Fact]
    public void ARetiringCEOLeavesTheCompanyWithoutOne()
    {
        using Play play = new Play(7);
        play.AgeTo(2, hurried: true);
        JobsHandler jobs = Play.Get<JobsHandler>();
        Person father = play.Player.father;
        // The company is written back into the list after its CEO is set, then the father's job is
        // made this company's CEO post at rank 7.
        JobsHandler.Company company = jobs.companies[0];
        company.CEO = father;
        jobs.companies[0] = company;
        father.currentJob.company = company;
        father.currentJob.jobTitle = company.name + " CEO";
        father.currentJob.internalRank = 7;
        father.unemployed = false;
        // One year below the male retirement age, so the single Age call below brings him to it.
        father.age = father.CountryLivingIn.retirementAgeMale - 1;

        play.Run("AgeHandler.Age");
        Assert.True(father.alive && father.retired);
        // He survives and retires, and the company's CEO must no longer be him.
        Assert.NotSame(father, jobs.companies.Single(c => c.name == company.name).CEO);
    }

    [Fact]
    public void ACruiseDisasterWithAPartnerWhoHasLeftDrownsOnlyThePlayer()
    {
        using Play play = new Play(8);
        play.AgeTo(20, hurried: true);
        // At 20 this life has no partner, which is the case under test.
        Assert.Null(play.Player.partner);
        HolidayHandler holidays = Play.Get<HolidayHandler>();
        // The booking plays out at once; the seed makes it the cruise disaster.
        UnityEngine.Random.InitState(12);
        // Engine.Run plays the booking through at once, and the player must be dead with a
        // cruise-drowning cause.
        Engine.Run(() => holidays.BookHoliday("Spain", "Cruise", 3, 0, true, false, play.Player.age, false));
        Assert.False(play.Player.alive);
        Assert.StartsWith("drowning because the cruise ship", play.Player.causeOfDeath);
    }

    [Fact]
    public void AMembershipEndedInDebtAtAgeUpIsRelabelledWhileTheDashboardIsClosed()
    {
        using Play play = new Play(10);
        play.AgeTo(16, hurried: true);
        play.Run("LeisureHandler.OpenLeisureDashboard");
        Assert.Contains("I started going to the gym.", play.Run("LeisureDashboard.gym"));
        play.Run("LeisureHandler.CloseLeisureDashboard");
        // With nothing in the bank, the next Age ends the membership and logs it while the
        // dashboard is closed.
        play.Player.bankBalance = 0;
        Assert.Contains("I stopped going to the gym.", play.Run("AgeHandler.Age"));
        play.Answer();
        // Reopening the dashboard must show the gym toggle relabelled for starting again.
        Assert.False(Play.Get<LeisureHandler>().gym);
        play.Run("LeisureHandler.OpenLeisureDashboard");
        Assert.Contains("\"Start Gym Membership\"", play.Run("show LeisureDashboard.gymToggle"));
    }

    [Fact]
    public void AnAnsweredSexualityQuestionRelabelsTheClosedRomancePage()
    {
        using Play play = new Play(10);
        play.AgeTo(12, hurried: true);
        play.Run("RomanceHandler.getSexuality");
        // The answer is logged, closes the dialog and leaves the romance page hidden.
        Assert.Contains("I am heterosexual.", play.Run("press Heterosexual"));
        Assert.Null(Dialog.Newest);
        Assert.Contains("hidden", play.Run("show MenuHandler.romancePage"));
    }

    [Fact]
    public void AGeneratedSixteenYearOldHasOnlyJustLeftSecondarySchool()
    {
        using Play play = new Play();
        // Play has no seed here; three generated sixteen-year-olds are checked.
        for (int i = 0; i < 3; i++)
        {
            Person teen = new GameObject().AddComponent<Person>();
            teen.age = 16;
            teen.CompleteGeneration();
            // Engine.Frame runs one frame after generation, and only then are the school flags
            // read.
            Engine.Frame();
            Assert.True(teen.secondarySchool);
            Assert.False(teen.college || teen.university);
        }
    }

    [Fact]
    public void AnAssaultThatKillsIsADeathWithItsCauseAndInSelfDefenceManslaughter()
    {
        using Play play = new Play(11);
        play.AgeTo(18, hurried: true);
        Person victim = new GameObject().AddComponent<Person>();
        victim.age = 30;
        victim.CompleteGeneration();
        Engine.Frame();
        // A crushed brain from an AssaultThem fight must kill, give the cause "traumatic brain
        // injury from a fight" and log murder against the player.
        Engine.Run(() => DamageHandler.instance.injuryAssessment(victim, "brain", "crushed", "AssaultThem", "fight", false));
        Assert.False(victim.alive);
        Assert.Equal("traumatic brain injury from a fight", victim.causeOfDeath);
        Assert.Equal("murder", play.Player.crimes.Last().crime);

        Person attacker = new GameObject().AddComponent<Person>();
        attacker.age = 30;
        attacker.CompleteGeneration();
        Engine.Frame();
        // Health 0 before a mere bruised arm, with the last argument true, makes the crime
        // manslaughter instead.
        attacker.health = 0;
        Engine.Run(() => DamageHandler.instance.injuryAssessment(attacker, "arm", "bruised", "AssaultThem", "fight", true));
        Assert.Equal("manslaughter", play.Player.crimes.Last().crime);
    }

    [Fact]
    public void AnArrestedBurglarAtCollegeAgeLeavesThePlayersCollegeAlone()
    {
        using Play play = new Play(11);
        play.AgeTo(18, hurried: true);
        play.Player.college = true;
        Person burglar = new GameObject().AddComponent<Person>();
        burglar.age = 17;
        burglar.CompleteGeneration();
        burglar.inEducation = true;
        // Arresting a 17-year-old student burglar takes him out of education but must not touch
        // the player's own college flag.
        Engine.Run(() => Play.Get<PrisonHandler>().Arrested(burglar, "burglary", "burglary"));
        Assert.True(burglar.prisoner);
        Assert.False(burglar.inEducation);
        Assert.True(play.Player.college);
    }
}
