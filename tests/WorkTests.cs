/*
 * Tests education, the job market, the player's job, careers, the CEO dashboard, companies and the
 * money pages. List inserts a job at the head of the market, looking up its role, requirements and
 * rank by title, with companies[0] as the employer. Apply builds on List: it makes the player 16
 * and qualified, selects index 0 on the work page, reseeds UnityEngine.Random and applies. Many
 * tests reseed just before a command so that an approval, hire or draw comes out the same each
 * run. Tests edit a copy of a company and store it back at its index.
 */
using System.Linq;
using UIWidgets;
using UnityEngine;
using Xunit;

/// <summary>Education, the job market, the player's job, careers, the company and the money pages.</summary>
public class WorkTests
{
    /// <summary>Lists a job first in the market, as the yearly listing would make it.</summary>
    static void List(JobsHandler jobs, string title, int salary)
    {
        // The role, requirements and rank all come from JobsHandler's lookups by title, and the
        // employer is always companies[0]. Callers can therefore read the company back from that
        // index.
        jobs.jobs.Insert(0, new JobsHandler.Job
        {
            jobTitle = title, company = jobs.companies[0], annualSalary = salary, role = jobs.GetJobRole(title),
            requirements = jobs.GetRoleRequirements(title), internalRank = jobs.getInternalRank(title)
        });
    }

    /// <summary>Applies at 16, qualified, for a listed job on the work page with a roll that passes (72 of 0 to 99).</summary>
    static string Apply(Play play, string title)
    {
        JobsHandler jobs = Play.Get<JobsHandler>();
        List(jobs, title, 20000);
        // The work page takes applications from 16.
        play.Player.age = 16;
        // Adding the title's requirements to the CV rank makes the player qualified whatever rank
        // they started with.
        play.Player._CVRank += jobs.GetRoleRequirements(title);
        play.Run("MenuHandler.OpenWorkPage", "JobsHandler.jobList = 0");
        // Reseeding just before applying makes the roll the same every run.
        Random.InitState(0);
        // Okay closes the hire dialog and the events page is reopened. Callers therefore start
        // away from the work page and can open it freshly to refresh it.
        return play.Run("JobsHandler.ApplyForJob", "press Okay", "MenuHandler.OpenEventsPage");
    }

    [Fact]
    public void QuittingSchoolIsADropoutAndAPartnerArgues()
    {
        using Play play = new Play();
        You player = play.Player;
        player.age = 13;
        player.inEducation = true;
        // A partner with a Normal personality makes quitting also log an argument that names them.
        player.partner = new GameObject("Partner").AddComponent<Person>();
        player.partner.firstName = "Sam";
        player.partnerPersonality = BasePerson.PartnerPersonalityType.Normal;
        // The age-up at 14 in school enables the button on the education page.
        play.AgeTo(14);
        string quit = play.Run("MenuHandler.OpenEducationPage", "EducationHandler.QuitSchool");
        Assert.Contains("I decided to quit school.", quit);
        Assert.Contains("[dialog] Dropout", quit);
        Assert.Contains("Sam and I had an argument because I dropped out of education.", quit);
        // Quitting sets dropout and unemployed and ends education, all in one step.
        Assert.True(player.dropout && player.unemployed && !player.inEducation);
        Assert.Contains("(interactable: False)", play.Run("press Okay", "show EducationHandler.quitSchool"));
        // Once the button is disabled, its method can't be run through a command either.
        Assert.Contains("The button for EducationHandler.QuitSchool can't be pressed now.", play.Run("EducationHandler.QuitSchool"));
    }

    [Fact]
    public void GoingBackToUniversityEnrolsInTheChosenDegreeForThreeYears()
    {
        using Play play = new Play();
        You player = play.Player;
        // With college done at 21, the age-up to 22 makes going back possible.
        player.age = 21;
        player.college = true;
        // The age-up at 22 enables the button on the education page.
        string offer = play.Run("AgeHandler.Age", "MenuHandler.OpenEducationPage", "EducationHandler.GoBackToUniversity");
        Assert.Contains("[dialog] Degree Selector", offer);
        Assert.Contains("[Select] [Cancel]", offer);
        UnityEngine.UI.Dropdown degrees = Play.Get<DegreeSelectorHelper>().degreeList;
        string degree = degrees.options.Last().text;
        // The dialog's lines list the offered degrees, so the dropdown's last option must appear
        // among them.
        Assert.Contains(degree, Play.Get<EducationHandler>().dialogLines);
        string enrolled = play.Run("DegreeSelectorHelper.degreeList = " + degree, "press Select");
        Assert.Contains("I am studying " + degree + ".", enrolled);
        Assert.True(player.university && player.inEducation);
        Assert.Contains("(interactable: False)", play.Run("show EducationHandler.GoBackToUniversityButton"));
        // Enrolled at 22, the course lasts three years: there is no graduation at 24, and it comes
        // at 25.
        Assert.DoesNotContain("I graduated from University", play.AgeTo(24));
        Assert.Contains("I graduated from University with a ", play.AgeTo(25));
        Assert.False(player.inEducation);
    }

    [Fact]
    public void ABrightStudentAtUniversityFromSeventeenGraduatesAtTwenty()
    {
        using Play play = new Play();
        You player = play.Player;
        // Out of college a year early, as a bright player is.
        player.age = 17;
        player.intelligence = 95;
        player.college = true;
        player.ALevelAmount = 3;
        player.ALevelGrade = "A";
        // The college result is appended to the qualifications text by hand, as the setup above
        // only sets the player's fields.
        Play.Get<EducationHandler>().qualList.text += "\n\n3 qualification(s) from Higher Education at A grade.";
        // At 17, with high intelligence and college done, Educate offers University through the
        // Party Time dialog.
        Assert.Contains("[dialog] Party Time", play.Run("MenuHandler.OpenEducationPage", "EducationHandler.Educate"));
        Assert.Contains("I started University.", play.Run("press Yes"));
        player.age = 18;
        string year = play.Run("EducationHandler.Educate");
        Assert.Contains("[dialog] Degree Selector", year);
        // Dialogs that open before the degree selector are answered with their last button until
        // the selector is the newest one.
        while (Dialog.Newest.title != "Degree Selector")
        {
            play.Run("press " + Dialog.Newest.actions.Last().Key);
        }
        string degree = Play.Get<DegreeSelectorHelper>().degreeList.options.Last().text;
        Assert.Contains("I am studying " + degree + ".", play.Run("DegreeSelectorHelper.degreeList = " + degree, "press Select"));
        // Starting University at 17 and lasting three years, the degree ends at 20.
        Assert.Contains("I graduated from University with a ", play.AgeTo(20));
        Assert.False(player.inEducation);
    }

    [Fact]
    public void CollegeAndUniversityOffersActOnTheirButtons()
    {
        using Play play = new Play();
        You player = play.Player;
        player.age = 16;
        player.GCSEAmount = 5;
        // Five B-grade results at 16 are what this test gives for the college offer.
        player.GCSEGrade = "B";
        // The offer relabels the dropout button, which the education page shows.
        Assert.Contains("[dialog] Going Away To College", play.Run("MenuHandler.OpenEducationPage", "EducationHandler.Educate"));
        Assert.Contains("I started college.", play.Run("press Yes"));
        Assert.Contains("\"Dropout (College)\"", play.Run("show EducationHandler.quitSchool"));
        Assert.True(player.college && player.inEducation);

        player.age = 18;
        player.intelligence = 50;
        // Happiness starts at 0 so that the graduation bonus can be counted exactly, and with
        // intelligence 50 the grade is C.
        player.happiness = 0;
        string graduated = play.Run("EducationHandler.Educate");
        Assert.Contains("I graduated from Higher Education with " + player.ALevelAmount + " qualification(s) at grade C.", graduated);
        // Three happiness for each college qualification, not for the school ones (5 here).
        Assert.Equal(player.ALevelAmount * 3, player.happiness);
        Assert.Contains("[dialog] Party Time", graduated);
        Assert.Contains("I decided not to go to University.", play.Run("press No"));
        Assert.False(player.university);
    }

    [Fact]
    public void TheJobMarketListsChecksAndHires()
    {
        using Play play = new Play();
        // At 18 the player can apply. The three listings end up as the cashier, the transporter
        // and the programmer at indices 0 to 2, because each insert goes first.
        play.AgeTo(18);
        JobsHandler jobs = Play.Get<JobsHandler>();
        List(jobs, "Senior Software Programmer", 45000);
        List(jobs, "Lead Logistics Transporter", 25000);
        List(jobs, "Junior Retail Cashier", 11500);
        play.Run("MenuHandler.OpenWorkPage");
        // The part before the first ': ' is dropped. Salaries show in whole thousands, so 11500
        // reads as 11k.
        Assert.StartsWith("0: Junior Retail Cashier (11k) | 1: Lead Logistics Transporter (25k) | 2: Senior Software Programmer (45k) | 3: ", play.Run("show JobPageHandler.jobList").Split(": ", 2)[1]);
        // With no job selected yet, applying only says Try Again.
        Assert.Contains("[dialog] Try Again", play.Run("JobsHandler.ApplyForJob", "press Okay"));

        play.Run("JobsHandler.jobList = 2");
        // A cross on the qualifications icon marks a job whose requirements the player does not
        // meet.
        Assert.Same(jobs.cross, jobs.qual.sprite);
        Assert.Contains("This job requires a Computer degree.", play.Run("JobsHandler.viewJobDetails", "press Okay"));
        Random.InitState(0);
        // Reseeding fixes the draw, so the refusal for the programmer job is the same every run.
        Assert.Contains("[dialog] Bad News", play.Run("JobsHandler.ApplyForJob", "press Okay"));

        play.Run("JobsHandler.jobList = 1");
        // The transporter job is refused with the No License dialog.
        Assert.Contains("[dialog] No License", play.Run("JobsHandler.ApplyForJob", "press Okay"));

        play.Run("JobsHandler.jobList = 0");
        Assert.Same(jobs.tick, jobs.qual.sprite);
        Assert.Contains("This job requires no qualifications or experience.", play.Run("JobsHandler.viewJobDetails", "press Okay"));
        string company = jobs.companies[0].name;
        Assert.Contains("[dialog] " + company, play.Run("JobsHandler.viewCompanyDetailsMarket"));
        // The details dialog shows the company value with thousands separators, as N0 formats it.
        Assert.Contains("Company Value: " + jobs.companies[0].value.ToString("N0"), play.Run("show CurrentCompanyDetails.valueText", "press Close"));
        Random.InitState(0);
        // With seed 0 the cashier application is accepted.
        string hired = play.Run("JobsHandler.ApplyForJob");
        Assert.Contains("[dialog] Nice One", hired);
        Assert.Contains("I started my new job as a Junior Retail Cashier at " + company + ".", hired);
        Assert.False(play.Player.unemployed);
        // The listing is gone and with it the selection.
        Assert.DoesNotContain("Junior Retail Cashier (11k)", play.Run("press Okay", "show JobPageHandler.jobList"));
        // The hired listing has been removed, so a second application has nothing selected.
        Assert.Contains("[dialog] Try Again", play.Run("JobsHandler.ApplyForJob"));
    }

    [Fact]
    public void ThePlayersJobShowsAsksForARaiseAndIsQuit()
    {
        using Play play = new Play();
        // Without a job the page's job buttons stay disabled.
        play.AgeTo(2);
        play.Run("MenuHandler.OpenWorkPage");
        // Each disabled button's method is refused with the same message.
        foreach (string button in new[] { "JobsHandler.retireButtonFunction", "JobsHandler.QuitJobButton", "JobsHandler.viewCompanyDetails" })
        {
            Assert.Contains("The button for " + button + " can't be pressed now.", play.Run(button));
        }
        play.Run("MenuHandler.OpenEventsPage");
        Apply(play, "Junior Retail Cashier");
        // Apply hires at companies[0], so that company's CEO is the one shown later.
        string company = play.Player.currentJob.company.name;
        play.Run("MenuHandler.OpenWorkPage");
        Assert.Contains("Junior Retail Cashier", play.Run("show CurrentJobHandler.jobTitle"));
        Assert.Contains(company, play.Run("show CurrentJobHandler.companyName"));
        Assert.Contains("(interactable: True)", play.Run("show CurrentJobHandler.askForRaiseButton"));
        Assert.Contains("[dialog] Work Raise", play.Run("JobsHandler.AskForRaise", "press Okay"));
        // After asking once, the raise button is disabled.
        Assert.Contains("(interactable: False)", play.Run("show CurrentJobHandler.askForRaiseButton"));
        Assert.Contains("[dialog] " + company, play.Run("JobsHandler.viewCompanyDetails"));
        Assert.Contains("CEO: " + Play.Get<JobsHandler>().companies[0].CEO.fullName, play.Run("show CurrentCompanyDetails.CEOText", "press Close"));

        Assert.Contains("[dialog] Quit Job", play.Run("JobsHandler.QuitJobButton"));
        Assert.Contains("I left my job working as a Junior Retail Cashier.", play.Run("press Yes"));
        Assert.True(play.Player.unemployed);
        // After quitting, the quit button is disabled once the dialog closes.
        Assert.Contains("(interactable: False)", play.Run("press Okay", "show CurrentJobHandler.quitJobButton"));
    }

    [Fact]
    public void TheJobButtonsFollowWhetherThePlayerWorksWhenThePageOpens()
    {
        using Play play = new Play();
        Apply(play, "Junior Retail Cashier");
        You player = play.Player;
        // A detained burglar with a job is fired; the player's job stays, and so do its buttons.
        Person burglar = new GameObject().AddComponent<Person>();
        burglar.age = 30;
        burglar.CompleteGeneration();
        burglar.unemployed = false;
        // Engine.Run executes the arrest inside the game's update, as the game itself would.
        Engine.Run(() => Play.Get<PrisonHandler>().Arrested(burglar, "burglary", "burglary"));
        string working = play.Run("MenuHandler.OpenWorkPage", "show CurrentJobHandler.quitJobButton", "show CurrentJobHandler.ViewCompanyButton");
        Assert.DoesNotContain("(interactable: False)", working);

        // A CEO forced out by their health has no job: the page offers none of its buttons.
        player.currentJob.internalRank = 7;
        Engine.Run(() => Play.Get<JobsHandler>().CEOHealthResign(player));
        // Reopening the work page after the resignation refreshes the buttons, which must then all
        // be disabled.
        string jobless = play.Run("MenuHandler.OpenEventsPage", "MenuHandler.OpenWorkPage", "show CurrentJobHandler.quitJobButton", "show CurrentJobHandler.ViewCompanyButton");
        Assert.DoesNotContain("(interactable: True)", jobless);
    }

    [Fact]
    public void ASmallCompanyGrowsByAThirdOnceAYear()
    {
        using Play play = new Play();
        JobsHandler jobs = Play.Get<JobsHandler>();
        JobsHandler.Company company = jobs.companies[0];
        // Thirty employees grow by a third to 40 on one age-up.
        company.amountOfEmployees = 30;
        // The edited copy only counts once it is stored back at its index.
        jobs.companies[0] = company;
        play.Run("AgeHandler.Age");
        Assert.Equal(40, jobs.companies[0].amountOfEmployees);
    }

    [Fact]
    public void ACompanyThatLostItsCEOAppointsANewOne()
    {
        using Play play = new Play();
        Apply(play, "Junior Retail Cashier");
        JobsHandler jobs = Play.Get<JobsHandler>();
        JobsHandler.Company company = jobs.companies[0];
        // With no CEO, one of the age-ups up to 21 appoints a new one and logs it.
        company.CEO = null;
        jobs.companies[0] = company;
        Assert.Contains(", has become CEO of " + company.name + ".", play.AgeTo(21));
        play.Run("MenuHandler.OpenWorkPage", "JobsHandler.viewCompanyDetails");
        Assert.Contains("CEO: " + jobs.companies[0].CEO.fullName, play.Run("show CurrentCompanyDetails.CEOText"));
    }

    [Fact]
    public void APromotionOfferNamesTheTitleItGivesAndHistoryListsItFirst()
    {
        using Play play = new Play();
        // A Junior Sales Team Manager starts at internal rank 2.
        Apply(play, "Junior Sales Team Manager");
        You player = play.Player;
        Assert.Contains("[Accept] [Decline]", play.Run("JobsHandler.jobPromotionPlayer"));
        play.Run("press Decline");
        // Declining the offer leaves the rank at 2.
        Assert.Equal(2, player.currentJob.internalRank);

        // The offer text is kept and checked after accepting, when the new title is known, to see
        // that it named the same title.
        string offer = play.Run("JobsHandler.jobPromotionPlayer");
        string promoted = play.Run("press Accept");
        Assert.Equal(3, player.currentJob.internalRank);
        Assert.Contains("I have been promoted to " + player.currentJob.jobTitle + ",", promoted);
        Assert.Contains("Your new job role will be " + player.currentJob.jobTitle + ".", offer);

        play.Run("press Okay", "MenuHandler.OpenWorkPage", "JobHistoryPage.UpdateJobHistory");
        // The history list puts the current job first, in bold.
        Assert.StartsWith("0: <b>" + player.currentJob.jobTitle + "</b>", play.Run("show JobHistoryPage.jobHistory").Split(": ", 2)[1]);
    }

    [Fact]
    public void RetirementIsOfferedAtItsAgeAndTakenByTheButton()
    {
        using Play play = new Play();
        Apply(play, "Junior Retail Cashier");
        You player = play.Player;
        // The age is set to the country's retirement age for the player's gender, which is when
        // the conditions check makes its offer.
        player.age = player.gender == "Male" ? player.CountryLivingIn.retirementAgeMale : player.CountryLivingIn.retirementAgeFemale;
        player.bankBalance = 100000;
        // With these savings and outgoings, the offer must say the money lasts until the player is
        // 8 years older.
        player.monthlyOutgoings = 1000;
        string offer = play.Run("JobsHandler.retirementConditions");
        Assert.Contains("[dialog] Hard Work Pays Off!", offer);
        Assert.Contains("until you're " + (player.age + 8) + " years old.", offer);
        Assert.Contains("I decided not to retire.", play.Run("press Keep Working"));
        Assert.False(player.retired);

        // At 66 the work page's retirement button is enabled.
        player.age = 66;
        play.Run("MenuHandler.OpenWorkPage");
        Assert.Contains("(interactable: True)", play.Run("show CurrentJobHandler.retirementButton"));
        Assert.Contains("I decided to retire.", play.Run("JobsHandler.retireButtonFunction", "press Okay"));
        // Retiring does not mark the player unemployed.
        Assert.True(player.retired && !player.unemployed);
        Assert.Contains("(interactable: False)", play.Run("show CurrentJobHandler.retirementButton"));
        // After the page is reopened, the no-job text reports the retirement.
        Assert.Contains("You have retired", play.Run("MenuHandler.OpenEventsPage", "MenuHandler.OpenWorkPage", "show CurrentJobHandler.noJobText"));
    }

    [Fact]
    public void CareersOpenTheirDashboardsOrSayWhyNot()
    {
        using Play play = new Play();
        play.Player.age = 11;
        play.Run("MenuHandler.OpenWorkPage");
        // At 11 the open button stays disabled until a career is picked.
        Assert.Contains("(interactable: False)", play.Run("show CareerPage.openDashboard"));
        play.Run("CareerHandler.careerList = Music");
        Assert.Contains("(interactable: True)", play.Run("show CareerPage.openDashboard"));
        // Music is refused under 12, and CEO is refused without a CEO job. Artist opens even at
        // 11.
        Assert.Contains("You have to be 12 or older to access this career.", play.Run("CareerHandler.OpenDashboard", "press Okay"));
        Assert.Contains("You have to be CEO of a company to access this career.", play.Run("CareerHandler.careerList = CEO", "CareerHandler.OpenDashboard", "press Okay"));
        Assert.Contains("shown", play.Run("CareerHandler.careerList = Artist", "CareerHandler.OpenDashboard", "show CareerHandler.ArtistCareerDashboard"));
        Assert.Contains("hidden", play.Run("CareerHandler.CloseArtistDashboard", "show CareerHandler.ArtistCareerDashboard"));

        play.Player.age = 12;
        Assert.Contains("shown", play.Run("CareerHandler.careerList = Music", "CareerHandler.OpenDashboard", "show CareerHandler.MusicCareerDashboard"));
        Assert.Contains("hidden", play.Run("CareerHandler.CloseMusicDashboard", "show CareerHandler.MusicCareerDashboard"));
        play.Player.prisoner = true;
        // Prison refuses every career, even at an age that would otherwise be allowed.
        Assert.Contains("You can't access this career when in prison.", play.Run("CareerHandler.OpenDashboard"));
    }

    [Fact]
    public void TheCEODashboardChangesTheCompanyAndSellsIt()
    {
        using Play play = new Play();
        JobsHandler jobs = Play.Get<JobsHandler>();
        You player = play.Player;
        // Picks a private company whose name is not part of any other company's name, so text
        // matches on its name find only this one.
        int index = jobs.companies.FindIndex(c => !c.publicIPO && jobs.companies.Count(d => d.name.Contains(c.name)) == 1);
        JobsHandler.Company company = jobs.companies[index];
        // Internal rank 7 makes the job a CEO job, which the CEO career requires.
        player.currentJob = new JobsHandler.Job { jobTitle = company.name + " CEO", company = company, annualSalary = 150000, internalRank = 7 };
        player.unemployed = false;
        play.Run("MenuHandler.OpenWorkPage", "CareerHandler.careerList = CEO", "CareerHandler.OpenDashboard");
        Assert.Contains(company.name, play.Run("show CEODashboardController.companyNameText"));
        // A private company can go public but can't split its stock.
        Assert.Contains("(interactable: True)", play.Run("show CEODashboardController.IPOButton"));
        Assert.Contains("(interactable: False)", play.Run("show CEODashboardController.stockSplit"));

        string hired = play.Run("JobsHandler.CEO_RecruitmentDrive", "press Okay");
        // The drive hires a tenth of the staff, using integer division. For example, 250 employees
        // gain 25.
        Assert.Contains("We hired " + (company.amountOfEmployees / 10) + " staff.", hired);
        // company holds the employee count from before the drive, so the expected total is that
        // count plus a tenth of it.
        Assert.Contains((company.amountOfEmployees + company.amountOfEmployees / 10).ToString("N0"), play.Run("show CEODashboardController.amountOfEmployeesText"));
        Assert.Contains("(interactable: False)", play.Run("show CEODashboardController.RecruitmentDrive"));

        // Seed 0 refuses the listing and seed 1 approves it, so both outcomes are checked.
        Random.InitState(0);
        Assert.Contains("[dialog] Not Approved", play.Run("JobsHandler.CEOGoPublic", "press Okay"));
        Random.InitState(1);
        Assert.Contains(company.name + " has gone public with the stock ticker ", play.Run("JobsHandler.CEOGoPublic", "press Okay"));
        Assert.True(jobs.companies[index].publicIPO);
        Assert.Contains("(interactable: False)", play.Run("show CEODashboardController.IPOButton"));

        int shares = jobs.companies[index].sharesOutstanding;
        play.Run("JobsHandler.StockSplitDialog");
        Random.InitState(1);
        // Approval doubles the shares, and the 1-for-10 reverse split then divides by ten with
        // integer division. For example, 1,000 shares become 2,000 and then 200.
        Assert.Contains("The board of directors approved a 2-for-1 stock split.", play.Run("press 2-for-1", "press Okay"));
        Assert.Equal(shares * 2, jobs.companies[index].sharesOutstanding);
        Random.InitState(1);
        Assert.Contains("approved a 1-for-10 reverse stock split.", play.Run("JobsHandler.ReverseSplit", "press Okay"));
        Assert.Equal(shares * 2 / 10, jobs.companies[index].sharesOutstanding);

        long value = jobs.companies[index].value;
        Assert.Contains("Do you want to sell your company for " + value.ToString("N0") + "?", play.Run("JobsHandler.SellCompanyDialog"));
        // Keeping the whole profit pays the company value into the balance, ends the job and hides
        // the dashboard.
        Assert.Contains("I kept all of the profit and made " + value.ToString("N0") + ".", play.Run("press Keep Profit"));
        Assert.Equal(value, player.bankBalance);
        Assert.True(player.unemployed);
        Assert.Contains("hidden", play.Run("show CareerHandler.CEOCareerDashboard"));
    }

    [Fact]
    public void NoTwoCompaniesShareANameOrACEO()
    {
        using Play play = new Play(1); // draws "Summit Labs" twice
        string[] names = Play.Get<JobsHandler>().companies.Select(c => c.name).ToArray();
        Assert.Equal(names.Distinct(), names);
        Assert.Equal(names.Length, Object.FindObjectsOfType<Person>().Count(p => p.currentJob.internalRank == 7));
    }

    [Fact]
    public void MoneyPagesRefreshWhenOpened()
    {
        using Play play = new Play();
        You player = play.Player;
        player.bankBalance = 12345;
        player.currentJob.annualSalary = 30000;
        player.happiness = 150;
        // Happiness is set above its range, and opening the personal page clamps it to 100.
        play.Run("MenuHandler.OpenPesonalPage");
        Assert.Contains("\"12,345\"", play.Run("show FinanceHandler.bankBalance"));
        Assert.Contains("\"30,000\"", play.Run("show FinanceHandler.yourSal"));
        // Net worth is refreshed on opening: the balance and the salary.
        Assert.Contains("\"42,345\"", play.Run("show FinanceHandler.netWorth"));
        Assert.Contains(": 100", play.Run("show StatsPageHandler.happinessProgress"));
        Assert.Equal(100, player.happiness);
    }

    [Fact]
    public void ALotteryTicketCostsOneAndDrawsOrCannotBeAfforded()
    {
        using Play play = new Play();
        You player = play.Player;
        // Each age-up from 18 enables the button on the personal page for one ticket.
        player.age = 17;
        // After ageing to 18, the lottery button on the personal page allows one ticket.
        play.AgeTo(18);
        play.Run("MenuHandler.OpenPesonalPage");
        player.bankBalance = 10;
        // Seed 35 draws the jackpot, and seed 0 below draws a loss.
        Random.InitState(35);
        Assert.Contains("[dialog] Jackpot!", play.Run("LotteryHandler.BuyLotteryTicket", "press Okay"));
        Assert.True(player.bankBalance > 250000);
        // After one ticket the button stays disabled until the next age-up.
        Assert.Contains("(interactable: False)", play.Run("show AgeHandler.lotteryButton"));
        play.AgeTo(19);
        player.bankBalance = 10;
        Random.InitState(0);
        Assert.Contains("[dialog] Bad Luck", play.Run("LotteryHandler.BuyLotteryTicket", "press Okay"));
        // Losing costs only the ticket price of 1, so the balance goes from 10 to 9.
        Assert.Equal(9, player.bankBalance);
        play.AgeTo(20);
        player.bankBalance = 0;
        // With a balance of 0 the ticket is refused with its price.
        Assert.Contains("You can't afford to do this as it costs: 1.", play.Run("LotteryHandler.BuyLotteryTicket"));
    }
}
