/*
 * Offers the player smoking, drinking and drug choices, then applies their effects. Start parses
 * drug definitions from an XML asset into the drugs list; each drug's price and health effect are
 * rolled once at load. ViceChance (a 3-in-30 roll) or AlwaysVice picks an offer for players aged
 * 14 or over. The matching Op method then shows a dialog whose accept action runs a take method.
 * The take methods change health, happiness, bank balance and counters on the shared player
 * object, may start an argument with a partner, and for drugs may end the player's life.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Linq;
using UIWidgets;

public class VicesHandler : MonoBehaviour
{
    /// <summary>
    /// One drug's values as parsed from the XML. ageTaken is filled only when the player takes the
    /// drug. As a struct, the drug is copied by value into drugsTaken.
    /// </summary>
    [System.Serializable]
    public struct Drug
    {
        public string name;
        public int streetPrice;
        public int healthEffect;
        /// <summary>
        /// Compared against a roll from 1 to 99 in takeDrugs, so it acts as a percentage chance of
        /// death per use.
        /// </summary>
        public float fatality;
        public int ageTaken;
        public bool detectable;
    }

    public You player;
    public Dialog viceDialog;
   
    public TextAsset drugNames;
    public string[] dialogLines;

    public TextAsset alcoholNames;
    public string[] alcoholText;

    public TextAsset smokingNames;
    public string[] smokingText;

    public TextAsset smokingFlavours;
    public string[] smokingFlavourText;

    [Header("Drugs")]
    public TextAsset drugXML;
    public string[] alcohol;
    public string[] smokes;
    public List<Drug> drugs = new List<Drug>();
    /// <summary>
    /// Used to choose between "a" and "an" in the smoking offer.
    /// </summary>
    private char[] vowels = new char[] { 'a', 'e', 'i', 'o', 'u' };

    public RomanceHandler romanceH;

    // Use this for initialization
    public void Start()
    {
        GenerateDrugs();
    }

    /// <summary>
    /// Re-reads and splits the text asset on every call when one is assigned; otherwise it uses the
    /// serialized array as it stands.
    /// </summary>
    public string GetAlcohol()
    {
        if (alcoholNames != null)
        {
            alcoholText = alcoholNames.text.Split('\n');
        }

        // The integer Random.Range excludes its upper bound, so any entry can be picked. An empty
        // array gives index 0, which throws.
        return alcoholText[Random.Range(0, alcoholText.Length)];
    }

    public string GetSmokes()
    {
        if (smokingNames != null)
        {
            smokingText = smokingNames.text.Split('\n');
        }

        return smokingText[Random.Range(0, smokingText.Length)];
    }

    public string GetSmokeFlavour()
    {
        if (smokingFlavours != null)
        {
            smokingFlavourText = smokingFlavours.text.Split('\n');
        }

        return smokingFlavourText[Random.Range(0, smokingFlavourText.Length)];
    }

    public void GenerateDrugs()
    {
        XmlDocument drugScriptures = new XmlDocument();
        // With no resolver, external entities and DTDs referenced by the XML are not fetched.
        drugScriptures.XmlResolver = null;
        drugScriptures.Load(new System.IO.StringReader(drugXML.text));

        // Selects every drug element that is a child of any drugs element in the document.
        string drugXPath = "//drugs/drug";
        XmlNodeList drugNodeList = drugScriptures.SelectNodes(drugXPath);
        foreach (XmlNode node in drugNodeList)
        {
            Drug tempDrug = new Drug();

            // Children are read by position, not by name. Each drug must list its name, minimum
            // price, maximum price, minimum health, maximum health, fatality and detectable, in
            // that order. A missing child makes NextSibling null, and the next read throws.
            XmlNode nameNode = node.FirstChild;
            XmlNode priceStartNode = nameNode.NextSibling;
            XmlNode priceEndNode = priceStartNode.NextSibling;
            XmlNode healthNodeStart = priceEndNode.NextSibling;
            XmlNode healthNodeEnd = healthNodeStart.NextSibling;
            XmlNode fatalityNode = healthNodeEnd.NextSibling;
            XmlNode detectableNode = fatalityNode.NextSibling;

            tempDrug.name = nameNode.InnerText;
            // The upper bound is excluded; for example, a minimum of 10 and a maximum of 20 give
            // 10 to 19. Equal bounds return that value.
            tempDrug.streetPrice = Random.Range(int.Parse(priceStartNode.InnerText), int.Parse(priceEndNode.InnerText));
            tempDrug.healthEffect = Random.Range(int.Parse(healthNodeStart.InnerText), int.Parse(healthNodeEnd.InnerText));
            // Read with a point for decimals under every locale, as the XML writes them.
            tempDrug.fatality = (float)double.Parse(fatalityNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
            // Accepts "true" or "false" in any letter case; any other text throws a
            // FormatException.
            tempDrug.detectable = System.Convert.ToBoolean(detectableNode.InnerText);
            drugs.Add(tempDrug);
        }
    }
    /// <summary>
    /// Matches on case-sensitive substrings in order. "crack cocaine" is tested before "cocaine",
    /// so crack gets 10 to 24 rather than 80 to 99. An unmatched name returns 0.
    /// </summary>
    public int GetDrugPrice(string drugName)
    {
        int price = 0;
        if (drugName.Contains("cannabis"))
        {
            price = 20;
        }
        else if (drugName.Contains("crack cocaine"))
        {
            price = Random.Range(10, 25);
        }
        else if (drugName.Contains("cocaine"))
        {
            price = Random.Range(80, 100);
        }
        else if (drugName.Contains("ecstasy"))
        {
            price = Random.Range(1, 8);
        }
        else if (drugName.Contains("GHB"))
        {
            price = Random.Range(5, 20);
        }
        else if (drugName.Contains("heroin"))
        {
            price = Random.Range(10, 20);
        }
        else if (drugName.Contains("ketamine"))
        {
            price = Random.Range(15, 40);
        }
        else if (drugName.Contains("laughing gas"))
        {
            price = 60;
        }
        else if (drugName.Contains("LSD"))
        {
            price = Random.Range(1, 5);
        }
        else if (drugName.Contains("MDMA"))
        {
            price = Random.Range(10, 15);
        }
        else if (drugName.Contains("meth"))
        {
            price = 15;
        }
        else if (drugName.Contains("salvia"))
        {
            price = 50;
        }
        else if (drugName.Contains("solvents"))
        {
            price = 2;
        }
        else if (drugName.Contains("poppers"))
        {
            price = Random.Range(2, 6);
        }
        return price;
    }

    
    /// <summary>
    /// Uses the same substring matching. The cannabis branch also accepts "marijuana", "pot" and
    /// "weed". An unmatched name returns 0.
    /// </summary>
    public int GetDrugEffect(string drugName)
    {
        int healthEffect = 0;
        if (drugName.Contains("cannabis") || drugName.Contains("marijuana") || drugName.Contains("pot") || drugName.Contains("weed"))
        {
            healthEffect = Random.Range(0, 1);
        }
        else if (drugName.Contains("crack cocaine"))
        {
            healthEffect = Random.Range(0, 8);
        }
        else if (drugName.Contains("cocaine"))
        {
            healthEffect = Random.Range(0, 7);
        }
        else if (drugName.Contains("ecstasy"))
        {
            healthEffect = Random.Range(0, 4);
        }
        else if (drugName.Contains("GHB"))
        {
            healthEffect = Random.Range(0, 4);
        }
        else if (drugName.Contains("heroin"))
        {
            healthEffect = Random.Range(0, 7);
        }
        else if (drugName.Contains("ketamine"))
        {
            healthEffect = Random.Range(0, 5);
        }
        else if (drugName.Contains("laughing gas"))
        {
            healthEffect = Random.Range(0, 1);
        }
        else if (drugName.Contains("LSD"))
        {
            healthEffect = Random.Range(0, 2);
        }
        else if (drugName.Contains("MDMA"))
        {
            healthEffect = Random.Range(0, 4);
        }
        else if (drugName.Contains("meth"))
        {
            healthEffect = Random.Range(0, 7);
        }
        else if (drugName.Contains("salvia"))
        {
            healthEffect = Random.Range(0, 1);
        }
        else if (drugName.Contains("solvents"))
        {
            healthEffect = Random.Range(0, 3);
        }
        else if (drugName.Contains("poppers"))
        {
            healthEffect = Random.Range(0, 1);
        }
        return healthEffect;
    }

    
    /// <summary>
    /// The float Random.Range includes both ends; for example, heroin gives any value from 15 to
    /// 25. Ecstasy and MDMA share one branch here, and an unmatched name returns 0.
    /// </summary>
    public float GetDrugFatality(string drugName)
    {
        float fatality = 0;
        if (drugName.Contains("cannabis") || drugName.Contains("marijuana") || drugName.Contains("pot") || drugName.Contains("weed"))
        {
            fatality = 0;
        }
        else if (drugName.Contains("crack cocaine"))
        {
            fatality = Random.Range(5f, 15f);
        }
        else if (drugName.Contains("cocaine"))
        {
            fatality = Random.Range(10f, 15f);
        }
        else if (drugName.Contains("ecstasy") || drugName.Contains("MDMA"))
        {
            fatality = Random.Range(5f, 15f);
        }
        else if (drugName.Contains("GHB"))
        {
            fatality = Random.Range(0f, 5f);
        }
        else if (drugName.Contains("heroin"))
        {
            fatality = Random.Range(15f, 25f);
        }
        else if (drugName.Contains("ketamine"))
        {
            fatality = Random.Range(0f, 15f);
        }
        else if (drugName.Contains("laughing gas"))
        {
            fatality = 0;
        }
        else if (drugName.Contains("LSD"))
        {
            fatality = Random.Range(0f, 5f);
        }
        else if (drugName.Contains("meth"))
        {
            fatality = Random.Range(0f, 20f);
        }
        else if (drugName.Contains("salvia"))
        {
            fatality = 0;
        }
        else if (drugName.Contains("solvents"))
        {
            fatality = Random.Range(0f, 5f);
        }
        else if (drugName.Contains("poppers"))
        {
            fatality = 0;
        }
        return fatality;
    }

    /// <summary>
    /// Random.Range(0, 30) gives 30 values, and only 5, 10 and 15 trigger an offer. A player aged
    /// 14 or over therefore gets an offer 3 times in 30, with each kind at 1 in 30. Younger players
    /// get none.
    /// </summary>
    public void ViceChance()
    {
        int whichVice = Random.Range(0, 30);

        if (whichVice == 5 && player.age >= 14)
        {
            SmokeOp();
        }

        else if (whichVice == 10 && player.age >= 14)
        {
            DrugOp();
        }

        else if (whichVice == 15 && player.age >= 14)
        {
            DrinkOp();
        }
    }

    public void AlwaysVice()
    {
        // Picks one of the three offers with equal odds. A player under 14 still gets nothing.
        int whichVice = Random.Range(0, 3);

        if (whichVice == 0 && player.age >= 14)
        {
            SmokeOp();
        }
        else if (whichVice == 1 && player.age >= 14)
        {
            DrugOp();
        }
        else if (whichVice == 2 && player.age >= 14)
        {
            DrinkOp();
        }
    }

    public void DrugOp()
    {
        // An empty drugs list makes this index throw, so GenerateDrugs must have run first.
        Drug tempDrug = drugs[Random.Range(0, drugs.Count)];

        // The delegate captures tempDrug, so Yes applies the drug that was offered. Its true
        // result closes the dialog.
        viceDialog.Template().Show("Drugs", "You have been offered " + tempDrug.name + ", will you take it?", actions: new DialogActions { { "Yes", delegate { return takeDrugs(tempDrug); } }, { "No", Dialog.Close } }, image: null, defaultActionButton: "Yes", backdropColor: new Color(0f, 0f, 0f, 0.8f));
    }

    private bool takeDrugs(Drug drug)
    {
        EventHandler.instance.GenericEvent("\nI took " + drug.name + ".", false);
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, (bool success) => { });
        // healthEffect and streetPrice were fixed when the XML loaded, so the same list entry
        // always costs the same and does the same harm.
        player.health -= drug.healthEffect;

        if (!player.prisoner)
        {
            player.bankBalance -= drug.streetPrice;
        }

        // Grows the array by one and appends. Because Drug is a struct, setting ageTaken changes
        // only the stored copy, not the entry in drugs.
        int i = player.drugsTaken.Length;
        System.Array.Resize(ref player.drugsTaken, i + 1);
        player.drugsTaken[i] = drug;
        player.drugsTaken[i].ageTaken = player.age;
        player.timesDrugged++;

        if (player.famous && !player.prisoner)
        {
            int paparazziFindChance = Random.Range(0, 100);

            // The roll is 0 to 99, so 75 and up (25 in 100) means a published paparazzi story.
            if (paparazziFindChance >= 75)
            {
                EventHandler.instance.GenericEvent("\nI was caught by the Paparazzi taking " + drug.name + ".\nA lot of people were disappointed.", false);
                player.happiness -= 15;

                // With one band, up to a fifth of its fans are lost; for example, 1000 fans gives
                // Random.Range(0, 200), which removes 0 to 199. Followers drop only in the branch
                // for more than one band.
                if (player.bands.Count == 1)
                {
                    player.bands[0].amountOfFans = player.bands[0].amountOfFans - Random.Range(0, player.bands[0].amountOfFans / 5);
                }
                else if (player.bands.Count > 1)
                {
                    int bandIndex = Random.Range(0, player.bands.Count);
                    player.bands[bandIndex].amountOfFans = player.bands[bandIndex].amountOfFans - Random.Range(0, player.bands[bandIndex].amountOfFans / 5);
                    // Removes a random amount of followers, from zero up to a fifth of the count.
                    player.socialMediaFollowers -= (long)Random.Range(0f, player.socialMediaFollowers / 5);
                }
            }
            else if(paparazziFindChance > 75)
            {
                EventHandler.instance.GenericEvent("\nI was caught by the Paparazzi taking " + drug.name + ", the photos were not published.", false);
                player.happiness -= 5;
            }
        }

        // Partner arguments become possible from the fifth drug taken. A roll of 0 to 99 at or
        // under 75 passes 76 times in 100.
        if (player.partner != null && player.drugsTaken.Length >= 5)
        {
            if (Random.Range(0, 100) <= 75)
            {
                romanceH.argument("I keep taking drugs");
            }
        }

        // The checks run in order. Zero health with 10 or more drugs taken counts as extended use;
        // otherwise zero health is an overdose. Failing both, a roll from 1 to 99 at or under
        // fatality kills; for example, fatality 20 kills on 1 to 20.
        if (player.health <= 0 && player.drugsTaken.Length >= 10)
        {
            player.death(player, "extended drug use");
        }
        else if (player.health <= 0)
        {
            player.death(player, "overdosing on " + drug.name);
        }
        else if (Random.Range(1, 100) <= drug.fatality)
        {
            player.death(player, "overdosing on " + drug.name);
        }

        return true;
    }

    public void DrinkOp()
    {
        string drink = GetAlcohol();
        viceDialog.Template().Show("Drink Up", "You have been offered some " + drink + ", will you drink it?", actions: new DialogActions { { "Yes", delegate { return takeDrink(drink); } }, { "No", Dialog.Close } }, image: null, defaultActionButton: "Yes", backdropColor: new Color(0f, 0f, 0f, 0.8f));
    }

    public bool takeDrink(string drink)
    {
        EventHandler.instance.GenericEvent("\nI started drinking " + drink + ".", false);
        // Each drink takes 0 to 2 health, and the player pays 3 unless in prison.
        int drinkEffect = Random.Range(0, 3);
        player.health -= drinkEffect;
        player.happiness += 2;

        player.timesDrunk++;

        if (!player.prisoner)
        {
            player.bankBalance -= 3;
        }

        if (player.partner != null && player.timesDrunk >= 5)
        {
            // A roll of 0 to 99 at or under 50 passes 51 times in 100, from the fifth drink on.
            if (Random.Range(0, 100) <= 50)
            {
                romanceH.argument("I keep drinking alcohol");
            }
        }
        return true;
    }

    public void SmokeOp()
    {
        string smoke = GetSmokes();
        // Only the exact names "cigar" and "vape" get a lowercased flavour in front; for example,
        // "Mint" and "vape" give "mint vape".
        if(smoke.Equals("cigar") || smoke == "vape")
        {
            smoke = GetSmokeFlavour().ToLower() + " " + smoke;
        }

        string art = string.Empty;

        // The article is chosen from the first letter after lowercasing, so "apple vape" gets
        // "an". An empty name makes the index throw.
        if (vowels.Contains(smoke.ToLower()[0]))
        {
            art = "an ";
        }
        else
        {
            art = "a ";
        }

        viceDialog.Template().Show("Smoke Up", "You have been offered to smoke " + art + smoke + ".", actions: new DialogActions { { "Smoke", delegate { return takeSmoke(smoke); } }, { "Leave", Dialog.Close } }, image: null, defaultActionButton: "Smoke", backdropColor: new Color(0f, 0f, 0f, 0.8f));
    }

    public bool takeSmoke(string smoke)
    {
        // The log line forms a plural by appending "s" to the name.
        EventHandler.instance.GenericEvent("\nI started smoking " + smoke + "s.", false);
        // Each smoke takes 0 to 4 health, and the player pays 10 unless in prison. An argument
        // becomes possible from the fifth time smoked.
        int smokeEffect = Random.Range(0, 5);
        player.health -= smokeEffect;
        player.happiness += 2;
        player.timesSmoked++;

        if (!player.prisoner)
        {
            player.bankBalance -= 10;
        }

        if (player.partner != null && player.timesSmoked >= 5)
        {
            if (Random.Range(0, 100) <= 50)
            {
                romanceH.argument("I keep smoking");
            }
        }

        return true;
    }
}
