/*
 * Exercises the house and car pages through the same Play harness. Adult ages a seeded game to 18,
 * sets the balance and opens the house page. The tests then pick list rows by assignment, press
 * page buttons and dialog answers, and check the printed text, button states and the player's
 * houses, cars and bank balance. Where a roll decides the outcome, SeedFor searches for a seed
 * whose first draws pass a predicate written like the game's own checks, then reseeds so that the
 * next command draws the same values.
 */
using System;
using System.Linq;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>Houses, mortgages, cars and driving: the house and car pages and what they offer.</summary>
public class LuxuryTests
{
    /// <summary>A game aged to 18 with the given balance, on the house page.</summary>
    static Play Adult(int balance, int seed = 3)
    {
        // The game is aged first and the balance set after, so whatever the aging spent does not
        // change the balance a test starts with; the house page is left open.
        Play play = new Play(seed);
        play.AgeTo(18);
        play.Player.bankBalance = balance;
        play.Run("MenuHandler.OpenHousePage", "LuxuryPageHandler.OpenHousePage");
        return play;
    }

    /// <summary>Seeds Random so that the first draws of the next command pass the given check.</summary>
    internal static void SeedFor(Func<bool> draws)
    {
        // Tries seeds 0, 1, 2 and on until the predicate holds. The predicate itself draws, so the
        // winning seed is set again, which starts the next command from the same draws. E.g.
        // Random.Range(0, 2) == 0 stops at the first seed whose first coin is 0. If no seed
        // passes, the loop never ends.
        int seed = 0;
        for (Random.InitState(seed); !draws(); Random.InitState(++seed))
        {
        }
        Random.InitState(seed);
    }

    /// <summary>Buys the first house for sale on a mortgage with the deposit and term given; returns what was printed.</summary>
    static string BuyOnMortgage(Play play, int deposit, int term)
    {
        // Picks row 0, buys, answers Yes to take a mortgage, then sets the deposit and term in the
        // mortgage dialog; show puts the monthly cost in the output before Buy Property.
        return play.Run("HouseHandler.houseList = 0", "HouseHandler.buyHouse", "press Yes",
            "MortgageDialog.deposit = " + deposit, "MortgageDialog.repaymentTerm = " + term, "show MortgageDialog.monthlyCost", "press Buy Property");
    }

    /// <summary>An adult who bought the first house for sale with a fifth down over 20 years, and no money left.</summary>
    static Play Mortgaged(out int value)
    {
        // The balance is set to exactly the deposit, value / 5, so the purchase leaves 0: e.g. a
        // value of 300,000 gives 60,000 down and 240,000 borrowed.
        Play play = Adult(0);
        value = Play.Get<HouseHandler>().houses[0].value;
        play.Player.bankBalance = value / 5;
        BuyOnMortgage(play, value / 5, 20);
        return play;
    }

    [Fact]
    public void ThePagesOpenAndCloseAndTheirButtonsFollowWhatThePlayerOwns()
    {
        // A fresh game, not aged: both buy buttons start off.
        using (Play play = new Play(3))
        {
            play.Run("MenuHandler.OpenHousePage", "LuxuryPageHandler.OpenHousePage", "LuxuryPageHandler.OpenCarPage");
            Assert.Contains("(interactable: False)", play.Run("show HousePageHandler.buyHouse"));
            Assert.Contains("(interactable: False)", play.Run("show CarPageHandler.buyCar"));
            play.Run("LuxuryPageHandler.CloseAllLuxuryPages");
            Assert.Contains("hidden", play.Run("show LuxuryPageHandler.housePage"));
            Assert.Contains("hidden", play.Run("show LuxuryPageHandler.carPage"));
        }

        using Play adult = Adult(1234567);
        // The balance text abbreviates: 1,234,567 shows as 1M, and 12,345 below shows as 12K.
        Assert.Contains("\"Your bank balance is 1M\"", adult.Run("show HousePageHandler.playerBankAcc"));
        Assert.Contains("(interactable: True)", adult.Run("show HousePageHandler.buyHouse"));
        Assert.Contains("(interactable: False)", adult.Run("show CurrentHouseChecker.sellHouse"));
        // Buys row 0; closing and reopening the page turns the owned-house buttons on.
        adult.Run("HouseHandler.houseList = 0", "HouseHandler.buyHouse", "press Okay", "LuxuryPageHandler.CloseHousePage");
        Assert.Contains("hidden", adult.Run("show LuxuryPageHandler.housePage"));
        adult.Run("LuxuryPageHandler.OpenHousePage");
        Assert.Contains("(interactable: True)", adult.Run("show CurrentHouseChecker.sellHouse"));
        Assert.Contains("(interactable: True)", adult.Run("show CurrentHouseChecker.viewDetails"));

        adult.Player.bankBalance = 12345;
        adult.Run("LuxuryPageHandler.OpenCarPage");
        Assert.Contains("\"Your bank balance is 12K\"", adult.Run("show CarPageHandler.playerBankAcc"));
        Assert.Contains("(interactable: True)", adult.Run("show CarPageHandler.buyCar"));
        Assert.Contains("(interactable: False)", adult.Run("show CurrentCarChecker.sellCar"));
        adult.Run("LuxuryPageHandler.CloseCarPage");
        Assert.Contains("hidden", adult.Run("show LuxuryPageHandler.carPage"));
    }

    [Fact]
    public void CashBuysAHouseAndItsRowMovesToTheOwnedList()
    {
        using Play play = Adult(1000000);
        HouseHandler handler = Play.Get<HouseHandler>();
        HouseHandler.House house = handler.houses[0];
        // The row text is taken before buying so that its removal from the for-sale list can be
        // checked.
        string row = handler.houseList.DataSource[0];

        play.Run("HouseHandler.houseList = 0");
        Assert.StartsWith(handler.selectedHouseName, house.name);
        string bought = play.Run("HouseHandler.buyHouse");
        Assert.Contains("[dialog] Congratulations!", bought);
        Assert.Contains("I bought a " + house.propertyType.ToLower() + " for " + house.value.ToString("N0") + ".", bought);
        Assert.Equal(1000000 - house.value, play.Player.bankBalance);
        Assert.Equal(new[] { house.name }, handler.ownedHouseList.DataSource);
        Assert.DoesNotContain(row, handler.houseList.DataSource);
        // In "#,##0,K" the comma before K divides by 1000: 1,000,000 minus 250,000 = 750,000
        // prints as 750K.
        Assert.Contains("\"Your bank balance is " + (1000000 - house.value).ToString("#,##0,K") + "\"", play.Run("show HousePageHandler.playerBankAcc"));
    }

    [Fact]
    public void AMortgageBuysWithTheChosenDepositAndTermAndASaleRepaysIt()
    {
        using Play play = Adult(0);
        HouseHandler.House house = Play.Get<HouseHandler>().houses[0];
        int deposit = house.value / 5;
        play.Player.bankBalance = deposit;
        // Integer division, as the dialog shows it: value 300,000, deposit 60,000, then 240,000 /
        // 20 = 12,000 and / 12 = 1,000 a month.
        int monthly = (house.value - deposit) / 20 / 12;

        string bought = BuyOnMortgage(play, deposit, 20);
        Assert.Contains("[dialog] Bad News", bought);
        Assert.Contains("\"Monthly Payment: " + monthly.ToString("N0") + "\"", bought);
        Assert.Contains("I bought a house for " + house.value.ToString("N0") + ", but now have mortgage repayments of " + monthly + "/month over 20 years.", bought);
        Assert.Equal(0, play.Player.bankBalance);
        HouseHandler.Mortgage mortgage = play.Player.houses[0].mortgage;
        // The mortgage starts with the chosen deposit and term and the whole loan still owed.
        Assert.Equal((deposit, 20, house.value - deposit), (mortgage.deposit, mortgage.repaymentTerm, mortgage.mortgageLeft));

        // Selling pays off the 240,000 owed and returns the deposit, so in the example above 0
        // becomes 60,000 again.
        string sold = play.Run("LuxuryPageHandler.CloseHousePage", "LuxuryPageHandler.OpenHousePage", "HouseHandler.ownedHouseList = 0", "HouseHandler.sellHouse");
        Assert.Contains("I sold a house and made " + deposit.ToString("N0") + ".", sold);
        Assert.Contains((house.value - deposit).ToString("N0") + " was used to pay off my remaining mortgage.", sold);
        Assert.Equal(deposit, play.Player.bankBalance);
        Assert.Empty(play.Player.houses);
    }

    [Fact]
    public void WithoutAChoiceOrTheMoneyNothingIsBought()
    {
        using Play play = Adult(0);
        play.Run("LuxuryPageHandler.OpenCarPage");
        // With no row chosen, both buy buttons answer Try Again.
        Assert.Contains("[dialog] Try Again", play.Run("HouseHandler.buyHouse", "press Okay"));
        Assert.Contains("[dialog] Try Again", play.Run("CarHandler.buyCar", "press Okay"));
        // Nothing owned: the buttons for an owned house or car are off.
        foreach (string command in new[] { "HouseHandler.viewHouseDetails", "HouseHandler.sellHouse", "HouseHandler.throwParty", "CarHandler.sellCar" })
        {
            Assert.Contains("The button for " + command + " can't be pressed now.", play.Run(command));
        }
        // With a row chosen but no money, the house asks for a deposit and the car answers with
        // ":("; nothing is owned after.
        Assert.Contains("You can't afford the minimum deposit for this house.", play.Run("HouseHandler.houseList = 0", "HouseHandler.buyHouse", "press Okay"));
        Assert.Contains("[dialog] :(", play.Run("CarHandler.carList = 0", "CarHandler.buyCar"));
        Assert.Empty(play.Player.houses);
        Assert.Empty(play.Player.cars);
    }

    [Fact]
    public void AnOwnedHouseShowsItsDetailsHostsAPartyAndSells()
    {
        using Play play = Adult(1000000);
        HouseHandler handler = Play.Get<HouseHandler>();
        HouseHandler.House house = handler.houses[0];
        play.Run("HouseHandler.houseList = 0", "HouseHandler.buyHouse", "press Okay", "LuxuryPageHandler.CloseHousePage", "LuxuryPageHandler.OpenHousePage", "HouseHandler.ownedHouseList = 0");

        Assert.Contains("[dialog] " + house.name, play.Run("HouseHandler.viewHouseDetails"));
        Assert.Contains("\"Value: " + house.value.ToString("N0") + "\"", play.Run("show HouseDetails.valueText"));
        Assert.Contains("\"Tax Band: " + house.taxBand + "\"", play.Run("show HouseDetails.taxBandText"));
        play.Run("press Close");

        // The party may raise further dialogs, so Answer's printed text is searched along with
        // Run's.
        string party = play.Run("HouseHandler.throwParty") + play.Answer();
        Assert.Contains("[dialog] House Party", party);
        Assert.Contains("I had a party in my house.", party);

        long before = play.Player.bankBalance;
        // The party's events may have shown the events page: back to the house page.
        string sold = play.Run("MenuHandler.OpenHousePage", "HouseHandler.sellHouse");
        Assert.Contains("I sold a house for " + house.value.ToString("N0") + ".", sold);
        Assert.Equal(before + house.value, play.Player.bankBalance);
        Assert.Empty(handler.ownedHouseList.DataSource);
        Assert.Empty(play.Player.houses);
        // With the house gone the panel offers no party.
        Assert.Contains("The button for HouseHandler.throwParty can't be pressed now.", play.Run("press Okay", "LuxuryPageHandler.CloseHousePage", "LuxuryPageHandler.OpenHousePage", "HouseHandler.throwParty"));
    }

    [Fact]
    public void OfTwoLikeOwnedHousesTheSelectedOneIsSold()
    {
        using Play play = Adult(10000000);
        HouseHandler handler = Play.Get<HouseHandler>();
        HouseHandler.House first = handler.houses[0];
        // Names alike up to "bathroom(s)", as the selection used to cut them.
        int twin = handler.houses.FindIndex(1, h => h.name.StartsWith(first.name.Split('(')[0]) && h.value != first.value);
        HouseHandler.House second = handler.houses[twin];
        // The twin is bought first, so the owned list is in purchase order: the twin, then the
        // first.
        play.Run("HouseHandler.houseList = " + twin, "HouseHandler.buyHouse", "press Okay", "HouseHandler.houseList = 0", "HouseHandler.buyHouse", "press Okay");
        Assert.Equal(new[] { second.name, first.name }, handler.ownedHouseList.DataSource);

        play.Run("LuxuryPageHandler.CloseHousePage", "LuxuryPageHandler.OpenHousePage");
        // Row 1 is the first house, and the printed price shows which one was sold.
        Assert.Contains(" for " + first.value.ToString("N0") + ".", play.Run("HouseHandler.ownedHouseList = 1", "HouseHandler.sellHouse", "press Okay"));
        // The sold row is gone, and with it the choice: a second press sells nothing.
        Assert.Contains("[dialog] Try Again", play.Run("HouseHandler.sellHouse", "press Okay"));
        Assert.Equal(second.value, play.Player.houses.Single().value);
        // The owned list shows the remaining house at row 0 with nothing selected.
        Assert.Contains(": 0: " + second.name + " (selected: -1)", play.Run("show CurrentHouseChecker.ownedHomeList"));
    }

    [Fact]
    public void MortgagePaymentsRunInAgeUpsAndDebtWarnsThenEvicts()
    {
        using Play play = Mortgaged(out int value);
        // Aging one year takes a year off the term and adds twelve payments: with 60,000 down and
        // 1,000 a month, totalPaid is 72,000.
        int monthly = play.Player.houses[0].mortgage.monthlyAmount;
        play.AgeTo(19);
        HouseHandler.Mortgage mortgage = play.Player.houses[0].mortgage;
        Assert.Equal((19, value / 5 + monthly * 12), (mortgage.repaymentTerm, mortgage.totalPaid));

        play.Player.bankBalance = -1000;
        int warnings = mortgage.bankWarnings;
        // Seeds the debt check's first coin to 0, which must give the mortgage warning.
        SeedFor(() => Random.Range(0, 2) == 0);
        string warned = play.Run("DebtHandler.CheckDebt") + play.Answer();
        Assert.Contains("My mortgage lender has given me a warning as I have failed to make a payment on my mortgage.", warned);
        Assert.Equal(warnings + 1, play.Player.houses[0].mortgage.bankWarnings);

        HouseHandler.House house = play.Player.houses[0];
        // Three warnings already; the copy is written back so that the player's list holds them.
        house.mortgage.bankWarnings = 3;
        play.Player.houses[0] = house;
        play.Player.bankBalance = 0;
        SeedFor(() => Random.Range(0, 2) >= 0 && Random.Range(1, 5) == 1); // any coin, then the court's eviction
        string evicted = play.Run("DebtHandler.CheckDebt");
        Assert.Contains("I have gone to court for not making payments on my mortgage.", evicted);
        Assert.Contains("The court evicted me from my " + house.numberOfBedrooms + " bedroom house", evicted);
        Assert.Contains("I am now homeless.", evicted);
        Assert.Empty(play.Player.houses);
        // Eviction empties the page's owned list as well as the player's houses.
        Assert.Empty(Play.Get<HouseHandler>().ownedHouseList.DataSource);
    }

    [Fact]
    public void TheLastMortgageYearPaysOnlyWhatIsLeft()
    {
        using Play play = Mortgaged(out int value);
        HouseHandler.House house = play.Player.houses[0];
        // A term of 1 makes the next world sim the last year; afterwards totalPaid equals the full
        // value, deposit included.
        house.mortgage.repaymentTerm = 1;
        play.Player.houses[0] = house;
        play.Player.bankBalance = 10000000;

        Assert.Contains("I've paid off my mortgage for the house", play.Run("WorldHandler.worldSim"));
        Assert.Equal(value, play.Player.houses[0].mortgage.totalPaid);
        // The year's bills, whose mortgage part is what was left, and nothing on top.
        Assert.Equal(10000000 - play.Player.monthlyOutgoings * 12, play.Player.bankBalance);
    }

    [Fact]
    public void TheCourtsNewTermsStayWithTheHouse()
    {
        using Play play = Mortgaged(out int value);
        HouseHandler.House house = play.Player.houses[0];
        house.mortgage.bankWarnings = 3;
        play.Player.houses[0] = house;

        int years = 0;
        // Any coin, then the court's better terms, a longer term and its years.
        SeedFor(() => Random.Range(0, 2) >= 0 && Random.Range(1, 5) == 4 && Random.Range(1, 3) == 1 && (years = Random.Range(1, 10)) > 0);
        Assert.Contains("My mortgage lender extended my repayment term by " + years + " years.", play.Run("DebtHandler.CheckDebt"));
        HouseHandler.Mortgage mortgage = play.Player.houses[0].mortgage;
        Assert.Equal(20 + years, mortgage.repaymentTerm);
        // Recomputed from the debt before the change: 240,000 left over 20 + 4 years is 240,000 /
        // 24 / 12 = 833 a month.
        Assert.Equal(house.mortgage.mortgageLeft / (20 + years) / 12, mortgage.monthlyAmount);
    }

    [Fact]
    public void ACarIsBoughtDrivenOnlyWithALicenceAndSold()
    {
        using Play play = Adult(100000);
        CarHandler handler = Play.Get<CarHandler>();
        CarHandler.Car car = handler.cars[0];
        play.Run("LuxuryPageHandler.OpenCarPage", "CarHandler.carList = 0");
        // Selecting row 0 stores a selection name beginning with that car's name.
        Assert.StartsWith(handler.selectedCarName, car.name);

        string bought = play.Run("CarHandler.buyCar", "press Okay");
        Assert.Contains("I bought a car for " + car.value.ToString("N0") + ".", bought);
        // The bought row is gone, and with it the choice: a second press buys nothing.
        Assert.Contains("[dialog] Try Again", play.Run("CarHandler.buyCar", "press Okay"));
        Assert.Equal(100000 - car.value, play.Player.bankBalance);
        Assert.Equal(new[] { car.name }, handler.ownedCarList.DataSource);
        // Without a licence the drive is refused.
        Assert.Contains("You have not passed your driving test.", play.Run("CarEvents.GoForADriveCheck", "press Okay"));

        play.Player.drivingLicense = true;
        // Reopened, the panel offers the bought car for sale.
        play.Run("LuxuryPageHandler.CloseCarPage", "LuxuryPageHandler.OpenCarPage");
        // With a licence but no owned row selected, the drive check answers Try Again.
        Assert.Contains("[dialog] Try Again", play.Run("CarEvents.GoForADriveCheck", "press Okay"));
        Assert.Contains("I went for a drive in my car.", play.Run("CarHandler.ownedCarList = 0", "CarEvents.GoForADriveCheck") + play.Answer());

        // Back from the events page a drive may show, the car panel lists the cars afresh, unchosen.
        string sold = play.Run("MenuHandler.OpenHousePage", "CarHandler.ownedCarList = 0", "CarHandler.sellCar", "press Okay");
        Assert.Contains("I sold a car for " + car.value.ToString("N0") + ".", sold);
        // The car sells for what it cost, so the balance is back to 100,000.
        Assert.Equal(100000, play.Player.bankBalance);
        Assert.Empty(handler.ownedCarList.DataSource);
        Assert.Contains("You do not own a vehicle.", play.Run("CarEvents.GoForADriveCheck"));
    }

    /// <summary>
    /// roll is the first Range(0, 4) draw of the drive: 0 gives road rage and 2 a fan; the result
    /// line of each button is checked.
    /// </summary>
    [Theory]
    [InlineData(0, "Road Rage", "Stay Behind", "I stayed behind them.")]
    [InlineData(0, "Road Rage", "Beep Them", "I honked them.")]
    [InlineData(0, "Road Rage", "Overtake Them", "I tried to overtake the car infront.")]
    [InlineData(2, "Your Biggest Fan", "Argue", "I shouted at them")]
    [InlineData(2, "Your Biggest Fan", "Assault", "I assaulted them")]
    public void ADriveMeetsOtherDriversAndFans(int roll, string title, string button, string result)
    {
        using Play play = Adult(0);
        play.Player.drivingLicense = true;
        // A car is added directly rather than bought, with the balance left at 0.
        play.Player.cars.Add(new CarHandler.Car { name = "5L engine, 2 door petrol sports car", vehicleType = "Sports Car" });
        play.Run("LuxuryPageHandler.OpenCarPage", "CarHandler.ownedCarList = 0");

        SeedFor(() => Random.Range(0, 4) == roll);
        Assert.Contains("[dialog] " + title, play.Run("CarEvents.GoForADriveCheck"));
        Assert.Contains(result, play.Run("press " + button));
    }

    [Fact]
    public void TheDrivingTestCostsAndGivesTheLicenceOnAPass()
    {
        using Play play = new Play(3);
        // One year below the driving age, so the next Age offers the test.
        play.AgeTo(play.Player.CountryLivingIn.drivingAge - 1);
        Assert.Contains("[dialog] Vroooooom", play.Run("AgeHandler.Age"));
        play.Player.bankBalance = 0;
        // With 0 in the bank, Yes is refused with the 60 fee.
        Assert.Contains("You can't afford to do this as it costs: 60.", play.Run("press Yes", "press Okay"));

        play.Player.bankBalance = 200;
        play.Run("MenuHandler.OpenPesonalPage");
        // A first draw below 47 fails the exam and one of 60 or more passes it; both attempts are
        // charged, so 200 minus 2 × 60 leaves 80.
        SeedFor(() => Random.Range(0, 99) < 47);
        Assert.Contains("[dialog] Road Unworthy", play.Run("DrivingHandler.ExaminationButton", "press Okay"));
        Assert.False(play.Player.drivingLicense);
        SeedFor(() => Random.Range(0, 99) >= 60);
        string passed = play.Run("DrivingHandler.ExaminationButton", "press Okay");
        Assert.Contains("You passed your driving test after 2 attempt(s).", passed);
        Assert.True(play.Player.drivingLicense);
        Assert.Equal(200 - 2 * 60, play.Player.bankBalance);
        // The page's one driving-test button is off, and the licence is on the CV.
        Assert.Contains("(interactable: False)", play.Run("show StatsPageHandler.drivingTest"));
        Assert.Contains("The button for DrivingHandler.ExaminationButton can't be pressed now.", play.Run("DrivingHandler.ExaminationButton"));
        // The licence is listed among the qualifications on the education page.
        Assert.Contains("Full driving license.", play.Run("MenuHandler.OpenEducationPage", "show EducationHandler.qualList"));
    }
}
