/*
 * Runs the game's random social encounters. SocialChance rolls one number and checks that event's
 * own age, job or ownership conditions; if the player isn't in prison and passes them, it opens a
 * UIWidgets dialog whose buttons call the matching outcome method. Outcomes roll further numbers
 * and change the player's happiness, health, balance, cars or relationships, and write
 * first-person lines to EventHandler's log. Many events also call other handlers for damage,
 * arrests, jobs, romance, vices, house damage and illness. Most events create a throwaway Person
 * on a new GameObject as the other party; Argument, ArgueDialog, ArgueWithThem, BeAssaulted and
 * AssaultThem form a fight chain that many events reuse. Start must fill the money item list
 * before any found-money event can pick from it.
 */
using System;
using System.Xml;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using UIWidgets;

/// <summary>
/// Holds references to the other handlers and one Dialog template per kind of encounter, all set as
/// public fields in the Unity inspector. Methods call straight into these references, so every one
/// an event reaches must be assigned before that event runs.
/// </summary>
public class SocialHandler : MonoBehaviour
{
    /// <summary>
    /// One entry read from the money items XML: a name shown in the messages, and the two bounds
    /// passed to the int overload of Random.Range when an amount is rolled, so maxAmount is
    /// exclusive; with minAmount 10 and maxAmount 50 the amount is 10 to 49.
    /// </summary>
    [Serializable]
    public struct MoneyItem
    {
        public string name;
        public int minAmount;
        public int maxAmount;
    }

    /// <summary>
    /// Handlers this class delegates to, followed by the dialog templates that events clone with
    /// Template() before showing. One template can serve several events; festivalDialog, for
    /// example, is used both for festivals and for company outings.
    /// </summary>
    [Header("Core")]
    public You player;
    public DamageHandler damage;
    public PrisonHandler prison;
    public JobsHandler jobs;
    public VicesHandler vices;
    public RomanceHandler romance;
    public HouseEvents house;
    public EventHandler events;
    public IllnessHandler illnessHandler;
    public MenuHandler MH;
    public Dialog askingForDialog;
    public Dialog assaultDialog;
    public Dialog arguingDialog;
    public Dialog streetEncounterDialog;
    public Dialog burglaryDialog;
    public Dialog crimeSceneDialog;
    public Dialog clubbingDialog;
    public Dialog protestDialog;
    public Dialog moneyItemDialog;
    public Dialog festivalDialog;

    [Header("Bullying Event")]
    public Dialog bullyDialog;

    [Header("Car Theft")]
    public Dialog carTheftDialog;

    [Header("Clubbing Event")]
    public int attractivenessPercentageDiff;
    /// <summary>
    /// The stranger's appearance, rolled 0..99 for the latest fling dialog; as a shared field it
    /// only ever holds the most recent roll.
    /// </summary>
    public int randomAttractiveness;

    [Header("Cruise")]
    public Dialog cruiseDialog;

    [Header("Ex-Partner Event")]
    public Dialog exPartnerDialog;

    [Header("Famous In Street Event")]
    public Dialog famousStreetDialog;

    [Header("House Party")]
    public Dialog housepartyDialog;

    [Header("Social Media")]
    public Dialog socialMediaDialog;

    [Header("Walk Down the Street Event")]
    public TextAsset streetPerformersData;
    /// <summary>
    /// Replaced by the split text asset whenever one is assigned; otherwise the array set in the
    /// inspector is what GetPerformer picks from.
    /// </summary>
    public String[] streetPerformers;

    [Header("Money Wad Event")]
    public TextAsset moneyItemsXML;
    /// <summary>
    /// Filled by LoadMoneyItemXML, which appends; after the one load in Start it holds one entry
    /// per moneyitem node, in document order.
    /// </summary>
    public List<MoneyItem> moneyItems = new List<MoneyItem>();

    /// <summary>
    /// Set just before each prison.Arrested call that passes it, so it holds the reason of the most
    /// recent arrest made from this class.
    /// </summary>
    [Header("Other")]
    private string arrestReason;
    /// <summary>
    /// Lowercase vowel letters that BeAssaulted checks to choose between "a " and "an " before a
    /// weapon name.
    /// </summary>
    private char[] vowels = { 'a', 'e', 'i', 'o', 'u' };

    /// <summary>
    /// Runs once when the component starts, so the money items are loaded before SocialChance or a
    /// club or party outcome can reach FindMoneyItem.
    /// </summary>
    private void Start()
    {
        LoadMoneyItemXML();
    }

    /// <summary>
    /// Called from outside to give the player a chance of one random encounter. At most one event
    /// is tried per call, and a roll whose event conditions fail does nothing; there is no reroll.
    /// </summary>
    public void SocialChance()
    {
        // The int overload excludes the upper bound, so the roll is 0..74 and each listed value
        // has a one-in-75 chance. Values 0, 6, 11 and 19..74 have no branch, so most calls produce
        // no event.
        int randomSocial = UnityEngine.Random.Range(0, 75);

        // A prisoner gets no social event at all, whatever the roll.
        if (!player.prisoner)
        {
            if (randomSocial == 1)
            {
                if (player.age >= 12)
                {
                    Directions();
                }
            }
            else if (randomSocial == 2)
            {
                if (player.age >= 12)
                {
                    Beggar();
                }
            }
            else if (randomSocial == 3)
            {
                // A burglary needs a house, and then a positive balance, a salary at or above the
                // country's average income, or fame. The salary test is read only when the balance
                // is zero or below.
                if (player.houses.Count > 0)
                {
                    if (player.bankBalance > 0 || player.currentJob.annualSalary >= player.CountryLivingIn.avgCountryIncome || player.famous)
                    {
                        Burglary();
                    }
                }
            }
            else if (randomSocial == 4)
            {
                if (player.age >= 18 && player.age <= 35)
                {
                    Clubbing();
                }
            }
            else if (randomSocial == 5)
            {
                if (player.age >= 18)
                {
                    CrimeScene();
                }
            }
            else if (randomSocial == 7)
            {
                // The protest only happens where the government type is Dictatorship, and only for
                // players aged 16 or over.
                if (player.CountryLivingIn.governmentType == CountryHandler.Country.GovernmentType.Dictatorship && player.age >= 16)
                {
                    GovernmentProtest();
                }
            }
            else if (randomSocial == 8)
            {
                if (player.age >= 16 && player.age <= 40)
                {
                    MusicFestival();
                }
            }
            else if (randomSocial == 9)
            {
                if (player.age >= 13 && player.age <= 29)
                {
                    GoToHouseParty();
                }
            }
            else if (randomSocial == 10)
            {
                // A company outing names player.currentJob.company, so it is only offered to
                // players who are neither unemployed nor retired.
                if (!player.unemployed && !player.retired)
                {
                    CompanyOuting();
                }
            }
            else if (randomSocial == 12)
            {
                if (player.age >= 6)
                {
                    FindMoneyItem();
                }
            }
            else if (randomSocial == 13)
            {
                // CompanyReview also reads player.currentJob.company. It needs a working player
                // who is fit to work, and any job title containing "CEO" is left out.
                if (!player.retired && !player.unemployed && player.fitToWork && !player.currentJob.jobTitle.Contains("CEO"))
                {
                    CompanyReview();
                }
            }
            else if (randomSocial == 14)
            {
                // Offered only until the player joins, because joinSocialMediaYes sets
                // onSocialMedia, and only in countries that allow social media.
                if (player.age >= 11 && player.age <= 65 && !player.onSocialMedia && player.CountryLivingIn.allowSocialMedia)
                {
                    JoinSocialMedia();
                }
            }
            else if (randomSocial == 15)
            {
                // A cruise needs a player aged 60 or over with a positive balance; the cruise
                // price itself is not checked against the balance.
                if (player.age >= 60 && player.bankBalance > 0)
                {
                    GoOnCruise();
                }
            }
            else if (randomSocial == 16)
            {
                // Bullying is limited to players in education aged 8 to 21.
                if (player.inEducation && player.age >= 8 && player.age <= 21)
                {
                    GetBullied();
                }
            }
            else if (randomSocial == 17)
            {
                if (player.age >= 18)
                {
                    SeeProstitute();
                }
            }
            else if (randomSocial == 18)
            {
                // StolenCar indexes player.cars at random, so it is only called when the player
                // owns at least one car.
                if (player.cars.Count > 0)
                {
                    StolenCar();
                }
            }
        }
    }

    /// <summary>
    /// Parses moneyItemsXML into MoneyItem entries. Any parse error is thrown from Start, and items
    /// added before the error stay in the list.
    /// </summary>
    void LoadMoneyItemXML()
    {
        XmlDocument xmlDoc = new XmlDocument();
        // The asset's text is read through a StringReader; malformed XML makes Load throw.
        xmlDoc.Load(new System.IO.StringReader(moneyItemsXML.text));

        string xmlPathPattern = "//moneyitems/moneyitem";
        // The leading // matches moneyitem elements under a moneyitems element anywhere in the
        // document.
        XmlNodeList itemsListMoney = xmlDoc.SelectNodes(xmlPathPattern);

        foreach (XmlNode itemInfo in itemsListMoney)
        {
            // Children are read by position, not by element name: the first gives the name, the
            // second the minimum and the third the maximum. Reordering them in the XML would swap
            // their meanings.
            XmlNode moneyName = itemInfo.FirstChild;
            XmlNode minMoneyNode = moneyName.NextSibling;
            XmlNode maxMoneyNode = minMoneyNode.NextSibling;

            MoneyItem newItem = new MoneyItem();
            newItem.name = moneyName.InnerText;
            // int.Parse throws on text that is not a whole number, which stops the load at that
            // item.
            newItem.minAmount = int.Parse(minMoneyNode.InnerText);
            newItem.maxAmount = int.Parse(maxMoneyNode.InnerText);

            moneyItems.Add(newItem);
        }
    }

    void FindMoneyItem()
    {
        // Picks one loaded item uniformly; with an empty list the index 0 is out of range and the
        // List indexer throws.
        int randomMoney = UnityEngine.Random.Range(0, moneyItems.Count);
        MoneyItem tempMoneyItem = moneyItems[randomMoney];

        // Template() gives an instance of the inspector's dialog to fill in and show, and every
        // event in this class follows this pattern.
        var dialog = moneyItemDialog.Template();

        // The item is captured by the button lambdas, so Take and Hand In act on the item named in
        // the message. Each handler returns true, which UIWidgets' Dialog takes as the signal to
        // close.
        dialog.Show(
            caption: "Free Money",
            message: "You have found a " + tempMoneyItem.name + ", what will you do?",
            actions: new DialogActions
                {
                    { "Take", () => PocketTheMoney(tempMoneyItem) },
                    { "Hand In", () => HandInTheMoney(tempMoneyItem) },
                    { "Leave It", Dialog.Close }
                },
            defaultButton: "Hand In",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    /// <summary>
    /// Adds a rolled amount to the balance and logs it. Then, on a roll of 7, 8 or 9 out of 1..9
    /// (one time in three), it starts an argument with a generated owner aged 13..64.
    /// </summary>
    bool PocketTheMoney(MoneyItem tempMoneyItem)
    {
        // Exclusive upper bound; when minAmount equals maxAmount, Unity returns minAmount.
        int randomAmount = UnityEngine.Random.Range(tempMoneyItem.minAmount, tempMoneyItem.maxAmount);

        EventHandler.instance.GenericEvent("\nI kept a " + tempMoneyItem.name + " that I found, it contained " + randomAmount.ToString("N0") + ".");
        player.bankBalance += randomAmount;

        int randomArgument = UnityEngine.Random.Range(1, 10);

        Person owner;
        // The owner is generated before the roll decides whether an argument follows, so it exists
        // in both cases.
        GameObject ownerObject = new GameObject();
        ownerObject.AddComponent<Person>();
        owner = ownerObject.GetComponent<Person>();
        // Age is set before CompleteGeneration, the same order every generated Person in this
        // class follows.
        owner.age = UnityEngine.Random.Range(13, 65);
        owner.CompleteGeneration();

        // randomArgument is at most 9, so the second test always holds; the argument fires on 7, 8
        // or 9.
        if (randomArgument >= 7 && randomArgument < 10)
        {
            Argument(owner, "took their " + tempMoneyItem.name);
        }

        return true;
    }

    /// <summary>
    /// Handing in only logs, unless a roll of 7..9 out of 1..9 (one time in three) has the owner
    /// pay a reward. The reward uses the same bounds as keeping the item.
    /// </summary>
    bool HandInTheMoney(MoneyItem tempMoneyItem)
    {
        EventHandler.instance.GenericEvent("\nI handed in the " + tempMoneyItem.name + " I found to the police.");

        int randomOwner = UnityEngine.Random.Range(1, 10);
        int rewardAmount = UnityEngine.Random.Range(tempMoneyItem.minAmount, tempMoneyItem.maxAmount);

        if (randomOwner >= 7 && randomOwner < 10)
        {
            EventHandler.instance.GenericEvent("\nThe owner of the " + tempMoneyItem.name + " contacted me to say thank you, they gave me " + rewardAmount.ToString("N0") + ".");
            player.bankBalance += rewardAmount;
        }

        return true;
    }

    /// <summary>
    /// Looks up BandHandler on the GameObject named "Handlers" on every call. The festival name is
    /// fetched once and captured, so the question and the log entry after Yes name the same
    /// festival.
    /// </summary>
    void MusicFestival()
    {
        string festivalName = GameObject.Find("Handlers").GetComponent<BandHandler>().GetFestivalName();

        var dialog = festivalDialog.Template();

        dialog.Show(
            caption: "Festival Season",
            message: "Your friends are going to " + festivalName + ", will you go?",
            actions: new DialogActions
                {
                    { "Yes", () => GoToMusicFestival(festivalName) },
                    { "No", Dialog.Close }
                },
            defaultButton: "Yes",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    /// <summary>
    /// Going costs nothing and adds a flat 25 happiness.
    /// </summary>
    bool GoToMusicFestival(string festivalName)
    {
        EventHandler.instance.GenericEvent("\nI went to a music festival called " + festivalName + ".");
        player.happiness += 25;
        return true;
    }

    /// <summary>
    /// Offers good or bad directions; Ignore closes the dialog with no effect.
    /// </summary>
    public void Directions()
    {
        var dialog = askingForDialog.Template();

        dialog.Show(
            caption: "Be Helpful?",
            message: "Someone has asked you for directions, what will your response be?",
            actions: new DialogActions
                {
                    { "Good", () => GiveDirections("good") },
                    { "Bad", () => GiveDirections("bad") },
                    { "Ignore Them", Dialog.Close }
                },
            defaultButton: "Good",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    bool GiveDirections(string intent)
    {
        // An arguer is generated even for good directions, where it is never used and so
        // destroyed.
        int randomArgument = UnityEngine.Random.Range(1, 10);

        Person arguer;
        GameObject arguerObject = new GameObject();
        arguerObject.AddComponent<Person>();
        arguer = arguerObject.GetComponent<Person>();
        arguer.age = UnityEngine.Random.Range(16, 50);
        arguer.CompleteGeneration();

        // Wrong directions cost 1 happiness. On 7..9 of the 1..9 roll (one time in three), the
        // generated person is handed to Argument, which opens the shout-back dialog.
        if (intent == "bad")
        {
            EventHandler.instance.GenericEvent("\nI provided wrong directions.");
            player.happiness -= 1;

            if (randomArgument >= 7 && randomArgument < 10)
            {
                Argument(arguer, "provided the wrong directions");
            }
        }

        // Right directions add 5 happiness. An intent that matches neither string changes nothing
        // and logs nothing.
        if (intent == "good")
        {
            EventHandler.instance.GenericEvent("\nI provided the right directions.");
            player.happiness += 5;
            Destroy(arguerObject);
        }

        return true;
    }

    /// <summary>
    /// The company name inside each button lambda is read when the button is pressed, not when the
    /// dialog opens.
    /// </summary>
    public void CompanyReview()
    {
        var dialog = askingForDialog.Template();

        dialog.Show(
            caption: "Review?",
            message: "You have found a website where you can review the company you work for. \n\n Will you review " + player.currentJob.company.name + "?",
            actions: new DialogActions
                {
                    { "Good Review", () => GiveCompanyReview("good", player.currentJob.company.name) },
                    { "Bad Review", () => GiveCompanyReview("bad", player.currentJob.company.name) },
                    { "No", Dialog.Close }
                },
            defaultButton: "Good Review",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    /// <summary>
    /// A review is noticed by the manager on 5 or 6 of the 1..9 roll, two chances in nine. A
    /// noticed bad review gets the player fired through JobsHandler, and a noticed good one asks it
    /// for a promotion.
    /// </summary>
    bool GiveCompanyReview(string intent, string companyName)
    {
        int randomReview = UnityEngine.Random.Range(1, 10);

        Person reviewer;
        GameObject reviewerObject = new GameObject();
        reviewerObject.AddComponent<Person>();
        reviewer = reviewerObject.GetComponent<Person>();
        reviewer.age = UnityEngine.Random.Range(16, 50);
        reviewer.CompleteGeneration();

        if (intent == "bad")
        {
            EventHandler.instance.GenericEvent("\nI provided a bad online review for " + companyName + ".");
            // A bad review costs 1 happiness whether or not the manager finds it.
            player.happiness -= 1;

            if (randomReview >= 5 && randomReview < 7)
            {
                EventHandler.instance.GenericEvent("\nMy manager found my online review.");
                jobs.GetFired(player);
            }
        }

        if (intent == "good")
        {
            EventHandler.instance.GenericEvent("\nI provided a good online review for " + companyName + ".");

            if (randomReview >= 5 && randomReview < 7)
            {
                EventHandler.instance.GenericEvent("\nMy manager found my online review.");
                jobs.jobPromotionPlayer();
            }

            // The +5 happiness for a good review is applied after any promotion.
            player.happiness += 5;
        }

        // The reviewer is never used.
        Destroy(reviewerObject);

        return true;
    }

    /// <summary>
    /// Only reached from a restaurant company outing. The flow matches the company review, but the
    /// manager's reply, on the same two-in-nine roll, only adds a log line.
    /// </summary>
    public void RestaurantReview()
    {
        var dialog = askingForDialog.Template();

        dialog.Show(
            caption: "Review?",
            message: "You have found a website where you can review the restaurant you just went to. \n\n Will you review it?",
            actions: new DialogActions
                {
                    { "Good Review", () => GiveRestaurantReview("good") },
                    { "Bad Review", () => GiveRestaurantReview("bad") },
                    { "No", Dialog.Close }
                },
            defaultButton: "Good Review",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    bool GiveRestaurantReview(string intent)
    {
        int randomReview = UnityEngine.Random.Range(1, 10);

        Person reviewer;
        GameObject reviewerObject = new GameObject();
        reviewerObject.AddComponent<Person>();
        reviewer = reviewerObject.GetComponent<Person>();
        reviewer.age = UnityEngine.Random.Range(16, 50);
        reviewer.CompleteGeneration();

        if (intent == "bad")
        {
            EventHandler.instance.GenericEvent("\nI provided a bad online review for the restaurant.");
            player.happiness -= 1;

            if (randomReview >= 5 && randomReview < 7)
            {
                EventHandler.instance.GenericEvent("\nThe manager of the restaurant replied, they are angry with my review.");
            }
        }

        if (intent == "good")
        {
            EventHandler.instance.GenericEvent("\nI provided a good online review for the restaurant.");

            if (randomReview >= 5 && randomReview < 7)
            {
                EventHandler.instance.GenericEvent("\nThe manager of the restaurant replied, and thanked me for my review.");
            }

            player.happiness += 5;
        }

        // The reviewer is never used.
        Destroy(reviewerObject);

        return true;
    }

    public void CompanyOuting()
    {
        // Roll 0..6 picks one of seven outings, and every value is mapped, so outingType always
        // holds a phrase by the time the dialog is built.
        int randomOuting = UnityEngine.Random.Range(0, 7);

        string outingType = string.Empty;

        if (randomOuting == 0)
        {
            outingType = "a restaurant";
        }
        else if (randomOuting == 1)
        {
            outingType = "a club";
        }
        else if (randomOuting == 2)
        {
            outingType = "go bowling";
        }
        else if (randomOuting == 3)
        {
            outingType = "play darts";
        }
        else if (randomOuting == 4)
        {
            outingType = "play golf";
        }
        else if (randomOuting == 5)
        {
            outingType = "swim with sharks";
        }
        else if (randomOuting == 6)
        {
            outingType = "go paintballing";
        }

        // The phrase is passed to CompanyOutingYes, which matches it by substring. Any wording
        // changed here must still contain the key that method tests for, such as "restaurant" or
        // "bowling".
        var dialog = festivalDialog.Template();

        dialog.Show(
            caption: "Work Outing",
            message: "The company you work for, " + player.currentJob.company.name + ", is organising a company trip to " + outingType + ". \n\n Will you go?",
            actions: new DialogActions
                {
                    { "Yes", () => CompanyOutingYes(outingType) },
                    { "No", Dialog.Close }
                },
            defaultButton: "Yes",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    /// <summary>
    /// Dispatches on substrings of the outing phrase, in order. The club branch writes no colleague
    /// line because GoClubbing writes its own entry and can open further dialogs.
    /// </summary>
    bool CompanyOutingYes(string outingType)
    {
        int randomReview = UnityEngine.Random.Range(1, 10);

        if (outingType.Contains("restaurant"))
        {
            EventHandler.instance.GenericEvent("\nI went to a restaurant with my work colleagues.");

            // On 4..6 of the 1..9 roll, one time in three, the restaurant review dialog follows
            // the meal.
            if (randomReview >= 4 && randomReview < 7)
            {
                RestaurantReview();
            }
        }
        else if (outingType.Contains("club"))
        {
            GoClubbing();
        }
        else if (outingType.Contains("bowling"))
        {
            EventHandler.instance.GenericEvent("\nI went bowling with my work colleagues.");
            GoBowling();
        }
        else if (outingType.Contains("darts"))
        {
            EventHandler.instance.GenericEvent("\nI played darts with my work colleagues.");
            PlayDarts();
        }
        else if (outingType.Contains("golf"))
        {
            EventHandler.instance.GenericEvent("\nI played golf with my work colleagues.");
            PlayGolf();
        }
        else if (outingType.Contains("swim with sharks"))
        {
            EventHandler.instance.GenericEvent("\nI went swimming with sharks with my work colleagues.");
            SwimWithSharks();
        }
        else if (outingType.Contains("go paintballing"))
        {
            EventHandler.instance.GenericEvent("\nI went paintballing with my work colleagues.");
            PlayPaintball();
        }

        return true;
    }

    // BOWLING

    void GoBowling()
    {
        // Roll 1..9: 1 to 3 log a perfect game; 5 or 6 injure the player for 1 or 2 points through
        // DamageHandler. A roll of 4, 7, 8 or 9 returns with no entry.
        int randomChance = UnityEngine.Random.Range(1, 10);

        if (randomChance >= 1 && randomChance < 4)
        {
            EventHandler.instance.GenericEvent("\nI had the perfect game.");
            return;
        }

        if (randomChance >= 5 && randomChance < 7)
        {
            EventHandler.instance.GenericEvent("\nI bowled awkwardly.");

            // Range(1, 3) yields 1 or 2.
            int damageAmount = UnityEngine.Random.Range(1, 3);
            damage.getDamage(player, damageAmount, "BeAssaulted", "game of bowling");
            return;
        }
    }

    // DARTS

    void PlayDarts()
    {
        // Same split as bowling: three chances in nine of a 180, two in nine of a fixed 1 point of
        // damage, otherwise nothing.
        int randomChance = UnityEngine.Random.Range(1, 10);

        if (randomChance >= 1 && randomChance < 4)
        {
            EventHandler.instance.GenericEvent("\n180!");
            return;
        }

        if (randomChance >= 5 && randomChance < 7)
        {
            EventHandler.instance.GenericEvent("\nOne of the darts bounced off of the dartboard and hit me.");

            damage.getDamage(player, 1, "BeAssaulted", "game of darts");
            return;
        }
    }

    /*ASSAULTING*/

    public void AssaultDialog(Person person, string reason, bool selfDefense)
    {
        // Run closes the dialog with no effect. Assault Them passes selfDefense on, and that flag
        // decides whether AssaultThem can arrest the player.
        var dialog = assaultDialog.Template();

        dialog.Show(
            caption: "Fight or Flight",
            message: "You are angry because " + reason + ", what will do you do?",
            actions: new DialogActions
                {
                    { "Assault Them", () => AssaultThem(person, selfDefense) },
                    { "Run", Dialog.Close }
                },
            defaultButton: "Assault Them",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    public void BeAssaulted(Person person)
    {
        // Roll 0..19 in four bands of five: 0-4 light harm, 5-9 a fight dealing 1 or 2 through
        // getDamage, 10-14 a melee weapon dealing 3..6, and 15-19 a gang dealing 4..9.
        int chance = UnityEngine.Random.Range(0, 20);
        int health = 0;
        int gangDamage = UnityEngine.Random.Range(4, 10);
        int lightDamage = UnityEngine.Random.Range(1, 5);

        if (chance < 5)
        {
            EventHandler.instance.GenericEvent("\nI have been assaulted, but have no serious injuries.");
            // The light case subtracts 1..4 straight from player.health instead of going through
            // DamageHandler.
            player.health -= lightDamage;
        }
        else if (chance >= 5 & chance < 10)
        {
            health = UnityEngine.Random.Range(1, 3);
            EventHandler.instance.GenericEvent("\nI have been assaulted.");
            damage.getDamage(player, health, "BeAssaulted", "fight");
        }
        else if (chance >= 10 & chance < 15)
        {
            string weaponName = damage.GetRandomWeapon("melee");
            string predicate = string.Empty;

            // The lowercased first letter of the weapon name picks the article: a name starting
            // with a vowel letter gets "an ", any other gets "a ".
            if (vowels.Contains(weaponName.ToLower()[0]))
            {
                predicate = "an ";
            }
            else
            {
                predicate = "a ";
            }

            EventHandler.instance.GenericEvent("\nI have been attacked with " + predicate + weaponName + ".");
            health = UnityEngine.Random.Range(3, 7);
            // The weapon name goes into the damage cause as "<weapon> attack".
            damage.getDamage(player, health, "BeAssaulted", weaponName + " attack");
        }
        else if (chance >= 15 & chance < 20)
        {
            EventHandler.instance.GenericEvent("\nI have been assaulted by a gang of people.");
            damage.getDamage(player, gangDamage, "BeAssaulted", "fight");
        }

        // Hitting back is offered only if the player survived the damage. It is marked as
        // self-defence, so fighting back here cannot lead to arrest.
        if (player.alive)
        {
            AssaultDialog(person, "you have been assaulted", true);
        }

        // Each assault received counts as a fight, and so does each assault made in AssaultThem,
        // so being attacked and then hitting back adds two.
        player.amountOfFights++;

        if (player.amountOfFights >= 5)
        {
            // A progress of 100 completes the platform achievement. It is reported again on every
            // fight from the fifth on, and the callback ignores the result.
            Social.ReportProgress(GPGSIds.achievement_the_ultimate_brawler, 100.0, (bool success) => { });
        }
    }

    public bool AssaultThem(Person person, bool selfDefense)
    {
        // Roll 0..9: 0-2 (three in ten) take 1..4 health straight from the victim; 3-9 deal 1..4
        // through DamageHandler, which also receives the self-defence flag.
        int chance = UnityEngine.Random.Range(0, 10);
        // arrestChance of 0 or 1 out of 0..4 gives a two-in-five arrest chance, only when the victim
        // is still alive and it wasn't self-defence.
        int arrestChance = UnityEngine.Random.Range(0, 5);

        int health = UnityEngine.Random.Range(1, 5);
        int lightDamage = UnityEngine.Random.Range(1, 5);

        if (selfDefense)
        {
            EventHandler.instance.GenericEvent("\nI defended myself.");
        }

        if (chance <= 2)
        {
            EventHandler.instance.GenericEvent("\nI assaulted them, but they have no serious injuries.");
            person.health -= lightDamage;
        }
        else if (chance >= 3 & chance < 10)
        {
            EventHandler.instance.GenericEvent("\nI assaulted them.");
            damage.getDamage(person, health, "AssaultThem", "fight", selfDefense);
        }

        // person.alive is read after the damage, so a victim killed by it never leads to this
        // arrest.
        if (arrestChance <= 1 && person.alive && !selfDefense)
        {
            arrestReason = "assault";
            prison.Arrested(player, arrestReason);
        }

        // Switches the menu to the events page so the new log lines are visible.
        MH.OpenEventsPage();

        player.amountOfFights++;

        if (player.amountOfFights >= 5)
        {
            Social.ReportProgress(GPGSIds.achievement_the_ultimate_brawler, 100.0, (bool success) => { });
        }

        return true;
    }

    /*ARGUING*/

    public void Argument(Person person, string reason)
    {
        // Logs the argument in the first person and reuses the same reason in the second-person
        // dialog text. reason must therefore read correctly after both "because I" and "because
        // you", such as "spilt their drink in the club".
        EventHandler.instance.GenericEvent("\nI got into an argument because I " + reason + ".");
        ArgueDialog(person, "Someone is arguing with you because you " + reason);
    }

    public void ArgueDialog(Person person, string reason)
    {
        // reason is the full sentence shown above the question. Assault Them here is never
        // self-defence, so it can end in arrest.
        var dialog = arguingDialog.Template();

        dialog.Show(
            caption: "Shout Back",
            message: reason + ". \n\nWhat will do you do?",
            actions: new DialogActions
                {
                    { "Argue Back", () => ArgueWithThem(person) },
                    { "Assault Them", () => AssaultThem(person, false) },
                    { "Leave It", Dialog.Close }
                },
            defaultButton: "Hit Them Back",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    public bool ArgueWithThem(Person person)
    {
        // 0..4 the other person walks off. 5..9 leads to BeAssaulted, which can offer the assault
        // dialog in turn, so one argument can chain into two fights.
        int chance = UnityEngine.Random.Range(0, 10);

        if (chance < 5)
        {
            EventHandler.instance.GenericEvent("\nI shouted at them and they walked off.");
        }
        else if (chance >= 5 & chance < 10)
        {
            EventHandler.instance.GenericEvent("\nI shouted at them and they got aggressive.");
            BeAssaulted(person);
        }

        return true;
    }

    // STREET PERFORMERS EVENT
    public string GetPerformer()
    {
        // When a text asset is assigned, it is split on newline at every call and replaces the
        // array; the pick is then uniform over its lines.
        if (streetPerformersData != null)
        {
            streetPerformers = streetPerformersData.text.Split('\n');
        }

        return streetPerformers[UnityEngine.Random.Range(0, streetPerformers.Length)];
    }

    public void Beggar()
    {
        // Roll 0..99: 0-85 (86 values) is a street performer; 86-95 is an ex-partner or a famous
        // person; 96-99 is the prostitute encounter, or a plain alert for players under 18.
        int random = UnityEngine.Random.Range(0, 100);

        if (random <= 85)
        {
            // The donation of 1..4 is rolled before the dialog so the Donate button uses a fixed
            // amount.
            int beggarMoney = UnityEngine.Random.Range(1, 5);

            string beggingType = GetPerformer();

            // The street person exists only as the target for Argue and Assault.
            GameObject streetObject = new GameObject();
            streetObject.AddComponent<Person>();
            Person _streetPerson = streetObject.GetComponent<Person>();
            _streetPerson.age = UnityEngine.Random.Range(18, 60);
            _streetPerson.CompleteGeneration();

            EventHandler.instance.GenericEvent("\nI saw a " + beggingType + " in the street.");

            var dialog = streetEncounterDialog.Template();

            dialog.Show(
                caption: "Spare Some Change?",
                message: "You see a " + beggingType + ", what will you do?",
                actions: new DialogActions
                    {
                        { "Donate", () => GiveAwayMoney(beggingType, beggarMoney) },
                        { "Argue", () => ArgueWithThem(_streetPerson) },
                        { "Assault", () => AssaultThem(_streetPerson, false) },
                        { "Ignore", Dialog.Close }
                    },
                defaultButton: "Donate",
                modalColor: new Color(0, 0, 0, 0.8f)
            );
        }
        else if (random > 85 && random <= 95)
        {
            // Half of this band tries an ex-partner, the other half shows a famous person.
            int randomExPerson = UnityEngine.Random.Range(0, 2);

            if (randomExPerson == 0)
            {
                if (player.previousPartners.Count > 0)
                {
                    // Picks a random previous partner. If that one is dead or lives in another
                    // country, nothing happens and no dialog is shown.
                    Person exPartner = player.previousPartners[UnityEngine.Random.Range(0, player.previousPartners.Count)];

                    if (exPartner.alive == true)
                    {
                        if (exPartner.CountryLivingIn.countryName == player.CountryLivingIn.countryName)
                        {
                            // If Ex Partner is in the same country
                            romance.cheatingPartner = exPartner;

                            // Storing the ex in romance.cheatingPartner before the dialog is what
                            // lets the Date button's getCheatingPartner act on this person.
                            EventHandler.instance.GenericEvent("\nI saw my ex-partner, " + exPartner.firstName + ", in the street.");

                            var dialog = exPartnerDialog.Template();

                            dialog.Show(
                                caption: "Old Flame",
                                message: "You saw your ex-partner, " + exPartner.firstName + ", in the street.\n\n What do you do? ",
                                actions: new DialogActions
                                    {
                                    { "Date", () => romance.getCheatingPartner() },
                                    { "Argue", () => ArgueWithThem(exPartner) },
                                    { "Assault", () => AssaultThem(exPartner, false) },
                                    { "Ignore", Dialog.Close }
                                    },
                                defaultButton: "Ignore",
                                modalColor: new Color(0, 0, 0, 0.8f)
                            );
                        }
                    }
                }
                else
                {
                    // With no previous partners, the whole encounter is rerolled by calling Beggar
                    // again, so any of its three bands can come up.
                    Beggar();
                }
            }
            else
            {
                SeeFamousPersonInStreet();
            }
        }
        else
        {
            // A player under 18 gets an alert with no choices, and nothing is logged.
            if (player.age >= 18)
            {
                SeeProstitute();
            }
            else
            {
                EventHandler.instance.GeneralAlert("Protection", "You see a prostitute but are pulled away as you are too young and shouldn't see this.");
            }
        }

    }

    /// <summary>
    /// Deducts the donation with no balance check, so the balance can go below zero, and adds 5
    /// happiness.
    /// </summary>
    bool GiveAwayMoney(string beggingType, int amount)
    {
        EventHandler.instance.GenericEvent("\nI gave a " + beggingType + " some money.");
        player.bankBalance -= amount;
        player.happiness += 5;

        return true;
    }

    //BURGLARY

    public void Burglary()
    {
        // The float overload is used, so the take is between 0 and 10% of the balance, truncated;
        // with a balance of 5,000 it is 0..499, and a balance below zero gives 0. It is rolled
        // before the dialog, so every outcome refers to the same amount.
        long stolenMoney = (long)UnityEngine.Random.Range(0f, Math.Max(0, player.bankBalance) * 0.1f);

        // The burglar is shared by all three buttons and receives the stolen amount when a theft
        // succeeds.
        GameObject burglarObject = new GameObject();
        burglarObject.AddComponent<Person>();
        Person _burglar = burglarObject.GetComponent<Person>();
        _burglar.age = UnityEngine.Random.Range(18, 50);
        _burglar.CompleteGeneration();

        EventHandler.instance.GenericEvent("\nBurglars broke into the house.");

        var dialog = burglaryDialog.Template();

        dialog.Show(
            caption: "Intruders!",
            message: "Your house has been broken into, What will you do?",
            actions: new DialogActions
                {
                    { "Confront", () => ConfrontBurglar(_burglar, stolenMoney) },
                    { "Nothing", () => DontConfrontBurglar(_burglar, stolenMoney) },
                    { "Call Police", () => CallPoliceBurglar(_burglar, stolenMoney) }
                },
            defaultButton: "Yes",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    /// <summary>
    /// Moves the pre-rolled amount from the player's balance to the burglar's and costs 50
    /// happiness; with a stolenMoney of 0, only the happiness drop has any effect.
    /// </summary>
    void BurglarySuccess(Person person, long stolenMoney)
    {
        player.bankBalance -= stolenMoney;
        player.happiness -= 50;

        EventHandler.instance.GenericEvent("\nThe burglars stole " + stolenMoney.ToString("N0") + " worth of items from me.");
        person.bankBalance += stolenMoney;
    }

    bool ConfrontBurglar(Person person, long stolenMoney)
    {
        // Roll 1..3: on 1 the burglars win. Otherwise a player with fitness above 75 detains them.
        // Any other 2 or 3 scares them off, so the last test always holds when it is reached.
        int burglarSucceed = UnityEngine.Random.Range(1, 4);

        EventHandler.instance.GenericEvent("\nI confronted some burglars.");

        if (burglarSucceed == 1)
        {
            // The theft is applied here and not by a dialog button, so it happens whatever the
            // player picks in the fight dialog.
            AssaultDialog(person, "you have been burgled", true);
            BurglarySuccess(person, stolenMoney);
        }
        else if (player.fitness > 75)
        {
            EventHandler.instance.GenericEvent("\nI overpowered and detained the burglar.");

            arrestReason = "burglary";
            prison.Arrested(person, arrestReason, "burglary");

            // This achievement is reported only when the player detains the burglar in person.
            Social.ReportProgress(GPGSIds.achievement_home_champion, 100.0, (bool success) => { });
        }
        else if (burglarSucceed >= 2)
        {
            EventHandler.instance.GenericEvent("\nI scared the burglars off.");
        }

        return true;
    }

    bool CallPoliceBurglar(Person person, long stolenMoney)
    {
        // Roll 1..9: 1 to 6, two times in three, the police arrest the burglar; 7 to 9, the theft
        // goes through.
        int burglarSucceed = UnityEngine.Random.Range(1, 10);

        if (burglarSucceed <= 6)
        {
            EventHandler.instance.GenericEvent("\nThe police arrived and arrested the burglar.");

            arrestReason = "burglary";
            prison.Arrested(person, arrestReason, "burglary");
        }
        else
        {
            EventHandler.instance.GenericEvent("\nThe police didn't arrive in time.");
            BurglarySuccess(person, stolenMoney);
        }

        return true;
    }

    bool DontConfrontBurglar(Person person, long stolenMoney)
    {
        // Range(1, 3) gives 1 or 2: an even chance of losing the rolled amount or of nothing being
        // taken.
        int confrontChance = UnityEngine.Random.Range(1, 3);
        EventHandler.instance.GenericEvent("\nI did not confront the burglars.");

        if (confrontChance == 1)
        {
            BurglarySuccess(person, stolenMoney);
        }
        else if (confrontChance == 2)
        {
            EventHandler.instance.GenericEvent("\nThe burglars left without taking anything.");
        }

        return true;
    }

    // CLUBBING

    public void Clubbing()
    {
        // Yes is bound straight to the GoClubbing method, which skips the age check in
        // ClubbingButton.
        var dialog = clubbingDialog.Template();

        dialog.Show(
            caption: "Club Night",
            message: "Some of your friends are going clubbing, will you join them?",
            actions: new DialogActions
                {
                    { "Yes", GoClubbing },
                    { "No", Dialog.Close }
                },
            defaultButton: "Yes",
            modalColor: new Color(0, 0, 0, 0.8f)
        );

    }

    public void ClubbingButton()
    {
        // For players 55 or older, a roll of 1 out of 1..2 (half the time) sends them to the
        // bouncers, who only let in famous players. Every other case goes straight to GoClubbing.
        if (player.age >= 55)
        {
            int chance = UnityEngine.Random.Range(1, 3);

            if (chance == 1)
            {
                if (!player.famous)
                {
                    EventHandler.instance.GenericEvent("\nThe bouncers didn't let me in the club because I am too old.");

                    events.GeneralAlert("Clubber", "The bouncers didn't let you in the club because you are too old.");
                }
                else if (player.famous)
                {
                    EventHandler.instance.GenericEvent("\nEven though I'm too old, the bouncers let me in the club because I am famous.");

                    GoClubbing();
                }
            }
            else
            {
                GoClubbing();
            }
        }
        else
        {
            GoClubbing();
        }
    }

    bool GoClubbing()
    {
        // Drinks cost 20..99 and are deducted without a balance check. The outcome roll 1..4
        // chooses one of four equally likely follow-ups.
        int clubDrinksCost = UnityEngine.Random.Range(20, 100);
        int clubbingOutcome = UnityEngine.Random.Range(1, 5);

        Person clubbingPerson;
        GameObject clubbingObject = new GameObject();
        clubbingObject.AddComponent<Person>();
        clubbingPerson = clubbingObject.GetComponent<Person>();
        // A stranger aged 18..34 is generated on every visit, though only the argument outcome
        // uses it.
        clubbingPerson.age = UnityEngine.Random.Range(18, 35);
        clubbingPerson.CompleteGeneration();

        EventHandler.instance.GenericEvent("\nI went clubbing.");
        player.bankBalance -= clubDrinksCost;

        // Every visit gets a vice chance and +5 happiness before the outcome is applied.
        vices.ViceChance();

        player.happiness += 5;

        if (clubbingOutcome == 1)
        {
            // Single, widowed, separated and divorced players count as unattached; any other
            // status takes the branch that reads player.partner.
            if (player.relationshipStatus == BasePerson.RelationshipStatus.Single || player.relationshipStatus == BasePerson.RelationshipStatus.Widowed || player.relationshipStatus == BasePerson.RelationshipStatus.Separated || player.relationshipStatus == BasePerson.RelationshipStatus.Divorced)
            {
                // Half the time, and always for a player with none of the three orientation flags
                // set, RomanceHandler.getPartner handles the meeting. Otherwise a stranger is
                // generated and offered as a fling.
                int randomEncounter = UnityEngine.Random.Range(0, 2);

                if (randomEncounter == 0 || !player.heterosexual && !player.bisexual && !player.homosexual)
                {
                    romance.getPartner();
                }
                else
                {
                    romance.generateCheatingPartner();

                    randomAttractiveness = UnityEngine.Random.Range(0, 100);

                    // The fling dialog is shown only if generateCheatingPartner produced someone.
                    if (romance.cheatingPartner != null)
                    {

                        var dialog = clubbingDialog.Template();

                        dialog.Show(
                            caption: "Drunken Fling",
                            message: "You have met a " + romance.cheatingPartner.gender.ToLower() + " called " + romance.cheatingPartner.name + " in the club..\n\nAge: " + romance.cheatingPartner.age + ".\nNationality: " + romance.cheatingPartner.nationality + ".\n\nAppearance: " + randomAttractiveness,
                            actions: new DialogActions
                                {
                                    { "Date", () => romance.getCheatingPartner() },
                                    { "One Night Stand", () => romance.OneNightStand() },
                                    { "Ignore", Dialog.Close }
                                },
                            defaultButton: "Date",
                            modalColor: new Color(0, 0, 0, 0.8f)
                        );
                    }
                }
            }
            else
            {
                // This branch reads player.partner.appearance, so it relies on every player
                // outside the four unattached statuses having a partner set.
                romance.generateCheatingPartner();

                randomAttractiveness = UnityEngine.Random.Range(0, 100);

                // With a partner appearance of 70 and a roll of 85, the gap is 15, and 70 - 85 is
                // negative, so the stranger is "15% more attractive". A roll of 70 gives "0%
                // less".
                attractivenessPercentageDiff = Mathf.Abs(player.partner.appearance - randomAttractiveness);

                string moreOrLess = string.Empty;

                if (player.partner.appearance - randomAttractiveness < 0)
                {
                    moreOrLess = "more";
                }
                else
                {
                    moreOrLess = "less";
                }

                var dialog = clubbingDialog.Template();

                dialog.Show(
                    caption: "Drunken Fling",
                    message: "You have met a " + romance.cheatingPartner.gender.ToLower() + " called " + romance.cheatingPartner.firstName + " in the club.\n They are " + attractivenessPercentageDiff + "% " + moreOrLess + " attractive than your partner.\n\n What do you do? ",
                    actions: new DialogActions
                        {
                            { "Date", () => romance.getCheatingPartner() },
                            { "One Night Stand", () => romance.OneNightStand() },
                            { "Ignore", Dialog.Close }
                        },
                    defaultButton: "Date",
                    modalColor: new Color(0, 0, 0, 0.8f)
                );
            }
        }
        else if (clubbingOutcome == 2)
        {
            // Chains into the found-money dialog on top of the club visit.
            FindMoneyItem();
        }
        else if (clubbingOutcome == 3)
        {
            // popArgument 0..9: 0 passes quietly and 1..9 each pick one reason, so nine times in
            // ten this outcome starts an argument with the generated stranger.
            int popArgument = UnityEngine.Random.Range(0, 10);

            if (popArgument == 1)
            {
                Argument(clubbingPerson, "spilt their drink in the club");
            }
            else if (popArgument == 2)
            {
                Argument(clubbingPerson, "bumped into their partner");
            }
            else if (popArgument == 3)
            {
                Argument(clubbingPerson, "got served first at the bar");
            }
            else if (popArgument == 4)
            {
                Argument(clubbingPerson, "threw up near them");
            }
            else if (popArgument == 5)
            {
                Argument(clubbingPerson, "took too long getting drinks");
            }
            else if (popArgument == 6)
            {
                Argument(clubbingPerson, "danced near their partner");
            }
            else if (popArgument == 7)
            {
                Argument(clubbingPerson, "fell over in the toilet");
            }
            else if (popArgument == 8)
            {
                Argument(clubbingPerson, "kept tapping them on the shoulder");
            }
            else if (popArgument == 9)
            {
                Argument(clubbingPerson, "slipped on a beer bottle");
            }
        }
        else if (clubbingOutcome == 4)
        {
            // Same ex-partner checks as in Beggar, but One Night Stand replaces Assault among the
            // options.
            if (player.previousPartners.Count > 0)
            {
                Person exPartner = player.previousPartners[UnityEngine.Random.Range(0, player.previousPartners.Count)];

                if (exPartner.alive == true)
                {
                    if (exPartner.CountryLivingIn.countryName == player.CountryLivingIn.countryName)
                    {
                        // If Ex Partner is in the same country
                        romance.cheatingPartner = exPartner;

                        EventHandler.instance.GenericEvent("\nI saw my ex-partner, " + exPartner.firstName + ", in the club.");

                        var dialog = exPartnerDialog.Template();

                        dialog.Show(
                            caption: "Old Flame",
                            message: "You saw your ex-partner, " + exPartner.firstName + ", in the club.\n\n What do you do? ",
                            actions: new DialogActions
                                    {
                                    { "Date", () => romance.getCheatingPartner() },
                                    { "One Night Stand", () => romance.OneNightStand() },
                                    { "Argue", () => ArgueWithThem(exPartner) },
                                    { "Ignore", Dialog.Close }
                                    },
                            defaultButton: "Ignore",
                            modalColor: new Color(0, 0, 0, 0.8f)
                        );
                    }
                }
            }
        }

        // Shows the events page after any dialog has been opened, so the club entries are listed.
        MH.OpenEventsPage();

        return true;
    }

    // CRIME SCENE

    public void CrimeScene()
    {
        // Logs the sighting before the player decides, so it is recorded even if they decline.
        EventHandler.instance.GenericEvent("\nI came across a crime scene.");

        var dialog = crimeSceneDialog.Template();

        dialog.Show(
            caption: "Detective",
            message: "You have come across a crime scene, will you take a look?",
            actions: new DialogActions
                {
                    { "Yes", InvestigateCrimeScene },
                    { "No", Dialog.Close }
                },
            defaultButton: "Yes",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    bool InvestigateCrimeScene()
    {
        // Roll 1..3, a third each: escorted away, given a police warning, or told the crime and
        // offered the chance to tamper. The crime is drawn from PrisonHandler.crimes up front.
        int randomCrime = UnityEngine.Random.Range(1, 4);

        string victimCrime = prison.crimes[UnityEngine.Random.Range(0, prison.crimes.Length)];

        EventHandler.instance.GenericEvent("\nI tried to investigate a crime scene.");

        if (randomCrime == 1)
        {
            EventHandler.instance.GenericEvent("\nI was escorted away.");
        }
        else if (randomCrime == 2)
        {
            // PoliceWarning gets the Person component found on the player's own GameObject.
            prison.PoliceWarning(player.GetComponent<Person>(), "obstruction of justice");
        }
        else if (randomCrime == 3)
        {
            EventHandler.instance.GenericEvent("\nThey are investigating " + victimCrime + ".");

            var dialog = crimeSceneDialog.Template();

            dialog.Show(
                caption: "Detective",
                message: "They are investigating " + victimCrime + ", will you tamper with the crime scene?",
                actions: new DialogActions
                        {
                            { "Tamper", TamperCrimeScene },
                            { "Leave", Dialog.Close }
                        },
                defaultButton: "Tamper",
                modalColor: new Color(0, 0, 0, 0.8f)
            );
        }

        return true;
    }

    bool TamperCrimeScene()
    {
        // The achievement is reported before the outcome, so every tamper earns it. The outcome is
        // again a third each: escorted, warned, or arrested for obstruction of justice.
        int randomChance = UnityEngine.Random.Range(1, 4);

        EventHandler.instance.GenericEvent("\nI tampered with the crime scene.");

        Social.ReportProgress(GPGSIds.achievement_crime_buster, 100.0, (bool success) => { });

        if (randomChance == 1)
        {
            EventHandler.instance.GenericEvent("\nI was escorted away.");
        }
        else if (randomChance == 2)
        {
            prison.PoliceWarning(player.GetComponent<Person>(), "obstruction of justice");
        }
        else if (randomChance == 3)
        {
            prison.Arrested(player.GetComponent<Person>(), "obstruction of justice");
        }

        return true;
    }

    // PROTESTING

    public void GovernmentProtest()
    {
        EventHandler.instance.GenericEvent("\nThere is a protest against the country's dictatorship.");

        var dialog = protestDialog.Template();

        dialog.Show(
            caption: "Anti-Government",
            message: "There is a protest against the country's dictatorship, will you join the cause?",
            actions: new DialogActions
                {
                    { "Yes", Protest },
                    { "No", Dialog.Close }
                },
            defaultButton: "Yes",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    bool Protest()
    {
        // A third each: escorted, warned or arrested. The arrest passes player directly, unlike
        // the warning, which passes its Person component.
        int randomChance = UnityEngine.Random.Range(1, 4);

        EventHandler.instance.GenericEvent("\nI joined the protest.");

        if (randomChance == 1)
        {
            EventHandler.instance.GenericEvent("\nI was escorted away.");
        }
        else if (randomChance == 2)
        {
            prison.PoliceWarning(player.GetComponent<Person>(), "protesting");
        }
        else if (randomChance == 3)
        {
            arrestReason = "protesting";
            prison.Arrested(player, arrestReason);
        }

        return true;
    }

    // SOCIAL MEDIA

    public void JoinSocialMedia()
    {
        var dialog = socialMediaDialog.Template();

        dialog.Show(
            caption: "Social Media",
            message: "Everyone is starting to join social media, will you join it too?",
            actions: new DialogActions
                {
                    { "Yes", joinSocialMediaYes },
                    { "No", Dialog.Close }
                },
            defaultButton: "Yes",
            modalColor: new Color(0, 0, 0, 0.8f)
        );

    }

    /// <summary>
    /// Setting onSocialMedia enables the party pictures outcome and selfie followers, and stops
    /// SocialChance from offering this event again.
    /// </summary>
    bool joinSocialMediaYes()
    {
        EventHandler.instance.GenericEvent("\nI joined social media.");
        player.onSocialMedia = true;

        return true;
    }

    // HOUSE PARTY

    public void GoToHouseParty()
    {
        var dialog = housepartyDialog.Template();

        dialog.Show(
            caption: "House Party",
            message: "You have been invited to a house party, will you go?",
            actions: new DialogActions
                {
                    { "Yes", GoToHousePartyYes },
                    { "No", Dialog.Close }
                },
            defaultButton: "Yes",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    bool GoToHousePartyYes()
    {
        EventHandler.instance.GenericEvent("\nI went to a house party.");

        // Outcome 1..5, a fifth each: a romance meeting, found money, an argument, a police
        // shutdown, or an ex-partner.
        int randomChance = UnityEngine.Random.Range(1, 6);

        Person housePartyPerson;
        GameObject housePartyObject = new GameObject();
        housePartyObject.AddComponent<Person>();
        housePartyPerson = housePartyObject.GetComponent<Person>();
        housePartyPerson.age = UnityEngine.Random.Range(13, 26);
        // The guest is 13..25, the same range haveParty uses.
        housePartyPerson.CompleteGeneration();

        // As at the club, every party gets a vice chance and +5 happiness before the outcome.
        vices.ViceChance();

        player.happiness += 5;

        if (randomChance == 1)
        {
            if (player.relationshipStatus == BasePerson.RelationshipStatus.Single || player.relationshipStatus == BasePerson.RelationshipStatus.Widowed || player.relationshipStatus == BasePerson.RelationshipStatus.Separated || player.relationshipStatus == BasePerson.RelationshipStatus.Divorced)
            {
                int randomEncounter = UnityEngine.Random.Range(0, 2);

                if (randomEncounter == 0 || !player.heterosexual && !player.bisexual && !player.homosexual)
                {
                    romance.getPartner();
                }
                else
                {
                    romance.generateCheatingPartner();

                    if (romance.cheatingPartner != null)
                    {
                        randomAttractiveness = UnityEngine.Random.Range(0, 100);

                        var dialog = clubbingDialog.Template();

                        dialog.Show(
                            caption: "Drunken Fling",
                            message: "You have met a " + romance.cheatingPartner.gender.ToLower() + " called " + romance.cheatingPartner.name + " at the house party.\n\nAge: " + romance.cheatingPartner.age + ".\nNationality: " + romance.cheatingPartner.nationality + ".\n\nAppearance: " + randomAttractiveness,
                            actions: new DialogActions
                                {
                                    { "Date", () => romance.getCheatingPartner() },
                                    { "One Night Stand", () => romance.OneNightStand() },
                                    { "Ignore", Dialog.Close }
                                },
                            defaultButton: "Date",
                            modalColor: new Color(0, 0, 0, 0.8f)
                        );
                    }
                }
            }
            else
            {
                romance.generateCheatingPartner();

                randomAttractiveness = UnityEngine.Random.Range(0, 100);

                // As at the club, this reads player.partner.appearance. This message leaves out
                // the stranger's name.
                attractivenessPercentageDiff = Mathf.Abs(player.partner.appearance - randomAttractiveness);

                string moreOrLess = string.Empty;

                if (player.partner.appearance - randomAttractiveness < 0)
                {
                    moreOrLess = "more";
                }
                else
                {
                    moreOrLess = "less";
                }

                var dialog = clubbingDialog.Template();

                dialog.Show(
                    caption: "Drunken Fling",
                    message: "You have met a " + romance.cheatingPartner.gender.ToLower() + " at the house party.\n They are " + attractivenessPercentageDiff + "% " + moreOrLess + " attractive than your partner.\n\n What do you do? ",
                    actions: new DialogActions
                        {
                            { "Date", () => romance.getCheatingPartner() },
                            { "One Night Stand", () => romance.OneNightStand() },
                            { "Ignore", Dialog.Close }
                        },
                    defaultButton: "Date",
                    modalColor: new Color(0, 0, 0, 0.8f)
                );
            }
        }
        else if (randomChance == 2)
        {
            FindMoneyItem();
        }
        else if (randomChance == 3)
        {
            // 0 means no argument, as at the club; reasons 2 to 6 repeat the club's wording.
            int popArgument = UnityEngine.Random.Range(0, 10);

            if (popArgument == 1)
            {
                Argument(housePartyPerson, "poured your beer in the fish tank");
            }
            else if (popArgument == 2)
            {
                Argument(housePartyPerson, "bumped into their partner");
            }
            else if (popArgument == 3)
            {
                Argument(housePartyPerson, "got served first at the bar");
            }
            else if (popArgument == 4)
            {
                Argument(housePartyPerson, "threw up near them");
            }
            else if (popArgument == 5)
            {
                Argument(housePartyPerson, "took too long getting drinks");
            }
            else if (popArgument == 6)
            {
                Argument(housePartyPerson, "danced near their partner");
            }
            else if (popArgument == 7)
            {
                Argument(housePartyPerson, "stole someone's drink");
            }
            else if (popArgument == 8)
            {
                Argument(housePartyPerson, "stood on their cat");
            }
            else if (popArgument == 9)
            {
                Argument(housePartyPerson, "stood on their dog");
            }
        }
        else if (randomChance == 4)
        {
            EventHandler.instance.GenericEvent("\nThe police showed up and shut down the party.");
        }
        else if (randomChance == 5)
        {
            if (player.previousPartners.Count > 0)
            {
                Person exPartner = player.previousPartners[UnityEngine.Random.Range(0, player.previousPartners.Count)];

                if (exPartner.alive == true)
                {
                    if (exPartner.CountryLivingIn.countryName == player.CountryLivingIn.countryName)
                    {
                        // If Ex Partner is in the same country
                        romance.cheatingPartner = exPartner;

                        EventHandler.instance.GenericEvent("\nI saw my ex-partner, " + exPartner.firstName + ", at the house party.");

                        var dialog = exPartnerDialog.Template();

                        dialog.Show(
                            caption: "Old Flame",
                            message: "You saw your ex-partner, " + exPartner.firstName + ", at the house party.\n\n What do you do? ",
                            actions: new DialogActions
                                    {
                                    { "Date", () => romance.getCheatingPartner() },
                                    { "One Night Stand", () => romance.OneNightStand() },
                                    { "Argue", () => ArgueWithThem(exPartner) },
                                    { "Ignore", Dialog.Close }
                                    },
                            defaultButton: "Ignore",
                            modalColor: new Color(0, 0, 0, 0.8f)
                        );
                    }
                }
            }
        }

        // Independent of the outcome: on 5 or 6 of 0..9, one time in five, a player on social
        // media is tagged in pictures, losing 10 happiness and adding one to
        // timesPicturesOfYouDrunk.
        int picturesChance = UnityEngine.Random.Range(0, 10);

        if (picturesChance >= 5 && picturesChance < 7 && player.onSocialMedia)
        {
            EventHandler.instance.GeneralAlert("Uh Oh", "Pictures of you at the house party have been posted on social media... And you've been tagged!");
            EventHandler.instance.GenericEvent("\nPictures of me at the house party have been posted on social media.");
            player.timesPicturesOfYouDrunk++;
            player.happiness -= 10;
        }

        return true;
    }

    // CRUISE

    public void GoOnCruise()
    {
        string[] cruiseType = { "online", "in a magazine", "on a bus" };

        // Only the advert's wording and the length are random. Nights are 5..13 at a flat 188 a
        // night, so 10 nights cost 1,880, shown with thousands separators.
        string randomCruiseType = cruiseType[UnityEngine.Random.Range(0, cruiseType.Length)];

        int amountOfNights = UnityEngine.Random.Range(5, 14);
        int cost = amountOfNights * 188;

        var dialog = cruiseDialog.Template();

        dialog.Show(
            caption: "Cruise",
            message: "You have seen an advert for a cruise " + randomCruiseType + ", for " + amountOfNights + " nights. \n\nIt costs " + cost.ToString("N0") + ", will you go?",
            actions: new DialogActions
                {
                    { "Yes", () => GoOnCruiseYes(amountOfNights, cost) },
                    { "No", Dialog.Close }
                },
            defaultButton: "Yes",
            modalColor: new Color(0, 0, 0, 0.8f)
        );

    }

    bool GoOnCruiseYes(int amountOfNights, int cost)
    {
        // The cost and the +15 happiness are applied before the roll. 0 to 98 return safely, and
        // only 99 kills the player, one chance in a hundred.
        int randomChance = UnityEngine.Random.Range(0, 100);

        EventHandler.instance.GenericEvent("\nI went on a cruise for " + amountOfNights.ToString("N0") + " nights.");

        player.bankBalance -= cost;

        player.happiness += 15;

        if (randomChance >= 0 && randomChance <= 98)
        {
            return true;
        }
        else
        {
            string[] cruiseDeathType = { "the cruise ship hit an underwater rock", "the cruise ship hit an iceberg", "the cruise ship was lost during a storm", "the cruise ship was overloaded and capsized" };

            string randomCruiseDeath = cruiseDeathType[UnityEngine.Random.Range(0, cruiseDeathType.Length)];

            Social.ReportProgress(GPGSIds.achievement_we_re_all_doomed, 100.0, (bool success) => { });

            // player.death receives the player and a cause built from one of four sinking reasons.
            player.death(player, "drowning because " + randomCruiseDeath);
        }

        return true;
    }

    // HAVING A PARTY IN A HOUSE/FLAT THAT YOU OWN

    public void haveParty(HouseHandler.House tempHouse)
    {
        // Called with the house the party is held in. Its propertyType is used as written in the
        // alert caption and lowercased in the text, and the alert and log entry come before any
        // roll.
        events.GeneralAlert(tempHouse.propertyType + " Party", "You had a party in your " + tempHouse.propertyType.ToLower() + ".");

        EventHandler.instance.GenericEvent("\nI had a party in my " + tempHouse.propertyType.ToLower() + ".");
        // randomPop 1..4, a quarter each: a romance meeting, an argument, house damage, or the
        // police.
        int randomPop = UnityEngine.Random.Range(1, 5);

        Person populator;
        GameObject populatorObject = new GameObject();
        populatorObject.AddComponent<Person>();
        populator = populatorObject.GetComponent<Person>();
        populator.age = UnityEngine.Random.Range(13, 26);
        populator.CompleteGeneration();

        vices.ViceChance();

        player.happiness += 5;

        if (randomPop == 1)
        {
            if (player.relationshipStatus == BasePerson.RelationshipStatus.Single || player.relationshipStatus == BasePerson.RelationshipStatus.Widowed || player.relationshipStatus == BasePerson.RelationshipStatus.Separated || player.relationshipStatus == BasePerson.RelationshipStatus.Divorced)
            {
                int randomEncounter = UnityEngine.Random.Range(0, 2);

                if (randomEncounter == 0 || !player.heterosexual && !player.bisexual && !player.homosexual)
                {
                    romance.getPartner();
                }
                else
                {
                    romance.generateCheatingPartner();

                    randomAttractiveness = UnityEngine.Random.Range(0, 100);

                    var dialog = clubbingDialog.Template();

                    dialog.Show(
                        caption: "Drunken Fling",
                        message: "You have met a " + romance.cheatingPartner.gender.ToLower() + " called " + romance.cheatingPartner.name + " at the house party.\n\nAge: " + romance.cheatingPartner.age + ".\nNationality: " + romance.cheatingPartner.nationality + ".\n\nAppearance: " + randomAttractiveness,
                        actions: new DialogActions
                        {
                                    { "Date", () => romance.getCheatingPartner() },
                                    { "One Night Stand", () => romance.OneNightStand() },
                                    { "Ignore", Dialog.Close }
                        },
                        defaultButton: "Date",
                        modalColor: new Color(0, 0, 0, 0.8f)
                    );
                }
            }
            else
            {
                romance.generateCheatingPartner();

                randomAttractiveness = UnityEngine.Random.Range(0, 100);

                attractivenessPercentageDiff = Mathf.Abs(player.partner.appearance - randomAttractiveness);

                string moreOrLess = string.Empty;

                if (player.partner.appearance - randomAttractiveness < 0)
                {
                    moreOrLess = "more";
                }
                else
                {
                    moreOrLess = "less";
                }

                var dialog = clubbingDialog.Template();

                dialog.Show(
                    caption: "Drunken Fling",
                    message: "You have met a " + romance.cheatingPartner.gender.ToLower() + " at the house party.\n They are " + attractivenessPercentageDiff + "% " + moreOrLess + " attractive than your partner.\n\n What do you do? ",
                    actions: new DialogActions
                        {
                            { "Date", () => romance.getCheatingPartner() },
                            { "One Night Stand", () => romance.OneNightStand() },
                            { "Ignore", Dialog.Close }
                        },
                    defaultButton: "Date",
                    modalColor: new Color(0, 0, 0, 0.8f)
                );
            }
        }
        else if (randomPop == 2)
        {
            string[] argumentType = { "stealing drinks", "being sick", "shouting at furniture", "punching holes in the walls" };

            // The reason is built as "caught them ..." and, as in Argument, fills both the
            // "because I" and the "because you" sentences.
            string argumentReason = "caught them " + argumentType[UnityEngine.Random.Range(0, argumentType.Length)];

            EventHandler.instance.GenericEvent("\nI got into an argument because I " + argumentReason + ".");

            ArgueDialog(populator, "Someone is arguing with you because you " + argumentReason);

        }
        else if (randomPop == 3)
        {
            EventHandler.instance.GenericEvent("\nThe party got out of hand.");
            // HouseEvents.HouseDamage is given the cause "party". The extra -15 happiness
            // outweighs the +5 already given.
            house.HouseDamage("party");
            player.happiness -= 15;
        }
        else if (randomPop == 4)
        {
            EventHandler.instance.GenericEvent("\nThe police showed up and shut down the party.");

            int warningChance = UnityEngine.Random.Range(0, 10);

            // Police shutdown: on 5 or 6 of 0..9, two times in ten, the player also gets a
            // noise-complaint warning.
            if (warningChance >= 5 && warningChance < 7)
            {
                prison.PoliceWarning(player, "noise complaint", "house party");
            }
        }

        // Same one-in-five pictures check as GoToHousePartyYes, and it only applies to players on
        // social media.
        int picturesChance = UnityEngine.Random.Range(0, 10);

        if (picturesChance >= 5 && picturesChance < 7 && player.onSocialMedia)
        {
            EventHandler.instance.GeneralAlert("Uh Oh", "Pictures of you at the house party have been posted on social media... And you've been tagged!");
            EventHandler.instance.GenericEvent("\nPictures of me at the house party have been posted on social media.");
            player.timesPicturesOfYouDrunk++;
            player.happiness -= 10;
        }

        // Opens the events page so the party's entries are visible.
        MH.OpenEventsPage();
    }

    // GET BULLIED AT SCHOOL

    void GetBullied()
    {
        GameObject bullyObject = new GameObject();
        bullyObject.AddComponent<Person>();
        Person _bully = bullyObject.GetComponent<Person>();
        // The bully is 8..17 and is kept for both the Report and the Assault buttons.
        _bully.age = UnityEngine.Random.Range(8, 18);
        _bully.CompleteGeneration();

        EventHandler.instance.GenericEvent("\nI am being bullied by someone in my place of education.");

        // Assault is passed as self-defence, so hitting the bully can never get the player
        // arrested.
        var dialog = bullyDialog.Template();

        dialog.Show(
            caption: "Bullied",
            message: "You are being bullied by someone in your place of education. \n\nWhat will you do?",
            actions: new DialogActions
                {
                    { "Report Them", () => reportBully(_bully) },
                    { "Assault", () => AssaultThem(_bully, true) },
                    { "Nothing", Dialog.Close }
                },
            defaultButton: "Report Them",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    bool reportBully(Person bully)
    {
        // 0..7, eight times in ten, the bully is removed and happiness rises by 5. On 8 or 9 they
        // find out, and the argue dialog opens with the bully.
        int randomChance = UnityEngine.Random.Range(0, 10);

        if (randomChance >= 0 && randomChance < 8)
        {
            EventHandler.instance.GenericEvent("\nThe bully has been kicked out.");
            player.happiness += 5;
        }
        else
        {
            EventHandler.instance.GenericEvent("\nThe bully is arguing with me because they know I reported them.");

            ArgueDialog(bully, "The bully is arguing with you because they found out you reported them");
        }

        return true;
    }

    // SEE PROSTITUTE

    void SeeProstitute()
    {
        string[] prossyWork = { "in the street", "on a street corner", "in a brothel" };

        GameObject prossyObject = new GameObject();
        prossyObject.AddComponent<Person>();
        Person _prostitute = prossyObject.GetComponent<Person>();

        // Gender follows the player's orientation flags, checked in the order heterosexual,
        // bisexual, homosexual. Bisexual players and players with no flag get an even random pick.
        // The player's gender is compared with the exact strings "Male" and "Female".
        if (player.heterosexual)
        {
            if (player.gender == "Male")
            {
                _prostitute.gender = "Female";
            }
            else if (player.gender == "Female")
            {
                _prostitute.gender = "Male";
            }
        }
        else if (player.bisexual)
        {
            int randomGender = UnityEngine.Random.Range(0, 2);

            if (randomGender == 0)
            {
                _prostitute.gender = "Male";
            }
            else if (randomGender == 1)
            {
                _prostitute.gender = "Female";
            }
        }
        else if (player.homosexual)
        {
            if (player.gender == "Male")
            {
                _prostitute.gender = "Male";
            }
            else if (player.gender == "Female")
            {
                _prostitute.gender = "Female";
            }
        }
        else
        {
            int randomGender = UnityEngine.Random.Range(0, 2);

            if (randomGender == 0)
            {
                _prostitute.gender = "Male";
            }
            else if (randomGender == 1)
            {
                _prostitute.gender = "Female";
            }
        }

        // Age 18..64; gender and age are both assigned before CompleteGeneration.
        _prostitute.age = UnityEngine.Random.Range(18, 65);
        _prostitute.CompleteGeneration();

        // The place is rolled once, so the log and the dialog name the same place.
        string place = prossyWork[UnityEngine.Random.Range(0, prossyWork.Length)];
        EventHandler.instance.GenericEvent("\nI saw a prostitute " + place + ".");

        var dialog = streetEncounterDialog.Template();

        dialog.Show(
            caption: "( ͡° ͜ʖ ͡°)",
            message: "You see a " + _prostitute.age + " year old " + _prostitute.gender.ToLower() + " prostitute " + place + ", what will you do?",
            actions: new DialogActions
                {
                    { "Solicit", () => SolicitProstitute(_prostitute) },
                    { "Argue", () => ArgueWithThem(_prostitute) },
                    { "Assault", () => AssaultThem(_prostitute, false) },
                    { "Ignore", Dialog.Close }
                },
            defaultButton: "Solicit",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    bool SolicitProstitute(Person prostitute)
    {
        // The fee of 150..499 is taken first, whatever follows. Half the time the encounter goes
        // ahead. Otherwise, where the country bans prostitution, one time in three leads to
        // arrest, so in such countries an arrest comes one time in six.
        int randomArrest = UnityEngine.Random.Range(0, 2);
        player.bankBalance -= UnityEngine.Random.Range(150, 500);

        if (randomArrest == 0)
        {
            SolicitAProstitute();
        }
        else if (randomArrest == 1)
        {
            if (!player.CountryLivingIn.allowProstitution)
            {
                int randomPoliceArrestChance = UnityEngine.Random.Range(0, 3);

                if (randomPoliceArrestChance == 0)
                {
                    prison.Arrested(player, "soliciting a prostitute");
                }
                else
                {
                    SolicitAProstitute();
                }
            }
            else
            {
                SolicitAProstitute();
            }
        }

        // Separately, one time in four a player with a partner is found out: RomanceHandler starts
        // an argument and relationshipStability drops to 0, even if an arrest has just happened.
        int randomArgumentEvent = UnityEngine.Random.Range(0, 4);

        if (randomArgumentEvent == 0 && player.partner != null)
        {
            romance.argument(" I was caught soliciting a prostitute");
            player.relationshipStability = 0;
        }

        return true;
    }

    void SolicitAProstitute()
    {
        EventHandler.instance.GenericEvent("\nI solicited a prostitute.");

        // One time in four IllnessHandler gives the player an STD; happiness rises by 15 either
        // way.
        int diseaseChance = UnityEngine.Random.Range(0, 4);

        if (diseaseChance == 0)
        {
            illnessHandler.GiveSTD(player);
        }

        player.happiness += 15;
    }

    // PLAY GOLF
    void PlayGolf()
    {
        // Same 1..9 split as bowling: three chances in nine of a hole in one, two in nine of 1
        // point of damage, otherwise nothing.
        int randomChance = UnityEngine.Random.Range(1, 10);

        if (randomChance >= 1 && randomChance < 4)
        {
            EventHandler.instance.GenericEvent("\nHole in one!");
            return;
        }

        if (randomChance >= 5 && randomChance < 7)
        {
            EventHandler.instance.GenericEvent("\nI swung the golf club too hard.");

            damage.getDamage(player, 1, "BeAssaulted", "game of golf");
            return;
        }
    }

    // PLAY PAINTBALL
    void PlayPaintball()
    {
        // Same split again: three chances in nine of a head shot, two in nine of a fall dealing 1
        // point of damage.
        int randomChance = UnityEngine.Random.Range(1, 10);

        if (randomChance >= 1 && randomChance < 4)
        {
            EventHandler.instance.GenericEvent("\nI shot someone in the head.");
            return;
        }

        if (randomChance >= 5 && randomChance < 7)
        {
            EventHandler.instance.GenericEvent("\nI tripped and fell over.");

            damage.getDamage(player, 1, "BeAssaulted", "game of paintball");
            return;
        }
    }

    // SWIM WITH SHARKS
    void SwimWithSharks()
    {
        // Roll 0..99, and random <= 1 covers both 0 and 1, so the player dies two times in a
        // hundred. Otherwise nothing is logged beyond the outing line.
        int random = UnityEngine.Random.Range(0, 100);

        if (random <= 1)
        {
            player.death(player, "a shark attack");
        }
    }

    // SEE A FAMOUS PERSON IN THE STREET
    void SeeFamousPersonInStreet()
    {
        string[] seenFamous = { "artist", "musician" };

        // Picks artist or musician evenly. The Person generated below is an ordinary one with no
        // fame set here, used only as the target of the three actions.
        string seenType = seenFamous[UnityEngine.Random.Range(0, seenFamous.Length)];

        EventHandler.instance.GenericEvent("\nI saw a famous " + seenType + " in the street.");

        GameObject famousObject = new GameObject();
        famousObject.AddComponent<Person>();
        Person _famousPerson = famousObject.GetComponent<Person>();
        _famousPerson.age = UnityEngine.Random.Range(18, 60);
        _famousPerson.CompleteGeneration();

        var dialog = famousStreetDialog.Template();

        dialog.Show(
            caption: "Claim To Fame",
            message: "You saw a famous " + seenType + " in the street.\n\n What do you do? ",
            actions: new DialogActions
                {
                    { "Selfie", () => TakeFamousSelfie(_famousPerson) },
                    { "Argue", () => ArgueWithThem(_famousPerson) },
                    { "Assault", () => AssaultThem(_famousPerson, false) },
                    { "Ignore", Dialog.Close }
                },
            defaultButton: "Ignore",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    /// <summary>
    /// Off social media the selfie is only logged. On it, 250..1499 followers are added and the
    /// celebrity selfie count goes up by one.
    /// </summary>
    bool TakeFamousSelfie(Person person)
    {
        EventHandler.instance.GenericEvent("\nI took a selfie with them.");

        if (player.onSocialMedia)
        {
            int randomSocialMediaFollowers = UnityEngine.Random.Range(250, 1500);
            player.timesCelebritySelfies++;

            EventHandler.instance.GenericEvent("\nThe selfie I took gained " + randomSocialMediaFollowers.ToString("N0") + " followers on social media.");
            player.socialMediaFollowers += randomSocialMediaFollowers;
        }

        return true;
    }

    // CAR THEFT EVENT
    public void StolenCar()
    {
        // One of the player's cars is picked uniformly and captured by all three buttons, so each
        // outcome refers to the same car.
        CarHandler.Car tempCar = player.cars[UnityEngine.Random.Range(0, player.cars.Count)];

        GameObject burglarObject = new GameObject();
        burglarObject.AddComponent<Person>();
        Person _burglar = burglarObject.GetComponent<Person>();
        _burglar.age = UnityEngine.Random.Range(18, 50);
        _burglar.CompleteGeneration();

        EventHandler.instance.GenericEvent("\nSomeone is trying to steal my " + tempCar.vehicleType.ToLower() + ".");

        var dialog = carTheftDialog.Template();

        dialog.Show(
            caption: "Theft",
            message: "Someone is trying to steal your " + tempCar.vehicleType.ToLower() + ".\n\nWhat will you do?",
            actions: new DialogActions
                {
                    { "Confront", () => ConfrontCarThief(_burglar, tempCar) },
                    { "Nothing", () => DontConfrontCarThief(_burglar, tempCar) },
                    { "Call Police", () => CallPoliceCarThief(_burglar, tempCar) }
                },
            defaultButton: "Confront",
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    /// <summary>
    /// Removes the chosen car from player.cars and costs 50 happiness. The thief Person is left
    /// unchanged, unlike BurglarySuccess, which pays the burglar.
    /// </summary>
    void CarTheftSuccess(Person person, CarHandler.Car tempCar)
    {
        player.happiness -= 50;

        EventHandler.instance.GenericEvent("\nMy " + tempCar.vehicleType.ToLower() + " was stolen.");

        player.cars.Remove(tempCar);
    }

    bool ConfrontCarThief(Person person, CarHandler.Car tempCar)
    {
        // Mirrors ConfrontBurglar. On 1 of 1..3 the thief wins, and the car is lost whatever the
        // player picks in the fight dialog. Otherwise fitness above 75 detains them, charged as
        // burglary, and any other case scares them off. No achievement is reported here.
        int carThiefSucceed = UnityEngine.Random.Range(1, 4);

        EventHandler.instance.GenericEvent("\nI confronted the car thief.");

        if (carThiefSucceed == 1)
        {
            AssaultDialog(person, "your " + tempCar.vehicleType.ToLower() + " has been stolen", true);
            CarTheftSuccess(person, tempCar);
        }
        else if (player.fitness > 75)
        {
            EventHandler.instance.GenericEvent("\nI overpowered and detained the car thief.");

            arrestReason = "burglary";
            prison.Arrested(person, arrestReason, "burglary");
        }
        else if (carThiefSucceed >= 2)
        {
            EventHandler.instance.GenericEvent("\nI scared the car thief off.");
        }

        return true;
    }

    bool CallPoliceCarThief(Person person, CarHandler.Car tempCar)
    {
        // 1 to 6 of 1..9, two times in three, the thief is arrested on a burglary charge; 7 to 9,
        // the car is lost.
        int carThiefSucceed = UnityEngine.Random.Range(1, 10);

        if (carThiefSucceed <= 6)
        {
            EventHandler.instance.GenericEvent("\nThe police arrived and arrested the car thief.");

            arrestReason = "burglary";
            prison.Arrested(person, arrestReason, "burglary");
        }
        else
        {
            EventHandler.instance.GenericEvent("\nThe police didn't arrive in time.");
            CarTheftSuccess(person, tempCar);
        }

        return true;
    }

    bool DontConfrontCarThief(Person person, CarHandler.Car tempCar)
    {
        // 1 or 2: an even chance that the car is taken or that the thief leaves without it.
        int confrontChance = UnityEngine.Random.Range(1, 3);
        EventHandler.instance.GenericEvent("\nI did not confront the car thief.");

        if (confrontChance == 1)
        {
            CarTheftSuccess(person, tempCar);
        }
        else if (confrontChance == 2)
        {
            EventHandler.instance.GenericEvent("\nThe car thief left without the " + tempCar.vehicleType.ToLower() + ".");
        }

        return true;
    }
}
