/*
 * Drives the music and art careers through the Play harness by sending it command strings: calling
 * a handler, setting a field, pressing a dialog button or showing a widget. Each test then checks
 * the text Play returns along with the player's fields. Career ages a fresh player, reseeds
 * Unity's Random and opens a career dashboard. MakeAct fills the act form on that open music
 * dashboard. Number pulls a figure out of returned text so assertions can recompute balances, fans
 * and reputation from it. Each test holds its own Play in a using block.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The music career (acts, records, tours, offers) and the art career (paintings).</summary>
public class MusicArtTests
{
    /// <summary>A player aged to the career's least age, seeded again, who opened its dashboard from the work page.</summary>
    static Play Career(string career, int seed = 1)
    {
        Play play = new Play(seed);
        // Music is entered at age 12 and any other career name at age 10.
        play.AgeTo(career == "Music" ? 12 : 10);
        // Random is reseeded after ageing, so the draws that follow do not depend on how many the
        // age-ups used; the seeded tests below rely on that.
        Random.InitState(seed);
        // The career list is set before OpenDashboard runs, so the dashboard opens with that
        // career selected.
        play.Run("MenuHandler.OpenWorkPage", "CareerHandler.careerList = " + career, "CareerHandler.OpenDashboard");
        return play;
    }

    /// <summary>Makes an act through the form of the open music dashboard.</summary>
    static BandHandler.Artist MakeAct(Play play, string name, string members = "4")
    {
        // A null members sends an empty command instead of setting the spinner, leaving its
        // default; the Bob act relies on that default, which a later assertion checks is one
        // member.
        play.Run("BandHandler.CreateArtistButton", "BandCreator.artistNameInput = " + name, members == null ? "" : "BandCreator.amountMembersSpinner = " + members, "press Create");
        // The new act is read as the last entry of the player's bands, so this assumes Create
        // appended it.
        return play.Player.bands[play.Player.bands.Count - 1];
    }

    /// <summary>
    /// Reads the first capture group of pattern and drops thousands separators before parsing: with
    /// pattern "Made ([\\d,]+)\\." and text "Made 1,234." it returns 1234. A failed match leaves
    /// the group empty, int.Parse throws and the test fails.
    /// </summary>
    static int Number(string text, string pattern)
    {
        return int.Parse(Regex.Match(text, pattern).Groups[1].Value.Replace(",", ""));
    }

    [Fact]
    public void AnActIsMadeInItsFormAndAnEmptyNameIsRefused()
    {
        using Play play = Career("Music");
        // The shown dropdown text lists its options, here beginning Rock, Pop and Jazz.
        string form = play.Run("BandHandler.CreateArtistButton", "show BandCreator.genresDropdown");
        Assert.Contains("of Rock | Pop | Jazz", form);
        // With no name entered, Create returns no text and adds no act.
        Assert.Equal("", play.Run("press Create").Trim());
        Assert.Empty(play.Player.bands);
        string made = play.Run("BandCreator.artistNameInput = The Cats", "BandCreator.amountMembersSpinner = 4", "BandCreator.genresDropdown = Jazz", "press Create");
        Assert.Contains("I created The Cats, it's jazz oriented.", made);
        Assert.Equal(4, play.Player.bands[0].members);
        Assert.Contains("\"The Cats\" of The Cats", play.Run("show MusicDashboardController.yourSelectedArtist"));
    }

    [Fact]
    public void TheChosenActsRecordIsReleasedAfterItsProductionTimeUntilTheStudioIsFull()
    {
        using Play play = Career("Music");
        MakeAct(play, "The Cats");
        BandHandler.Artist bob = MakeAct(play, "Bob", null);
        // Bob is selected before the record form opens, so records go to Bob and the first act
        // keeps none.
        play.Run("MusicDashboardController.yourSelectedArtist = Bob", "BandHandler.CreateRecordButton", "RecordCreator.RandomRecord");
        // The spinner shows as words with the number second, so Split(' ')[1] takes the production
        // years.
        int production = int.Parse(play.Run("show RecordCreator.productionTimeSpinner").Split(' ')[1]);
        // After two records are dropped, a third CreateRecordButton opens the Studio Time dialog
        // instead of the form, and Answer dismisses it.
        play.Run("press Drop Fire", "BandHandler.CreateRecordButton", "RecordCreator.recordNameInput = Second", "press Drop Fire");
        Assert.Contains("[dialog] Studio Time", play.Run("BandHandler.CreateRecordButton"));
        play.Answer();
        Assert.Empty(play.Player.bands[0].records);
        Assert.Equal(1, bob.members);
        Assert.InRange(production, 1, 10);
        // A record made at age 12 is released at 12 plus its production time: with production 3
        // the release date is 15.
        Assert.Equal(12 + production, bob.records[0].albumReleaseDate);
        Assert.False(string.IsNullOrWhiteSpace(bob.records[0].recordName));
        int fans = bob.amountOfFans;

        // One age-up releases the second record, and fans grow by a tenth of its sales in integer
        // division, so 25,009 copies add 2,500 fans.
        string year = play.AgeTo(13);
        BandHandler.Record second = bob.records[1];
        Assert.Contains("Bob's new single has been released.", year);
        Assert.Contains(second.numberOfRecordsSold.ToString("N0") + " copies.", year);
        Assert.Equal(fans + second.numberOfRecordsSold / 10, bob.amountOfFans);
        // Once a record has been released, the record button shows the form with its Drop Fire
        // button again.
        Assert.Contains("[Drop Fire]", play.Run("BandHandler.CreateRecordButton"));
    }

    [Fact]
    public void AnActToursShowsItsDetailsDisbandsAndReforms()
    {
        using Play play = Career("Music");
        BandHandler.Artist cats = MakeAct(play, "The Cats");
        play.Run("BandHandler.CreateRecordButton", "RecordCreator.recordNameInput = First", "press Drop Fire");
        // Touring is disabled in the year the first record is made. After one age-up, and with the
        // dashboard closed and reopened, it is enabled.
        Assert.Contains("(interactable: False)", play.Run("show MusicDashboardController.GoOnTour"));
        play.AgeTo(13);
        play.Run("CareerHandler.CloseMusicDashboard", "CareerHandler.OpenDashboard");
        Assert.Contains("(interactable: True)", play.Run("show MusicDashboardController.GoOnTour"));
        long bank = play.Player.bankBalance;
        int fans = cats.amountOfFans;

        string tour = play.Run("BandHandler.GoOnTour", "press Okay");
        // The crowd size is read from the tour text so the payout can be recomputed.
        int crowd = Number(tour, "crowd size played to was ([\\d,]+)");
        Assert.Contains("The Cats started, and finished the club tour after", tour);
        // A tour pays a quarter of the crowd plus 5 and adds a third of it as fans: a crowd of
        // 1,200 adds 305 to the bank and 400 fans.
        Assert.Equal(bank + crowd / 4 + 5, play.Player.bankBalance);
        Assert.Equal(fans + crowd / 3, cats.amountOfFans);
        play.Run("BandHandler.GoOnTour", "press Okay");
        // After two tours in one year, the tour button is disabled.
        Assert.Contains("(interactable: False)", play.Run("show MusicDashboardController.GoOnTour"));
        Assert.Contains("Times Toured: 2", play.Run("BandHandler.ViewArtistDetails", "press Okay"));

        // Disbanding enables Revive and disables CreateRecord; reviving sets active back to true
        // and enables CreateRecord again.
        Assert.Contains("I disbanded The Cats.", play.Run("BandHandler.quitBand"));
        Assert.Contains("(interactable: True)", play.Run("show MusicDashboardController.Revive"));
        Assert.Contains("(interactable: False)", play.Run("show MusicDashboardController.CreateRecord"));
        Assert.Contains("The Cats has reformed.", play.Run("BandHandler.reviveBand"));
        Assert.True(cats.active);
        Assert.Contains("(interactable: True)", play.Run("show MusicDashboardController.CreateRecord"));
    }

    [Theory]
    [InlineData(2, "Compilation", "Accept", "Appeared on the compilation ")]
    [InlineData(10, "Festival Season", "Decline", "Decided not to play ")]
    [InlineData(6, "Collab", "Accept", "I wrote a song with ")]
    public void AnAgeUpActsOfferActsOnItsButton(int seed, string offer, string button, string result)
    {
        using Play play = Career("Music", seed);
        BandHandler.Artist cats = MakeAct(play, "The Cats");
        cats.amountOfFans = 50000;
        cats.records.Add(new BandHandler.Record { recordName = "Old", numberOfRecordsSold = 3000000 });
        // The newline after the title makes the match cover the whole dialog title.
        Assert.Contains("[dialog] " + offer + "\n", play.Run("AgeHandler.Age"));
        long bank = play.Player.bankBalance;
        string pressed = play.Run("press " + button);
        Assert.Contains(result, pressed);
        if (offer == "Compilation")
        {
            // A compilation reports "Made N": fans rise by N and the bank by a quarter of it, so
            // Made 800 adds 800 fans and 200 money.
            int cash = Number(pressed, "Made ([\\d,]+)\\.");
            Assert.Equal(50000 + cash, cats.amountOfFans);
            Assert.Equal(bank + cash / 4, play.Player.bankBalance);
        }
        else if (offer == "Collab")
        {
            // A collab adds exactly the amount its text reports to the bank.
            Assert.Equal(bank + Number(pressed, "I made ([\\d,]+)\\."), play.Player.bankBalance);
        }
        else
        {
            // Declining the festival leaves the fans unchanged.
            Assert.Equal(50000, cats.amountOfFans);
        }
    }

    [Fact]
    public void APaintingIsFinishedListedViewedAndSoldAndAnotherCanBeStarted()
    {
        using Play play = Career("Artist");
        // Artistic is fixed at 60 so the painting does not rest on the generated stat.
        play.Player.artistic = 60;
        // No style counts as chosen until one is picked.
        play.Run("ArtistHandler.CreateAPaintingButton", "PaintingCreator.paintingNameInput = Pears");
        // A name alone, with no style picked, makes Create Painting return no text and adds no
        // painting.
        Assert.Equal("", play.Run("press Create Painting").Trim());
        Assert.Empty(play.Player.paintings);
        play.Run("PaintingCreator.RandomPainting");
        // RandomPainting fills the form, so neither the subject nor the name shows as empty
        // quotes.
        Assert.DoesNotContain("\"\"", play.Run("show PaintingCreator.subjectDropdown", "show PaintingCreator.paintingNameInput"));
        play.Run("PaintingCreator.paintingNameInput = Pears", "PaintingCreator.subjectDropdown = Fruit", "PaintingCreator.artStyleDropdown = Cubist", "PaintingCreator.yearsToSpendPaintingSpinner = 1");
        Assert.Contains("I started painting \"Pears\".", play.Run("press Create Painting"));
        // While a painting is in progress, the create button is disabled.
        Assert.Contains("(interactable: False)", play.Run("show ArtistHandler.CreatePaintingButton"));
        ArtistHandler.Painting pears = play.Player.paintings[0];

        // One age-up finishes a one-year painting and shows a dialog with its name, description
        // and value.
        string year = play.AgeTo(11);
        Assert.Contains("[dialog] Pears\n" + pears.description, year);
        Assert.Contains("Value: " + pears.value.ToString("N0"), year);
        Assert.Contains("I finished painting \"Pears\".", year);
        Assert.Contains("(interactable: True)", play.Run("show ArtistHandler.CreatePaintingButton"));
        Assert.Contains(pears.description, play.Run("ArtistHandler.paintingsList = Pears", "ArtistHandler.ViewPaintingDetails", "press Okay"));

        long bank = play.Player.bankBalance;
        int happiness = play.Player.happiness;
        // Selling pays the painting's value, raises happiness and removes it from the list.
        Assert.Contains("I sold my painting, \"Pears\", for " + pears.value.ToString("N0") + ".", play.Run("ArtistHandler.SellPainting", "press Okay"));
        Assert.Equal(bank + pears.value, play.Player.bankBalance);
        Assert.True(play.Player.happiness > happiness);
        Assert.Empty(play.Player.paintings);
        // The list is left with no selection (-1), and a new random painting can still be started.
        Assert.Contains("(selected: -1)", play.Run("show ArtistHandler.paintingsList"));
        Assert.Contains("I started painting", play.Run("ArtistHandler.CreateAPaintingButton", "PaintingCreator.RandomPainting", "press Create Painting"));
    }

    [Fact]
    public void TheSelectedPaintingIsSoldNotOneWhoseNameContainsIt()
    {
        using Play play = Career("Artist");
        // Sunset and Sun are each started and then finished by one age-up, in that order.
        foreach (string name in new[] { "Sunset", "Sun" })
        {
            play.Run("ArtistHandler.CreateAPaintingButton", "PaintingCreator.paintingNameInput = " + name, "PaintingCreator.artStyleDropdown = Cubist", "press Create Painting");
            play.AgeTo(play.Player.age + 1);
        }
        ArtistHandler.Painting sun = play.Player.paintings[1];
        long bank = play.Player.bankBalance;
        // Selecting index 1 sells Sun alone and leaves Sunset, so the sale follows the selected
        // entry rather than matching names by text.
        Assert.Contains("I sold my painting, \"Sun\", for " + sun.value.ToString("N0") + ".", play.Run("ArtistHandler.paintingsList = 1", "ArtistHandler.SellPainting", "press Okay"));
        Assert.Equal(bank + sun.value, play.Player.bankBalance);
        Assert.Equal("Sunset", play.Player.paintings.Single().paintingName);
        // Sunset, the only painting left, is sold by the next sale.
        Assert.Contains("I sold my painting, \"Sunset\"", play.Run("ArtistHandler.SellPainting", "press Okay"));
    }

    [Fact]
    public void APerfectPaintingIsWorthDouble()
    {
        using Play play = Career("Artist");
        play.Player.artistic = 200;
        play.Run("ArtistHandler.CreateAPaintingButton", "PaintingCreator.paintingNameInput = Pears", "PaintingCreator.artStyleDropdown = Cubist", "press Create Painting");
        // (Perfect 3 + 1 year) times the reputation the first painting seeds from artistic, doubled.
        Assert.Equal(ArtistHandler.Painting.paintingQuality.Perfect, play.Player.paintings[0].quality);
        Assert.Equal(1600, play.Player.paintings[0].value);
    }

    [Fact]
    public void AnOfficeBuysCopiesOfAFinishedPainting()
    {
        using Play play = Career("Artist", 7);
        play.Run("ArtistHandler.CreateAPaintingButton", "PaintingCreator.paintingNameInput = Pears", "PaintingCreator.artStyleDropdown = Cubist", "press Create Painting");
        play.AgeTo(11);
        // Reputation is raised to 30,000 after the painting is finished; with seed 7, the next
        // age-up brings the Office Art offer.
        play.Player.artistReputation = 30000;
        string offer = play.Run("AgeHandler.Age");
        Assert.Contains("[dialog] Office Art", offer);
        int deal = Number(offer, "Deal Value: ([\\d,]+)");
        long bank = play.Player.bankBalance;
        Assert.Contains("The deal was worth " + deal.ToString("N0") + ".", play.Run("press Sell Copies"));
        Assert.Equal(bank + deal, play.Player.bankBalance);
        // Selling copies pays the deal and adds a third of it to reputation, so a deal of 900 adds
        // 300.
        Assert.Equal(30000 + deal / 3, play.Player.artistReputation);
    }
}
