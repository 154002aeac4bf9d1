/*
 * Keeps a catalogue of illnesses and applies them to people. At Start the cancer name lists and
 * the XML illness data are loaded, and each XML entry is sorted into the list for its type. The
 * Give methods need that done first, since an empty list makes Random.Range(0, 0) return 0 and the
 * index throw. GiveIllness rolls for a new illness and goes through IllnessSelector to one Give
 * method, which copies a catalogue entry, stamps its ages and adds it to the person.
 * DurationChecker, the clinic and the hospital remove illnesses through cureIllness, and
 * PayForCure charges the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
using System.Xml;
using System.IO;

public class IllnessHandler : MonoBehaviour
{
    /// <summary>
    /// Catalogue entry for one illness. Because it is a struct, every value read from a list is a
    /// copy, so the Give methods can set ageContracted and endAge without changing the catalogue.
    /// </summary>
    [Serializable]
    public struct Illness
    {
        public string name;
        public int ageContracted;
        public int minDuration;
        public int maxDuration;
        /// <summary>
        /// Age at which DurationChecker cures the illness if it is curable; it stays 0 for entries
        /// built without a duration, such as depression.
        /// </summary>
        public int endAge;
        public int minHealthRisk;
        public int maxHealthRisk;
        public IllnessType illnessType;
        public bool curable;
        public int priceToCure;

        public enum IllnessType
        {
            Disease,
            Disorder,
            Special,
            STD,
            Virus
        }
    }
    [Serializable]
    public struct Injuries
    {
        public string name;
        public int ageInjured;
        public int duration;
        public int endAge;
        public int healthRisk;
        public InjuryType injuryType;

        public enum InjuryType
        {
            Broken,
            Burn,
            Car_Accident,
            Concussion,
            Cut,
            Fracture,
            Head_Injury,
            Whiplash
        }
    }

    public static IllnessHandler instance;

    //cancer
    public TextAsset maleCancerData;
    /// <summary>
    /// One cancer site name per line of maleCancerData, filled at Start; CancerChance appends "
    /// cancer" to the chosen entry.
    /// </summary>
    public string[] maleCancerList; //male cancer data
    public TextAsset femaleCancerData;
    public string[] femaleCancerList;   //female cancer data

    /// <summary>
    /// XML source for the illness lists; each illness element must hold its eight child elements in
    /// the fixed order that loadIllnessXML reads.
    /// </summary>
    public TextAsset illnessXMLData;

    /// <summary>
    /// Filled by loadIllnessXML, one list per IllnessType; the Give methods pick from them at
    /// random.
    /// </summary>
    public List<Illness> diseases = new List<Illness>();
    public List<Illness> disorders = new List<Illness>();
    public List<Illness> STDs = new List<Illness>();
    public List<Illness> viruses = new List<Illness>();
    public List<Illness> special = new List<Illness>();

    /// <summary>
    /// The player, used by the clinic and hospital flows; the other methods act on the Person
    /// passed to them.
    /// </summary>
    public You player;

    [Header("UI")]
    public Dialog hospitalDialog;
    public Dialog clinicDialog;

    void Awake()
    {
        instance = this;
    }

    public void Start()
    {
        loadMaleCancer();
        loadFemaleCancer();
        loadIllnessXML();
    }

    void loadIllnessXML()
    {
        XmlDocument xDoc = new XmlDocument();
        // The whole asset is parsed from memory, and malformed XML throws before any illness is
        // added.
        xDoc.Load(new StringReader(illnessXMLData.text));
        
        // Selects every illness element that is a child of an illnesses element anywhere in the
        // document.
        string path = "//illnesses/illness";
        XmlNodeList illnessNodes = xDoc.SelectNodes(path);

        foreach(XmlNode node in illnessNodes)
        {
            // Children are read by position, not by tag name, so the order name, minDuration,
            // maxDuration, minRisk, maxRisk, type, curable, priceToCure is required. A missing
            // element leaves a null node and throws at the next NextSibling or InnerText.
            XmlNode name = node.FirstChild; // First child will be <name>
            XmlNode minDurationNode = name.NextSibling;
            XmlNode maxDurationNode = minDurationNode.NextSibling;
            XmlNode minRisk = maxDurationNode.NextSibling;
            XmlNode maxRisk = minRisk.NextSibling;
            XmlNode type = maxRisk.NextSibling;
            XmlNode curable = type.NextSibling;
            XmlNode priceToCure = curable.NextSibling;

            // int.Parse throws on non-numeric text, Enum.Parse needs an exact, case-sensitive
            // IllnessType name, and Convert.ToBoolean accepts only true or false in any letter
            // case. ageContracted and endAge stay 0 until the illness is given.
            Illness newIllness = new Illness
            {
                name = name.InnerText,
                minDuration = int.Parse(minDurationNode.InnerText),
                maxDuration = int.Parse(maxDurationNode.InnerText),
                minHealthRisk = int.Parse(minRisk.InnerText),
                maxHealthRisk = int.Parse(maxRisk.InnerText),
                illnessType = (Illness.IllnessType)Enum.Parse(typeof(Illness.IllnessType), type.InnerText),
                curable = System.Convert.ToBoolean(curable.InnerText),
                priceToCure = int.Parse(priceToCure.InnerText)
            };

            if (newIllness.illnessType == Illness.IllnessType.Disease)
            {
                diseases.Add(newIllness);
            }
            else if (newIllness.illnessType == Illness.IllnessType.Disorder)
            {
                disorders.Add(newIllness);
            }
            else if (newIllness.illnessType == Illness.IllnessType.STD)
            {
                STDs.Add(newIllness);
            }
            else if (newIllness.illnessType == Illness.IllnessType.Virus)
            {
                viruses.Add(newIllness);
            }
            else if (newIllness.illnessType == Illness.IllnessType.Special)
            {
                special.Add(newIllness);
            }
        }
    }

    public void GiveIllness(Person person)
    {
        // Integer Random.Range excludes the maximum, so roll is 0 to 149 and roll < 3 gives a new
        // illness 3 times in 150, or 2%.
        int roll = UnityEngine.Random.Range(0, 150);
        if (roll < 3)
        {
            IllnessSelector(person);

        }
        // The happiness check runs on every call, whether or not an illness was given.
        if (person.happiness < 5)
        {
            HappinessCheck(person);
        }
    }

    void IllnessSelector(Person person)
    {
        // With roll 0 to 99, 31 to 99 gives a virus (69 values), 21 to 30 a disease (10), 6 to 20
        // a disorder (15, only if any are loaded) and 1 to 5 cancer or a special illness (5).
        int roll = UnityEngine.Random.Range(0, 100);
        if(roll <= 100 && roll > 30)
        {
            GiveVirus(person);
        }
        if (roll <= 30 && roll > 20)
        {
            GiveDisease(person);
        }
        if (roll <= 20 && roll > 5 && disorders.Count > 0)
        {
            GiveDisorder(person);
        }
        if (roll <= 5 && roll > 0)
        {
            // Range(0, 3) gives 0, 1 or 2, so cancer is chosen 2 times in 3 and a special illness
            // 1 time in 3.
            if(UnityEngine.Random.Range(0, 3) <= 1)
            {
                CancerChance(person);
            }
            else
            {
                GiveSpecial(person);
            }
        }
    }

    private void loadMaleCancer()
    {
        if (maleCancerData != null)
        {
            // Each line becomes one entry, split only on '\n'.
            maleCancerList = maleCancerData.text.Split(new char[] { '\n' });
        }
    }

    private void loadFemaleCancer()
    {
        if (femaleCancerData != null)
        {
            femaleCancerList = femaleCancerData.text.Split(new char[] { '\n' });
        }
    }

    public void DurationChecker(Person person)
    {
        // Only the first curable illness ending at the person's current age is cured per call. The
        // break also stops the foreach, which would otherwise fail after cureIllness removes from
        // the list being enumerated.
        foreach (IllnessHandler.Illness illness in person.illnesses)
        {
            if(illness.endAge == person.age && illness.curable)
            {
                cureIllness(illness, person);
                break;
            }
        }
    }

    public void GiveSTD(Person person)
    {
        Illness STD = STDs[UnityEngine.Random.Range(0, STDs.Count)];

        for (int i = 0; i < person.illnesses.Count; i++)
        {
            if (person.illnesses[i].name == STD.name)
            {
                // A duplicate is swapped for another random STD, which can be the same one again.
                STD = STDs[UnityEngine.Random.Range(0, STDs.Count)];
                break;
            }
        }

        STD.ageContracted = person.age;
        // Random.Range excludes maxDuration, so with minDuration 2 and maxDuration 5 the illness
        // ends 2 to 4 years after the current age.
        STD.endAge = STD.ageContracted + UnityEngine.Random.Range(STD.minDuration, STD.maxDuration);
        EventHandler.instance.GenericEvent("\nI have contracted " + STD.name + ".", false);
        person.illnesses.Add(STD);
        person.happiness -= 5;
    }

    public void cureIllness(Illness illness, Person person)
    {
        // Only the player gets the message, but the happiness gain applies to anyone.
        if (person.name == "Player")
        {
            EventHandler.instance.GenericEvent("\nI no longer have " + illness.name + ".", false);
        }
        person.happiness += 5;
        // Herpes is never removed, so it stays on the person after the message and the happiness
        // gain; any name containing lowercase "herpes" counts.
        if (!illness.name.Contains("herpes"))
        {
            // Remove takes out the first element equal field by field, since Illness is a struct.
            person.illnesses.Remove(illness);
        }
    }

    public void CancerChance(Person person)
    {
        Illness cancer = new Illness();


        cancer.ageContracted = person.age;
        cancer.illnessType = Illness.IllnessType.Disease;

        // Only "Male" and "Female" pick a name; for any other gender the name stays null.
        if (person.gender == "Male")
        {
            cancer.name = maleCancerList[UnityEngine.Random.Range(0, maleCancerList.Length)] + " cancer";
        }
        if (person.gender == "Female")
        {
            cancer.name = femaleCancerList[UnityEngine.Random.Range(0, femaleCancerList.Length)] + " cancer";
        }

        cancer.minHealthRisk = 1;
        cancer.maxHealthRisk = 6;
        cancer.minDuration = 5;
        cancer.maxDuration = 50;

        // With minDuration 5 and maxDuration 50 the cancer lasts 5 to 49 years, but curable stays
        // false, so DurationChecker never cures it.
        cancer.endAge = cancer.ageContracted + UnityEngine.Random.Range(cancer.minDuration, cancer.maxDuration);

        // A duplicate name leaves the person unchanged: no message, no entry and no happiness
        // loss.
        for (int i = 0; i < person.illnesses.Count; i++)
        {
            if(person.illnesses[i].name == cancer.name)
            {
                return;
            }
        }

        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + cancer.name + ".", false);
        person.illnesses.Add(cancer);
        // Cancer costs 25 happiness, against 5 for the other illnesses.
        person.happiness -= 25;
    }

    public void HeartAttack(Person person)
    {
        // roll is 0 to 4, so the attack is fatal 1 time in 5; otherwise health drops by 15 to 24.
        int roll = UnityEngine.Random.Range(0, 5);
        int risk = UnityEngine.Random.Range(15, 25);

        if (roll == 1)
        {
            EventHandler.instance.GenericEvent("\nI've suffered a fatal heart attack.", false);
            person.death(person, "a fatal heart attack");
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI've suffered a heart attack.", false);
            person.health -= risk;
        }

    }

    public void HappinessCheck(Person person)
    {
        // The depressed flag keeps depression from being added twice. The entry has no endAge and
        // curable stays false, so DurationChecker never removes it, and as a Disorder the hospital
        // does not cure it.
        if (person.happiness < 5 && !person.depressed)
        {
            EventHandler.instance.GenericEvent("\nI've been diagnosed with depression.", false);
            Illness depression = new Illness();

            depression.ageContracted = person.age;
            depression.illnessType = Illness.IllnessType.Disorder;
            depression.name = "depression";

            person.illnesses.Add(depression);
            
            person.depressed = true;
        }
    }

    public void GiveVirus(Person person)
    {
        // Picks and stamps a copy first, then drops it if the person already has an illness of the
        // same name.
        Illness virus = viruses[UnityEngine.Random.Range(0, viruses.Count)];

        virus.ageContracted = person.age;
        virus.endAge = virus.ageContracted + UnityEngine.Random.Range(virus.minDuration, virus.maxDuration);

        for (int i = 0; i < person.illnesses.Count; i++)
        {
            if (person.illnesses[i].name == virus.name)
            {
                return;
            }
        }

        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + virus.name + ".", false);
        person.illnesses.Add(virus);
        person.happiness -= 5;
    }

    public void GiveDisease(Person person)
    {
        Illness disease = diseases[UnityEngine.Random.Range(0, diseases.Count)];
        disease.ageContracted = person.age;
        disease.endAge = disease.ageContracted + UnityEngine.Random.Range(disease.minDuration, disease.maxDuration);

        for(int i = 0; i < person.illnesses.Count; i++)
        {
            if (person.illnesses[i].name == disease.name)
            {
                return;
            }
        }
        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + disease.name + ".", false);
        person.illnesses.Add(disease);
        person.happiness -= 5;
    }

    public void GiveDisorder(Person person)
    {
        // IllnessSelector calls this only when disorders is non-empty, because an empty list would
        // make the index throw.
        Illness disorder = disorders[UnityEngine.Random.Range(0, disorders.Count)];

        disorder.ageContracted = person.age;
        disorder.endAge = disorder.ageContracted + UnityEngine.Random.Range(disorder.minDuration, disorder.maxDuration);

        for (int i = 0; i < person.illnesses.Count; i++)
        {
            if (person.illnesses[i].name == disorder.name)
            {
                return;
            }
        }

        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + disorder.name + ".", false);
        person.illnesses.Add(disorder);
        person.happiness -= 5;
    }

    public void GiveSpecial(Person person)
    {
        Illness _special = special[UnityEngine.Random.Range(0, special.Count)];

        _special.ageContracted = person.age;
        _special.endAge = _special.ageContracted + UnityEngine.Random.Range(_special.minDuration, _special.maxDuration);

        for (int i = 0; i < person.illnesses.Count; i++)
        {
            if (person.illnesses[i].name == _special.name)
            {
                return;
            }
        }

        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + _special.name + ".", false);
        person.illnesses.Add(_special);
        person.happiness -= 5;

        // Gender dysphoria also adds depression when the person is not already depressed, and sets
        // happiness to 0 after the 5-point loss.
        if(_special.name == "gender dysphoria" && !person.depressed)
        {
            EventHandler.instance.GenericEvent("\nI've been diagnosed with depression.", false);
            Illness depression = new Illness();

            depression.ageContracted = person.age;
            depression.illnessType = Illness.IllnessType.Disorder;
            depression.name = "depression";

            person.illnesses.Add(depression);

            person.depressed = true;
            person.happiness = 0;
        }
    }

    public void VisitClinic()
    {
        Dialog dialog = clinicDialog.Template();

        // Each service button passes its label to GoToClinic, which branches on that exact string.
        dialog.Show("Clinic", "Select a service.",
            new DialogActions
            {
                { "Abortion", ()=> GoToClinic("Abortion")},
                { "STD Check", ()=> GoToClinic("STD Check")},
                { "Leave", Dialog.Close },
            },
            "Leave",
            backgroundColor: new Color(0f, 0f, 0f, 0.8f));
    }

    /// <summary>
    /// Returns true to the dialog action whichever service ran; the age-14 threshold only changes
    /// the wording.
    /// </summary>
    private bool GoToClinic(string reason)
    {
        if(player.age < 14)
        {
            EventHandler.instance.GenericEvent("\nMy parents took me to the clinic.", false);
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI went to the clinic.", false);
        }
        
        if(reason == "Abortion")
        {
            ClinicPregnancy();
        } 
        else if(reason == "STD Check")
        {
            ClinicSTD();
        }

        return true;
    }

    private void ClinicPregnancy()
    {
        // A male player is always told they are not pregnant, whatever the pregnant flag says.
        if (!player.pregnant || player.gender == "Male")
        {
            EventHandler.instance.GeneralAlert("Clinic", "You are not pregnant.");
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI had an abortion.", false);
            player.pregnant = false;
            // All recorded pregnancies are cleared, not just one.
            player.pregnancies.Clear();

            if (player.CountryLivingIn.freeHealthcare)
            {
                EventHandler.instance.GeneralAlert("Clinic", "You didn't have to pay as your country has free healthcare.");
            }
            else
            {
                PayForAbort();
            }
        }
    }

    private void ClinicSTD()
    {
        // Counts curable STDs other than herpes, so the player is told there is nothing to cure
        // when only herpes or incurable ones are left.
        int curableCount = 0;
        for (int j = 0; j < player.illnesses.Count; j++)
        {
            if (player.illnesses[j].illnessType == Illness.IllnessType.STD)
            {
                if (!player.illnesses[j].name.Contains("herpes") && player.illnesses[j].curable)
                {
                    curableCount++;
                }
            }
        }
        if (curableCount == 0)
        {
            EventHandler.instance.GeneralAlert("Clinic", "You have no STDs to cure (or they're not curable).");
        }
        else
        {

            // Cures at most one STD per visit: the first curable one in list order, then break.
            for (int j = 0; j < player.illnesses.Count; j++)
            {
                if (player.illnesses[j].curable)
                {
                    if (player.illnesses[j].illnessType == Illness.IllnessType.STD)
                    {
                        if (player.illnesses[j].curable)
                        {
                            if (player.CountryLivingIn.freeHealthcare)
                            {
                                EventHandler.instance.GeneralAlert("Clinic", "You didn't have to pay as your country has free healthcare.");
                            }
                            else
                            {
                                PayForCure(player.illnesses[j]);
                            }

                            EventHandler.instance.GeneralAlert("Clinic", "The clinic cured your " + player.illnesses[j].name + ".");
                            cureIllness(player.illnesses[j], player);
                            break;
                        }
                    }
                }
            }
        }
    }

    public void VisitHospital()
    {
        Dialog dialog = hospitalDialog.Template();

        dialog.Show("Hospital", "Do you want to be checked for illnesses?",
            new DialogActions
            {
                { "Yes", GoToHospital },
                { "No", Dialog.Close },
            },
            "Yes",
            backgroundColor: new Color(0f, 0f, 0f, 0.8f));
    }

    private bool GoToHospital()
    {
        // Counts curable diseases, viruses and special illnesses, so a visit with only incurable
        // ones is told there is nothing to cure.
        int curableCount = 0;
        // Disorders and STDs are neither counted nor cured here; STDs go through the clinic.
        for (int j = 0; j < player.illnesses.Count; j++)
        {
            if (player.illnesses[j].curable && (player.illnesses[j].illnessType == Illness.IllnessType.Disease || player.illnesses[j].illnessType == Illness.IllnessType.Virus || player.illnesses[j].illnessType == Illness.IllnessType.Special))
            {
                curableCount++;
            }
        }
        // The wording is chosen after counting but before curing, so the visit message always
        // comes first.
        if(player.age < 14)
        {
            EventHandler.instance.GenericEvent("\nMy parents took me to the hospital.", false);
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI went to the hospital.", false);
        }

        if (curableCount == 0)
        {
            EventHandler.instance.GeneralAlert("Hospital", "You have no illnesses to cure (or they're not curable).");
        }
        else
        {

            // As at the clinic, only the first matching curable illness in list order is cured per
            // visit.
            for (int j = 0; j < player.illnesses.Count; j++)
            {
                if (player.illnesses[j].curable)
                {
                    if (player.illnesses[j].illnessType == Illness.IllnessType.Disease || player.illnesses[j].illnessType == Illness.IllnessType.Virus || player.illnesses[j].illnessType == Illness.IllnessType.Special)
                    {
                        if (player.illnesses[j].curable)
                        {
                            // With free healthcare nothing is charged; otherwise PayForCure
                            // charges the player or notes that the parents paid.
                            if (player.CountryLivingIn.freeHealthcare)
                            {
                                EventHandler.instance.GeneralAlert("Hospital", "You didn't have to pay as your country has free healthcare.");
                            }
                            else
                            {
                                PayForCure(player.illnesses[j]);
                            }

                            EventHandler.instance.GeneralAlert("Hospital", "The hospital cured your " + player.illnesses[j].name + ".");
                            cureIllness(player.illnesses[j], player);
                            break;
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Takes the price from the player's bank balance, unless the parents pay (under 14).
    /// </summary>
    private void PayForCure(Illness illness)
    {

        int price = illness.priceToCure;

        if (player.age < 14)
        {
            // N0 formats with group separators and no decimals, for example 1500 as "1,500" in an
            // English culture.
            EventHandler.instance.GenericEvent("\nMy parents had to pay " + price.ToString("N0") + " to cure my " + illness.name + ".", false);
        }
        else
        {
            player.bankBalance -= price;
            EventHandler.instance.GenericEvent("\nI had to pay " + price.ToString("N0") + " to cure my " + illness.name + ".", false);
        }
    }

    private void PayForAbort()
    {
    }
}
