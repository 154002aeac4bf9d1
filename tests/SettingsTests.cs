/*
 * Covers the settings page, themes, the custom character designer, rewarded and interval ads,
 * sharing and screenshots, Play Games sign-in and the changelog. Each test drives a Play session
 * through text commands such as "Class.Method", "Class.field = value", "show Class.field" and
 * "press Label", and checks the text that Run returns. Started holds what the start printed. Tests
 * that check persistence give two successive sessions the same temporary prefs directory, so the
 * second reads what the first saved.
 */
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
        // The first two sessions share this fresh directory, so the second finds what the first
        // wrote. The third session runs without it and is expected to show every notification.
        string prefs = Directory.CreateTempSubdirectory("prefs").FullName;
        // These are the toggle fields used as command targets. The PlayerPrefs keys checked later
        // are spelled differently.
        string[] toggles = { "analyticsSending", "warNofitications", "disasterNofitications", "familyNofitications" };
        using (Play play = new Play(240, prefs))
        {
            // Analytics are sent on the first start while sending is still on. After the toggle is
            // turned off, the restarted session must print none.
            Assert.Contains("[analytics] birthStats", play.Started);
            // The slider and the toggles call their handlers when set.
            play.Run("MenuHandler.OpenSettingsPage", "SettingsHandler.eventsLogSpeed = 120");
            // Setting the slider also rewrites its header label, which is read back through show.
            Assert.Contains("\"Events Log Speed: 120\"", play.Run("show SettingsHandler.eventsLogHeader"));
            // One Run call takes all four assignments. Each handler stores its toggle, and the war
            // key is checked here as 0.
            play.Run(toggles.Select(toggle => "SettingsHandler." + toggle + " = false").ToArray());
            Assert.Equal(0, PlayerPrefs.GetInt("WarNotifications"));
        }
        string silenced;
        using (Play again = new Play(240, prefs))
        {
            // The restart reads back the slider value and all four toggles from the shared
            // directory.
            Assert.DoesNotContain("[analytics]", again.Started);
            Assert.Contains("\"Events Log Speed: 120\"", again.Run("show SettingsHandler.eventsLogHeader"));
            foreach (string toggle in toggles)
            {
                Assert.Contains("False", again.Run("show SettingsHandler." + toggle));
            }
            // After the restart, each of the four differently named keys must hold 0.
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { "SendingAnalytics", "WarNotifications", "DisasterNotifications", "FamilyNotifications" }.Select(PlayerPrefs.GetInt));
            // This is the ageing output with every notification off, kept to compare against a
            // session that has them on.
            silenced = again.AgeTo(14);
        }
        using (Play loud = new Play(240))
        {
            // Ageing to 14 with the default settings shows war, disaster and family news. Each of
            // these must appear here and be missing from the silenced output.
            string told = loud.AgeTo(14);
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
        // The dropdown lists the schemes by index and name, and the assignment below selects one
        // by name.
        Assert.Contains("0: InstCoffee | 1: InstNight", play.Run("show ColourSchemeManager.schemeList"));
        // Applying a theme only saves its name and reports that it waits for the next life.
        string chosen = play.Run("ColourSchemeManager.schemeList = InstNight", "ColourSchemeManager.ApplyColourScheme");
        Assert.Contains("The theme 'InstNight' will be applied on your next life.", chosen);
        Assert.Equal("InstNight", PlayerPrefs.GetString("Colour Scheme"));
        // Closing the dialog and starting a random new life is what puts the saved theme into
        // effect.
        play.Run("press Okay", "OptionsHandler.NewLife", "press Random", "press Okay");
        // The texts of every Text under the EventsLog-tagged object are joined so that the colour
        // tag on the first entry can be searched.
        string log = string.Concat(GameObject.FindGameObjectWithTag("EventsLog").GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Contains("<color=#1E1E28>0 Years Old", log);
    }

    [Fact]
    public void ACustomCharacterIsBornExactlyAsDesigned()
    {
        using Play play = new Play();
        // After randomising, every field must be filled, so neither the first name nor the
        // nationality shows as a quoted blank.
        play.Run("OptionsHandler.NewLife", "press Custom", "CustomCharacterDashboard.RandomiseCharacter");
        Assert.DoesNotContain("\"\"", play.Run("show CustomCharacterDashboard.firstname", "show CustomCharacterDashboard.nationality"));
        play.Run("CustomCharacterDashboard.firstname = Ada", "CustomCharacterDashboard.surname = Lovelace",
            "CustomCharacterDashboard.countryOfBirth = Spain", "CustomCharacterDashboard.gender = Female");
        // The nationality follows the country of birth as soon as the country is set, before the
        // character is created.
        Assert.Contains("\"Spanish\"", play.Run("show CustomCharacterDashboard.nationality"));
        string born = play.Run("CustomCharacterDashboard.CreateCustomCharacter");
        Assert.Contains("You were born a female, in Spain.", born);
        Assert.Contains("Your name is Ada Lovelace.", born);
        // The created player keeps that derived nationality, and the handler's CustomCharacter
        // flag is false again afterwards.
        Assert.Equal("Spanish", play.Player.nationality);
        Assert.False(CustomCharacterHandler.instance.CustomCharacter);
    }

    [Fact]
    public void AnEmptyNameIsRefusedWithFocusAndTheDesignerCloses()
    {
        using Play play = new Play();
        You first = play.Player;
        // The designer is reached here through the obituary's custom option, so the player is
        // marked dead first.
        play.Player.alive = false;
        // Only the first name is set, so creating the character is refused for the blank surname.
        play.Run("OptionsHandler.ObituaryNewLifeCustom", "CustomCharacterDashboard.firstname = Ada", "CustomCharacterDashboard.CreateCustomCharacter");
        CustomCharacterDashboard designer = Play.Get<CustomCharacterDashboard>();
        // The refusal moves focus to the surname field and leaves the same player in place.
        Assert.Same(designer.surname, Selectable.focused);
        Assert.Same(first, play.Player);
        play.Run("CustomCharacterDashboard.CloseCCD");
        // Closing the designer hides the panel held by the options handler.
        Assert.Contains("hidden", play.Run("show OptionsHandler.CustomCharacterDesigner"));
    }

    [Fact]
    public void TheRewardedAdsPayOnceAndNotTheDead()
    {
        using Play play = new Play();
        play.Run("MenuHandler.OpenSettingsPage");
        // On the settings page the ad button is enabled until the reward has been paid.
        Assert.Contains("(interactable: True)", play.Run("show AdButtonHandler.watchAd"));
        long balance = play.Player.bankBalance;
        string paid = play.Run("OptionsHandler.WatchAd");
        Assert.Contains("[dialog] Easy Money", paid);
        // The reward is a flat 25000 added to the balance.
        Assert.Equal(balance + 25000, play.Player.bankBalance);
        // The button stays disabled after the dialog closes, so the reward is paid once in this
        // life.
        Assert.Contains("(interactable: False)", play.Run("press Okay", "show AdButtonHandler.watchAd"));
        // Happiness is pinned at 50, so the cinema ad's bonus must give exactly 75.
        int happiness = play.Player.happiness = 50;
        Assert.Contains("I saw a film at the cinema.", play.Run("OptionsHandler.WatchCinemaAd"));
        Assert.Equal(happiness + 25, play.Player.happiness);
        // The next life's settings page offers the ad again.
        play.Run("press Okay", "OptionsHandler.NewLife", "press Random", "press Okay");
        // A dead player gets a refusal message instead of the funds, and the balance does not
        // change.
        play.Player.alive = false;
        balance = play.Player.bankBalance;
        Assert.Contains("Your character is dead, so we can't wire the funds", play.Run("MenuHandler.OpenSettingsPage", "OptionsHandler.WatchAd"));
        Assert.Equal(balance, play.Player.bankBalance);
    }

    [Fact]
    public void TheOptionsShareTheLogAndOpenTheirScreens()
    {
        using Play play = new Play();
        // One age-up makes the shared log hold both year 0 and year 1.
        play.Run("AgeHandler.Age");
        string shared = play.Run("OptionsHandler.ShareEventsLog");
        // The share goes out as an Android intent whose subject names the player.
        Assert.Contains("[extra android.content.Intent.EXTRA_SUBJECT] Event Log: " + play.Player.fullName, shared);
        Assert.Contains("0 Years Old", shared);
        Assert.Contains("1 Years Old", shared);
        // Rich-text tags from the on-screen log are stripped, so no '<' is left in the shared
        // text.
        Assert.DoesNotContain("<", shared);
        play.Run("OptionsHandler.TakeScreenshot");
        // The screenshot file is named from the player's full name and current country, under the
        // persistent data path.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, play.Player.fullName + " - " + play.Player.CountryLivingIn.countryName + ".png")));
        // These options only report their outward action, and the output keeps the order in which
        // they were called.
        string screens = play.Run("OptionsHandler.LoadChangelog", "OptionsHandler.ShowLeaderboards", "OptionsHandler.ShowAchievements", "OptionsHandler.ExitGame");
        Assert.Contains("[open URL] http://changelog.example/notes-1-0", screens);
        Assert.Contains("[play games] leaderboards\n[play games] achievements\n[quit]", screens);
    }

    [Fact]
    public void AnIntervalAdShowsThroughTapjoyOnceEnoughLivesAreCounted()
    {
        using Play play = new Play();
        // Tapjoy is connected at start, so the interval ad has a source to show through.
        Assert.True(Tapjoy.IsConnected);
        // Each new life takes three commands: choose a new life, pick Random, and close the birth
        // dialog.
        string[] twoLives = { "OptionsHandler.NewLife", "press Random", "press Okay", "OptionsHandler.NewLife", "press Random", "press Okay" };
        string lives = play.Run(twoLives);
        Assert.DoesNotContain("[ad] BetweenLives", lives);
        // Two new lives leave the counter at 3 with no ad shown yet.
        Assert.Equal(3, AdManager.instance.currentLivesCounter);
        lives = play.Run(twoLives);
        Assert.Contains("[ad] BetweenLives", lives);
        // Two more lives trigger the ad, and the counter is brought back down to 2 or less.
        Assert.True(AdManager.instance.currentLivesCounter <= 2);
    }

    [Fact]
    public void PlayGamesSignsInAtStartSignsOutAndRecordsAchievements()
    {
        using Play play = new Play();
        Assert.Contains("[play games] signed in", play.Started);
        // Sign-in happens at start. Signing out both reports to Social and shows a message.
        string signedOut = play.Run("SettingsHandler.SignOutGPGS");
        Assert.Contains("[play games] signed out", signedOut);
        Assert.Contains("You have signed out of Google Play Game Services.", signedOut);
        play.Run("press Okay", "OptionsHandler.WatchCinemaAd");
        // Achievements still reach Social.Reports after signing out: the cinema ad records one at
        // progress 100.
        Assert.Equal("[achievement] CgkI_7LkieQEEAIQHQ 100", Social.Reports.Last());
    }

    [Fact]
    public void TheChangelogFillsASizedBoxAndTheVersionShows()
    {
        using Play play = new Play();
        Changelog changelog = Play.Get<Changelog>();
        Assert.StartsWith("Version 1.0\n", changelog.changelogLocation.text);
        // The box height is the number of lines times the font size, and the top edge sits at a
        // zero offset. For example, 40 lines at size 30 give a height of 1200.
        Assert.Equal(changelog.totalLines.Length * changelog.changelogLocation.fontSize, changelog.changelogLocation.rectTransform.sizeDelta.y);
        Assert.Equal(0, changelog.changelogLocation.rectTransform.offsetMax.y);
        play.Run("MenuHandler.OpenSettingsPage");
        // The settings page shows the same version line that the changelog starts with.
        Assert.Contains("\"Version 1.0\"", play.Run("show AppVersion.appVersionText"));
    }
}
