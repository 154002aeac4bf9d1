/*
 * Tests the start of a life and basic play: the birth text and tutorial, ageing, switching menu
 * pages, new lives, reading country data under another locale, and the handling of bad commands.
 * The tutorial depends on saved data. Two sessions sharing one prefs directory show it only the
 * first time, and pointing Application.persistentDataPath at an empty directory brings it back.
 * Each test drives a Play session with text commands and reads its output.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start: the scene is built, a life begins, ages, and its pages and commands work.</summary>
public class StartTests
{
    [Fact]
    public void ALifeStartsWithItsBirthAndTheTutorialOnlyOnce()
    {
        // Both sessions share this directory, so the second finds that the tutorial has already
        // been seen.
        string prefs = Directory.CreateTempSubdirectory("prefs").FullName;
        using (Play play = new Play(1, prefs))
        {
            Assert.Contains("0 Years Old", play.Started);
            Assert.Contains("You were born a " + play.Player.gender.ToLower() + ", in " + play.Player.countryOfBirth.countryName + ".", play.Started);
            Assert.Contains("Your name is " + play.Player.fullName + ".", play.Started);
            Assert.Contains("[dialog] A New Life", play.Started);
            Assert.Contains("[dialog] Tutorial", play.Started);
            Assert.NotNull(play.Player.father);
            Assert.NotNull(play.Player.mother);
        }
        using (Play again = new Play(2, prefs))
        {
            Assert.Contains("[dialog] A New Life", again.Started);
            // The birth dialog appears in every life, but the tutorial appears only on the first
            // start.
            Assert.DoesNotContain("Tutorial", again.Started);
        }
    }

    [Fact]
    public void TheFirstStartTutorialBlocksTheAgeButtonUntilItIsAnswered()
    {
        using Play play = new Play();
        // A device that never played: the next life starts with the tutorial again.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("prefs").FullName;
        // With an empty data path, the next life counts as a first start again.
        Assert.Contains("[dialog] Tutorial", play.Run("OptionsHandler.NewLife", "press Random"));
        // While the tutorial is open, ageing is refused with this message and the age stays at 0.
        Assert.Equal("The dialog \"Tutorial\" is open: answer it first.", play.Run("AgeHandler.Age").Trim());
        Assert.Equal(0, play.Player.age);
        // Two Okay presses clear the open dialogs, after which ageing reaches year one.
        Assert.Contains("1 Years Old", play.Run("press Okay", "press Okay", "AgeHandler.Age"));
    }

    [Fact]
    public void AgeingAddsTheYearAndOpensTheLotteryAtEighteen()
    {
        using Play play = new Play();
        string year = play.Run("AgeHandler.Age");
        Assert.Contains("1 Years Old", year);
        play.AgeTo(17);
        // At 17 the lottery button is disabled, and the age-up to 18 enables it.
        Assert.Contains("(interactable: False)", play.Run("show AgeHandler.lotteryButton"));
        Assert.Contains("18 Years Old", play.Run("AgeHandler.Age"));
        Assert.Contains("(interactable: True)", play.Run("show AgeHandler.lotteryButton"));
    }

    [Fact]
    public void AMenuShowsOnePageAndItsComponentsRefresh()
    {
        using Play play = new Play();
        play.AgeTo(12);
        // Opening one page hides the others and refreshes its own components, here the romance
        // page's find-love button at 12.
        play.Run("MenuHandler.OpenRomancePage");
        Assert.Contains("shown", play.Run("show MenuHandler.romancePage"));
        Assert.Contains("hidden", play.Run("show MenuHandler.eventPage"));
        Assert.Contains("\"Sexuality\" (interactable: True)", play.Run("show PartnerPageHandler.findLove"));
        play.Run("MenuHandler.OpenEventsPage");
        Assert.Contains("hidden", play.Run("show MenuHandler.romancePage"));
    }

    [Fact]
    public void ANewLifeRebuildsTheSceneOnlyWhenChosen()
    {
        using Play play = new Play();
        You first = play.Player;
        // Answering No keeps the same player object, while Random replaces it.
        play.Run("OptionsHandler.NewLife", "press No");
        Assert.Same(first, play.Player);
        string reborn = play.Run("OptionsHandler.NewLife", "press Random");
        Assert.NotSame(first, play.Player);
        Assert.Contains("Your name is " + play.Player.fullName + ".", reborn);
    }

    [Fact]
    public void TheCountriesReadTheSameUnderACommaDecimalLocale()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture writes decimals with a comma, so the country data must be read
        // independently of the current culture to give 9.1.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            using Play play = new Play();
            CountryHandler.Country japan = CountryHandler.instance.country.First(c => c.countryName == "Japan");
            Assert.Equal(9.1f, japan.maximumRichterScale);
            // The population is integer-divided by 1000 before multiplying by 1.9, and the result
            // is truncated. For example, 125,500 gives 125 and an army of 237.
            Assert.Equal((int)(1.9f * (japan.population / 1000)), japan.armySize);
        }
        finally
        {
            // The culture is restored in finally so that later tests run under the original one.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void AnUnknownCommandIsSaidAndPlayGoesOn()
    {
        using Play play = new Play();
        // Bad class, method, button and command names each produce a message instead of an error,
        // and ageing still works afterwards.
        Assert.Equal("Unknown class Foo.", play.Run("Foo.Bar").Trim());
        Assert.Equal("Unknown method AgeHandler.Nope.", play.Run("AgeHandler.Nope").Trim());
        play.Run("OptionsHandler.NewLife");
        Assert.StartsWith("No button \"Nope\" in the dialog", play.Run("press Nope"));
        // This closes the new-life dialog that was left open by the bad press.
        play.Run("press No");
        Assert.Equal("Unknown command foo.", play.Run("foo").Trim());
        Assert.Contains("1 Years Old", play.Run("AgeHandler.Age"));
    }
}
