/*
 * Books holidays onto the player's holiday array, charges for them, and later plays each one out
 * when the player's age reaches the booked value. BookHolidayDialog shows the booking form, and
 * its Book Holiday action runs ValidateHolidayDestination, which checks the HolidayBooker form and
 * the bank balance before bookHols hands off to BookHoliday. BookHoliday grows player.holidays by
 * one slot, fills it, deducts the cost, logs the booking and then calls HolidayCheck. HolidayCheck
 * unlocks the holiday button from age 18 and passes each unvisited holiday whose yearToGo equals
 * player.age to HolidayEvents. HolidayEvents rolls an outcome by travel class and marks the
 * matching array entries as been.
 */
using System;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class HolidayHandler : MonoBehaviour
{
    public You player;

    /// <summary>
    /// Holiday is a struct, so player.holidays[i].field assignments change the array slot in place,
    /// while a Holiday held in a local variable or parameter is a separate copy.
    /// </summary>
    [Serializable]
    public struct Holiday
    {
        public CountryHandler.Country destination;
        public string travelClass; //Economy, Upper Economy, Business, First, Cruise
        public int hotelRating;
        public int cost;
        public holidayType type;
        /// <summary>
        /// Compared with player.age in HolidayCheck, so this holds the age at which the trip
        /// happens.
        /// </summary>
        public int yearToGo;
        /// <summary>
        /// Stays false until HolidayEvents runs for this entry; HolidayCheck skips entries where it
        /// is true.
        /// </summary>
        public bool been;
        public bool partnerGoing;
        public bool childrenGoing;

        public enum holidayType
        {
            holiday,
            honeymoon,
            cruise
        };
    }

    //-------------
    // Holidays
    //-------------
    public Dialog holidayBookerD; //Holiday booking dialog prefab
    public Button holidayBut;

    /// <summary>
    /// Checks at 18 to unlock holidays
    /// Checks also for outstanding holidays to be completed, since we store as array
    /// </summary>
    public void HolidayCheck()
    {
        // The button is only ever made interactable here; this method never sets it back to false.
        if (player.age >= 18)
        {
            holidayBut.interactable = true;
        }
        // Each call scans the whole array, and every entry matching the current age fires, in
        // array order.
        for (int i = 0; i < player.holidays.Length; i++)
        {
            // The match is exact, so an entry whose yearToGo is already below the player's age is
            // never picked up by this check.
            if (player.age == player.holidays[i].yearToGo && !player.holidays[i].been)
            {
                HolidayEvents(player.holidays[i]);
            }
        }
    }

    /// <summary>
    /// Books a holiday to the given country and pays for it
    /// </summary>
    public void BookHoliday(string place, string travelClass, int hotelRating, int cost, bool partnerGoing, bool childrenGoing, int yearToGo, bool honeymoon)
    {
        int size = player.holidays.Length;
        // size is the old length and becomes the index of the new slot; with 2 holidays booked,
        // the array grows to 3 and the new trip goes at index 2.
        Array.Resize<Holiday>(ref player.holidays, size + 1);

        //Get proper country object
        CountryHandler.Country tempCountry = new CountryHandler.Country();
        // Linear search where the last country with a matching name wins; if none matches, the
        // freshly constructed Country is kept.
        for (int i = 0; i < CountryHandler.instance.country.Count; ++i)
        {
            if (CountryHandler.instance.country[i].countryName == place)
            {
                tempCountry = CountryHandler.instance.country[i];
            }
        }

        player.holidays[size].travelClass = travelClass;
        player.holidays[size].destination = tempCountry;
        player.holidays[size].hotelRating = hotelRating;
        player.holidays[size].cost = cost;
        player.holidays[size].yearToGo = yearToGo;
        player.holidays[size].partnerGoing = partnerGoing;
        player.holidays[size].childrenGoing = childrenGoing;

        // Honeymoon takes precedence, so a honeymoon with travelClass "Cruise" gets type
        // honeymoon, although HolidayEvents still takes the cruise branch because it keys on
        // travelClass.
        if (honeymoon)
        {
            player.holidays[size].type = Holiday.holidayType.honeymoon;
        }
        else if (travelClass == "Cruise")
        {
            player.holidays[size].type = Holiday.holidayType.cruise;
        }
        else
        {
            player.holidays[size].type = Holiday.holidayType.holiday;
        }

        // The cost is paid at booking time, not when the trip happens; this method does no balance
        // check itself.
        player.bankBalance -= player.holidays[size].cost;
        EventHandler.instance.GenericEvent("\n" + "I booked a " + player.holidays[size].type + " to " + player.holidays[size].destination.countryName + ".", false);

        // Companion messages and the +10 relationship stability apply only to non-honeymoon
        // bookings.
        if (!honeymoon)
        {
            if (partnerGoing && childrenGoing)
            {
                EventHandler.instance.GenericEvent("\n" + "My family is coming with me.", false);
                player.relationshipStability += 10;
            }
            else if (partnerGoing)
            {
                EventHandler.instance.GenericEvent("\n" + "My partner is coming with me.", false);
                player.relationshipStability += 10;
            }
            else if (childrenGoing)
            {
                // With zero children neither message is logged, though childrenGoing stays
                // recorded on the holiday.
                if (player.children.Count == 1)
                {
                    EventHandler.instance.GenericEvent("\n" + "My child is coming with me.", false);
                }
                if (player.children.Count > 1)
                {
                    EventHandler.instance.GenericEvent("\n" + "My children are coming with me.", false);
                }
            }
        }


        player.holidays[size].been = false; //Sets to unexecuted

        // Running the check straight away means a holiday booked for the player's current age is
        // played out immediately.
        HolidayCheck(); //Checks all holidays
    }

    /// <summary>
    /// Events take place based on the travel class
    /// </summary>
    public void HolidayEvents(Holiday holiday)
    {
        //Chance values
        int chance = UnityEngine.Random.Range(0, 100); //Event chance
        // Integer Random.Range excludes the maximum, so chance is 0 to 99 and delayTime is 1 to
        // 14; the upper bounds of 100 below are never reached.
        int delayTime = UnityEngine.Random.Range(1, 15); //Delay time

        //Different bases based on travel class
        if (holiday.travelClass.Contains("Economy"))
        {
            // Any class containing "Economy", Upper Economy included: 0 to 75 is fantastic (76 in
            // 100), 76 to 90 is a delay (15 in 100), 91 to 99 is lost luggage (9 in 100).
            if (chance <= 75)
            {
                EventHandler.instance.GenericEvent("\nI had a fantastic " + holiday.type + " in " + holiday.destination.countryName + ".", false);
                player.happiness += 25;
            }
            else if (chance > 75 && chance <= 90)
            {
                EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " in " + holiday.destination.countryName + ".", false);
                EventHandler.instance.GenericEvent("My flight was delayed for " + delayTime + " hour(s).", false);
                player.happiness -= delayTime;
            }
            else if (chance > 90 && chance <= 100)
            {
                EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " in " + holiday.destination.countryName + ".", false);
                EventHandler.instance.GenericEvent("My luggage was lost.", false);
                player.happiness -= 10;
            }
        }
        else if (holiday.travelClass != "Cruise")
        {
            // Other non-cruise classes: 0 to 90 fantastic (91 in 100), 91 to 95 delay (5), 96 to
            // 99 lost luggage (4).
            if (chance <= 90)
            {
                EventHandler.instance.GenericEvent("\nI had a fantastic " + holiday.type + " in " + holiday.destination.countryName + ".", false);
                player.happiness += 25;
            }
            else if (chance > 90 && chance <= 95)
            {
                EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " in " + holiday.destination.countryName + ".", false);
                EventHandler.instance.GenericEvent("My flight was delayed for " + delayTime + " hour(s).", false);
                player.happiness -= delayTime;
            }
            else if (chance > 95 && chance <= 100)
            {
                EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " in " + holiday.destination.countryName + ".", false);
                EventHandler.instance.GenericEvent("My luggage was lost.", false);
                player.happiness -= 10;
            }
        }
        else if (holiday.travelClass == "Cruise")
        {
            // Cruise: 0 to 90 fantastic, 91 to 95 bad weather, 96 to 98 power outages, and only a
            // roll of 99 reaches the disaster branch.
            if (chance <= 90)
            {
                EventHandler.instance.GenericEvent("\nI had a fantastic " + holiday.type + " to " + holiday.destination.countryName + ".", false);
                player.happiness += 25;
            }
            else if (chance > 90 && chance <= 95)
            {
                EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " to " + holiday.destination.countryName + ".", false);
                EventHandler.instance.GenericEvent("The weather was bad.", false);
                // Bad weather and outages reuse the random delayTime as the happiness loss, from 1
                // to 14.
                player.happiness -= delayTime;
            }
            else if (chance > 95 && chance <= 98)
            {
                EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " to " + holiday.destination.countryName + ".", false);
                EventHandler.instance.GenericEvent("There were frequent power outages.", false);
                player.happiness -= delayTime;
            }
            else if (chance > 98 && chance <= 100)
            {
                string[] disasters = { "the cruise ship hit an underwater rock", "the cruise ship hit an iceberg", "the cruise ship was lost during a storm", "the cruise ship was overloaded and capsized" };
                string disaster = disasters[UnityEngine.Random.Range(0, disasters.Length)];
                // Reports full progress on an achievement through Unity's Social API; the callback
                // ignores the result.
                Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, (bool success) => {});
                // The partner dies only if they came and one exists; if children came, every child
                // in the list dies; the player dies in every case.
                if (holiday.partnerGoing && player.partner != null)
                {
                    player.partner.death(player.partner, "drowning because " + disaster);
                }
                if (holiday.childrenGoing)
                {
                    for (int i = 0; i < player.children.Count; i++)
                    {
                        player.children[i].death(player.children[i], "drowning because " + disaster);
                    }
                }
                player.death(player, "drowning because " + disaster);
            }
        }

        //Sets holiday to done without overriding end date
        for (int i = 0; i < player.holidays.Length; i++)
        {
            // The parameter is a copy, so entries are matched by destination name and yearToGo;
            // two bookings to the same country for the same age are both marked by one run.
            if (player.holidays[i].destination.countryName == holiday.destination.countryName && player.holidays[i].yearToGo == holiday.yearToGo)
            {
                // Copy, modify and write back, because a struct fetched from the array into a
                // local is a separate value.
                Holiday temp = player.holidays[i];
                temp.been = true;
                player.holidays[i] = temp;
            }
        }
    }

    public void BookHolidayDialog() //Recalls default dialog for destinations
    {
        Dialog holsBook = holidayBookerD.Template();
        // The lambda reads the HolidayBooker fields when the button is pressed, so it uses the
        // player's final choices; honeymoon is always false on this path.
        holsBook.Show("Getaway", null, new DialogActions()
        {
            { "Book Holiday", () => ValidateHolidayDestination(holsBook.GetComponent<HolidayBooker>(), holsBook.GetComponent<HolidayBooker>().holidayDestination, holsBook.GetComponent<HolidayBooker>().flightClass, holsBook.GetComponent<HolidayBooker>().hotelRating, holsBook.GetComponent<HolidayBooker>().cost, holsBook.GetComponent<HolidayBooker>().partnerGoing, holsBook.GetComponent<HolidayBooker>().childrenGoing, holsBook.GetComponent<HolidayBooker>().yearFor, false) },
            { "Cancel", () => Dialog.Close() }
        }, "Book Holiday", null, null, true, null, new Color(0, 0, 0, 0.8f));
    }

    /// <summary>
    /// Returns false only when form validation fails; it returns true even when the player can't
    /// afford the trip.
    /// </summary>
    private bool ValidateHolidayDestination(HolidayBooker holidayBook, string place, string travelClass, int hotelRating, int cost, bool partnerGoing, bool childrenGoing, int yearToGo, bool honeymoon)
    {
        if (!holidayBook.Validate())
        {
            return false;
        }

        // A balance equal to the cost is enough; 500 against a 500 cost books the trip and leaves
        // 0.
        if (player.bankBalance >= cost)
        {
            bookHols(place, travelClass, hotelRating, cost, partnerGoing, childrenGoing, yearToGo, honeymoon);
        }

        else
        {
            MoneyHandler.instance.CantAfford(cost);
        }

        return true;
    }

    /// <summary>
    /// Calls BookHoliday and always returns true.
    /// </summary>
    public bool bookHols(string place, string travelClass, int hotelRating, int cost, bool partnerGoing, bool childrenGoing, int yearToGo, bool honeymoon) //Books holiday
    {
        BookHoliday(place, travelClass, hotelRating, cost, partnerGoing, childrenGoing, yearToGo, honeymoon);
        return true;
    }
}
