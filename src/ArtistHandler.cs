/*
 * Runs a player's painting career. Word lists load at startup. A dialog gathers a painting's name,
 * style, subject and years. CreatingPainting rolls a quality, builds a random description, sets a
 * value and raises reputation. ArtistCareerLoopThrough is the repeating entry point: it finishes
 * paintings whose finish age equals the player's age, and it sometimes starts a company offer to
 * buy copies. Finished names go into paintingsList, and view and sell use that list's selected
 * index to index player.paintings as well. The a/an and is/are fields are shared by all
 * description builders, and each builder sets them before it reads them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class ArtistHandler : MonoBehaviour
{
    /// <summary>
    /// Source of age, artistic skill, reputation, money, happiness, life history and the paintings
    /// list that this class reads and updates.
    /// </summary>
    public You player;
    /// <summary>
    /// Supplies the body part and damage word arrays used by the birth and injury descriptions.
    /// </summary>
    public DamageHandler damageH;

    /// <summary>
    /// Newline-separated text that Start splits into artStyles. When no asset is assigned, the
    /// array keeps whatever it already held.
    /// </summary>
    public TextAsset artStyleText;
    public string[] artStyles;

    /// <summary>
    /// Newline-separated text that Start splits into quantifiers. Only plural fruit descriptions
    /// use these, in place of "a"/"an" before the plural name.
    /// </summary>
    public TextAsset quantifiersText;
    public string[] quantifiers;

    /// <summary>
    /// Each entry has a singular and a plural name. Both must be non-empty, because the first
    /// character is read to choose "a" or "an".
    /// </summary>
    public fruit[] fruits;

    /// <summary>
    /// Template cloned for each new painting. The clone must carry a PaintingCreator component,
    /// which holds the form values and its Validate check.
    /// </summary>
    public Dialog PaintingCreator_;
    /// <summary>
    /// Template cloned for the company office-art offer.
    /// </summary>
    public Dialog dialogTemplate;

    /// <summary>
    /// Set true when a painting is started and false when one finishes. It drives whether the
    /// create button can be clicked.
    /// </summary>
    public bool stillPainting;

    /// <summary>
    /// Holds the names of finished paintings. Its SelectedIndex is also used directly as an index
    /// into player.paintings.
    /// </summary>
    public ListView paintingsList;
    public string selectedPaintingName;
    public Button CreatePaintingButton;

    #region Grammar Strings
    /// <summary>
    /// Only the first letter of a word is checked against these lowercase vowels, so the article
    /// follows spelling, not sound.
    /// </summary>
    private char[] vowels = new char[] {'a', 'e', 'i', 'o', 'u'};
    /// <summary>
    /// Article before a singular fruit name. It is written by the fruit builder and kept between
    /// calls.
    /// </summary>
    private string grammarAorAnSubject = string.Empty;
    /// <summary>
    /// "is " or "are " to match a singular or plural fruit. It already includes its trailing space.
    /// </summary>
    private string grammarIsOrAre = string.Empty;
    /// <summary>
    /// Article before the art style. Every builder that names the style sets this field first.
    /// </summary>
    private string grammarAorAnArtStyle = string.Empty;
    #endregion

    #region Descriptions
    /// <summary>
    /// Optional prefix before the first colour, chosen in PaintingDescriptionColours.
    /// </summary>
    private string[] coloursUsedDescriptor = new string[] {"interesting shades of", "obscure shades of"};
    private string[] coloursUsedShade = new string[] {"light", "dark"};
    private string[] coloursUsed = new string[] {"black", "white", "grey", "red", "blue", "green", "orange", "yellow", "indigo", "purple", "beige", "aqua", "crimson", "cyan", "violet", "brown"};

    /// <summary>
    /// Frame materials named in some Medium and High quality sentences.
    /// </summary>
    private string[] frameType = new string[] {"hardwood", "gold", "tinted metal", "white wood", "rustic wood", "white", "light wood", "neutral wood", "natural wood", "traditional", "black metal", "white metal", "plastic", "flesh"};
    /// <summary>
    /// Damage words for one of the Low quality sentences.
    /// </summary>
    private string[] canvasDamageType = new string[] {"ripped", "torn", "stretched too much"};
    /// <summary>
    /// Adverbs for the chance that someone has eaten the fruit.
    /// </summary>
    private string[] fruitEatenType = new string[] {"partially", "gently", "delicately", "aggresively"};

    /// <summary>
    /// Emotion words shared by many builders, not only the family scene.
    /// </summary>
    private string[] familyEmotion = new string[] {"joy", "anger", "frustration", "laughter", "happiness", "sadness", "fear", "rage", "hope"};
    private string[] drugContainer = new string[] {"bag", "coat", "cupboard", "drawer", "sock", "tube"};
    private string[] partyVibe = new string[] {"bad", "good", "great", "rubbish", "horrible", "fantastic"};
    #endregion

    /// <summary>
    /// Loads both lists once, before any button can start a painting that needs them.
    /// </summary>
    void Start()
    {
        LoadArtStyles();
        LoadQuantifiers();
    }
    /// <summary>
    /// Replaces artStyles with one entry per line of the asset. With no asset assigned, the
    /// existing serialized array is left as it is.
    /// </summary>
    void LoadArtStyles()
    {
        if(artStyleText != null)
        {
            artStyles = artStyleText.text.Split('\n');
        }
        Array.Resize(ref artStyles, artStyles.Length);
    }
    /// <summary>
    /// Same loading rule as LoadArtStyles, applied to quantifiers.
    /// </summary>
    void LoadQuantifiers()
    {
        if(quantifiersText != null)
        {
            quantifiers = quantifiersText.text.Split('\n');
        }
        Array.Resize(ref quantifiers, quantifiers.Length);
    }
    
    /// <summary>
    /// Each call finishes every painting whose finish age is exactly the player's current age. A
    /// painting is finished only on a call made while the ages match. After that, the office offer
    /// roll happens whether or not the player is alive.
    /// </summary>
    public void ArtistCareerLoopThrough()
    {
        if(player.alive == true)
        {
            for(int i = 0; i < player.paintings.Count; i++)
            {
                if(player.paintings[i].paintingFinishDate == player.age)
                {
                    FinishPainting(player.paintings[i]);
                }
            }
        }

        // Range with int bounds excludes the maximum, so this gives 0 to 14. The offer then has a
        // 1 in 15 chance, and it also needs reputation of at least 25000 and at least one
        // painting.
        int officeOfferRoll = UnityEngine.Random.Range(0, 15);
        if(officeOfferRoll == 0)
        {
            if(player.artistReputation >= 25000)
            {
                if(player.paintings.Count > 0)
                {
                    CompanyArtForOffice();
                }
            }
        }
    }

    /// <summary>
    /// Serializable, so Unity can store and show instances inside the player's paintings list.
    /// </summary>
    [System.Serializable]
    public class Painting
    {
        public string paintingName;
        public string subject;
        public string artStyle;
        public int yearsToSpendPainting;
        public int paintingFinishDate; //Age to finish by 

        public string description;
        /// <summary>
        /// Numeric order Low=0, Medium=1, High=2, Perfect=3. The value, reputation and happiness
        /// formulas use these numbers directly.
        /// </summary>
        public paintingQuality quality;
        public enum paintingQuality {Low, Medium, High, Perfect};

        /// <summary>
        /// Set once at creation from quality, years and reputation, and doubled for Perfect. It is
        /// paid out on sale.
        /// </summary>
        public int value;
        /// <summary>
        /// Set by FinishPainting. Company offers are only made for paintings with this flag set.
        /// </summary>
        public bool finished;
    }
    /// <summary>
    /// Hook for the UI button. The result of createAPainting is discarded.
    /// </summary>
    public void CreateAPaintingButton()
    {
        createAPainting();
    }
    /// <summary>
    /// Clones the dialog and wires its buttons. The lambda reads the PaintingCreator fields when
    /// the button is pressed, not when the dialog opens, so it gets the values the player entered.
    /// A UIWidgets action's bool result controls whether the dialog closes, so a failed validation
    /// returns false and leaves the form open.
    /// </summary>
    bool createAPainting()
    {
        var paintingCreator = PaintingCreator_.Template();
        paintingCreator.Show(null, null, new DialogActions
        {
            {"Create Painting", () => ValidatePainting(paintingCreator.GetComponent<PaintingCreator>(), paintingCreator.GetComponent<PaintingCreator>().paintingName, paintingCreator.GetComponent<PaintingCreator>().artStyle, paintingCreator.GetComponent<PaintingCreator>().subject, paintingCreator.GetComponent<PaintingCreator>().yearsToSpendPainting)},
            {"Back Out", Dialog.Close},
        }
        , "Create Painting", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
        return true;
    }
    /// <summary>
    /// The name, style, subject and time were already read from paintingCreator by the caller. This
    /// method only lets them through when the component's Validate passes.
    /// </summary>
    bool ValidatePainting(PaintingCreator paintingCreator, string name, string style, string subject, int paintingTime)
    {
        if(!paintingCreator.Validate())
        {
            return false;
        }
        CreatingPainting(name, style, subject, paintingTime);
        return true;
    }
    /// <summary>
    /// Builds a painting in a fixed order: set its fields, roll a quality, write a subject
    /// description, add it to the player, seed reputation if needed, compute value, add the quality
    /// sentence (which may double the value), raise reputation, then lock the create button.
    /// </summary>
    void CreatingPainting(string name, string style, string subject, int paintingTime)
    {
        stillPainting = true;

        Painting tempPainting = new Painting();
        tempPainting.paintingName = name;
        tempPainting.artStyle = style;
        tempPainting.subject = subject;
        tempPainting.yearsToSpendPainting = paintingTime;
        // The finish age is compared for equality in ArtistCareerLoopThrough. For example, age 30
        // with 3 years gives 33.
        tempPainting.paintingFinishDate = player.age + paintingTime;
        // Gives 0 to 199. Skill at or above the roll means Perfect, so artistic 90 wins on 91 of
        // 200 rolls. Otherwise the skill bands decide, for example artistic 90 gives High. When no
        // band matches, such as skill above 100 or at 0 after a lost roll, quality keeps its
        // default of Low.
        int qualitychance = UnityEngine.Random.Range(0, 200);
        if(player.artistic >= qualitychance)
        {
            tempPainting.quality = Painting.paintingQuality.Perfect;
        }
        else if(player.artistic <= 100 && player.artistic > 85)
        {
            tempPainting.quality = Painting.paintingQuality.High;
        }
        else if(player.artistic <= 85 && player.artistic > 25)
        {
            tempPainting.quality = Painting.paintingQuality.Medium;
        }
        else if(player.artistic <= 25 && player.artistic > 0)
        {
            tempPainting.quality = Painting.paintingQuality.Low;
        }

        // The subject must match one of these strings exactly. Any other subject gets no base
        // description, and only the quality sentence is later added to a null string.
        if(tempPainting.subject == "Fruit")
        {
            PaintingDescriptionFruit(tempPainting);
        }
        else if(tempPainting.subject == "Personal: Birth")
        {
            PaintingPersonalBirth(tempPainting);
        }
        else if(tempPainting.subject == "Personal: Birthday")
        {
            PaintingPersonalBirthday(tempPainting);
        }
        else if(tempPainting.subject == "Personal: Crime")
        {
            PaintingPersonalCrime(tempPainting);
        }
        else if(tempPainting.subject == "Personal: Depression")
        {
            PaintingPersonalDepression(tempPainting);
        }
        else if(tempPainting.subject == "Personal: Drugs")
        {
            PaintingPersonalDrugs(tempPainting);
        }
        else if(tempPainting.subject == "Personal: Illness")
        {
            PaintingPersonalIllness(tempPainting);
        }
        else if(tempPainting.subject == "Personal: Injuries")
        {
            PaintingPersonalInjuries(tempPainting);
        }
        else if(tempPainting.subject == "Personal: Music")
        {
            PaintingPersonalMusic(tempPainting);
        }
        else if(tempPainting.subject == "Personal: Painting")
        {
            PaintingPersonalPainting(tempPainting);
        }
        

        // Added now, before it is finished. It therefore counts in paintings.Count for the yearly
        // loop, for office offers and for later "Personal: Painting" descriptions.
        player.paintings.Add(tempPainting);
        EventHandler.instance.GenericEvent("\nI started painting \"" + tempPainting.paintingName + "\".");

        // The first painting seeds reputation from the artistic skill, so its value is not zero.
        // For example, artistic 40 makes reputation 40.
        if(player.artistReputation == 0)
        {
            player.artistReputation = player.artistic;
        }
        // Uses reputation from before this painting's own boost. For example, High (2) with 3
        // years at reputation 50 gives (2+3)*50 = 250.
        tempPainting.value = ((int)tempPainting.quality + tempPainting.yearsToSpendPainting) * player.artistReputation;
        // Affects overall description, dynamic description and more details; run once the value is
        // set, so a Perfect painting doubles it.
        PaintingDescriptionQuality(tempPainting);
        // Reputation grows by (quality + years) times ten times skill. For example, High with 3
        // years at artistic 60 adds 5*600 = 3000, which raises the value of later paintings.
        player.artistReputation += ((int)tempPainting.quality + tempPainting.yearsToSpendPainting) * (10 * player.artistic);
        // Creating is disabled while a painting is in progress; FinishPainting enables it again.
        CreatePaintingButton.interactable = false;
    }

#region Paintings
    /// <summary>
    /// Serializable so fruit names can be entered in the inspector.
    /// </summary>
    [System.Serializable]
    public class fruit
    {
        public string fruitName;
        public string fruitNamePlural;
    }
    /// <summary>
    /// Builds a fruit still-life description in order: subject line, scenario, eaten and rotten
    /// chances, place, then colours. A coin flip decides plural or singular, and the fruit is then
    /// picked from fruits independently of that flip.
    /// </summary>
    void PaintingDescriptionFruit(Painting painting)
    {
        string fruitName = string.Empty;
        bool fruitIsPlural = false;
        if(UnityEngine.Random.Range(0, 2) == 0) // This section Checks if the fruit chosen is plural or singular, chooses the right name and jumps the grammar string across
        {
            fruitName = fruits[UnityEngine.Random.Range(0, fruits.Length)].fruitNamePlural.ToLower();
            fruitIsPlural = true;
            grammarIsOrAre = "are ";
        }
        else
        {
            fruitName = fruits[UnityEngine.Random.Range(0, fruits.Length)].fruitName.ToLower();
            grammarIsOrAre = "is ";
        }
        
        // This article is used only by the singular sentence. Plural sentences take a quantifier
        // instead.
        if(vowels.Contains(fruitName.ToLower()[0]))
        {
            grammarAorAnSubject = "an ";
        }
        else
        {
            grammarAorAnSubject = "a ";
        }

        // Art style names must be non-empty because their first letter is read here.
        if(vowels.Contains(painting.artStyle.ToLower()[0]))
        {
            grammarAorAnArtStyle = "an ";
        }
        else
        {
            grammarAorAnArtStyle = "a ";
        }
        if(fruitIsPlural == true)
        {
            // Quantifiers are indexed across the whole split array, so every line of the asset,
            // including any blank line, can be picked.
            painting.description = "You painted " + quantifiers[UnityEngine.Random.Range(0, quantifiers.Length)].ToLower() + " " + fruitName + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
        }
        else
        {
            painting.description = "You painted " + grammarAorAnSubject + fruitName + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
        }
        
        // Scenarios
        int scenarioGenerator = UnityEngine.Random.Range(0, 8);
        if(scenarioGenerator == 0)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a bowl.";
        }
        else if(scenarioGenerator == 1 && fruitIsPlural == true)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "all over the ground.";
        }
        else if(scenarioGenerator == 1 && fruitIsPlural == false)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "on the ground.";
        }
        else if(scenarioGenerator == 2)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a refrigerator.";
        }
        else if(scenarioGenerator == 3)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a crate.";
        }
        else if(scenarioGenerator == 4)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a chest.";
        }
        else if(scenarioGenerator == 5 && fruitIsPlural == true)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in bags.";
        }
        else if(scenarioGenerator == 5 && fruitIsPlural == false)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a bag.";
        }
        else if(scenarioGenerator == 6)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a car.";
        }
        else if(scenarioGenerator == 7)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a cupboard.";
        }
        // Values 0 to 3 out of 0 to 9 give a 40% chance. The plural wording says "one of the", and
        // the singular says "the".
        if(UnityEngine.Random.Range(0, 10) <= 3)
        {
            if(fruitIsPlural == true)
            {
                painting.description += " Someone has " + fruitEatenType[UnityEngine.Random.Range(0, fruitEatenType.Length)] + " eaten one of the " + fruitName + ".";
            }
            else
            {
                painting.description += " Someone has " + fruitEatenType[UnityEngine.Random.Range(0, fruitEatenType.Length)] + " eaten the " + fruitName + ".";
            }
        }
        // Values 0 and 1 out of 10 give a 20% chance. This roll is independent of the eaten roll,
        // so both sentences can appear.
        if(UnityEngine.Random.Range(0, 10) <= 1)
        {
            painting.description += " The " + fruitName + " " + grammarIsOrAre + "rotten.";
        }

        painting.description += " The scene is set in";
        // Gives 0 to 15. Values 9 and 11 give the same neighbour's house text, so that place is
        // twice as likely as the others. Values 3 and 10 use the player's own capital, and 15 uses
        // a random country's capital from CountryHandler.
        int placeGenerator = UnityEngine.Random.Range(0, 16);
        if(placeGenerator == 0)
        {
            painting.description += " the interior of a shop";
        }
        else if(placeGenerator == 1)
        {
            painting.description += " the interior of a house";
        }
        else if(placeGenerator == 2)
        {
            painting.description += " a harsh desert";
        }
        else if(placeGenerator == 3)
        {
            painting.description += " " + player.CountryLivingIn.capital;
        }
        else if(placeGenerator == 4)
        {
            painting.description += " a garden";
        }
        else if(placeGenerator == 5)
        {
            painting.description += " a forest";
        }
        else if(placeGenerator == 6)
        {
            painting.description += " a sewer";
        }
        else if(placeGenerator == 7)
        {
            painting.description += " a tundra";
        }
        else if(placeGenerator == 8)
        {
            painting.description += " a field";
        }
        else if(placeGenerator == 9)
        {
            painting.description += " your neighbor's house";
        }
        else if(placeGenerator == 10)
        {
            painting.description += " the " + player.CountryLivingIn.capital + " backstreets";
        }
        else if(placeGenerator == 11)
        {
            painting.description += " your neighbor's house";
        }
        else if(placeGenerator == 12)
        {
            painting.description += " a palace";
        }
        else if(placeGenerator == 13)
        {
            painting.description += " a castle";
        }
        else if(placeGenerator == 14)
        {
            painting.description += " a cave";
        }
        else if(placeGenerator == 15)
        {
            painting.description += " " + CountryHandler.instance.country[UnityEngine.Random.Range(0, CountryHandler.instance.country.Count)].capital;
        }

        // The colours clause starts with a comma, so it continues the place sentence, which was
        // left without a full stop.
        PaintingDescriptionColours(painting);
    }

    /// <summary>
    /// Ends the open sentence with two colours. The first roll gives a shade prefix 1/3 of the
    /// time. Otherwise a second, independent roll gives a descriptor prefix on 1 of 3 values, which
    /// is 2/9 overall, and 4/9 have no prefix. The two colours are picked separately and can be the
    /// same, for example "dark red and red".
    /// </summary>
    void PaintingDescriptionColours(Painting painting)
    {
        // Colours
        string coloursSelected = string.Empty;
        if(UnityEngine.Random.Range(0, 3) == 0)
        {
            coloursSelected = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
        }
        else if(UnityEngine.Random.Range(0, 3) == 1)
        {
            coloursSelected = coloursUsedDescriptor[UnityEngine.Random.Range(0, coloursUsedDescriptor.Length)] + " ";
        }
        coloursSelected += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
        painting.description += ", the colours used were " + coloursSelected + " and " + coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)] + ".";
    }

    /// <summary>
    /// Adds exactly one closing sentence for the painting's tier, because each roll value matches
    /// only one branch even where the chain restarts with a plain if. Low has 6 choices, Medium 3
    /// and High 4. Perfect always gets the same line.
    /// </summary>
    void PaintingDescriptionQuality(Painting painting)
    {
        if(painting.quality == Painting.paintingQuality.Low)
        {
            int dynamicDescriptionGenerator = UnityEngine.Random.Range(0, 6);
            if(dynamicDescriptionGenerator == 0)
            {
                painting.description += " The canvas is " + canvasDamageType[UnityEngine.Random.Range(0, canvasDamageType.Length)] + ".";
            }
            if(dynamicDescriptionGenerator == 1)
            {
                painting.description += " The paint has smudged.";
            }
            else if(dynamicDescriptionGenerator == 2)
            {
                painting.description += " The paint has run.";
            }
            else if(dynamicDescriptionGenerator == 3)
            {
                painting.description += " The shading is out of place.";
            }
            else if(dynamicDescriptionGenerator == 4)
            {
                painting.description += " The artist's signature has smudged.";
            }
            else if(dynamicDescriptionGenerator == 5)
            {
                painting.description += " There are no standout features.";
            }
        }
        else if(painting.quality == Painting.paintingQuality.Medium)
        {
            int dynamicDescriptionGenerator = UnityEngine.Random.Range(0, 3);
            if(dynamicDescriptionGenerator == 0)
            {
                painting.description += " The colour scheme fits well.";
            }
            if(dynamicDescriptionGenerator == 1)
            {
                painting.description += " The " + frameType[UnityEngine.Random.Range(0, frameType.Length)] + " frame accents the scene.";
            }
            else if(dynamicDescriptionGenerator == 2)
            {
                painting.description += " There are no standout features.";
            }
        }
        else if(painting.quality == Painting.paintingQuality.High)
        {
            int dynamicDescriptionGenerator = UnityEngine.Random.Range(0, 4);
            if(dynamicDescriptionGenerator == 0)
            {
                painting.description += " The colour scheme is excellent.";
            }
            if(dynamicDescriptionGenerator == 1)
            {
                painting.description += " A high quality canvas has been used.";
            }
            else if(dynamicDescriptionGenerator == 2)
            {
                painting.description += " The shading has blended well.";
            }
            else if(dynamicDescriptionGenerator == 3)
            {
                painting.description += " The " + frameType[UnityEngine.Random.Range(0, frameType.Length)] + " frame accents the scene.";
            }
        }
        else if(painting.quality == Painting.paintingQuality.Perfect)
        {
            painting.description += " The painting is in perfect condition.";
            // This doubling happens after CreatingPainting sets the value, so a Perfect painting
            // from the 250 example ends at 500.
            painting.value = painting.value * 2;
        }
    }
    #endregion

    /// <summary>
    /// Called from the yearly loop. It clears stillPainting, unlocks creation, announces the
    /// painting with its description and value, marks it finished, and only now adds its name to
    /// paintingsList.
    /// </summary>
    public void FinishPainting(Painting painting)
    {
        stillPainting = false;
        CreatePaintingButton.interactable = !stillPainting;
        EventHandler.instance.GenericEvent("\nI finished painting \"" + painting.paintingName + "\".");
        // "N0" formats with thousands separators and no decimals, for example 4800 shows as 4,800.
        EventHandler.instance.GeneralAlert(painting.paintingName, painting.description + "\n\n <b>Value:</b> " + painting.value.ToString("N0"));
        painting.finished = true;
        paintingsList.Add(painting.paintingName);
        player.totalPaintingsPainted += 1;
    }
    public void SelectPainting()
    {
        // Stores the name shown at the selected list index.
        selectedPaintingName = paintingsList.DataSource[paintingsList.SelectedIndex];
    }
    /// <summary>
    /// SelectedIndex is -1 when nothing is chosen. Any other index is used directly on
    /// player.paintings, on the assumption that both lists hold the same paintings in the same
    /// order.
    /// </summary>
    public void ViewPaintingDetails()
    {
        if(paintingsList.SelectedIndex == -1)
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a work of art...");
        }
        else if(paintingsList.SelectedIndex != -1)
        {
            Painting tempPainting = player.paintings.ElementAt(paintingsList.SelectedIndex);
            EventHandler.instance.GeneralAlert(tempPainting.paintingName, tempPainting.description + "\n\n <b>Value:</b> " + tempPainting.value.ToString("N0"));
        }
    }
    /// <summary>
    /// Pays out the stored value, updates the sale counters, and adds the quality number to
    /// happiness (Low 0 up to Perfect 3). The painting's name is then removed from both lists at
    /// the same index.
    /// </summary>
    public void SellPainting()
    {
        if(paintingsList.SelectedIndex == -1)
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a work of art...");
        }
        else if(paintingsList.SelectedIndex != -1)
        {
            Painting tempPainting = player.paintings.ElementAt(paintingsList.SelectedIndex);
            player.bankBalance += tempPainting.value;
            EventHandler.instance.GenericEvent("\nI sold my painting, \"" + tempPainting.paintingName + "\", for " + tempPainting.value.ToString("N0") + ".");
            EventHandler.instance.GeneralAlert(tempPainting.paintingName, "You sold " + tempPainting.paintingName + " for " + tempPainting.value.ToString("N0"));
            player.totalPaintingsSold += 1;
            player.totalPaintingsSoldValue += tempPainting.value;
            // Quality is read before RemoveAt, while the index still points at the painting being
            // sold.
            player.happiness += (int)player.paintings[paintingsList.SelectedIndex].quality;
            player.paintings.RemoveAt(paintingsList.SelectedIndex);
            paintingsList.DataSource.RemoveAt(paintingsList.SelectedIndex);
            // Moves the selection to the last remaining entry. If the list is now empty, this
            // passes -1.
            paintingsList.Select(paintingsList.DataSource.Count - 1);
        }
    }

#region Paintings
    /// <summary>
    /// Describes the player's birth. It shows the mother line on 1 roll in 3, or else the family
    /// showing an emotion, and then adds colours.
    /// </summary>
    void PaintingPersonalBirth(Painting painting)
    {
        if(vowels.Contains(painting.artStyle.ToLower()[0]))
        {
            grammarAorAnArtStyle = "an ";
        }
        else
        {
            grammarAorAnArtStyle = "a ";
        }
        painting.description = "You painted your birth in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
        if(UnityEngine.Random.Range(0, 3) == 0)
        {
            painting.description += ", in the background you can see your Mother " + damageH.damageTypesArtist[UnityEngine.Random.Range(0, damageH.damageTypesArtist.Length)] + " her " + damageH.femaleBodyParts[UnityEngine.Random.Range(0, damageH.femaleBodyParts.Length)];
        }
        else
        {
            painting.description += ", in the background you can see your family crying with " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)];
        }
        PaintingDescriptionColours(painting);
    }
    void PaintingPersonalBirthday(Painting painting)
    {
        if(vowels.Contains(painting.artStyle.ToLower()[0]))
        {
            grammarAorAnArtStyle = "an ";
        }
        else
        {
            grammarAorAnArtStyle = "a ";
        }
        // The upper bound is exclusive, so the cake shows an age from 2 to age minus 2. For
        // example, at age 10 it shows 2 to 8.
        painting.description = "You painted one of your birthday parties in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style, the cake has '" + UnityEngine.Random.Range(2, (player.age - 1)).ToString("N0") + " years old' written on it in icing";
        if(UnityEngine.Random.Range(0, 3) == 0)
        {
            painting.description += ", the atmosphere of the painting suggests that the people who attended were having a " + partyVibe[UnityEngine.Random.Range(0, partyVibe.Length)] + " time";
        }
        // Each of these extras is an independent 1 in 5 roll. The "mother is nowhere to be found"
        // line is added only while the mother is alive.
        if(UnityEngine.Random.Range(0, 5) == 0)
        {
            painting.description += ", you are sat alone at a table";
        }
        if(UnityEngine.Random.Range(0, 5) == 0)
        {
            if(player.mother.alive)
            {
                painting.description += ", your mother is nowhere to be found";
            }
        }
        PaintingDescriptionColours(painting);
    }
    /// <summary>
    /// With at least one recorded crime, paints an arrest from a random sentence. Without any, it
    /// writes a blank-canvas splash description, which does not call PaintingDescriptionColours.
    /// </summary>
    void PaintingPersonalCrime(Painting painting)
    {
        if(player.crimes.Count >= 1)
        {
            if(vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }
            
            PrisonHandler.PrisonSentence tempCrime = player.crimes[UnityEngine.Random.Range(0, player.crimes.Count)];
            // The arrest age is worked out as release age minus prison time. For example, released
            // at 30 after 5 years gives 25.
            painting.description = "You painted yourself being arrested for " + tempCrime.crime + " at age " + (tempCrime.releaseAge - tempCrime.prisonTime).ToString("N0") + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                painting.description += ", it illustrates how much Officer " + player.CountryLivingIn.surnames[UnityEngine.Random.Range(0, player.CountryLivingIn.surnames.Count)] + " struggled to arrest you";
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourChosen = string.Empty;
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                colourChosen = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourChosen += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember committing a crime. You splashed some " + colourChosen + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }
    /// <summary>
    /// Neither branch calls PaintingDescriptionColours. The depressed text is fixed, and the other
    /// branch names its own single splash colour.
    /// </summary>
    void PaintingPersonalDepression(Painting painting)
    {
        if(player.depressed == true)
        {
            painting.description = "You painted the whole canvas black to illustrate how you feel inside.";
        }
        else
        {
            string colourChosen = string.Empty;
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                colourChosen = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourChosen += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you are not depressed. You splashed some " + colourChosen + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }
    /// <summary>
    /// drugsTaken is an array, so it is checked with Length, unlike the list-based histories in the
    /// other builders.
    /// </summary>
    void PaintingPersonalDrugs(Painting painting)
    {
        if(player.drugsTaken.Length >= 1)
        {
            if(vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }

            VicesHandler.Drug tempDrug = player.drugsTaken[UnityEngine.Random.Range(0, player.drugsTaken.Length)];
            // The drug's age is added without "N0" formatting, unlike the crime age.
            painting.description = "You painted the time you took " + tempDrug.name + " at age " + tempDrug.ageTaken + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                painting.description += ", in the background you can see more drugs in a " + drugContainer[UnityEngine.Random.Range(0, drugContainer.Length)];
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourChosen = string.Empty;
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                colourChosen = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourChosen += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember ever taking drugs. You splashed some " + colourChosen + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }
    void PaintingPersonalIllness(Painting painting)
    {
        if(player.illnesses.Count >= 1)
        {
            if(vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }

            // Picks a random illness. Its name and contraction age build the sentence, and the
            // optional doctor surname comes from the player's current country.
            IllnessHandler.Illness tempIllness = player.illnesses[UnityEngine.Random.Range(0, player.illnesses.Count)];
            painting.description = "You painted the time you were diagnosed with " + tempIllness.name + " at age " + tempIllness.ageContracted + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                painting.description += ", the painting is so detailed you can make out the Doctor's surname on their badge, \"" + player.CountryLivingIn.surnames[UnityEngine.Random.Range(0, player.CountryLivingIn.surnames.Count)] + "\"";
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourChosen = string.Empty;
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                colourChosen = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourChosen += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember being ill. You splashed some " + colourChosen + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }
    void PaintingPersonalInjuries(Painting painting)
    {
        if(player.injuries.Count >= 1)
        {
            if(vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }

            // A second article is chosen from the injury name's first letter, so that name must be
            // non-empty.
            IllnessHandler.Injuries tempInjury = player.injuries[UnityEngine.Random.Range(0, player.injuries.Count)];
            string damageAorAn = string.Empty;
            if(vowels.Contains(tempInjury.name.ToLower()[0]))
            {
                damageAorAn = "an ";
            }
            else
            {
                damageAorAn = "a ";
            }
            painting.description = "You painted the time you suffered " + damageAorAn + tempInjury.name + " at age " + tempInjury.ageInjured + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                // Exactly "Male" selects the male body parts. Every other gender value uses the
                // female parts.
                if(player.gender == "Male")
                {
                    painting.description += ", the painting illustrates the moment your " + damageH.maleBodyParts[UnityEngine.Random.Range(0, damageH.maleBodyParts.Length)] + " " + damageH.damageTypes[UnityEngine.Random.Range(0, damageH.damageTypes.Length)];
                }
                else
                {
                    painting.description += ", the painting illustrates the moment your " + damageH.femaleBodyParts[UnityEngine.Random.Range(0, damageH.femaleBodyParts.Length)] + " " + damageH.damageTypes[UnityEngine.Random.Range(0, damageH.damageTypes.Length)];
                }
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourChosen = string.Empty;
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                colourChosen = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourChosen += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember being injured. You splashed some " + colourChosen + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }
    /// <summary>
    /// A random band is used. If it has records, a random record's release party is painted, with a
    /// 1 in 3 chance of mentioning its sales. Otherwise the band's formation is painted.
    /// </summary>
    void PaintingPersonalMusic(Painting painting)
    {
        if(player.bands.Count >= 1)
        {
            if(vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }

            BandHandler.Artist tempBand = player.bands[UnityEngine.Random.Range(0, player.bands.Count)];
            if(tempBand.records.Count > 0)
            {
                BandHandler.Record tempRecord = tempBand.records[UnityEngine.Random.Range(0, tempBand.records.Count)];
                painting.description = "You painted the " + tempRecord.recordType + " release party for '" + tempRecord.recordName + "' by " + tempBand.artistName + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
                if(UnityEngine.Random.Range(0, 3) == 0)
                {
                    painting.description += ", your face shows signs of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + " not knowing it would go on to sell " + tempRecord.numberOfRecordsSold.ToString("N0") + " copies";
                }
            }
            else
            {
                painting.description = "You painted the formation of " + tempBand.artistName + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourChosen = string.Empty;
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                colourChosen = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourChosen += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember being a musician. You splashed some " + colourChosen + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }
    /// <summary>
    /// The new painting is added to player.paintings only after this runs, so a count of at least 1
    /// means an earlier painting exists. The one named is therefore never the painting being made.
    /// </summary>
    void PaintingPersonalPainting(Painting painting)
    {
        if(player.paintings.Count >= 1)
        {
            if(vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }
            
            painting.description = "You painted yourself painting \"" + player.paintings[UnityEngine.Random.Range(0, player.paintings.Count)].paintingName + "\" in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                painting.description += ", you have a look of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + " on your face";
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourChosen = string.Empty;
            if(UnityEngine.Random.Range(0, 3) == 0)
            {
                colourChosen = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourChosen += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember doing a painting. You splashed some " + colourChosen + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }
    #endregion

    public void PlacePaintingInGallery()
    {
    }
    int monthsInGallery = 0;

    /// <summary>
    /// Picks one random painting. If that painting is unfinished, it returns with no offer and does
    /// not try another. It needs a GameObject named "Handlers" that has a JobsHandler with at least
    /// one company.
    /// </summary>
    public void CompanyArtForOffice()
    {
        GameObject handlers = GameObject.Find("Handlers");
        Painting tempPainting = player.paintings[UnityEngine.Random.Range(0, player.paintings.Count)];
        if(!tempPainting.finished)
        {
            return;
        }
        JobsHandler.Company tempCompany = handlers.GetComponent<JobsHandler>().companies[UnityEngine.Random.Range(0, handlers.GetComponent<JobsHandler>().companies.Count)];
        // Gives 0 to 199 copies at 5 to 149 each. For example, 120 copies at 40 makes a deal worth
        // 4,800. A roll of 0 copies gives a deal worth 0.
        int tempCopies = UnityEngine.Random.Range(0, 200);
        int tempPricePerCopy = UnityEngine.Random.Range(5, 150);
        int tempPrice = tempCopies * tempPricePerCopy;
        var offerDialog = dialogTemplate.Template();
        offerDialog.Show("Office Art", tempCompany.name + " has offered to buy " + tempCopies.ToString("N0") + " copies of your painting \"" + tempPainting.paintingName + "\", for " + tempPricePerCopy.ToString("N0") + " each, to put up in their office. \n\n Will you sell? \n\n <b>Deal Value:</b> " + tempPrice.ToString("N0"), new DialogActions
        {
            {"Sell Copies", () => SellArtToCompanyYes(tempCompany, tempPainting, tempCopies, tempPricePerCopy)},
            {"Back Out", Dialog.Close},
        }
        , "Sell Copies", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
    }
    /// <summary>
    /// Pays the full deal and adds a third of it to reputation by integer division, so 4800 adds
    /// 1600. The painting stays in the player's list, since only copies are sold. Returning true
    /// lets the dialog close.
    /// </summary>
    bool SellArtToCompanyYes(JobsHandler.Company company, Painting painting, int copies, int pricePerCopy)
    {
        int dealMade = copies * pricePerCopy;
        player.artistReputation += dealMade / 3;
        player.bankBalance += dealMade;
        EventHandler.instance.GenericEvent("\nI sold " + copies.ToString("N0") + " copies of my painting \"" + painting.paintingName + "\" to " + company.name + ". The deal was worth " + dealMade.ToString("N0") + ".");
        return true;
    }
}
