/*
 * Backs the painting form: a name field, subject and art style dropdowns and a years spinner.
 * OnEnable resets the form and rebuilds the style options from the artist handler, Update copies
 * the widgets into the public fields every frame, Validate checks the form and focuses the first
 * empty input, and RandomPainting fills every input with random picks, building the title from
 * four word arrays. Subject and style are read from the dropdowns' caption text rather than their
 * selected index, which is what lets OnEnable blank the style and RandomPainting set picks
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class PaintingCreator : MonoBehaviour {
    /// <summary>
    /// Supplies the art style names that OnEnable turns into dropdown options.
    /// </summary>
    public ArtistHandler artistH;
    /// <summary>
    /// These four fields mirror the form and are rewritten by Update each frame while the component
    /// is enabled, so a value set on them directly lasts at most one frame.
    /// </summary>
    public string paintingName;
    public string subject;
    public string artStyle;
    public int yearsToSpendPainting;
    public InputField paintingNameInput;
    public Dropdown subjectDropdown;
    public Dropdown artStyleDropdown;
    /// <summary>
    /// Holds the number of years, reset to 1 on each opening and randomised by RandomPainting.
    /// </summary>
    public Spinner yearsToSpendPaintingSpinner;

    void OnEnable() {
        // Clears any name left from the previous time the form was open.
        paintingNameInput.text = string.Empty;
        // RefreshShownValue sets the caption back to the option at the dropdown's current value,
        // undoing a caption written straight in by RandomPainting.
        subjectDropdown.RefreshShownValue();

        // Clearing first keeps reopening the form from adding the styles a second time; the
        // options follow the order of artistH.artStyles.
        artStyleDropdown.options.Clear();
        for(int i = 0; i < artistH.artStyles.Length; i++) {
            // Each option's text is the raw style name, so that name is what appears in the
            // caption and ends up in artStyle.
            artStyleDropdown.options.Add(new Dropdown.OptionData() { text = artistH.artStyles[i] });
        }
        // Redraws the caption from the freshly built options at the dropdown's current index.
        artStyleDropdown.RefreshShownValue();
        // The caption is blanked after the refresh, so no style counts as chosen until the user
        // picks one; Validate then treats the empty caption as missing.
        artStyleDropdown.captionText.text = string.Empty;
        
        // Each opening starts at one year spent painting.
        yearsToSpendPaintingSpinner.Value = 1;
    }
    
    /// <summary>
    /// Reads straight from the widgets, so the fields always hold what the form showed on the last
    /// enabled frame, including captions set by RandomPainting.
    /// </summary>
    void Update() {
        paintingName = paintingNameInput.text;
        subject = subjectDropdown.captionText.text;
        artStyle = artStyleDropdown.captionText.text;
        yearsToSpendPainting = yearsToSpendPaintingSpinner.Value;
    }

    public bool Validate() {
        // Trim makes a name of only spaces count as empty; the same test applies to both captions.
        bool hasPaintingName = paintingNameInput.text.Trim().Length > 0;
        bool hasSubject = subjectDropdown.captionText.text.Trim().Length > 0;
        bool hasArtStyle = artStyleDropdown.captionText.text.Trim().Length > 0;

        // Only the first missing field gets focus, checked in the order name, subject, style; with
        // the name filled and the subject caption empty, the subject dropdown is selected even if
        // the style is empty too.
        if (!hasPaintingName) {
            paintingNameInput.Select();
        }
        else if (!hasSubject) {
            subjectDropdown.Select();
        }
        else if (!hasArtStyle) {
            artStyleDropdown.Select();
        }

        // True only when all three have text; the years value is not checked here.
        return hasPaintingName && hasSubject && hasArtStyle;
    }

    /// <summary>
    /// Adjectives that open the "adjective noun" title form.
    /// </summary>
    string[] names1 = { "Abandoned", "Abstract", "Active", "Amusing", "Anchored", "Ancient", "Arctic", "Aspiring", "Attractive", "Auspicious", "Awoken", "Belated", "Bewildered", "Bewitched", "Bizarre", "Blank", "Bountiful", "Bright", "Brilliant", "Broken", "Calamitous", "Capricious", "Carefree", "Celebrated", "Changing", "Composed", "Conscious", "Contemplating", "Courteous", "Creative", "Crowded", "Crushing", "Dapper", "Defiant", "Delicate", "Delightful", "Diligent", "Disguised", "Distorted", "Divine", "Dramatic", "Dynamic", "Ecstatic", "Elated", "Electric", "Elementary", "Eminent", "Enchanted", "Enchanting", "Enlightened", "Equable", "Esteemed", "Ethereal", "Euphoric", "Evanescent", "Everlasting", "Exalted", "Exasperated", "Exclusive", "Exhilarated", "Exuberant", "Exultant", "False", "Familiar", "Fanatical", "Fickle", "Fluttering", "Forsaken", "Fragile", "Frightening", "Frivolous", "Future", "Generous", "Glorious", "Gracious", "Gregarious", "Grieving", "Grim", "Grounded", "Guilty", "Guiltless", "Hallowed", "Holistic", "Hollow", "Honorable", "Hypnotic", "Illustrious", "Imminent", "Impure", "Infernal", "Infinite", "Internal", "Invincible", "Invisible", "Jealous", "Juvenile", "Lamentable", "Living", "Lone", "Lonely", "Macabre", "Majestic", "Malicious", "Marked", "Merciful", "Monstrous", "Muddled", "Nonchalant", "Nonsensical", "Nostalgic", "Noxious", "Obedient", "Oblivious", "Obsequious", "Omniscient", "Onerous", "Outrageous", "Overdue", "Paltry", "Peaceful", "Perfect", "Perpetual", "Picayune", "Playful", "Pointless", "Pristine", "Psychedelic", "Punctual", "Putrid", "Quiet", "Redundant", "Repulsive", "Rightful", "Ruthless", "Scandalous", "Scintillating", "Serene", "Shallow", "Shameless", "Silent", "Sniveling", "Spectacular", "Spirited", "Spiritual", "Spurious", "Stained", "Striking", "Stunning", "Tainted", "Tasteless", "Tawdry", "Temporary", "Tender", "Thundering", "Tranquil", "Trivial", "Troubled", "Trusting", "Turbulent", "Uncovered", "Undesirable", "Unfortunate", "Unwelcome", "Unwritten", "Utopian", "Veiled", "Vicious", "Voiceless", "Volatile", "Wandering", "Warped", "Wicked", "Wilted", "Worthless", "Wretched" };
    /// <summary>
    /// Nouns used alone or after a names1 adjective.
    /// </summary>
    string[] names2 = { "Accident", "Action", "Adventure", "Aftermath", "Afternoon", "Afterthought", "Ambition", "Anger", "Animal", "Answer", "Anxiety", "Apartment", "Appearance", "Appointment", "Approval", "Arrival", "Assistant", "Audience", "Autumn", "Balance", "Basis", "Battle", "Beach", "Beast", "Beauty", "Beggar", "Belief", "Blame", "Blood", "Body", "Border", "Bother", "Boy", "Boyfriend", "Brain", "Breath", "Brother", "Bubble", "Business", "Candle", "Canvas", "Catch", "Celebration", "Cemetery", "Chain", "Chains", "Challenge", "Champion", "Change", "Chaos", "Charity", "Child", "Childhood", "City", "Clarity", "Clerk", "Client", "Climate", "Clock", "Clocks", "Cloud", "Clouds", "Coast", "Cobweb", "Collar", "Command", "Compassion", "Confidence", "Consequence", "Consequences", "Contentment", "Contract", "Conversation", "Country", "Couple", "Courage", "Cover", "Crash", "Creator", "Creature", "Crime", "Crown", "Curiosity", "Curtain", "Daughter", "Death", "Deceit", "Decision", "Defeat", "Delight", "Demand", "Democracy", "Depression", "Desire", "Despair", "Destruction", "Development", "Dictator", "Dictatorship", "Dimension", "Direction", "Discovery", "Display", "Disturbance", "Divide", "Division", "Doll", "Doubt", "Drama", "Dream", "Dreams", "Drive", "Dust", "Duty", "Earth", "Edge", "Election", "Emergency", "End", "Enhancement", "Entrance", "Entry", "Environment", "Eternity", "Excuse", "Expansion", "Expression", "Extreme", "Extremes", "Faith", "Fall", "Family", "Fate", "Father", "Feast", "Feeling", "Fight", "Figure", "Flame", "Flight", "Flock", "Flower", "Fluke", "Fortune", "Freedom", "Friction", "Friend", "Friends", "Friendship", "Front", "Future", "Garden", "Gift", "Girl", "Girlfriend", "Goal", "Grace", "Guidance", "Guide", "Harmony", "Hatred", "Honesty", "Honor", "Humor", "Idea", "Ideal", "Imagination", "Impact", "Incident", "Independence", "Infatuation", "Influence", "Insanity", "Instrument", "Integrity", "Invention", "Invitation", "Jewel", "Judgment", "Justice", "King", "Knowledge", "Leader", "Leadership", "Lesson", "Lessons", "Liberty", "Love", "Loyalty", "Luck", "Luxury", "Magic", "Mask", "Master", "Mercy", "Message", "Might", "Miracle", "Mirror", "Misery", "Mistake", "Mistress", "Moment", "Morning", "Mother", "Motion", "Movement", "Nerve", "Network", "Night", "Nobody", "Oath", "Obligation", "Omen", "Opinion", "Option", "Parent", "Parents", "Passage", "Perception", "Permission", "Perseverance", "Perspective", "Pollution", "Possession", "Possessions", "Potential", "Practice", "Preparation", "Pressure", "Price", "Pride", "Priority", "Problem", "Problems", "Process", "Profile", "Protest", "Punishment", "Queen", "Question", "Questions", "Reaction", "Reality", "Reception", "Recognition", "Redemption", "Reflection", "Refusal", "Release", "Relief", "Request", "Requiem", "Revolution", "Riddle", "Riddles", "Romance", "Sanity", "Satisfaction", "Secret", "Security", "Sentence", "Servant", "Service", "Shadow", "Shadows", "Shame", "Shelter", "Sign", "Signal", "Singer", "Sister", "Slave", "Slavery", "Smile", "Smoke", "Solution", "Son", "Song", "Sorrow", "Spoils", "Spring", "Storm", "Stranger", "Strength", "Stress", "Stretch", "Struggle", "Submission", "Success", "Summer", "Support", "Surprise", "Suspect", "Switch", "Sympathy", "Temper", "Tension", "Territory", "Thrill", "Throne", "Tolerance", "Tradition", "Traditions", "Treatment", "Union", "Vacation", "Variety", "Vessel", "Visitor", "Voyage", "Web", "Weekend", "Weight", "Wild", "Wilderness", "Winter", "Wisdom", "Wonder", "Wound", "Wounds" };
    /// <summary>
    /// Nouns that start the "X of Y" title form.
    /// </summary>
    string[] names3 = { "Accidents", "Action", "Adventure", "Aftermath", "Afternoon", "Afterthoughts", "Ambitions", "Anger", "Animals", "Answers", "Anxiety", "Approval", "Arrival", "Assistants", "Audience", "Autumn", "Balance", "Basis", "Battles", "Beach", "Beasts", "Beauty", "Belief", "Blood", "Bodies", "Borders", "Breath", "Brothers", "Business", "Candles", "Canvas", "Celebrations", "Cemetery", "Chain", "Chains", "Challenges", "Champions", "Change", "Chaos", "Charity", "Child", "Childhood", "City", "Cities", "Clarity", "Clouds", "Collar", "Command", "Compassion", "Confidence", "Consequence", "Consequences", "Contentment", "Contracts", "Conversation", "Conversations", "Country", "Courage", "Cover", "Crash", "Creator", "Creature", "Creatures", "Crime", "Crown", "Curiosity", "Curtain", "Curtains", "Daughter", "Death", "Deceit", "Decision", "Decisions", "Defeat", "Delight", "Delights", "Demand", "Demands", "Democracy", "Depression", "Depressions", "Desire", "Desires", "Despair", "Destruction", "Development", "Dictator", "Dictatorship", "Dimension", "Dimensions", "Direction", "Directions", "Discovery", "Display", "Disturbance", "Divide", "Division", "Divisions", "Doll", "Doubt", "Drama", "Dream", "Dreams", "Dust", "Duty", "Edge", "Emergency", "End", "Enhancement", "Eternity", "Excuse", "Expansion", "Expression", "Extremes", "Faith", "Fall", "Family", "Fate", "Father", "Feast", "Feeling", "Fights", "Figures", "Flames", "Flights", "Flock", "Flowers", "Fortunes", "Freedom", "Friend", "Friends", "Front", "Fronts", "Future", "Futures", "Garden", "Gardens", "Gift", "Gifts", "Goal", "Goals", "Grace", "Guidance", "Guide", "Harmony", "Hatred", "Honesty", "Honor", "Humor", "Idea", "Ideas", "Ideal", "Ideals", "Imagination", "Impact", "Incident", "Independence", "Infatuation", "Influence", "Insanity", "Instrument", "Instruments", "Integrity", "Invention", "Inventions", "Invitation", "Jewel", "Jewels", "Judgment", "Justice", "King", "Kings", "Knowledge", "Leader", "Leaders", "Leadership", "Lesson", "Lessons", "Liberty", "Love", "Loyalty", "Luck", "Luxury", "Mask", "Masks", "Master", "Masters", "Mercy", "Message", "Messages", "Might", "Miracle", "Miracles", "Mirror", "Mirrors", "Misery", "Miseries", "Mistake", "Mistakes", "Mistress", "Moment", "Moments", "Morning", "Mother", "Motion", "Motions", "Movement", "Network", "Night", "Obligation", "Omen", "Passage", "Perception", "Permission", "Perseverance", "Perspective", "Pollution", "Possession", "Possessions", "Potential", "Pressure", "Price", "Pride", "Priority", "Problem", "Problems", "Process", "Profile", "Profiles", "Protest", "Protests", "Punishment", "Queen", "Queens", "Question", "Questions", "Reality", "Recognition", "Redemption", "Reflection", "Refusal", "Release", "Relief", "Request", "Requiem", "Revolution", "Satisfaction", "Secret", "Secrets", "Servant", "Service", "Shadow", "Shadows", "Shame", "Shelter", "Sign", "Signs", "Signal", "Signals", "Slave", "Slavery", "Smile", "Smoke", "Son", "Song", "Sorrow", "Spoils", "Spring", "Storm", "Stranger", "Strangers", "Strength", "Struggle", "Submission", "Summer", "Support", "Surprise", "Suspect", "Switch", "Sympathy", "Temper", "Tension", "Territory", "Thrill", "Thrills", "Throne", "Tolerance", "Tradition", "Traditions", "Treatment", "Union", "Vessel", "Voyage", "Web", "Weight", "Wilderness", "Winter", "Wisdom", "Wonder", "Wound", "Wounds" };
    /// <summary>
    /// Abstract nouns that end the "X of Y" title form.
    /// </summary>
    string[] names4 = { "Abuse", "Adventure", "Amazement", "Ambition", "Amusement", "Anger", "Anxiety", "Attraction", "Authority", "Balance", "Battle", "Beauty", "Belief", "Birth", "Blood", "Bravery", "Brilliance", "Brutality", "Celebration", "Change", "Chaos", "Charity", "Chemistry", "Childhood", "Choice", "Clarity", "Confusion", "Courage", "Creation", "Crime", "Culture", "Curiosity", "Darkness", "Death", "Deceit", "Dedication", "Delight", "Design", "Desire", "Despair", "Disaster", "Discovery", "Dreams", "Earth", "Education", "Emotion", "Empathy", "Employment", "Eternity", "Evil", "Existence", "Faith", "Fate", "Finance", "Fire", "Flame", "Forever", "Fortune", "Fragility", "Frailty", "Freedom", "Generosity", "Grace", "Harmony", "Honesty", "Horror", "Ice", "Imagination", "Independence", "Infatuation", "Insanity", "Invention", "Jealousy", "Justice", "Language", "Laughter", "Liberty", "Life", "Love", "Luck", "Misery", "Mystery", "Nobody", "Opportunity", "Panic", "Parenthood", "Passion", "Patience", "Patriotism", "Perseverance", "Perspective", "Philosophy", "Pleasure", "Poverty", "Pride", "Prison", "Psychology", "Purpose", "Reality", "Redemption", "Reflection", "Religion", "Rhythm", "Romance", "Self-Control", "Sensitivity", "Service", "Significance", "Solitude", "Spirits", "Storms", "Struggle", "Surprise", "Sympathy", "Technology", "Time", "Tomorrow", "Uncertainty", "War", "Weakness", "Wonder" };

    public void RandomPainting() {
        // Every branch below assigns the title, so the empty start is never shown.
        string title = string.Empty;

        // Random.Range with ints excludes the upper bound, so titleShape runs 0 to 9: 0–2 (three
        // in ten) give a single noun, 3–5 (three in ten) an adjective and noun, 6–9 (four in ten)
        // "names3 of names4", e.g. 7 might give "Shadows of Time".
        int titleShape = Random.Range(0, 10);
        
        if(titleShape < 6) {
            // The noun is drawn before the branch because both short forms end with a names2 word.
            int secondRandomElement = Random.Range(0, names2.Length);
            // e.g. titleShape 1 gives a bare noun such as "Harmony", while 4 gives a pair such as
            // "Silent Harmony".
            if(titleShape < 3) {
                title = names2[secondRandomElement];
            }
            else {
                int firstRandomElement = Random.Range(0, names1.Length);
                title = names1[firstRandomElement] + " " + names2[secondRandomElement];
            }
        }
        else {
            int thirdRandomElement = Random.Range(0, names3.Length);
            int fourthRandomElement = Random.Range(0, names4.Length);

            title = names3[thirdRandomElement] + " of " + names4[fourthRandomElement];
        }

        // Written into the input field; Update copies it into paintingName on the next frame.
        paintingNameInput.text = title;
        // Sets the caption, not the dropdown's value, so Update and Validate see the random
        // subject even though the selected index is unchanged; the drawn index runs 0 to Count −
        // 1.
        subjectDropdown.captionText.text = subjectDropdown.options[Random.Range(0, subjectDropdown.options.Count)].text;
        // Drawn from the options OnEnable built, this also refills the style caption that OnEnable
        // blanked, so Validate's style check passes afterwards.
        artStyleDropdown.captionText.text = artStyleDropdown.options[Random.Range(0, artStyleDropdown.options.Count)].text;
        // Picks the painting length between the spinner's Min and Max bounds.
        yearsToSpendPaintingSpinner.Value = Random.Range(yearsToSpendPaintingSpinner.Min, yearsToSpendPaintingSpinner.Max);

    }
}
