/*
 * Rolls whether a natural disaster or a rare anomaly strikes one randomly chosen country, then
 * applies it. Each disaster method draws a death toll and a separate affected count, posts a news
 * line when disaster notifications are on, and rolls the player's fate if they live in that
 * country. It then lowers the country's population by the toll. The country travels by ref, so a
 * storm can chain a tornado, flood and mudslide onto the same copy before disasterChance stores
 * it. Player outcomes go through the You and HouseEvents objects held in player and houseE.
 */
using UnityEngine;

public class DisasterHandler : MonoBehaviour
{

    public You player;

    public HouseEvents houseE;

    private bool stormNameMale;

    public void disasterChance()
    {
        // Unity's integer Random.Range excludes its maximum, so chance runs from 0 to 249,
        // randomDisaster from 0 to 3 and anomaly from 0 to 1.
        int chance = Random.Range(0, 250);

        int randomDisaster = Random.Range(0, 4);

        int anomaly = Random.Range(0, 2);

        stormNameMale = !stormNameMale;

        // The country is drawn uniformly from the whole list, so the list must not be empty. It is
        // a copy, written back below once the disaster has changed it.
        int countryIndex = Random.Range(0, CountryHandler.instance.country.Count);
        CountryHandler.Country country = CountryHandler.instance.country[countryIndex];

        // Values 3 to 19 (17 in 250) pick a natural disaster, 0 and 1 (2 in 250) pick an anomaly,
        // and 2 or anything from 20 up does nothing. If the country lacks the flag for the drawn
        // disaster, nothing happens and there is no re-roll: chance 10 with randomDisaster 2 gives
        // a storm only when hasStorms is set.
        if (chance < 20 && chance > 2)
        {
            if(randomDisaster == 0 && country.hasFloods)
            {
                floods(ref country, false);
            }
            else if(randomDisaster == 1 && country.hasEarthquakes)
            {
                earthquake(ref country);
            }
            else if (randomDisaster == 2 && country.hasStorms)
            {
                storm(ref country);
            }
            else if (randomDisaster == 3 && country.hasTornadoes)
            {
                tornado(ref country, false);
            }
        }
        else if (chance <= 1)
        {
            if(anomaly == 0)
            {
                meteorite(ref country);
            }
            else if(anomaly == 1)
            {
                UFO(ref country);
            }
        }
        CountryHandler.instance.country[countryIndex] = country;
    }

    /// <summary>
    /// storm is true when storm() calls this as a spinoff. The news line is then skipped, but the
    /// player roll and population loss still happen.
    /// </summary>
    private void floods(ref CountryHandler.Country country, bool storm)
    {
        string[] reason = { "heavy rain", "strong winds", "a dam breaking", "snow melting", "ice melting", "a high sea level" };

        int dead = Random.Range(0, 250);

        // affected is drawn independently of dead, so it can be smaller than the death toll.
        int affected = Random.Range(0, 2500);

        string floodReason = reason[Random.Range(0, reason.Length)];

        if (!storm)
        {
            if (SettingsHandler.instance.disasterNofitications.isOn)
                EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a flood hit " + country.countryName + " due to " + floodReason + ".");
        }

        if (player.CountryLivingIn.countryName == country.countryName)
        {
            // luck is 1 to 9. Values 1 to 3 leave the player unharmed, and 5 or 6 kill them only
            // if the toll is above 1. Every other case, including 4, falls to house damage, which
            // needs at least one house. With dead at 0, for example, luck 5 damages a house
            // instead.
            int luck = Random.Range(1, 10);
            if (luck >= 1 && luck < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                    EventHandler.instance.GenericEvent("\nI was unaffected by the flood.");
            }
            else if (luck >= 5 && luck < 7 && dead > 1)
            {
                player.death(player, "drowning in a flood");
            }
            else
            {
                if (player.houses.Count > 0)
                    houseE.HouseDamage("water");
            }
        }

        // The loss lands on the caller's copy through ref. When storm() is the caller, it adds to
        // the storm's own toll.
        country.population -= dead;
    }

    private void earthquake(ref CountryHandler.Country country)
    {
        // The float overload of Random.Range includes both ends, so scale runs from 1 to
        // maximumRichterScale. Label and toll both use the truncated whole number: a 6.8 prints as
        // 6.8 but is classed strong and kills 0 to 249.
        float scale = Random.Range(1f, country.maximumRichterScale);

        int dead = getEarthquakeDead((int)scale);

        // With dead at 0, Random.Range(0, 0) returns 0, so quakes below magnitude 4 report no one
        // affected.
        int affected = Random.Range(0, (dead * 10));

        if (SettingsHandler.instance.disasterNofitications.isOn)
        {
            EventHandler.instance.GenericEvent("\nA " + string.Format("{0:0.0}", scale) + " earthquake has hit " + country.countryName + ", it has been classified as a " + earthquakeSeverity((int)scale) + " earthquake.");
            EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected.");

            // Only a quake under 2.0 in a country flagged rogueState adds the doubt line, and only
            // while notifications are on.
            if (country.rogueState)
            {
                if (scale < 2)
                {
                    EventHandler.instance.GenericEvent("\nThere are doubts this earthquake was natural.");
                }
            }
        }

        if (player.CountryLivingIn.countryName == country.countryName)
        {
            // Same luck split as in floods: 1 to 3 unharmed, 5 or 6 fatal when dead exceeds 1,
            // otherwise house damage.
            int luck = Random.Range(1, 10);
            if (luck >= 1 && luck < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                    EventHandler.instance.GenericEvent("\nI was unaffected by the earthquake.");
            }
            else if (luck >= 5 && luck < 7 && dead > 1)
            {
                player.death(player, "during an earthquake");
            }
            else
            {
                if(player.houses.Count > 0)
                    houseE.HouseDamage("earthquake");
            }
        }

        country.population -= dead;
    }

    private string earthquakeSeverity(int richterScale)
    {
        // Every int falls in one of the bands below, so the empty default is never returned.
        // Magnitudes 8 and 9 or above share the label great.
        string severity = string.Empty;

        if (richterScale < 2)
        {
            severity = "micro";
        }
        else if (richterScale < 4 && richterScale >= 2)
        {
            severity = "minor";
        }
        else if (richterScale < 5 && richterScale >= 4)
        {
            severity = "light";
        }
        else if (richterScale < 6 && richterScale >= 5)
        {
            severity = "moderate";
        }
        else if (richterScale < 7 && richterScale >= 6)
        {
            severity = "strong";
        }
        else if (richterScale < 8 && richterScale >= 7)
        {
            severity = "major";
        }
        else if (richterScale < 9 && richterScale >= 8)
        {
            severity = "great";
        }
        else if (richterScale >= 9)
        {
            severity = "great";
        }

        return severity;
    }

    //Ensures that dead count is within the general range of the earthquake itself.
    private int getEarthquakeDead(int richterScale)
    {
        int dead = 0;

        // Below magnitude 4 the toll is always 0.
        if (richterScale < 2)
        {
            dead = 0;
        }
        else if (richterScale < 4 && richterScale >= 2)
        {
            dead = 0;
        }
        else if (richterScale < 5 && richterScale >= 4)
        {
            dead = Random.Range(0, 15);
        }
        else if (richterScale < 6 && richterScale >= 5)
        {
            dead = Random.Range(0, 30);
        }
        else if (richterScale < 7 && richterScale >= 6)
        {
            dead = Random.Range(0, 250);
        }
        else if (richterScale < 8 && richterScale >= 7)
        {
            // Magnitude 7 is the only band with a nonzero floor, so it always kills at least 700.
            dead = Random.Range(700, 2500);
        }
        else if (richterScale < 9 && richterScale >= 8)
        {
            dead = Random.Range(0, 25000);
        }
        else if (richterScale >= 9)
        {
            dead = Random.Range(0, 250000);
        }

        return dead;
    }

    private void mudslides(ref CountryHandler.Country country, bool storm)
    {
        // dead runs from 0 to 4,999, and affected from 0 to just under five times that. It is 0
        // when dead is 0.
        int dead = Random.Range(0, 5000);

        int affected = Random.Range(0, (dead * 5));

        if (SettingsHandler.instance.disasterNofitications.isOn)
        {
            // The storm flag only switches the wording, crediting the recent storm. The player
            // roll and population loss are the same either way.
            if (!storm)
            {
                EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a mudslide in " + country.countryName + ".");
            }
            else
            {
                EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a mudslide in " + country.countryName + " caused by the recent storm.");
            }
        }

        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int luck = Random.Range(1, 10);
            if (luck >= 1 && luck < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                    EventHandler.instance.GenericEvent("\nI was unaffected by the mudslide.");
            }
            else if (luck >= 5 && luck < 7 && dead > 1)
            {
                player.death(player, "being caught in a mudslide");
            }
            else
            {
                if(player.houses.Count > 0)
                    houseE.HouseDamage("mudslide");
            }
        }

        country.population -= dead;

    }

    private void storm(ref CountryHandler.Country country)
    {
        // dead is 0 to 24, and affected stays below five times that, so a storm with no deaths
        // reports no one affected.
        int dead = Random.Range(0, 25);

        int affected = Random.Range(0, (dead * 5));

        if (SettingsHandler.instance.disasterNofitications.isOn)
            EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a storm in " + country.countryName + ".");

        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int luck = Random.Range(1, 10);
            // Unlike the other disasters, a storm never kills the player directly. Luck 1 to 6 (6
            // in 9) leaves them unharmed, and 7 to 9 send house damage. The spinoffs below can
            // still be fatal.
            if (luck >= 1 && luck < 7)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                    EventHandler.instance.GenericEvent("\nI was unaffected by the storm.");
            }
            else
            {
                if (player.houses.Count > 0)
                    houseE.HouseDamage("storm");
            }
        }

        //Storms can cause tornadoes, floods or mudslides

        int stormSpinoff = Random.Range(1, 10);

        // Three independent rolls of 1 to 9 each give a 1 in 3 chance, gated by the country's
        // flag. One storm can therefore trigger none, some or all of tornado, flood and mudslide.
        // Each runs on the same ref country and repeats its own player roll, so the player can
        // face up to four rolls in one storm.
        if (stormSpinoff >= 1 && stormSpinoff < 4 && country.hasTornadoes)
        {
            tornado(ref country, true);
        }

        int stormSpinoffFlood = Random.Range(1, 10);

        if (stormSpinoffFlood >= 1 && stormSpinoffFlood < 4 && country.hasFloods)
        {
            floods(ref country, true);
        }

        int stormSpinoffMudslide = Random.Range(1, 10);

        if (stormSpinoffMudslide >= 1 && stormSpinoffMudslide < 4 && country.hasMudslides)
        {
            mudslides(ref country, true);
        }

        // The storm's own toll comes off last, after any spinoff tolls have already been
        // subtracted.
        country.population -= dead;
    }

    private void tornado(ref CountryHandler.Country country, bool storm)
    {
        // The rating runs from F0 to F5 and picks both the toll range and the reported wind speed.
        int tornadoRating = Random.Range(0, 6);

        int dead = getTornadoDead(tornadoRating);

        // With F0 or F1 the toll is 0, so Random.Range(0, 0) also makes affected 0.
        int affected = Random.Range(0, (dead * 7));

        if (SettingsHandler.instance.disasterNofitications.isOn)
        {
            if (!storm)
            {
                EventHandler.instance.GenericEvent("\nA F" + tornadoRating.ToString() + " tornado has hit " + country.countryName + ", with reported wind speeds of " + getTornadoWinds(tornadoRating).ToString() + "mph.");
                EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected.");
            }
            else
            {
                EventHandler.instance.GenericEvent("\nA F" + tornadoRating.ToString() + " tornado has hit " + country.countryName + " because of the storm, with reported wind speeds of " + getTornadoWinds(tornadoRating).ToString() + "mph.");
                EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected.");
            }
        }

        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int luck = Random.Range(1, 10);
            if (luck >= 1 && luck < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                    EventHandler.instance.GenericEvent("\nI was unaffected by the tornado.");
            }
            else if (luck >= 5 && luck < 7 && dead > 1)
            {
                player.death(player, "during a tornado");
            }
            else
            {
                if (player.houses.Count > 0)
                    houseE.HouseDamage("tornado");
            }
        }

        country.population -= dead;
    }

    private int getTornadoDead(int tornadoRating)
    {
        // Ratings above 5 cannot occur from tornado(), whose roll stops at 5. For the ratings it
        // does produce, the range widens from none killed at F0 and F1 to as many as 2,499 at F5.
        int dead = 0;

        if (tornadoRating == 0)
        {
            dead = 0;
        }
        else if (tornadoRating == 1)
        {
            dead = 0;
        }
        else if (tornadoRating == 2)
        {
            dead = Random.Range(0, 15);
        }
        else if (tornadoRating == 3)
        {
            dead = Random.Range(0, 30);
        }
        else if (tornadoRating == 4)
        {
            dead = Random.Range(0, 250);
        }
        else if (tornadoRating == 5)
        {
            dead = Random.Range(0, 2500);
        }

        return dead;
    }

    private int getTornadoWinds(int tornadoRating)
    {
        // Upper bounds are exclusive: F0 reports 40 to 71 mph, F2 113 to 156 and F5 261 to 317.
        int winds = 0;

        if (tornadoRating == 0)
        {
            winds = Random.Range(40, 72);
        }
        else if (tornadoRating == 1)
        {
            winds = Random.Range(73, 112);
        }
        else if (tornadoRating == 2)
        {
            winds = Random.Range(113, 157);
        }
        else if (tornadoRating == 3)
        {
            winds = Random.Range(158, 206);
        }
        else if (tornadoRating == 4)
        {
            winds = Random.Range(207, 260);
        }
        else if (tornadoRating == 5)
        {
            winds = Random.Range(261, 318);
        }

        return winds;
    }

    private void meteorite(ref CountryHandler.Country country)
    {
        // The toll (0 to 2,499) and affected (500 to 4,999) are independent, so affected is never
        // below 500 even when nobody dies.
        int dead = Random.Range(0, 2500);

        int affected = Random.Range(500, 5000);

        if (SettingsHandler.instance.disasterNofitications.isOn)
            EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a meteorite struck " + country.countryName + ".");

        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int luck = Random.Range(1, 10);
            if (luck >= 1 && luck < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                    EventHandler.instance.GenericEvent("\nI was unaffected by the meteorite.");
            }
            else if (luck >= 5 && luck < 7 && dead > 1)
            {
                player.death(player, "being hit by a meteorite");
            }
            else
            {
                if(player.houses.Count > 0)
                    houseE.HouseDamage("meteorite");
            }
        }

        country.population -= dead;
    }

    private void UFO(ref CountryHandler.Country country)
    {
        // The toll is always at least 1,000,000, and up to 1,999,999 comes off the population in
        // one call.
        int dead = Random.Range(1000000, 2000000);

        int affected = Random.Range(1000000, 10000000);

        if (SettingsHandler.instance.disasterNofitications.isOn)
            EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after UFOs coordinated a directed-energy weapon attack on multiple cities in " + country.countryName + ".");

        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int luck = Random.Range(1, 10);
            if (luck >= 1 && luck < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                    EventHandler.instance.GenericEvent("\nI was unaffected by the UFO attack.");
            }
            else if (luck >= 5 && luck < 7 && dead > 1)
            {
                player.death(player, "being vaporized in a UFO attack");
            }
            else
            {
                if(player.houses.Count > 0)
                    houseE.HouseDamage("ufo");
            }
        }

        country.population -= dead;
    }


}
