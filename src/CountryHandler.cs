/*
 * Builds the game's country list from an XML text asset at startup, gives each country a starting
 * relation score, and drifts populations once a year. Awake keeps one persistent instance, loads
 * the XML with loadCountryXML and then runs loadRelations, which depends on rogueState having been
 * read. CountryYearlyUpdate changes population and per-capita GDP in place and then hands off to
 * WarHandler. Country is a struct, so every change reads an entry, edits the copy and writes it
 * back to the list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Xml;
using UnityEngine;

public class CountryHandler : MonoBehaviour
{
    public TextAsset countryNames;
    public string[] dialogLines;
    public WorldHandler world;
    public TextAsset countryData;
    public static CountryHandler instance;

    [System.Serializable]
    public struct Country //information about the countries
    {
        [Header("General Info")]
        public string countryName;
        public int population;
        public int areaInSqKm;
        public int populationDensityInSqKm;
        public string nationality; //male nationality
        public string capital;
        public string continent;
        public List<string> borderingCountries;
        public bool landLocked;

        [Header("Financial")]
        public long GDP; //in $
        public long GDPPerCapita;
        public int avgCountryIncome;

        [Header("Government")]
        public bool rogueState; //inflames international relations
        public enum GovernmentType { Democracy, Dictatorship };
        public GovernmentType governmentType;
        public int internationalRelationIndex; //the relationship the player has with nations such as if the player can visit the country or not (warzone)


        [Header("Names")]
        public bool reversedName; //in countries such as Korea and China the last name comes first
        public bool doubleBarrel; //Joseph Emmanuel Smith-Armstrong
        public bool patronymic; //a patronymic surname is derived from the given name of the person's father, grandfather, or an even more remote male ancestor by using a common noun, such as a suffix meaning "son"
        public List<string> maleNames; //the possible male names in this country
        public List<string> femaleNames;
        public List<string> surnames;

        [Header("Ages")]
        public int retirementAgeMale; //the age which males in the country retire from work
        public int retirementAgeFemale; //the age which females in the country retire from work
        public int drivingAge;

        [Header("Policies")]
        public bool allowProstitution; //whether the country allows prostituion to take place
        public bool allowRefugees; //whether the country will produce refugees
        public bool freeHealthcare;
        public bool allowSocialMedia; //China don't allow social media
        public bool allowCitizenLeave; //banned citizens from leaving the country

        [Header("Disasters")]
        public bool hasFloods;
        public bool hasEarthquakes;
        public bool hasMudslides;
        public bool hasStorms;
        public bool hasTornadoes;
        public bool hasHurricanes;
        public enum HurricaneType { Hurricane, Typhoon } //called a hurricane in the North Atlantic, and a typhoon in the Northwestern Pacific
        public HurricaneType hurricaneType;
        public float maximumRichterScale;

        [Header("Military")]
        public float activeArmyPerCapita; //The proportion of the nation that is in its active military
        public int armySize; //the number of active personnel serving in a country's army
    }

    [System.Serializable]
    public class relations
    {
        public Country country;
        public int relationship;
    }

    [System.Serializable]
    public class Union
    {
        public string name;
        public bool economic;
        public bool political;
        public List<Country> members = new List<Country>();
    }

    /// <summary>
    /// Filled once in Awake in XML order; loadRelations and CountryYearlyUpdate rewrite entries by
    /// index.
    /// </summary>
    public List<Country> country = new List<Country>();


    public void Awake()
    {
        //persistant between scene reloads:
        DontDestroyOnLoad(this);
        // DontDestroyOnLoad keeps this object across scene loads, and a later copy is destroyed so
        // that instance stays the first one. Destroy takes effect at the end of the frame, so the
        // rest of Awake still runs on that copy.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }

        // Needs a scene object named "Handlers" that carries a WorldHandler.
        world = GameObject.Find("Handlers").GetComponent<WorldHandler>();

        // The order matters: loadRelations reads rogueState, which exists only after the XML is
        // parsed.
        loadCountryXML();
        loadRelations();

    }

    void loadCountryXML()
    {
        XmlDocument xmldoc = new XmlDocument();
        // A null resolver stops the parser from fetching external DTDs or entities named in the
        // data.
        xmldoc.XmlResolver = null;
        xmldoc.Load(new StringReader(countryData.text));
        // Selects every country element directly under any countries element in the document.
        string xpath = "//countries/country";
        XmlNodeList root = xmldoc.SelectNodes(xpath);
        foreach (XmlNode countryNode in root)
        {
            // Fields are read by position, not by tag name: the first 28 child nodes must come in
            // exactly this order, and any extra node among them, such as an XML comment, shifts
            // every later field. Name lists are found by name below, so they belong after these.
            XmlNode countryName = countryNode.FirstChild;
            XmlNode population = countryName.NextSibling;
            XmlNode areaInSqKm = population.NextSibling;
            XmlNode nationality = areaInSqKm.NextSibling;
            XmlNode capital = nationality.NextSibling;
            XmlNode continent = capital.NextSibling;
            XmlNode GDP = continent.NextSibling;
            XmlNode avgCountryIncome = GDP.NextSibling;
            XmlNode governmentType = avgCountryIncome.NextSibling;
            XmlNode rogueState = governmentType.NextSibling;
            XmlNode reverseName = rogueState.NextSibling;
            XmlNode doublebarrel = reverseName.NextSibling;
            XmlNode maleRetirementAge = doublebarrel.NextSibling;
            XmlNode femaleRetirementAge = maleRetirementAge.NextSibling;
            XmlNode drivingAge = femaleRetirementAge.NextSibling;
            XmlNode allowProstitution = drivingAge.NextSibling;
            XmlNode allowRefugees = allowProstitution.NextSibling;
            XmlNode freeHealthcare = allowRefugees.NextSibling;
            XmlNode socialMedia = freeHealthcare.NextSibling;
            XmlNode countryLeave = socialMedia.NextSibling;
            XmlNode hasFloods = countryLeave.NextSibling;
            XmlNode hasEarthquakes = hasFloods.NextSibling;
            XmlNode hasMudslides = hasEarthquakes.NextSibling;
            XmlNode hasStorms = hasMudslides.NextSibling;
            XmlNode hasTornadoes = hasStorms.NextSibling;
            XmlNode hasHurricanes = hasTornadoes.NextSibling;
            XmlNode maximumRichterScale = hasHurricanes.NextSibling;
            XmlNode activeArmyPerCapita = maximumRichterScale.NextSibling;

            Country tempCountry = new Country();
            tempCountry.countryName = countryName.InnerText;
            tempCountry.population = Int32.Parse(population.InnerText);
            tempCountry.areaInSqKm = Int32.Parse(areaInSqKm.InnerText);
            // Integer division: 1,000,000 people on 250,000 sq km gives 4, and an area of 0 throws
            // DivideByZeroException.
            tempCountry.populationDensityInSqKm = tempCountry.population / tempCountry.areaInSqKm;
            tempCountry.nationality = nationality.InnerText;
            tempCountry.capital = capital.InnerText;
            tempCountry.continent = continent.InnerText;
            tempCountry.GDP = Int64.Parse(GDP.InnerText);
            // Long division: a GDP of 2,000,000,000,000 over 50,000,000 people gives 40,000.
            tempCountry.GDPPerCapita = tempCountry.GDP / tempCountry.population;
            tempCountry.avgCountryIncome = Int32.Parse(avgCountryIncome.InnerText);
            // Enum.Parse is case-sensitive here, so the text must be exactly Democracy or
            // Dictatorship, or it throws.
            tempCountry.governmentType = (Country.GovernmentType)Enum.Parse(typeof(Country.GovernmentType), governmentType.InnerText);
            // Convert.ToBoolean on text accepts True or False in any letter case and throws
            // FormatException on anything else, such as 1 or yes.
            tempCountry.rogueState = Convert.ToBoolean(rogueState.InnerText);
            tempCountry.reversedName = Convert.ToBoolean(reverseName.InnerText);
            tempCountry.doubleBarrel = Convert.ToBoolean(doublebarrel.InnerText);
            tempCountry.retirementAgeMale = Int32.Parse(maleRetirementAge.InnerText);
            tempCountry.retirementAgeFemale = Int32.Parse(femaleRetirementAge.InnerText);
            tempCountry.drivingAge = Int32.Parse(drivingAge.InnerText);
            tempCountry.allowProstitution = Convert.ToBoolean(allowProstitution.InnerText);
            tempCountry.allowRefugees = Convert.ToBoolean(allowRefugees.InnerText);
            tempCountry.freeHealthcare = Convert.ToBoolean(freeHealthcare.InnerText);
            tempCountry.allowSocialMedia = Convert.ToBoolean(socialMedia.InnerText);
            tempCountry.allowCitizenLeave = Convert.ToBoolean(countryLeave.InnerText);
            tempCountry.hasFloods = Convert.ToBoolean(hasFloods.InnerText);
            tempCountry.hasEarthquakes = Convert.ToBoolean(hasEarthquakes.InnerText);
            tempCountry.hasMudslides = Convert.ToBoolean(hasMudslides.InnerText);
            tempCountry.hasStorms = Convert.ToBoolean(hasStorms.InnerText);
            tempCountry.hasTornadoes = Convert.ToBoolean(hasTornadoes.InnerText);
            tempCountry.hasHurricanes = Convert.ToBoolean(hasHurricanes.InnerText);
            // The data writes decimals with a point, so they are read the same under every locale.
            tempCountry.maximumRichterScale = float.Parse(maximumRichterScale.InnerText, CultureInfo.InvariantCulture);
            tempCountry.activeArmyPerCapita = float.Parse(activeArmyPerCapita.InnerText, CultureInfo.InvariantCulture);
            // Population is divided by 1000 before the multiply, so the rate acts per thousand
            // people: 50,000,000 people at 2.5 gives 50,000 * 2.5 = 125,000, and under 1000 people
            // gives 0.
            tempCountry.armySize = (int)(tempCountry.activeArmyPerCapita * (tempCountry.population / 1000));



            List<string> maleFirstnames = new List<string>();

            // Each child of every maleFirstnames element is added, so names split over several
            // such elements are merged into one list; with none the list is empty.
            XmlNodeList maleNames = countryNode.SelectNodes("./maleFirstnames");

            foreach (XmlNode maleName in maleNames)
            {
                for (int i = 0; i < maleName.ChildNodes.Count; i++)
                {
                    maleFirstnames.Add(maleName.ChildNodes[i].InnerText);
                }
            }
            tempCountry.maleNames = maleFirstnames;

            List<string> femalFirstnames = new List<string>();

            // Collected the same way as the male names, from femaleFirstnames elements.
            XmlNodeList femaleNames = countryNode.SelectNodes("./femaleFirstnames");

            foreach (XmlNode femaleName in femaleNames)
            {
                for (int i = 0; i < femaleName.ChildNodes.Count; i++)
                {
                    femalFirstnames.Add(femaleName.ChildNodes[i].InnerText);
                }
            }
            tempCountry.femaleNames = femalFirstnames;

            List<string> lastnames = new List<string>();
            XmlNodeList Surnames = countryNode.SelectNodes("./surnames");

            foreach (XmlNode surname in Surnames)
            {
                for (int i = 0; i < surname.ChildNodes.Count; i++)
                {
                    lastnames.Add(surname.ChildNodes[i].InnerText);
                }
            }
            tempCountry.surnames = lastnames;

            country.Add(tempCountry);
        }//end of Foreach
    }

    void loadRelations()
    {
        for (int i = 0; i < country.Count; i++)
        {
            // The indexer returns a copy of the struct, so the copy is edited and then stored back
            // at the same index.
            Country tempCountry = country[i];
            // Rogue states start at 0 and all others at 25.
            if (country[i].rogueState)
            {
                tempCountry.internationalRelationIndex = 0;
            } else
            {
                tempCountry.internationalRelationIndex = 25;
            }
            country[i] = tempCountry;
        }
    }

    public void CountryYearlyUpdate()
    {
        for (int i = 0; i < country.Count; i++)
        {
            Country tempCountry = country[i];

            // One percent of population, rounded by Convert.ToInt32 to the nearest integer, with
            // ties going to the even number.
            int popFlux = Convert.ToInt32(tempCountry.population * 0.01);
            // The int overload excludes the top, so 1,000,000 people with a flux of 10,000 become
            // a value from 990,000 to 1,009,999.
            tempCountry.population = UnityEngine.Random.Range(tempCountry.population - popFlux, tempCountry.population + popFlux);
            // GDP itself is not changed, so per-capita GDP moves only with population.
            tempCountry.GDPPerCapita = tempCountry.GDP / tempCountry.population;
            country[i] = tempCountry;
        }

        // Called once, after every country has been updated.
        WarHandler.instance.updateRelations();
    }
}
