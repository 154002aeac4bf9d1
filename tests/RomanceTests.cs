/*
 * Plays romance, marriage, pregnancy and children end to end through Play. Each test starts a
 * seeded game and drives it with command strings: handler calls, "press" of a dialog button,
 * "show" of a widget, and field assignments. It then asserts on the printed text and on the
 * player's fields. Random.InitState is called again just before each chance step, so an accepted
 * proposal, a pregnancy or a baby's sex depends on that seed alone and not on how many draws came
 * earlier. The static helpers build shared starting points, and some tests set player fields
 * directly to skip long setup.
 */
using System.Collections.Generic;
using System.Linq;
using UIWidgets;
using UnityEngine;
using Xunit;

/// <summary>Romance, marriage, babies and children, played on the romance page.</summary>
public class RomanceTests
{
    /// <summary>A player of 20 who chose a sexuality and whose first date was accepted.</summary>
    static Play Dating(int seed)
    {
        // Twenty has already reseeded, so the meeting and the date below depend only on the seed
        // passed in.
        Play play = Twenty(seed);
        // Commands run in order: "press Heterosexual" answers the Feelings dialog opened by
        // getSexuality, and "press Go For A Date" answers the meeting dialog opened by getPartner.
        play.Run("MenuHandler.OpenRomancePage", "RomanceHandler.getSexuality", "press Heterosexual", "RomanceHandler.getPartner", "press Go For A Date");
        // Any dialogs the date left open are answered with their last button, so callers start
        // with none open.
        play.Answer();
        // Setup fails here if the seed's date was refused, so callers must pass a seed that leads
        // to an accepted date; seeds 1 and 0 are used below.
        Assert.NotNull(play.Player.partner);
        return play;
    }

    /// <summary>A player aged to 20, then seeded again so what follows rests on this page alone.</summary>
    static Play Twenty(int seed)
    {
        Play play = new Play(seed);
        // Aging draws random numbers every year, and how many it draws depends on the events met
        // along the way.
        play.AgeTo(20);
        // Reseeding after aging keeps the romance steps the same however many draws aging used.
        Random.InitState(seed);
        return play;
    }

    [Fact]
    public void FindingLoveAsksTheSexualityThenAnAcceptedDateBecomesThePartner()
    {
        using Play play = Twenty(1);
        play.Run("MenuHandler.OpenRomancePage");
        Assert.Contains("[dialog] Feelings", play.Run("RomanceHandler.getSexuality"));
        Assert.Contains("I am heterosexual.", play.Run("press Heterosexual"));
        // Before any partner, the findLove button reads "Find Love" and can be pressed; once a
        // date is accepted it can't, as the last assertion checks.
        Assert.Contains("\"Find Love\" (interactable: True)", play.Run("show PartnerPageHandler.findLove"));
        Assert.Contains("You have met a male called ", play.Run("RomanceHandler.getPartner"));
        // The date's text is kept before the partner is read, because the partner only exists
        // after this press.
        string date = play.Run("press Go For A Date");

        Person partner = play.Player.partner;
        Assert.Contains("You are in a relationship with " + partner.firstName + ".", date);
        Assert.Equal(BasePerson.RelationshipStatus.Taken, play.Player.relationshipStatus);
        Assert.Contains(partner.fullName, play.Run("show PartnerPageHandler.partnerHeader"));
        Assert.Contains("(interactable: True)", play.Run("show PartnerPageHandler.propose"));
        Assert.Contains("\"Leave Partner\" (interactable: True)", play.Run("show PartnerPageHandler.leavePartner"));
        Assert.Contains("(interactable: False)", play.Run("show PartnerPageHandler.findLove"));
    }

    [Fact]
    public void NoOneIsMetAtFiveAndAtTwelveFindLoveAsksTheSexualityFirst()
    {
        using Play play = new Play(1);
        play.AgeTo(5);
        play.Run("MenuHandler.OpenRomancePage");
        // At five the page refuses both meeting someone and proposing, and no partner is set.
        Assert.Contains("The button for RomanceHandler.getPartner can't be pressed now.", play.Run("RomanceHandler.getPartner"));
        Assert.Contains("The button for RomanceHandler.propose can't be pressed now.", play.Run("RomanceHandler.propose"));
        Assert.Null(play.Player.partner);

        play.AgeTo(12);
        // Leaving the page and opening it again rebuilds it, so the button label shows the
        // player's new age; with no sexuality chosen it reads "Sexuality".
        play.Run("MenuHandler.OpenEventsPage", "MenuHandler.OpenRomancePage");
        Assert.Contains("\"Sexuality\" (interactable: True)", play.Run("show PartnerPageHandler.findLove"));
        // Asking for a partner without a sexuality opens the Feelings dialog instead of the Love
        // <3 meeting dialog.
        string asked = play.Run("RomanceHandler.getPartner");
        Assert.Contains("[dialog] Feelings", asked);
        Assert.DoesNotContain("Love <3", asked);

        // A partner at twelve: no baby before fourteen, on finding them or on opening the page.
        play.Run("press Heterosexual", "RomanceHandler.getPartner", "press Go For A Date");
        play.Answer();
        Assert.NotNull(play.Player.partner);
        Assert.Contains("(interactable: False)", play.Run("show PartnerPageHandler.tryBaby"));
        // The same check runs after the page is rebuilt, so the rule holds both when the partner
        // is found and when the page opens.
        Assert.Contains("(interactable: False)", play.Run("MenuHandler.OpenEventsPage", "MenuHandler.OpenRomancePage", "show PartnerPageHandler.tryBaby"));
    }

    [Fact]
    public void AClubFlingBeforeAnySexualityIsChosenAsksItFirst()
    {
        using Play play = Twenty(25);
        // Seed 25 is used here; the club still asks the sexuality first and offers no fling.
        string club = play.Run("SocialHandler.ClubbingButton");
        Assert.Contains("[dialog] Feelings", club);
        Assert.DoesNotContain("Drunken Fling", club);
    }

    [Fact]
    public void APartnerMovesInIsProposedToAndLeft()
    {
        using Play play = Dating(1);
        Person partner = play.Player.partner;
        // A house is added directly so the partner has somewhere to move in.
        play.Player.houses.Add(House("Flat", 1000));
        play.Run("MenuHandler.OpenHousePage", "LuxuryPageHandler.OpenHousePage");
        Assert.Contains("[dialog] Roommates", play.Run("RomanceHandler.InvitePartner", "press Okay"));
        Assert.True(play.Player.livingWithPartner);
        // Once the partner lives with the player, inviting them again is refused.
        Assert.Contains("The button for RomanceHandler.InvitePartner can't be pressed now.", play.Run("RomanceHandler.InvitePartner"));

        play.Run("MenuHandler.OpenRomancePage");
        // With seed 1 the proposal is turned down and the status stays Taken.
        Random.InitState(1);
        Assert.Contains("[dialog] Maybe Next Time", play.Run("RomanceHandler.propose", "press Okay"));
        Assert.Equal(BasePerson.RelationshipStatus.Taken, play.Player.relationshipStatus);
        // With seed 0 the same proposal is accepted, which makes the couple engaged and unlocks
        // the wedding button.
        Random.InitState(0);
        Assert.Contains("[dialog] Soulmates", play.Run("RomanceHandler.propose", "press Okay"));
        Assert.Equal(BasePerson.RelationshipStatus.Engaged, play.Player.relationshipStatus);
        Assert.Contains("(interactable: True)", play.Run("show PartnerPageHandler.wedding"));
        Assert.Contains("(interactable: False)", play.Run("show PartnerPageHandler.propose"));

        Assert.Contains("Are you sure you want to leave " + partner.firstName, play.Run("RomanceHandler.LeavePartnerButton"));
        // Leaving moves the partner to previousPartners, sets the status back to Single, ends
        // living together and enables Find Love again.
        Assert.Contains("I broke up with " + partner.fullName + ".", play.Run("press Yes"));
        Assert.Null(play.Player.partner);
        Assert.Equal(BasePerson.RelationshipStatus.Single, play.Player.relationshipStatus);
        Assert.Contains(partner, play.Player.previousPartners);
        Assert.False(play.Player.livingWithPartner);
        Assert.Contains("\"Find Love\" (interactable: True)", play.Run("show PartnerPageHandler.findLove"));
    }

    [Fact]
    public void MovingBackToTheParentsSellsEveryHouse()
    {
        using Play play = new Play(1);
        // The flag is set directly so moving back is possible without playing the move out.
        play.Player.movedOutOfParents = true;
        play.Player.houses.Add(House("Flat", 1000));
        play.Player.houses.Add(House("Cottage", 2000));
        play.Player.houses.Add(House("Villa", 4000));
        long balance = play.Player.bankBalance;

        // Pressing Stay declines the move, so all three houses are kept.
        play.Run("MenuHandler.OpenHousePage", "LuxuryPageHandler.OpenHousePage", "RomanceHandler.MoveBackToParents", "press Stay");
        Assert.Equal(3, play.Player.houses.Count);
        play.Run("RomanceHandler.MoveBackToParents");
        Assert.Contains("I moved back to my parents.", play.Run("press Move Back"));
        Assert.Empty(play.Player.houses);
        // The houses are sold for their values: 1000 + 2000 + 4000 = 7000 is added to the balance.
        Assert.Equal(balance + 7000, play.Player.bankBalance);
        Assert.False(play.Player.movedOutOfParents);
    }

    [Fact]
    public void AnEngagedCouplePlansAWeddingMarriesAndDivorces()
    {
        using Play play = Dating(1);
        Person partner = play.Player.partner;
        // Seed 0 makes the proposal accepted, as in the test above.
        Random.InitState(0);
        play.Run("RomanceHandler.propose", "press Okay", "RomanceHandler.PlanWedding");
        Assert.Contains("\"Economy\" of Economy | Premium Economy | Business | First Class", play.Run("show WeddingPlanner.classOfTravelSelector"));
        // The planner opens at Economy travel with no cake, for a cost of 587.
        Assert.Contains("Wedding Cost: 587", play.Run("show WeddingPlanner.tweddingCost"));
        play.Run("WeddingPlanner.checkCake = true", "WeddingPlanner.hotelRatingSpin = 4", "WeddingPlanner.classOfTravelSelector = Business");
        // With cake, a 4-star hotel and Business travel the cost rises to 1,844.
        Assert.Contains("Wedding Cost: 1,844", play.Run("show WeddingPlanner.tweddingCost"));
        play.Player.bankBalance = 1000;
        // With 1000 in the bank the wedding is refused and the couple stays engaged.
        Assert.Contains("You can't afford to do this as it costs: 1,844.", play.Run("press Get Married!"));
        Assert.Equal(BasePerson.RelationshipStatus.Engaged, play.Player.relationshipStatus);

        // The planner is opened again and travel is left at its default, so the same options
        // without Business cost 1,144, which is 700 less than 1,844.
        play.Run("press Okay", "RomanceHandler.PlanWedding", "WeddingPlanner.checkCake = true", "WeddingPlanner.hotelRatingSpin = 4");
        // While the wedding dialog is open, other pages can't be opened.
        Assert.Contains("The dialog \"Tying the Knot\" is open: answer it first.", play.Run("MenuHandler.OpenWorkPage"));
        play.Player.bankBalance = 20000;
        string wedding = play.Run("press Get Married!");
        Assert.Contains("I got married to " + partner.fullName + ".", wedding);
        Assert.Contains("The wedding cost 1,144.", wedding);
        Assert.Contains("I booked a honeymoon to ", wedding);
        Assert.Equal(BasePerson.RelationshipStatus.Married, play.Player.relationshipStatus);
        // Besides the 1,144 wedding cost, a further 4 * 1250 = 5000 leaves the balance along with
        // the honeymoon booking, ending at 13,856.
        Assert.Equal(20000 - 1144 - 4 * 1250, play.Player.bankBalance);
        RomanceHandler.Wedding record = Assert.Single(play.Player.weddings);
        Assert.Same(partner, record.marriedTo);
        Assert.True(record.cake);
        Assert.Equal(4, record.hotelRating);
        Assert.Contains("\"Divorce\" (interactable: True)", play.Run("show PartnerPageHandler.leavePartner"));

        // Dialogs left over from the wedding are answered before the divorce is started.
        play.Answer();
        Assert.Contains("[dialog] Divorce Partner", play.Run("RomanceHandler.LeavePartnerButton"));
        Assert.Contains("I filed for divorce.", play.Run("press Yes"));
        Assert.Null(play.Player.partner);
        Assert.Equal(BasePerson.RelationshipStatus.Divorced, play.Player.relationshipStatus);
    }

    [Fact]
    public void ADivorcedPlayerMeetsPeopleAsAnUnattachedOne()
    {
        using Play play = Dating(1);
        // The status is set to Married directly, so leaving becomes a divorce without a wedding
        // being played.
        play.Player.relationshipStatus = BasePerson.RelationshipStatus.Married;
        play.Run("RomanceHandler.LeavePartnerButton", "press Yes", "press Okay");
        Assert.Equal(BasePerson.RelationshipStatus.Divorced, play.Player.relationshipStatus);

        Random.InitState(1);
        // With seed 1 a divorced player meets someone at the club, just as an unattached one does.
        Assert.Contains("[dialog] Love <3", play.Run("SocialHandler.ClubbingButton"));
        play.Run("press Leave It", "SocialHandler.GoToHouseParty");
        // Seed 14 makes the house party's "Yes" end in a fling.
        Random.InitState(14);
        Assert.Contains("[dialog] Drunken Fling", play.Run("press Yes"));
        // The large balance lets the first house on the market be bought without a refusal.
        play.Player.bankBalance = 1000000;
        play.Run("press Ignore", "MenuHandler.OpenHousePage", "LuxuryPageHandler.OpenHousePage", "HouseHandler.houseList = 0", "HouseHandler.buyHouse");
        play.Answer();
        // Closing and reopening the house page refreshes the owned list, so index 0 selects the
        // house just bought before the party is thrown.
        play.Run("LuxuryPageHandler.CloseHousePage", "LuxuryPageHandler.OpenHousePage", "HouseHandler.ownedHouseList = 0");
        Random.InitState(1);
        Assert.Contains("[dialog] Love <3", play.Run("HouseHandler.throwParty"));
    }

    [Fact]
    public void ABabyIsConceivedKeptBornAndNamed()
    {
        using Play play = Dating(1);
        Person partner = play.Player.partner;
        // With seed 8 trying for a baby succeeds and offers Keep, Adopt or Abort.
        Random.InitState(8);
        string conceived = play.Run("PregnancyHandler.TryForBaby");
        Assert.Contains("[dialog] Pregnant!", conceived);
        Assert.Contains("[Keep] [Adopt] [Abort]", conceived);
        Assert.Contains("We decided to keep the child.", play.Run("press Keep"));
        // In this seed's game the player is the one who carries the baby, and while pregnant the
        // player can't try again.
        Assert.True(play.Player.pregnant);
        Assert.Contains("(interactable: False)", play.Run("show PartnerPageHandler.tryBaby"));
        Assert.Contains("The button for PregnancyHandler.TryForBaby can't be pressed now.", play.Run("PregnancyHandler.TryForBaby"));

        // Seed 0 makes the next age-up give birth to a girl.
        Random.InitState(0);
        Assert.Contains("Name baby #1, it's a Female!", play.Run("AgeHandler.Age"));
        // Pressing Select Name with no name entered adds no child.
        play.Run("press Select Name");
        Assert.Empty(play.Player.children);
        // The random name is written into the dialog's input, where the test reads it.
        play.Run("BabyNamerDialog.RandomBabyName");
        string name = Play.Get<BabyNamerDialog>().inputBaby.text;
        Assert.Contains(name, play.Player.CountryLivingIn.femaleNames);
        Assert.Contains("I gave birth to " + name + ".", play.Run("press Select Name"));
        Person child = Assert.Single(play.Player.children);
        // The child takes the name entered and the partner's surname.
        Assert.Equal(name + " " + partner.surname, child.fullName);
        Assert.Equal("Female", child.gender);
        Assert.False(play.Player.pregnant);
    }

    [Fact]
    public void AbortingOrAdoptingAFlingsBabyLeavesThePartnersPregnancy()
    {
        using Play play = Dating(0);
        Random.InitState(8);
        play.Run("PregnancyHandler.TryForBaby", "press Keep");
        Assert.True(play.Player.partner.pregnant);

        // Each of the fling's choices ends her pregnancy and leaves the partner's pregnancy in
        // place.
        Assert.Contains("We decided to have an abortion.", Fling(play, "Abort"));
        Assert.Contains("We decided to put the baby up for adoption", Fling(play, "Adopt"));
        Assert.True(play.Player.partner.pregnant);
        // Once the partner has been left, the fling's abortion is still handled.
        play.Run("RomanceHandler.LeavePartnerButton", "press Yes");
        Assert.Contains("We decided to have an abortion.", Fling(play, "Abort"));
    }

    [Fact]
    public void TwoPregnanciesAnsweredTogetherKeepTheirOwnMothers()
    {
        using Play play = Dating(0);
        Person partner = play.Player.partner;
        play.Run("RomanceHandler.generateCheatingPartner");
        Person fling = Play.Get<RomanceHandler>().cheatingPartner;
        // The fling is moved to a country other than the partner's, so the two children can be
        // told apart by country of birth.
        fling.CountryLivingIn = CountryHandler.instance.country.First(c => c.countryName != partner.CountryLivingIn.countryName);
        Random.InitState(8);
        play.Run("PregnancyHandler.TryForBaby");
        // The fling's news comes while the partner's is still open, and is answered first.
        Play.Get<PregnancyHandler>().GetCheatingPregnant(fling);
        // The two Keep presses answer the newest dialog first: the fling's, then the partner's.
        play.Run("press Keep", "press Keep");
        // The partner's single pregnancy still names the partner as its mother, so the two answers
        // didn't swap mothers.
        Assert.Same(partner, partner.pregnancies.Single().mother);

        string births = play.Run("AgeHandler.Age");
        // Birth dialogs titled "Pregnant!" get the name Kid plus the loop count, and any other
        // dialog gets its last button; at most ten dialogs are answered.
        for (int i = 0; i < 10 && Dialog.Newest != null; i++)
        {
            births += Dialog.Newest.title == "Pregnant!" ? play.Run("BabyNamerDialog.inputBaby = Kid" + i, "press Select Name") : play.Run("press " + Dialog.Newest.actions.Last().Key);
        }
        Assert.Contains(partner.firstName + " gave birth to ", births);
        Assert.Contains(fling.firstName + " gave birth to ", births);
        // Each child is born where its own mother lives.
        Assert.Equal(new[] { fling.CountryLivingIn.countryName, partner.CountryLivingIn.countryName }, play.Player.children.Select(c => c.countryOfBirth.countryName));
    }

    /// <summary>A male player's one-night stand who became pregnant, and his choice (seeded so his partner agrees).</summary>
    static string Fling(Play play, string choice)
    {
        // A fling is generated and made pregnant directly, not through the game's chance events.
        play.Run("RomanceHandler.generateCheatingPartner");
        Person fling = Play.Get<RomanceHandler>().cheatingPartner;
        Play.Get<PregnancyHandler>().GetCheatingPregnant(fling);
        // Run with no commands only collects what the direct call printed.
        Assert.Contains("Your fling, " + fling.firstName + ", has become pregnant.", play.Run());
        // Seed 0 makes the partner agree to the choice.
        Random.InitState(0);
        string chosen = play.Run("press " + choice);
        // Any of the choices leaves the fling no longer pregnant.
        Assert.False(fling.pregnant);
        return chosen;
    }

    [Fact]
    public void ABabyOrAnAdoptionIsRefusedWithItsReasonAndAnAdoptionIsOffered()
    {
        using Play play = new Play(1);
        play.AgeTo(21);
        play.Run("MenuHandler.OpenRomancePage");
        // At 21 with no partner, trying for a baby is refused.
        Assert.Contains("The button for PregnancyHandler.TryForBaby can't be pressed now.", play.Run("PregnancyHandler.TryForBaby"));
        // Without enough happiness and a free bedroom the adoption is declined.
        Assert.Contains("[dialog] Declined", play.Run("PregnancyHandler.Adopt", "press Okay"));

        Eligible(play);
        string offer = play.Run("PregnancyHandler.Adopt");
        Assert.Contains("[dialog] Accepted", offer);
        Assert.Contains("[Adopt] [Leave]", offer);
        // Leaving the offer adds no child.
        play.Run("press Leave");
        Assert.Empty(play.Player.children);
        play.Run("PregnancyHandler.Adopt");
        string adopted = play.Run("press Adopt");
        Person child = Assert.Single(play.Player.children);
        Assert.True(child.adopted);
        Assert.Contains("I adopted " + child.firstName + ".", adopted);
    }

    [Fact]
    public void AChildIsChosenViewedPressuredKickedOutAndAbandoned()
    {
        using Play play = Dating(1);
        Random.InitState(8);
        // Seed 8 gives a pregnancy that is kept, born at the next age-up and named Zoe.
        play.Run("PregnancyHandler.TryForBaby", "press Keep", "AgeHandler.Age", "BabyNamerDialog.inputBaby = Zoe", "press Select Name");
        play.Answer();
        Eligible(play);
        // The page is rebuilt after the adoption so the children list shows both children.
        play.Run("MenuHandler.OpenEventsPage", "MenuHandler.OpenRomancePage", "PregnancyHandler.Adopt", "press Adopt", "MenuHandler.OpenEventsPage", "MenuHandler.OpenRomancePage");
        Person zoe = play.Player.children[0];
        Person adopted = play.Player.children[1];
        // The list is indexed in the order the children joined: the born child first, then the
        // adopted one.
        Assert.Contains("0: Zoe " + zoe.surname + " (Age 0) | 1: " + adopted.fullName, play.Run("show ChildrenPageManager.childrenList"));

        // Viewing with no child selected is refused.
        Assert.Contains("You haven't selected a child...", play.Run("ChildrenPageManager.ViewChild", "press Okay"));
        play.Run("ChildrenPageManager.childrenList = 1");
        Assert.Contains("[dialog] " + adopted.fullName + " (Age " + adopted.age + ")", play.Run("ChildrenPageManager.ViewChild"));
        play.Run("press Close", "ChildrenPageManager.childrenList = 0");
        // At age 0 a child can't be kicked out.
        Assert.Contains("Zoe is too young to kick out.", play.Run("ChildrenPageManager.KickOutChild", "press Okay"));

        // Her age is set directly to 16 so the job and move-out rules apply.
        zoe.age = 16;
        Random.InitState(0);
        // With seed 0 pressuring her into a job succeeds; a second try only reports that she has
        // one.
        Assert.Contains("Zoe got a new job as a ", play.Run("ChildrenPageManager.PressureChildJob", "press Okay"));
        Assert.False(zoe.unemployed);
        Assert.Contains("Zoe has a job.", play.Run("ChildrenPageManager.PressureChildJob", "press Okay"));
        Assert.Contains("I kicked Zoe out of the house.", play.Run("ChildrenPageManager.KickOutChild", "press Okay"));
        Assert.True(zoe.movedOutOfParents);
        // After being kicked out she no longer lives with the player, so kicking her out again is
        // refused.
        Assert.Contains("Zoe does not live with you.", play.Run("ChildrenPageManager.KickOutChild", "press Okay"));
        Assert.Contains("I abandoned Zoe.", play.Run("ChildrenPageManager.AbandonChild", "press Okay"));
        // Abandoning removes her, and the adopted child moves to index 0 of the list.
        Assert.Equal(new[] { adopted }, play.Player.children);
        Assert.Contains("0: " + adopted.fullName, play.Run("show ChildrenPageManager.childrenList"));
    }

    [Fact]
    public void AnAdultChildWithAJobMovesOutInAnAgeUp()
    {
        using Play play = new Play(1);
        play.AgeTo(21);
        Eligible(play);
        // Family notifications are turned on so the move-out message is printed during aging.
        play.Run("MenuHandler.OpenSettingsPage", "SettingsHandler.familyNofitications = true", "MenuHandler.OpenRomancePage", "PregnancyHandler.Adopt", "press Adopt");
        Person child = play.Player.children[0];
        // At 17 the child becomes an adult after one age-up; the loop allows up to 30 years for a
        // job and the move out to happen.
        child.age = 17;
        Random.InitState(0);
        string years = "";
        for (int year = 0; year < 30 && !child.movedOutOfParents; year++)
        {
            years += play.Run("AgeHandler.Age") + play.Answer();
        }
        Assert.True(child.movedOutOfParents);
        Assert.True(child.age >= 18);
        Assert.NotEqual("", child.currentJob.jobTitle);
        Assert.Contains(child.firstName + " has moved out.", years);
    }

    /// <summary>Happy enough, with a free bedroom, to adopt.</summary>
    static void Eligible(Play play)
    {
        // Happiness of 80 and a three-bedroom cottage are what lets the adoption tests be
        // accepted.
        play.Player.happiness = 80;
        HouseHandler.House house = House("Cottage", 1000);
        house.numberOfBedrooms = 3;
        play.Player.houses.Add(house);
    }

    static HouseHandler.House House(string type, int value)
    {
        // The house's name and property type are both the given type, and its occupants start as
        // an empty list.
        return new HouseHandler.House { name = type, propertyType = type, value = value, occupants = new List<Person>() };
    }
}
