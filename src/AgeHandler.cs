/*
 * Moves the player on by one year for each Age call and hands that year to the other handlers in a
 * fixed order. A living, free player gets the age header and then the full LiveAYear run. A living
 * prisoner gets the header and a shorter run in which the jail step replaces education, jobs,
 * housing, romance, holiday, social and leisure. In either case, band and painting careers are
 * then stepped whenever the player has any. MiscLifeStuff is shared by both routes: it unlocks
 * navigation buttons by age, clamps stats and runs debt, house and follower updates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using System.Linq;

public class AgeHandler : MonoBehaviour {

    [Header("Misc")]
    public You player;
    public Text events;
    string eventsHeaderTextColour;
    public ScrollRect eventsScroll;
    public EventsLogMonitor eventsMonitor;


    [Header("Handlers")]
    public DrivingHandler driving;
    public EducationHandler education;
    public JobsHandler jobs;
    public WorldHandler world;
    public RomanceHandler romance;
    public HouseHandler houses;
    public IllnessHandler illnesses;
    public HolidayHandler holiday;
    public VicesHandler vice;
    public SocialHandler social;
    public PrisonHandler prison;
    public DebtHandler debt;
    public PregnancyHandler preggers;
    public ColourSchemeManager cs;
    public BandHandler bandH;
    public LeisureHandler leisureH;
    public ArtistHandler artistH;
    public HouseEvents houseEvents;
    public FamilyManager familyManager;
    public DisasterHandler disasterHandler;

    [Header("Nav Buttons")]
    public Button eduBut;
    public Button lotteryButton;
    public Button workBut;
    public Button askForRaise;
    public Button drivingTest;
    public Button clubbingButton;
    public Button walkDownStreetButton;
    public Button romanceBut;
    public Button houseBut;
    public Button personalBut;
    public Button ageButton;
    public GameObject BiographyView;
    public Button suicideButton;
    public Button sexualityButton;
    public Button emigrateButton;
    public Button GoBackUniversity;
    public Button leisureTimeButton;
    public Button cosmeticSurgeryButton;
    public Button socialMediaButton;
    public Button goForADrive;

    public CarHandler carHandler;

    void Awake()
    {
        // Picks the first colour scheme whose name contains the saved Colour Scheme preference and
        // keeps its event-log header colour as hex, so every age header is tinted to match.
        eventsHeaderTextColour = ColourSchemeManager.colorToHex(cs.colourSchemes.Find(x => x.schemeName.Contains(PlayerPrefs.GetString("Colour Scheme"))).eventLogHeader);
    }

    public void Age()
    {
        if (player.alive == true && player.prisoner == false)
        {
            // The increment comes before the check, so the achievement is reported in the call
            // whose increment makes the age exactly 100. The report callback ignores the result.
            player.age += 1;
            if(player.age == 100)
            {
                string achievement_live_to_100 = "ACHIEVEMENT_LIVE_TO_100_ID";
                UnityEngine.Social.ReportProgress(achievement_live_to_100, 100.0f, (bool success) => {
                });
            }
            // The header goes in before LiveAYear so that every event of the new year is logged
            // beneath it.
            AgeHeader();
            LiveAYear();
        }
        else if (player.alive == true && player.prisoner == true)
        {
            player.age += 1;
            AgeHeader();
            // In prison the world simulation runs after the personal checks, whereas LiveAYear
            // runs it first. Vice and illness checks still run in prison.
            vice.ViceChance();
            illnesses.DurationChecker(player);
            prison.InJail(player);
            world.worldSim();
            preggers.BabyChanceCheck();
            MiscLifeStuff();
            familyManager.familyEvents();
            disasterHandler.disasterChance();
            WarHandler.instance.warChance();
        }
        // This sits outside both branches, so a career with bands or paintings keeps advancing
        // whatever the alive and prisoner flags hold.
        if (player.bands.Count > 0)
        {
            bandH.MusicCareerLoopThrough();
        }
        if (player.paintings.Count > 0)
        {
            artistH.ArtistCareerLoopThrough();
        }
    }

    public void AgeHeader()
    {
        // The first argument is the rich-text heading, bold and in the scheme colour (for age 5, a
        // bold coloured "5 Years Old"). The second is the same words as plain text, which is also
        // appended to the event array.
        EventHandler.instance.AgeHeader("\n\n<b><color=#" + eventsHeaderTextColour + ">" + player.age + " Years Old</color></b>", player.age + " Years Old");
        EventHandler.instance.AddEventToArray(player.age + " Years Old");
        // Clearing this flag marks the events log as changed for the monitor.
        eventsMonitor.updated = false;
        if (player.age >= 7)
        {
            // From age 7 the layout is rebuilt, 250 is added to the vertical scroll velocity, and
            // the layout is rebuilt again, so the nudge acts on content sized to include the new
            // heading.
            Canvas.ForceUpdateCanvases();
            eventsScroll.velocity += new Vector2(0, 250f);
            Canvas.ForceUpdateCanvases();
        }
    }

    public void DialogCleanUp()
    {
        // Each call destroys at most one inactive dialog. The loop breaks right after Remove, so
        // it never keeps iterating a collection it has just changed. Active and null entries are
        // left in place.
        foreach (GameObject dialog in GarbageCollector.dialogs)
        {
            if (dialog != null)
            {
                if (!dialog.activeSelf)
                {
                    Destroy(dialog);
                    GarbageCollector.dialogs.Remove(dialog);
                    break;
                }
            }
        }
        // Modals are only hidden, never destroyed, and every one is hidden whatever its current
        // state.
        foreach (GameObject modal in GarbageCollector.modals)
        {
            modal.SetActive(false);
        }
    }

    public void LiveAYear()
    {
        // The world simulation runs before the alive check, so it still runs when the player is
        // not alive.
        world.worldSim();

        if (player.alive == true)
        {
            education.Educate();
            houses.UpdateHome();
            vice.ViceChance();
            jobs.yearlyJobStuff();
            // Job names, houses and cars are refreshed from age 2 on. At age 1, MiscLifeStuff
            // assigns the parents' jobs and houses instead, later in this same call.
            if(player.age > 1)
            {
                jobs.ConstructJobNames();
                houses.HousesAvailable();
                carHandler.CarsAvailable();
            }
            romance.Romance();
            jobs.retirementConditions();
            illnesses.DurationChecker(player);
            holiday.HolidayCheck();
            MiscLifeStuff();
            social.SocialChance();
            preggers.BabyChanceCheck();
            leisureH.LeisureActivityBoosts();
            familyManager.familyEvents();
            disasterHandler.disasterChance();
            WarHandler.instance.warChance();
        }
    }

    public void MiscLifeStuff()
    {
        //\\\\\\\\\\\\\\\Nav Bar Button Enabler///////////////

        if (player.age == 1)
        {
            // At age 1 only, the parents get jobs and parent houses are listed.
            jobs.AssignParents();
            houses.ParentHousesAvailable();
        }

        // Unlocks here are one-way: apart from the lottery below, no line in this method switches
        // a button back off.
        if (player.age == 6)
        {
            leisureTimeButton.interactable = true;

        }

        if(player.age == 12)
        {
            socialMediaButton.interactable = true;
            suicideButton.interactable = true;
            sexualityButton.interactable = true;
        }

        // The driving test starts by itself only in the year the age equals the country's driving
        // age, and it is skipped that year for a prisoner.
        if (player.age == player.CountryLivingIn.drivingAge && (player.prisoner == false))
        {
            driving.DrivingTest();
        }

        // From 12 the walk button is enabled in every non-prison year; being in prison does not
        // disable it here.
        if (player.age >= 12 && player.prisoner == false)
        {
            walkDownStreetButton.interactable = true;
        }

        // The test and drive buttons open at or past the driving age while no licence is held;
        // gaining one does not close them here.
        if(player.age >= player.CountryLivingIn.drivingAge && player.drivingLicense == false)
        {
            drivingTest.interactable = true;
            goForADrive.interactable = true;
        }

        // The lottery is the only button this method keeps in step with age: it is switched off
        // under 18 every year.
        if (player.age >= 18)
        {
            lotteryButton.interactable = true;
            clubbingButton.interactable = true;
            cosmeticSurgeryButton.interactable = true;
            emigrateButton.interactable = true;
        }
        else
        {
            lotteryButton.interactable = false;
        }

        // Returning to university needs adulthood, a past college flag and not currently being in
        // education.
        if(player.age >= 18 && player.college == true && player.inEducation == false)
        {
            GoBackUniversity.interactable = true;
        }

        // Enabled whenever the player is employed; unemployment does not switch it off here.
        if (player.unemployed == false)
        {
            askForRaise.interactable = true;
        }


        //\\\\\\\\\\\\\\\Stat Capper///////////////
        StatCheck();
        // These run after the clamp, so any stat change they make is not clamped by this call.
        debt.CheckDebt();
        houseEvents.HouseEventPicker();
        SocialMediaHandler.instance.FluctuateFollowers();
    }

    void StatCheck()
    {
        // Each of the seven stats is clamped to 0–100. For example, happiness 108 becomes 100,
        // intelligence -5 becomes 0, and 57 is left unchanged.
        if (player.happiness > 100)
        {
            player.happiness = 100;
        }
        else if (player.happiness < 0)
        {
            player.happiness = 0;
        }
        if (player.intelligence > 100)
        {
            player.intelligence = 100;
        }
        else if (player.intelligence < 0)
        {
            player.intelligence = 0;
        }
        if (player.appearance > 100)
        {
            player.appearance = 100;
        }
        else if (player.appearance < 0)
        {
            player.appearance = 0;
        }
        if (player.fitness > 100)
        {
            player.fitness = 100;
        }
        else if (player.fitness < 0)
        {
            player.fitness = 0;
        }
        if (player.musical > 100)
        {
            player.musical = 100;
        }
        else if (player.musical < 0)
        {
            player.musical = 0;
        }
        if (player.artistic > 100)
        {
            player.artistic = 100;
        }
        else if (player.artistic < 0)
        {
            player.artistic = 0;
        }
        if (player.social > 100)
        {
            player.social = 100;
        }
        else if (player.social < 0)
        {
            player.social = 0;
        }
        // This runs after clamping, so a stat that had gone over 100 now counts as exactly 100 for
        // the all-100 test.
        PerfectAchievementCheck();
    }

    void PerfectAchievementCheck()
    {
        // All seven stats must equal 100. The test runs on every MiscLifeStuff call, so the report
        // repeats in later years while the stats stay at 100.
        if(player.happiness == 100 && player.intelligence == 100 && player.appearance == 100 && player.fitness == 100 && player.musical == 100 && player.artistic == 100 && player.social == 100)
        {
            UnlockPerfectAchievement();
        }
    }

    void UnlockPerfectAchievement()
    {
        string achievement_perfection = "ACHIEVEMENT_PERFECTION_ID";
        UnityEngine.Social.ReportProgress(achievement_perfection, 100.0f, (bool success) => {
        });
    }

    public void PrisonButtonDisable()
    {
        // Work stays usable in prison; DeadButtonDisable is the method that also switches work
        // off.
        eduBut.interactable = false;
        romanceBut.interactable = false;
        houseBut.interactable = false;
        personalBut.interactable = false;
    }

    public void DeadButtonDisable()
    {
        eduBut.interactable = false;
        workBut.interactable = false;
        romanceBut.interactable = false;
        houseBut.interactable = false;
        personalBut.interactable = false;
        // On death the biography view opens at once, as well as from the relabelled button.
        BiographyView.SetActive(true);
        ageButton.GetComponentInChildren<Text>().text = "Open Obituary";
        Image[] allImages = ageButton.GetComponentsInChildren<Image>();
        foreach (Image image in allImages)
        {
            // This finds the first Image whose parent object is named "Age Button".
            // GetComponentInChildren checks the object itself first, so the object hidden is that
            // image's own.
            if (image.transform.parent.gameObject.name == "Age Button")
            {
                image.GetComponentInChildren<Image>(true).gameObject.SetActive(false);
                break;
            }
        }
        // All listeners are removed first, so the button no longer ages the player; from then on
        // it only opens the obituary.
        ageButton.onClick.RemoveAllListeners();
        ageButton.onClick.AddListener(ShowObituary);
    }

    void ShowObituary()
    {
        BiographyView.SetActive(true);
    }

    public void DeadButtonEnable()
    {
        // Re-enables the five tabs that DeadButtonDisable turns off; the age button's label and
        // listener are not restored here.
        eduBut.interactable = true;
        workBut.interactable = true;
        romanceBut.interactable = true;
        houseBut.interactable = true;
        personalBut.interactable = true;
    }
}
