/*
 * Plays the personal page's choices through the Play harness and checks the text each returns,
 * along with the fields of the player and the people around them. Country, AtWar and Someone build
 * fixtures directly on the game's singletons: a country looked up by name, an ongoing war added to
 * WarHandler's list, and a generated Person of a set age. Where a random branch must go one way, a
 * test reseeds Unity's Random directly. Otherwise it calls LuxuryTests.SeedFor with a predicate
 * that replays the draws the branch makes. Tests set player fields such as age, bank balance or
 * country directly rather than reaching them through play.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The personal page's choices: leisure, social media, looks, holidays, health, crime, migration and self-harm.</summary>
public class PersonalTests
{
    static CountryHandler.Country Country(string name)
    {
        // First throws when no country has exactly that name, so a misspelt name fails the test at
        // once.
        return CountryHandler.instance.country.First(c => c.countryName == name);
    }

    static void AtWar(string country)
    {
        // The war is ongoing and has this country as its only belligerent; the holiday and
        // migration dialogs show their war warning for it.
        WarHandler.War war = new WarHandler.War { status = WarHandler.War.warStatus.Ongoing };
        war.belligerents.Add(Country(country));
        WarHandler.instance.wars.Add(war);
    }

    static Person Someone(int age)
    {
        // The Person lives on a new GameObject, and CompleteGeneration is called after the age is
        // set, so generation sees the chosen age.
        Person person = new GameObject().AddComponent<Person>();
        person.age = age;
        person.CompleteGeneration();
        return person;
    }

    [Fact]
    public void LeisureActivitiesStartAndStopAndTheAgeUpAddsBoostsAndMembershipCosts()
    {
        using Play play = new Play();
        play.AgeTo(12);
        play.Player.bankBalance = 1000000;
        play.Run("LeisureHandler.OpenLeisureDashboard");
        // At 12 the gym cannot be pressed. Each other activity toggles, and each press flips its
        // label between Start and Stop.
        Assert.Contains("The button for LeisureDashboard.gym can't be pressed now.", play.Run("LeisureDashboard.gym"));
        Assert.Contains("I started speaking in public.", play.Run("LeisureDashboard.PublicSpeaking"));
        Assert.Contains("\"Stop Public Speaking\"", play.Run("show LeisureDashboard.publicSpeakingToggle"));
        Assert.Contains("I stopped speaking in public.", play.Run("LeisureDashboard.PublicSpeaking"));
        Assert.Contains("\"Start Public Speaking\"", play.Run("show LeisureDashboard.publicSpeakingToggle"));
        Assert.Contains("I started studying in my free time.", play.Run("LeisureDashboard.Studying"));
        Assert.Contains("I started going to art classes.", play.Run("LeisureDashboard.artClass"));
        Assert.Contains("I started having music lessons.", play.Run("LeisureDashboard.musicLessons"));
        play.Run("LeisureHandler.CloseLeisureDashboard");
        Assert.Contains("hidden", play.Run("show LeisureHandler.LeisureDashboard"));

        // At 16 the gym can be joined, and its toggle then offers to stop the membership.
        play.AgeTo(16);
        play.Run("LeisureHandler.OpenLeisureDashboard");
        Assert.Contains("I started going to the gym.", play.Run("LeisureDashboard.gym"));
        Assert.Contains("\"Stop Gym Membership\"", play.Run("show LeisureDashboard.gymToggle"));
        play.Run("LeisureHandler.CloseLeisureDashboard");
        // Both skills are read before the age-up so the lesson gains can be measured.
        int artistic = play.Player.artistic, musical = play.Player.musical;
        // Someone with no job, partner, child or house pays nothing: the memberships are the player's.
        Person neighbour = Someone(30);
        Engine.Frame();
        neighbour.unemployed = true;
        play.AgeTo(17);
        // One age-up with art classes and music lessons raises each of the two skills by 1 to 4.
        Assert.InRange(play.Player.artistic - artistic, 1, 4);
        Assert.InRange(play.Player.musical - musical, 1, 4);
        // The player's outgoings are the sum of the three membership costs running at that age-up.
        Assert.Equal(60 + 100 + 80, play.Player.monthlyOutgoings);
        Assert.Equal(0, neighbour.monthlyOutgoings);
    }

    [Fact]
    public void TransitionChangesTheGenderAndCuresDysphoriaOnce()
    {
        using Play play = new Play();
        // Age is set directly to 18 instead of being played up to it.
        play.Player.age = 18;
        string other = play.Player.gender == "Male" ? "Female" : "Male";
        play.Run("MenuHandler.OpenPesonalPage");
        // Without dysphoria the button is disabled. The page is left and reopened after dysphoria
        // is added so the button state is read again.
        Assert.Contains("(interactable: False)", play.Run("show StatsPageHandler.transitionButton"));
        play.Player.illnesses.Add(IllnessHandler.instance.special.First(i => i.name == "gender dysphoria"));
        play.Run("MenuHandler.OpenEventsPage", "MenuHandler.OpenPesonalPage");
        Assert.Contains("(interactable: True)", play.Run("show StatsPageHandler.transitionButton"));

        // One Transition call shows the Harsh dialog, logs the change and the cure, and swaps the
        // icon to the new gender's sprite.
        string said = play.Run("LeisureHandler.Transition");
        Assert.Contains("[dialog] Harsh\nYou transitioned to a " + other.ToLower() + ".", said);
        Assert.Contains("I transitioned to a " + other.ToLower() + ".", said);
        Assert.Contains("I no longer have gender dysphoria.", said);
        Assert.Equal(other, play.Player.gender);
        Assert.Same(other == "Male" ? play.Player.maleIcon : play.Player.femaleIcon, play.Player.personalIcon.sprite);
        Assert.DoesNotContain(play.Player.illnesses, i => i.name == "gender dysphoria");
        // With dysphoria gone the button is disabled again, so transitioning happens once.
        Assert.Contains("(interactable: False)", play.Run("show StatsPageHandler.transitionButton"));
    }

    [Fact]
    public void JoiningSocialMediaShowsTheCountersAndAMillionFollowersMakeYouFamous()
    {
        using Play play = new Play();
        play.AgeTo(12);
        // The United Kingdom is set so joining is allowed, in contrast to the ban checked for
        // China at the end.
        play.Player.CountryLivingIn = Country("United Kingdom");
        play.Run("SocialMediaHandler.OpenSocialDashboard");
        SocialMediaDashboard dashboard = Play.Get<SocialMediaDashboard>();
        Assert.Contains("\"Join Social Media\"", play.Run("show SocialMediaDashboard.socialMediaJoinToggle"));
        // The followers counter stays hidden until the player joins.
        Assert.False(dashboard.socialFollowers.gameObject.activeSelf);
        Assert.Contains("I joined social media.", play.Run("SocialMediaDashboard.SocialMediaJoin"));
        Assert.Contains("\"Leave Social Media\"", play.Run("show SocialMediaDashboard.socialMediaJoinToggle"));
        Assert.True(dashboard.socialFollowers.gameObject.activeSelf);
        play.Run("SocialMediaHandler.CloseSocialDashboard");

        // A million followers at the age-up makes the player famous. The count also moves that
        // same year, so it is no longer exactly 1,000,000.
        play.Player.socialMediaFollowers = 1000000;
        Assert.Contains("I've become famous for having over a million followers on social media.", play.AgeTo(13));
        Assert.True(play.Player.famous);
        Assert.NotEqual(1000000, play.Player.socialMediaFollowers);

        play.Run("SocialMediaHandler.OpenSocialDashboard");
        Assert.Contains("I left social media.", play.Run("SocialMediaDashboard.SocialMediaJoin"));
        Assert.False(play.Player.onSocialMedia);
        // Leaving sets onSocialMedia false and hides the dashboard's drunkPictures.
        Assert.False(dashboard.drunkPictures.gameObject.activeSelf);

        play.Player.CountryLivingIn = Country("China");
        // The dashboard is closed and reopened so the toggle reflects the new country.
        play.Run("SocialMediaHandler.CloseSocialDashboard", "SocialMediaHandler.OpenSocialDashboard");
        Assert.Contains("\"Social Media is banned\" (interactable: False)", play.Run("show SocialMediaDashboard.socialMediaJoinToggle"));
    }

    [Fact]
    public void ClubbingPaysForDrinksAndFromFiftyFiveTheBouncersMayRefuse()
    {
        using Play play = new Play(0);
        play.AgeTo(18);
        play.Run("RomanceHandler.getSexuality", "press Heterosexual");
        play.Player.bankBalance = 1000;
        string nights = "";
        // Six nights with seed 0 each cost between 20 and 99, so 1,000 ends between 406 and 880.
        // The draws include the Shout Back and Free Money dialogs.
        for (int i = 0; i < 6; i++)
        {
            // Answer dismisses any dialog the night opens, and its text is kept with the night's.
            string night = play.Run("SocialHandler.ClubbingButton") + play.Answer();
            Assert.Contains("I went clubbing.", night);
            nights += night;
        }
        Assert.InRange(play.Player.bankBalance, 1000 - 6 * 99, 1000 - 6 * 20);
        Assert.Contains("[dialog] Shout Back", nights);
        Assert.Contains("[dialog] Free Money", nights);

        // At 55 the bouncers may refuse. Up to ten tries are made, stopping at the first refusal,
        // and a refused try logs no night out.
        play.Player.age = 55;
        string door = "";
        for (int i = 0; i < 10 && !door.Contains("too old"); i++)
        {
            door = play.Run("SocialHandler.ClubbingButton") + play.Answer();
        }
        Assert.Contains("[dialog] Clubber\nThe bouncers didn't let you in the club because you are too old.", door);
        Assert.DoesNotContain("I went clubbing.", door);
    }

    [Fact]
    public void CosmeticSurgeryChangesLooksForItsPriceOrCannotBeAfforded()
    {
        using Play play = new Play();
        play.AgeTo(18);
        play.Player.bankBalance = 3000;
        int appearance = play.Player.appearance, fitness = play.Player.fitness;
        play.Run("CosmeticHandler.OpenCosmeticDashboard");
        string tuck = play.Run("CosmeticSurgeryDashboard.CosmeticProcedure Tummy Tuck", "press Okay");
        Assert.Contains("[dialog] Under The Knife\nYou had a tummy tuck.", tuck);
        Assert.Contains("The procedure went well.", tuck);
        // The tummy tuck costs 2,590, leaving 410 of 3,000; appearance rises by 2 to 4 and fitness
        // by 2 to 3.
        Assert.Equal(3000 - 2590, play.Player.bankBalance);
        Assert.InRange(play.Player.appearance - appearance, 2, 4);
        Assert.InRange(play.Player.fitness - fitness, 2, 3);

        // The face lift costs 2,150, more than the 410 left, so the $$ :( dialog shows and the
        // balance stays put.
        string lift = play.Run("CosmeticSurgeryDashboard.CosmeticProcedure Face Lift");
        Assert.Contains("[dialog] $$ :(\nYou can't afford to do this as it costs: 2,150.", lift);
        Assert.Equal(3000 - 2590, play.Player.bankBalance);
    }

    [Fact]
    public void AHolidayIsPricedBookedAndTakenInItsYear()
    {
        using Play play = new Play(2);
        play.AgeTo(10);
        // At 10 the booking button cannot be pressed.
        Assert.Contains("The button for HolidayHandler.BookHolidayDialog can't be pressed now.", play.Run("HolidayHandler.BookHolidayDialog"));
        play.AgeTo(18);
        play.Player.bankBalance = 1000;
        // A partner is set so the partner invite can be ticked.
        play.Player.partner = Someone(20);
        Assert.Contains("[dialog] Getaway", play.Run("HolidayHandler.BookHolidayDialog"));
        HolidayBooker booker = Play.Get<HolidayBooker>();
        string place = booker.holidaySelector.options.Last().text;
        // Only the last destination is put at war, so choosing the first hides the warning and
        // choosing the war-torn one shows it.
        AtWar(place);
        Assert.Contains("hidden", play.Run("HolidayBooker.holidaySelector = " + booker.holidaySelector.options.First().text, "show HolidayBooker.warWarning"));
        Assert.Contains("\"This country is at war.\"", play.Run("HolidayBooker.holidaySelector = " + place, "show HolidayBooker.warWarning"));
        // The children toggle is hidden because the player has no children.
        Assert.False(booker.InviteChildrenToggle.gameObject.activeSelf);

        // Cruise travel shows the duration spinner, and two cruise days cost 376.
        play.Run("HolidayBooker.classOfTravelSelector = Cruise", "HolidayBooker.daysForCruiseSpin = 2");
        Assert.True(booker.durationSpinner.activeSelf);
        Assert.Contains("\"Holiday Cost: 376\"", play.Run("show HolidayBooker.holidayCost"));
        // Business class, a 3-star hotel, one year ahead and the partner invited cost 1,461. That
        // is more than the 1,000 held, so booking is refused.
        play.Run("HolidayBooker.classOfTravelSelector = Business", "HolidayBooker.hotelRatingSpin = 3", "HolidayBooker.YearToGoSpin = 1", "HolidayBooker.InvitePartnerToggle = true");
        Assert.False(booker.durationSpinner.activeSelf);
        Assert.Contains("\"Holiday Cost: 1,461\"", play.Run("show HolidayBooker.holidayCost"));
        Assert.Contains("[dialog] $$ :(\nYou can't afford to do this as it costs: 1,461.", play.Run("press Book Holiday"));
        play.Run("press Okay");

        play.Player.bankBalance = 2000;
        play.Run("HolidayHandler.BookHolidayDialog", "HolidayBooker.holidaySelector = " + place, "HolidayBooker.classOfTravelSelector = Business",
            "HolidayBooker.hotelRatingSpin = 3", "HolidayBooker.YearToGoSpin = 1", "HolidayBooker.InvitePartnerToggle = true");
        string booked = play.Run("press Book Holiday");
        Assert.Contains("I booked a holiday to " + place + ".\n\nMy partner is coming with me.", booked);
        // With 2,000 the same booking goes through and leaves 539. The booker is destroyed, and
        // the next age-up takes the holiday and marks it been.
        Assert.Equal(2000 - 1461, play.Player.bankBalance);
        Assert.Empty(Object.FindObjectsOfType<HolidayBooker>());
        Assert.Matches("I had (a fantastic|an okay) holiday in " + place + ".", play.Run("AgeHandler.Age"));
        Assert.True(play.Player.holidays.Single().been);
    }

    [Fact]
    public void TheClinicAndHospitalCureWhatTheyCanAndTakeWhatItCost()
    {
        using Play play = new Play();
        play.Player.age = 20;
        play.Player.gender = "Female";
        play.Player.pregnant = true;
        // In the United Kingdom the abortion is free and ends the pregnancy.
        play.Player.CountryLivingIn = Country("United Kingdom");
        string abortion = play.Run("IllnessHandler.VisitClinic", "press Abortion", "press Okay");
        Assert.Contains("I went to the clinic.\n\nI had an abortion.", abortion);
        Assert.Contains("You didn't have to pay as your country has free healthcare.", abortion);
        Assert.False(play.Player.pregnant);

        // In the United States the STD check charges 100 for chlamydia, taking 5,000 to 4,900. A
        // second check finds nothing, and Leave logs no visit.
        play.Player.CountryLivingIn = Country("United States");
        play.Player.bankBalance = 5000;
        play.Player.illnesses.Add(IllnessHandler.instance.STDs.First(i => i.name == "chlamydia"));
        string clinic = play.Run("IllnessHandler.VisitClinic", "press STD Check") + play.Answer();
        Assert.Contains("I had to pay 100 to cure my chlamydia.", clinic);
        Assert.Contains("The clinic cured your chlamydia.", clinic);
        Assert.Equal(4900, play.Player.bankBalance);
        Assert.Empty(play.Player.illnesses);
        Assert.Contains("You have no STDs to cure", play.Run("IllnessHandler.VisitClinic", "press STD Check", "press Okay"));
        Assert.DoesNotContain("I went", play.Run("IllnessHandler.VisitClinic", "press Leave"));

        play.Player.illnesses.Add(IllnessHandler.instance.diseases.First(i => i.name == "pneumonia"));
        // Declining the hospital check returns only the question, so nothing else is logged.
        Assert.Equal("[dialog] Hospital\nDo you want to be checked for illnesses?\n[Yes] [No]\n", play.Run("IllnessHandler.VisitHospital", "press No"));
        // Accepting cures pneumonia for 2,000, taking the balance from 4,900 to 2,900 and emptying
        // the illnesses.
        string cured = play.Run("IllnessHandler.VisitHospital", "press Yes");
        Assert.Contains("The hospital cured your pneumonia.", cured);
        Assert.Contains("I went to the hospital.\n\nI had to pay 2,000 to cure my pneumonia.\n\nI no longer have pneumonia.", cured);
        Assert.Equal(2900, play.Player.bankBalance);
        Assert.Empty(play.Player.illnesses);
    }

    [Fact]
    public void AnSTDCaughtAgainIsSwappedForTheWholeRecordOfAnother()
    {
        using Play play = new Play(15);
        play.AgeTo(20);
        // The player already has herpes before the night out.
        play.Player.illnesses.Add(IllnessHandler.instance.STDs.First(i => i.name == "herpes"));
        play.Run("MenuHandler.OpenRomancePage", "RomanceHandler.getSexuality", "press Heterosexual");
        // Random is reseeded just before clubbing so this night opens the Drunken Fling dialog.
        Random.InitState(15);
        Assert.Contains("[dialog] Drunken Fling", play.Run("SocialHandler.ClubbingButton"));
        List<IllnessHandler.Illness> stds = IllnessHandler.instance.STDs;
        // An STD after the stand: herpes again, then the draw that replaces it.
        LuxuryTests.SeedFor(() => Random.Range(0, 4) == 0 && stds[Random.Range(0, stds.Count)].name == "herpes" && stds[Random.Range(0, stds.Count)].name == "chlamydia");
        // The stand passes the catch draw, then draws herpes, which is already held, and the next
        // draw gives chlamydia. The clinic then names chlamydia when curing it.
        Assert.Contains("I have contracted chlamydia.", play.Run("press One Night Stand") + play.Answer());
        Assert.Contains("The clinic cured your chlamydia.", play.Run("IllnessHandler.VisitClinic", "press STD Check"));
    }

    [Fact]
    public void ACaughtImmigrantServesTheSentenceThroughARiotAndIsReleased()
    {
        using Play play = new Play(57);
        play.AgeTo(18);
        play.Run("EmigrationHandler.LoadEmigrationDialog", "press Emigrate");
        // The seed is set after the Emigrate press, so only the answer to the dialog draws from
        // it.
        Random.InitState(126); // caught and jailed, with a riot in the sentence
        string caught = play.Run("press Yes");
        Assert.Contains("and I was jailed for", caught);
        Assert.True(play.Player.prisoner);
        PrisonHandler.PrisonSentence crime = play.Player.crimes.Single();
        // The conviction record shows the prison time, the crime and the age at 18.
        Assert.Contains("[dialog] Convictions\nServed " + crime.prisonTime + " year(s) for immigration at age 18.", play.Run("PrisonHandler.ViewCrime", "press Close"));

        string years = "";
        // Ageing continues until release age, death or freedom. A Riot! dialog is answered with
        // Join, any other dialog with Answer, and all the text is collected.
        while (play.Player.alive && play.Player.prisoner && play.Player.age < crime.releaseAge)
        {
            string year = play.Run("AgeHandler.Age");
            if (year.Contains("[dialog] Riot!"))
            {
                Assert.Contains("I was involved in a prison riot.", play.Run("press Join"));
            }
            years += year + play.Answer();
        }
        Assert.Contains("[dialog] Riot!\nThere is a riot in the prison.", years);
        Assert.Contains("I finished serving my sentence after " + crime.prisonTime + " year(s).", years);
        Assert.False(play.Player.prisoner);
    }

    [Fact]
    public void EmigratingMovesTheFamilyOrOffersTheIllegalOrDefectorWays()
    {
        using Play play = new Play();
        play.AgeTo(18);
        play.Player.CountryLivingIn = Country("Spain");
        // A net worth of 100,000,000 and stability 100 are set before the move, which takes the
        // partner, the minor child and the grown child at home with the player.
        play.Player.netWorth = 100000000;
        Person partner = play.Player.partner = Someone(30);
        play.Player.relationshipStability = 100;
        Person child = Someone(5);
        play.Player.children.Add(child);
        Person grown = Someone(20); // at home, never had a job
        play.Player.children.Add(grown);
        Assert.Contains("[dialog] Migrate", play.Run("EmigrationHandler.LoadEmigrationDialog"));
        // The destination is the last option other than Spain and North Korea. It is put at war so
        // the warning shows, and the move still goes ahead.
        string place = Play.Get<EmigrationDialog>().emigrateSelector.options.Last(o => o.text != "Spain" && o.text != "North Korea").text;
        AtWar(place);
        Assert.Contains("\"This country is at war.\"", play.Run("EmigrationDialog.emigrateSelector = " + place, "show EmigrationDialog.warWarning"));
        string moved = play.Run("press Emigrate") + play.Run("press Okay");
        Assert.Contains("I emigrated to " + place + ".\n\nMy partner " + partner.firstName + " came with me.", moved);
        Assert.Equal(place, play.Player.CountryLivingIn.countryName);
        Assert.Equal(place, partner.CountryLivingIn.countryName);
        Assert.Equal(place, child.CountryLivingIn.countryName);
        Assert.Equal(place, grown.CountryLivingIn.countryName);

        // With net worth 0 the same attempt opens Sneaky, and answering No keeps the player where
        // they are.
        play.Player.netWorth = 0;
        string refused = play.Run("EmigrationHandler.LoadEmigrationDialog", "press Emigrate");
        Assert.Contains("[dialog] Sneaky", refused);
        Assert.Contains("I didn't immigrate to", play.Run("press No"));
        Assert.Equal(place, play.Player.CountryLivingIn.countryName);

        play.Player.CountryLivingIn = Country("North Korea");
        // From North Korea the dialog is Defector. SeedFor picks a seed whose draw lands from 21
        // to 60, marked as caught, and the sentence is 18 years.
        Assert.Contains("[dialog] Defector", play.Run("EmigrationHandler.LoadEmigrationDialog"));
        LuxuryTests.SeedFor(() => Random.Range(0, 100) is > 20 and <= 60); // caught
        Assert.Contains("I was jailed for 18 year(s) for defecting.", play.Run("press Defect"));
        Assert.True(play.Player.prisoner);
    }

    [Fact]
    public void SelfHarmIsConfirmedAndEitherEndsTheLifeOrIsLogged()
    {
        using (Play play = new Play(1))
        {
            play.AgeTo(12);
            // Answering No returns only the question and leaves the player alive.
            Assert.Equal("[dialog] Suicide\nAre you sure you want to commit suicide?\n[Yes] [No]\n", play.Run("SuicideHandler.SuicideConfirmation", "press No"));
            Assert.True(play.Player.alive);
            play.Run("SuicideHandler.SuicideConfirmation");
            // With seed 1 the method draw lands on overdosing and the second draw exceeds 40, so
            // the player dies and the biography is shown.
            LuxuryTests.SeedFor(() => Random.Range(0, 7) == 2 && Random.Range(0, 100) > 40); // overdosing, and it works
            Assert.Contains("I attempted to commit suicide via overdosing.\n\nI died.", play.Run("press Yes"));
            Assert.False(play.Player.alive);
            Assert.Equal("overdosing", play.Player.causeOfDeath);
            Assert.Contains("shown", play.Run("show AgeHandler.BiographyView"));
        }
        using (Play play = new Play(29))
        {
            play.AgeTo(12);
            play.Run("SuicideHandler.SuicideConfirmation");
            // With seed 29 the method draw is again overdosing but the second draw is 40 or less,
            // so placebo pills are logged and the player lives.
            LuxuryTests.SeedFor(() => Random.Range(0, 7) == 2 && Random.Range(0, 100) <= 40); // overdosing, and it fails
            Assert.Contains("I attempted to commit suicide via overdosing.\n\nI swallowed placebo pills.", play.Run("press Yes"));
            Assert.True(play.Player.alive);
        }
    }
}
