/*
 * Simulates wars between the countries in CountryHandler's shared list, driven by repeated calls
 * to warChance. Each call rolls for at most one event (war, peace, intervention or denunciation)
 * and then adds one to the duration of every ongoing war. Country records change through
 * read-edit-write-back on CountryHandler.instance.country entries, and every lookup matches on
 * countryName. CreateWar, Intervention and EndOfWar move a War from two belligerents through
 * optional escalation to Ended. They post messages through EventHandler only while
 * SettingsHandler's war notification toggle is on.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class WarHandler : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Later copies destroy their own GameObject, so other code reaches the
    /// single handler through this field.
    /// </summary>
    public static WarHandler instance;

    // Holders
    [System.Serializable]
    public class War
    {
        [Header("War Basics")]
        public string warName;
        public CountryHandler.Country location;
        /// <summary>
        /// Counts the warChance calls made while the war is ongoing; EndOfWar multiplies its damage
        /// totals by this count.
        /// </summary>
        public int duration;
        [Header("War Type")]
        public bool civilWar = false;
        /// <summary>
        /// At most one of escalatedWar and worldWar is true at a time: Intervention sets
        /// escalatedWar at three belligerents and swaps it for worldWar at seven.
        /// </summary>
        public bool escalatedWar = false;
        public bool worldWar = false;
        public warStatus status;
        public int losses;
        public int casualties;
        /// <summary>
        /// Order matters, because Intervention names an escalated war after the nationality of the
        /// entry at index 1.
        /// </summary>
        public List<CountryHandler.Country> belligerents = new List<CountryHandler.Country>();
        public enum warStatus
        {
            Ongoing,
            Ended
        }
    }
    
    // list of wars happening
    public List<War> wars = new List<War>();

    // Variables
    int nextWorldWarNumber = 3;

    #region Basic Singleton
    public void Awake()
    {
        // This runs before the duplicate check, so the object survives scene loads; a second copy
        // is then destroyed, which leaves one instance.
        DontDestroyOnLoad(this);

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }
    #endregion
    #region Functions
    public void warChance()
    {
        // Integer Range gives 0 to 99, so war takes 6 values (6%), peace 15%, intervention 10% and
        // denunciation 4%, and the other 65 values do nothing. Peace and intervention also need at
        // least one recorded war; without one, their values produce no event.
        int chance = UnityEngine.Random.Range(0, 100);
        // Picked before the roll, so whichever branch runs uses this country. The indexing fails
        // if the country list is empty.
        CountryHandler.Country newCountry = CountryHandler.instance.country[UnityEngine.Random.Range(0, CountryHandler.instance.country.Count)];

        if (chance >= 00 && chance <= 05)		// WAR!
        {
            warCheck(newCountry);
        }
        else if (chance >= 06 && chance <= 20 && wars.Count > 0)		// PEACE!
        {
            selectWarForPeace();
        }
        else if (chance >= 21 && chance <= 30 && wars.Count > 0)		// INTERVENTION!
        {
            // Only ongoing wars are candidates, so if every recorded war has ended the call
            // produces no event.
            List<War> ongoingWars = new List<War>();

            for (int i = 0; i < wars.Count; i++)
            {
                if (wars[i].status == War.warStatus.Ongoing)
                {
                    ongoingWars.Add(wars[i]);
                }
            }

            if (ongoingWars.Count > 0)
            {
                Intervention(newCountry, ongoingWars[UnityEngine.Random.Range(0, ongoingWars.Count)]);
            }
        }
        else if (chance >= 31 && chance <= 34)		// DENOUNCE!
        {
            Denounce(newCountry);
        }

        // Runs after the event, so a war created in this call already has a duration of 1 before
        // any later call can end it.
        for (int i = 0; i < wars.Count; i++)
        {
            if (wars[i].status == War.warStatus.Ongoing)
            {
                War war = wars[i];
                war.duration++;
                wars[i] = war;
            }
        }
    }

    public void updateRelations()
    {
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            CountryHandler.Country country = CountryHandler.instance.country[i];

            // A coin flip between a drop of 1 to 4 and a rise of 0 to 4. The mean drop of 2.5
            // against a mean rise of 2 makes each index drift down by 0.25 per call on average.
            if (UnityEngine.Random.Range(0, 2) == 0)            // The relationship with drop
            {
                country.internationalRelationIndex -= UnityEngine.Random.Range(1, 5);
            }
            else        // The relationship with increase
            {
                country.internationalRelationIndex += UnityEngine.Random.Range(0, 5);
            }

            CountryHandler.instance.country[i] = country;
        }
    }

    void warCheck(CountryHandler.Country country)
    {
        // A second random country serves as the would-be opponent. It can be the same country,
        // which CreateWar turns into a civil war.
        CountryHandler.Country newCountry = CountryHandler.instance.country[UnityEngine.Random.Range(0, CountryHandler.instance.country.Count)];

        foreach (War war in wars)
        {
            for (int j = 0; j < war.belligerents.Count; j++)
            {
                // Targets the first ongoing war that has a belligerent named differently from
                // country, but only when the random opponent's index is negative. The method
                // returns even if Intervention refuses, so no new war starts in that call.
                if (country.countryName != war.belligerents[j].countryName && newCountry.internationalRelationIndex < 0 && war.status == War.warStatus.Ongoing)
                {
                    // Intervention!!!
                    Intervention(country, war);

                    // Quit Out!!!
                    return;
                }
            }
        }

        // Reached only when no intervention was tried. A non-negative index on the opponent means
        // no war this call.
        if (newCountry.internationalRelationIndex < 0)
        {
            CreateWar(country, newCountry);
            return;
        }
    }

    #region War and Peace
    void CreateWar(CountryHandler.Country declaringParty, CountryHandler.Country opponent)     // War
    {
        War war = new War();

        if (declaringParty.countryName == opponent.countryName)		// 'Civil War'
        {
            if (SettingsHandler.instance.warNofitications.isOn)
            {
                EventHandler.instance.GeneralAlert("War", declaringParty.countryName + " has descended into civil war.");
                EventHandler.instance.GenericEvent("\n" + declaringParty.countryName + " has descended into civil war.", false);
            }

            CountryHandler.Country party1 = declaringParty;
            // Saved before renaming, because the lookup below has to find the original entry after
            // both halves carry new names.
            string ogCountryName = declaringParty.countryName;

            war.civilWar = true;
            war.warName = opponent.countryName + " Civil War";

            CountryHandler.Country party2 = new CountryHandler.Country();

            // Values 0 to 99 against <= 50 give North-South for 51 values (51%) and East-West for
            // 49.
            int splitRoll = UnityEngine.Random.Range(0, 100);

            if (splitRoll <= 50)	// North-South
            {
                party1.countryName = "North " + opponent.countryName;
                party1.population = party1.population / 2;

                party2 = opponent;
                party2.countryName = "South " + opponent.countryName;
                party2.population = party2.population / 2;
                // party2 is appended as a new list entry, with its density recomputed from its
                // halved population and its area.
                party2.populationDensityInSqKm = party2.population / party2.areaInSqKm;
                CountryHandler.instance.country.Add(party2);

                if (SettingsHandler.instance.warNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\n" + declaringParty.countryName + " has split into North, and South.", false);
                }
            }
            else		// East-West
            {
                party1.countryName = "East " + opponent.countryName;
                party1.population = party1.population / 2;

                party2 = opponent;
                party2.countryName = "West " + opponent.countryName;
                party2.population = party2.population / 2;
                party2.populationDensityInSqKm = party2.population / party2.areaInSqKm;
                CountryHandler.instance.country.Add(party2);

                if (SettingsHandler.instance.warNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\n" + declaringParty.countryName + " has split into East, and West.", false);
                }
            }

            declaringParty = party1;

            war.belligerents.Add(declaringParty);
            war.belligerents.Add(party2);

            // Replaces the original entry with party1, so the list ends up with both halves and
            // without the old name; break stops at the first match.
            for (int i = 0; i < CountryHandler.instance.country.Count; i++)
            {
                if (CountryHandler.instance.country[i].countryName == ogCountryName)
                {
                    CountryHandler.instance.country[i] = declaringParty;
                    break;
                }
            }
        }
        else		// Regular War
        {
            if (SettingsHandler.instance.warNofitications.isOn)
            {
                EventHandler.instance.GeneralAlert("War", declaringParty.countryName + " has declared war on " + opponent.countryName + ".");
                EventHandler.instance.GenericEvent("\n" + declaringParty.countryName + " has declared war on " + opponent.countryName + ".", false);
            }

            // The opponent is named first: a declarer A against an opponent B gives "B-A War".
            war.warName = opponent.countryName + "-" + declaringParty.countryName + " War";

            war.belligerents.Add(declaringParty);
            war.belligerents.Add(opponent);
        }

        war.status = War.warStatus.Ongoing;

        wars.Add(war);
    }
    void selectWarForPeace()
    {
        // Select War for Peace
        foreach (War war in wars)
        {
            // Ends only the first ongoing war in list order, which is the earliest-created war
            // still running.
            if (war.status == War.warStatus.Ongoing)
            {
                EndOfWar(war);

                break;
            }
        }
    }
    void EndOfWar(War war)      // Peace
    {
        war.status = War.warStatus.Ended;

        // Assess Damage
        int totalLosses = 0;
        int totalCasualties = 0;

        for (int i = 0; i < war.belligerents.Count; i++)
        {
            // Integer Range excludes the top value, so an army of 5,000 loses 0 to 49. Below 100
            // soldiers the bound is 0, and the loss is 0.
            int losses = UnityEngine.Random.Range(0, war.belligerents[i].armySize / 100);
            totalLosses += losses;

            for (int j = 0; j < CountryHandler.instance.country.Count; j++)
            {
                if (CountryHandler.instance.country[j].countryName == war.belligerents[i].countryName)
                {
                    CountryHandler.Country country = CountryHandler.instance.country[j];
                    // Population drops by this per-country roll, before the duration scaling that
                    // is applied to the reported totals.
                    country.population -= losses;
                    CountryHandler.instance.country[j] = country;
                }
            }

            // Casualties are only summed for the report; no country field changes because of them.
            int casualties = UnityEngine.Random.Range(0, war.belligerents[i].armySize / 50);
            totalCasualties += casualties;
        }

        // Damage to stability, economy, etc.
        war.losses = totalLosses * war.duration;
        war.casualties = totalCasualties * war.duration;

        if (SettingsHandler.instance.warNofitications.isOn)
        {
            EventHandler.instance.GenericEvent("\nA peace treaty has been issued which marks the end of the " + war.duration.ToString("N0") + " year " + war.warName + ".", false);
        }

        if (war.civilWar	== true)
        {
            int civilWarResult = UnityEngine.Random.Range(0, 3);
        }

        if (SettingsHandler.instance.warNofitications.isOn)
        {
            EventHandler.instance.GenericEvent("\n" + war.losses.ToString("N0") + " lives were lost, and " + war.casualties.ToString("N0") + " were injured.", false);
        }

        // Push up Relationship
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            for (int j = 0; j < war.belligerents.Count; j++)
            {
                if (CountryHandler.instance.country[i].countryName == war.belligerents[j].countryName)
                {
                    CountryHandler.Country country = CountryHandler.instance.country[i];

                    // Raises each belligerent to at least a random 10 to 29 without lowering a
                    // higher index: -8 with a roll of 17 becomes 17, and 40 stays 40. A
                    // non-negative index keeps warCheck from choosing that country as an opponent
                    // straight away.
                    country.internationalRelationIndex = Math.Max(country.internationalRelationIndex, UnityEngine.Random.Range(10, 30));

                    CountryHandler.instance.country[i] = country;
                }
            }
        }
    }
    #endregion
    void Denounce(CountryHandler.Country denouncee)
    {
        // A random second country. If it is the denouncee itself, no condition below can hold and
        // no message is posted, yet its index still drops.
        CountryHandler.Country denouncer = CountryHandler.instance.country[UnityEngine.Random.Range(0, CountryHandler.instance.country.Count)];

        if (SettingsHandler.instance.warNofitications.isOn)
        {
            // Only the first matching contrast produces a message; when none matches the event is
            // silent, but the index change below still happens.
            if (denouncer.rogueState == true && denouncee.rogueState == false)
            {
                EventHandler.instance.GenericEvent("\n" + denouncee.countryName + " has denounced " + denouncer.countryName + " for their instability.", false);
            }
            else if (denouncer.allowRefugees == false && denouncee.allowRefugees == true)
            {
                EventHandler.instance.GenericEvent("\n" + denouncee.countryName + " has denounced " + denouncer.countryName + " for not taking in refugees.", false);
            }
            else if (denouncer.freeHealthcare == false && denouncee.freeHealthcare == true)
            {
                EventHandler.instance.GenericEvent("\n" + denouncee.countryName + " has denounced " + denouncer.countryName + " for not providing free healthcare.", false);
            }
            else if (denouncer.allowSocialMedia == false && denouncee.allowSocialMedia == true)
            {
                EventHandler.instance.GenericEvent("\n" + denouncee.countryName + " has denounced " + denouncer.countryName + " for restricting social media.", false);
            }
        }

        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            if (CountryHandler.instance.country[i].countryName == denouncer.countryName)
            {
                CountryHandler.Country country = CountryHandler.instance.country[i];
                // Only the denouncer's entry loses 5 to 14 points, which can push it below zero
                // and make it a war target in warCheck.
                country.internationalRelationIndex = country.internationalRelationIndex - UnityEngine.Random.Range(5, 15);
                CountryHandler.instance.country[i] = country;
            }
        }
    }
    /// <summary>
    /// A country already in an ongoing war is never added; ended wars do not count.
    /// </summary>
    void Intervention(CountryHandler.Country newCountry, War war)        // Join war, and add newCountry to war
    {
        // check newCountry is not in ANY ongoing war!
        for (int i = 0; i < instance.wars.Count; i++)
        {
            for (int j = 0; j < instance.wars[i].belligerents.Count; j++)
            {
                if (instance.wars[i].status == War.warStatus.Ongoing && instance.wars[i].belligerents[j].countryName == newCountry.countryName)
                {
                    return;
                }
            }
        }

        if (SettingsHandler.instance.warNofitications.isOn)
        {
            string article = string.Empty;

            // A plain war reads "the X War". Escalated names already begin with "The" and world
            // wars read "World War N", so they get no article.
            if (war.escalatedWar == false && war.worldWar == false)
            {
                article = "the ";
            }

            EventHandler.instance.GenericEvent("\n" + newCountry.countryName + " has intervened in " + article + war.warName + ".", false);
        }

        war.belligerents.Add(newCountry);

        // The counts must match exactly, so each rename happens once, when the third or the
        // seventh party joins.
        if (war.belligerents.Count == 3 && war.escalatedWar == false && war.worldWar == false)
        {
            // Takes the nationality of belligerents[1], which is the opponent of a regular war or
            // the second half of a civil war.
            string escalatedWarName = "The " + war.belligerents[1].nationality + " War";

            if (SettingsHandler.instance.warNofitications.isOn)
            {
                EventHandler.instance.GenericEvent("\nThe " + war.warName + " has escalated into " + escalatedWarName + ".", false);
            }

            war.warName = escalatedWarName;

            war.escalatedWar = true;
        }
        else if (war.belligerents.Count == 7 && war.escalatedWar == true && war.worldWar == false)
        {
            if (SettingsHandler.instance.warNofitications.isOn)
            {
                EventHandler.instance.GenericEvent("\nThe " + war.warName + " has escalated into World War " + nextWorldWarNumber + ".", false);
            }

            war.warName = "World War " + nextWorldWarNumber;

            war.escalatedWar = false;
            war.worldWar = true;

            // Starts at 3 and rises by one with each world war, so the next one is numbered one
            // higher.
            nextWorldWarNumber++;
        }
    }
    #endregion
}
