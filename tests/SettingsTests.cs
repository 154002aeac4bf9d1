using System.IO;
using System.Linq;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Settings, themes, the custom character, the options menu, ads and sign-in.</summary>
public class SettingsTests
{
    [Fact]
    public void SettingsAreReadBackAfterARestartAndLeaveTheirEventsOutOfTheLog()
    {
        string prefs = Directory.CreateTempSubdirectory("prefs").FullName;
        using (Play play = new Play(66, prefs))
        {
            Assert.Contains("[analytics] birthStats", play.Started);
            play.Run("SettingsHandler.eventsLogSpeed = 120");
            Assert.Contains("\"Events Log Speed: 120\"", play.Run("SettingsHandler.ChangeSpeedInHeader", "show SettingsHandler.eventsLogHeader"));
            play.Run("SettingsHandler.analyticsSending = false", "SettingsHandler.ToggleAnalytics",
                "SettingsHandler.warNofitications = false", "SettingsHandler.ToggleWarNotifications",
                "SettingsHandler.disasterNofitications = false", "SettingsHandler.ToggleDisasterNotifications",
                "SettingsHandler.familyNofitications = false", "SettingsHandler.ToggleFamilyNotifications");
            Assert.Equal(0, PlayerPrefs.GetInt("WarNotifications"));
        }
        string silenced;
        using (Play again = new Play(66, prefs))
        {
            Assert.DoesNotContain("[analytics]", again.Started);
            Assert.Contains("\"Events Log Speed: 120\"", again.Run("show SettingsHandler.eventsLogHeader"));
            Assert.Contains("False", again.Run("show SettingsHandler.familyNofitications"));
            silenced = again.Run(Enumerable.Repeat("AgeHandler.Age", 14).ToArray());
        }
        using (Play loud = new Play(66))
        {
            string told = loud.Run(Enumerable.Repeat("AgeHandler.Age", 14).ToArray());
            foreach (string news in new[] { "[dialog] War", "have been affected", "My Father" })
            {
                Assert.Contains(news, told);
                Assert.DoesNotContain(news, silenced);
            }
        }
    }

    [Fact]
    public void AChosenThemeIsSavedAndAppliedOnTheNextLife()
    {
        using Play play = new Play();
        Assert.Contains("0: InstCoffee | 1: InstNight", play.Run("show ColourSchemeManager.schemeList"));
        string chosen = play.Run("ColourSchemeManager.schemeList = InstNight", "ColourSchemeManager.ApplyColourScheme");
        Assert.Contains("The theme 'InstNight' will be applied on your next life.", chosen);
        Assert.Equal("InstNight", PlayerPrefs.GetString("Colour Scheme"));
        play.Run("OptionsHandler.NewLife", "press Random");
        string log = string.Concat(GameObject.FindGameObjectWithTag("EventsLog").GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Contains("<color=#1E1E28>0 Years Old", log);
    }

    [Fact]
    public void ACustomCharacterIsBornExactlyAsDesigned()
    {
        using Play play = new Play();
        play.Run("OptionsHandler.NewLife", "press Custom", "CustomCharacterDashboard.RandomiseCharacter");
        Assert.DoesNotContain("\"\"", play.Run("show CustomCharacterDashboard.firstname", "show CustomCharacterDashboard.nationality"));
        play.Run("CustomCharacterDashboard.firstname = Ada", "CustomCharacterDashboard.surname = Lovelace",
            "CustomCharacterDashboard.countryOfBirth = Spain", "CustomCharacterDashboard.gender = Female");
        Assert.Contains("\"Spanish\"", play.Run("show CustomCharacterDashboard.nationality"));
        string born = play.Run("CustomCharacterDashboard.CreateCustomCharacter");
        Assert.Contains("You were born a female, in Spain.", born);
        Assert.Contains("Your name is Ada Lovelace.", born);
        Assert.Equal("Spanish", play.Player.nationality);
        Assert.False(CustomCharacterHandler.instance.CustomCharacter);
    }

    [Fact]
    public void AnEmptyNameIsRefusedWithFocusAndTheDesignerCloses()
    {
        using Play play = new Play();
        You first = play.Player;
        play.Player.alive = false;
        play.Run("OptionsHandler.ObituaryNewLifeCustom", "CustomCharacterDashboard.firstname = Ada", "CustomCharacterDashboard.CreateCustomCharacter");
        CustomCharacterDashboard designer = Play.Get<CustomCharacterDashboard>();
        Assert.Same(designer.surname, Selectable.focused);
        Assert.Same(first, play.Player);
        play.Run("CustomCharacterDashboard.CloseCCD");
        Assert.Contains("hidden", play.Run("show OptionsHandler.CustomCharacterDesigner"));
    }

    [Fact]
    public void TheRewardedAdsPayOnceAndNotTheDead()
    {
        using Play play = new Play();
        play.Run("MenuHandler.OpenSettingsPage");
        Assert.Contains("(interactable: True)", play.Run("show AdButtonHandler.watchAd"));
        long balance = play.Player.bankBalance;
        string paid = play.Run("OptionsHandler.WatchAd");
        Assert.Contains("[dialog] Easy Money", paid);
        Assert.Equal(balance + 25000, play.Player.bankBalance);
        Assert.Contains("(interactable: False)", play.Run("show AdButtonHandler.watchAd"));
        int happiness = play.Player.happiness = 50;
        Assert.Contains("I saw a film at the cinema.", play.Run("OptionsHandler.WatchCinemaAd"));
        Assert.Equal(happiness + 25, play.Player.happiness);
        play.Player.alive = false;
        Assert.Contains("Your character is dead, so we can't wire the funds", play.Run("OptionsHandler.WatchAd"));
    }

    [Fact]
    public void TheOptionsShareTheLogAndOpenTheirScreens()
    {
        using Play play = new Play();
        play.Run("AgeHandler.Age");
        string shared = play.Run("OptionsHandler.ShareEventsLog");
        Assert.Contains("[extra android.content.Intent.EXTRA_SUBJECT] Event Log: " + play.Player.fullName, shared);
        Assert.Contains("0 Years Old", shared);
        Assert.Contains("1 Years Old", shared);
        Assert.DoesNotContain("<", shared);
        play.Run("OptionsHandler.TakeScreenshot");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, play.Player.fullName + " - " + play.Player.CountryLivingIn.countryName + ".png")));
        string screens = play.Run("OptionsHandler.LoadChangelog", "OptionsHandler.ShowLeaderboards", "OptionsHandler.ShowAchievements", "OptionsHandler.ExitGame");
        Assert.Contains("[open URL] http://changelog.example/notes-1-0", screens);
        Assert.Contains("[play games] leaderboards\n[play games] achievements\n[quit]", screens);
    }

    [Fact]
    public void AnIntervalAdShowsThroughTapjoyOnceEnoughLivesAreCounted()
    {
        using Play play = new Play();
        Assert.True(Tapjoy.IsConnected);
        string lives = play.Run("OptionsHandler.NewLife", "press Random", "OptionsHandler.NewLife", "press Random");
        Assert.DoesNotContain("[ad] BetweenLives", lives);
        Assert.Equal(3, AdManager.instance.currentLivesCounter);
        lives = play.Run("OptionsHandler.NewLife", "press Random", "OptionsHandler.NewLife", "press Random");
        Assert.Contains("[ad] BetweenLives", lives);
        Assert.True(AdManager.instance.currentLivesCounter <= 2);
    }

    [Fact]
    public void PlayGamesSignsInAtStartSignsOutAndRecordsAchievements()
    {
        using Play play = new Play();
        Assert.Contains("[play games] signed in", play.Started);
        string signedOut = play.Run("SettingsHandler.SignOutGPGS");
        Assert.Contains("[play games] signed out", signedOut);
        Assert.Contains("You have signed out of Google Play Game Services.", signedOut);
        play.Run("OptionsHandler.WatchCinemaAd");
        Assert.Equal("[achievement] CgkI_7LkieQEEAIQHQ 100", Social.Reports.Last());
    }

    [Fact]
    public void TheChangelogFillsASizedBoxAndTheVersionShows()
    {
        using Play play = new Play();
        Changelog changelog = Play.Get<Changelog>();
        Assert.StartsWith("Version 1.0\n", changelog.changelogLocation.text);
        Assert.Equal(changelog.totalLines.Length * changelog.changelogLocation.fontSize, changelog.changelogLocation.rectTransform.sizeDelta.y);
        Assert.Equal(0, changelog.changelogLocation.rectTransform.offsetMax.y);
        play.Run("MenuHandler.OpenSettingsPage");
        Assert.Contains("\"Version 1.0\"", play.Run("show AppVersion.appVersionText"));
    }
}
