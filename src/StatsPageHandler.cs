/*
 * Mirrors the player's stats into progress bars and sets whether the driving test and transition
 * buttons are usable each time the page is enabled. The public static instance set in Awake gives
 * other code direct access to UpdateStats.
 */
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class StatsPageHandler : MonoBehaviour
{
    public static StatsPageHandler instance;

    public You player;
    public Progressbar happinessProgress;
    public Progressbar artisticProgress;
    public Progressbar appearanceProgress;
    public Progressbar fitnessProgress;
    public Progressbar intelligenceProgress;
    public Progressbar musicalProgress;
    public Progressbar socialProgress;
    public Button drivingTest;
    public Button lotteryTicket;
    public Button transitionButton;

    void Awake()
    {
        // Each Awake overwrites the reference, so with several copies the last one awakened is
        // used.
        instance = this;
    }
    void OnEnable()
    {
        UpdateStats();
        ButtonCheck();
    }

    private void ButtonCheck()
    {
        // The driving test needs the country's driving age, no licence yet and no paralysis.
        if (player.age >= player.CountryLivingIn.drivingAge && player.drivingLicense == false && player.paralysed == false)
        {
            drivingTest.interactable = true;
        }
        else
        {
            drivingTest.interactable = false;
        }

        // The loop stops at the first matching illness, leaving the button enabled. With no
        // illnesses the button stays disabled.
        transitionButton.interactable = false;
        foreach (IllnessHandler.Illness illness in player.illnesses)
        {
            if (illness.name == "gender dysphoria" && player.age >= 18)
            {
                transitionButton.interactable = true;
                break;
            }
            else
            {
                transitionButton.interactable = false;
            }
        }
    }

    public void UpdateStats()
    {
        // Happiness is clamped to 0–100 on the player itself before display, so 112 is stored back
        // as 100; the other stats are shown unchanged.
        if (player.happiness > 100)
        {
            player.happiness = 100;
        }
        else if (player.happiness < 0)
        {
            player.happiness = 0;
        }
        happinessProgress.Value = player.happiness;
        artisticProgress.Value = player.artistic;
        appearanceProgress.Value = player.appearance;
        fitnessProgress.Value = player.fitness;
        intelligenceProgress.Value = player.intelligence;
        musicalProgress.Value = player.musical;
        socialProgress.Value = player.social;
    }
}
