/*
 * Collects a record's name, track count and production time from a UI form, and offers a random
 * title generator and a name check. OnEnable resets the form each time the panel is shown. Update
 * then copies the current inputs into the public holder fields every frame, while Validate and
 * RandomRecord are wired to UI events. RandomRecord picks one of five title patterns, fills it
 * from the private word arrays and rolls both spinners within their limits. Start separately
 * splits an optional text asset into the recordNames array, one entry per line.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class RecordCreator : MonoBehaviour
{
    public BandHandler bandH;

    //Holders
    public string recordName;
    /// <summary>
    /// Overwritten from the spinners by Update every frame, so these fields hold the form's state
    /// as of the last frame, not a confirmed choice.
    /// </summary>
    public int amountOfTracks;
    public int productionTime;

    //UI
    public InputField recordNameInput;
    /// <summary>
    /// Both spinners are reset to 1 on every enable and given random values between their Min and
    /// Max by RandomRecord.
    /// </summary>
    public Spinner amountOfTracksSpinner;
    public Spinner productionTimeSpinner;

    //The Textfile
    public TextAsset recordNamesText;
    /// <summary>
    /// Filled by Start when recordNamesText is set; otherwise it keeps whatever was assigned in the
    /// inspector.
    /// </summary>
    public string[] recordNames;

    //The Databanks
    private string[] names1 = new string[]       { "A Way", "A Day", "A Picture", "A Song", "Agent", "All", "Angel", "Apology", "Beauty", "Because", "Best", "Best Day", "Call", "Celebration", "Choice", "City", "Crossroad", "Dance", "Darling", "Date", "Day", "Daydreams", "Days", "Devil", "Devotion", "Door", "Dreaming", "Dreams", "End", "Era", "Fantasy", "Friends", "Gamble", "Gift", "Heart", "Hour", "Images", "Kind", "Legend", "Lessons", "Life", "Light", "Love", "Lover", "Magic", "Man", "Matter", "Melody", "Memories", "Middle", "Minute", "Moment", "Music", "My Kind", "Mystery", "Night", "Out", "Party", "Passion", "Pictures", "Power", "Prayer", "Reflections", "Respect", "Rhythm", "Season", "Seconds", "Shapes", "Sky", "Smiles", "Song", "Songs", "Soul", "Sound", "Speak", "Spring", "Stairway", "Story", "Stranger", "Strings", "Style", "Summer", "Surprise", "Sweet Child", "Talk", "Taste", "The Scent", "Things", "Think", "Thoughts", "Time", "Tired", "Top", "Trip", "Tune", "Whispers", "Wish", "Woman", "World", "Yearning" };

    /// <summary>
    /// The four empty entries make some "something of something" titles just the names1 word
    /// followed by a space, for example "Heart " instead of "Heart For Love".
    /// </summary>
    private string[] names2 = new string[]       { string.Empty, string.Empty, string.Empty, string.Empty, "For A Girl Like You", "For A Thrill", "For An Angel", "For Everything", "For Forever", "For Love", "For Me", "For Money", "For My Baby", "For My Darling", "For No One", "For Old Times", "For Once", "For Sale", "For The Man", "For The Memories", "For The Road", "For Tomorrow", "For Two", "For Us", "For You", "For You And I", "For Yourself", "Of A Bad Romance", "Of A Chance", "Of A Dream", "Of A Man", "Of A Stranger", "Of A Woman", "Of Anything", "Of Dance", "Of Daylight", "Of Days", "Of Diamonds", "Of Dreams", "Of Everything", "Of Fame", "Of Fire", "Of Fireworks", "Of Forever", "Of Freedom", "Of Hearts", "Of Heaven", "Of Home", "Of Ice", "Of Joy", "Of Lazy Days", "Of Lies", "Of Life", "Of Love", "Of Madness", "Of Magic", "Of Me", "Of Mercy", "Of Midnight", "Of Mine", "Of Mirrors", "Of More", "Of My Affection", "Of My Dreams", "Of My Heart", "Of My Life", "Of My Obsession", "Of My Party", "Of My Thoughts", "Of Never", "Of Nothing", "Of Nowhere", "Of Old", "Of Our Time", "Of People", "Of Power", "Of Right Now", "Of Secrets", "Of Somebody", "Of Something", "Of Stars", "Of Style", "Of The Ages", "Of The City", "Of The Evening", "Of The First Time", "Of The Future", "Of The Good Life", "Of The Morning", "Of The Night", "Of The World", "Of Time", "Of Tomorrow", "Of Us", "Of What", "Of Yesterday", "Of You", "Of Your Beauty", "Of Your Smile" };

    private string[] names3 = new string[]       { "Admiring", "Amused By", "Belong To", "Change", "Cling To", "Compete For", "Copy", "Dance With", "Don't Need", "Dream", "Dream Of", "Enjoy", "Finding", "Forget", "Forget About", "Forgot", "Get", "Getting", "Give", "Giving", "Having", "Imagine", "Joy Of", "Kiss", "Lose", "Love", "Loving", "Need", "Open", "Open Up To", "Out Of", "Reach For", "Reject", "Remember", "Rock", "Search For", "Sleep In", "Talk About", "Think About", "Tickle", "Troubles Of", "Wait For", "Walk With", "Warmth Of", "Whisper", "With", "Without" };

    /// <summary>
    /// "My" appears twice, so it is drawn with a 2 in 5 chance against 1 in 5 for each of the other
    /// pronouns.
    /// </summary>
    private string[] names3b = new string[]      { "My", "My", "His", "Her", "Your" };

    private string[] names4 = new string[]       { "Affection", "Arms", "Baby", "Bed", "Best Friend", "Dance", "Desire", "Door", "Dreams", "Echo", "Everything", "Eyes", "Fire", "Friends", "Heart", "Home", "Hometown", "Inner Fire", "Kiss", "Life", "Love", "Memory", "Mind", "Music", "Name", "Own", "Own Way", "Party", "Place", "Power", "Right", "Romance", "Shadow", "Smile", "Song", "Soul", "Strength", "Sugar", "Sunshine", "Tears", "Time", "Tomorrow", "Touch", "Troubles", "Voice", "Way", "World" };

    private string[] names5 = new string[]       { "Beautiful", "Best", "Birthday", "Brave", "Broken", "Crazy", "Dance", "Diamond", "Easy", "Fame", "Fantastic", "Female", "First", "Free", "Golden", "Good", "Goodbye", "Hard", "Home", "Last", "Lazy", "Light", "Love", "Magic", "Male", "Man", "Midnight", "More", "No", "Pretty", "Sleep", "Stop", "Super", "Sure", "Sweet", "Time", "Whatever", "Woman" };

    private string[] names6 = new string[]       { "Chance", "Chances", "Circus", "Crazy", "Dreams", "Feeling", "Fever", "Fireworks", "Forever", "Game", "Games", "Heart", "Kisses", "Life", "Machine", "Memories", "Mind", "Money", "Moves", "Obsession", "Power", "Promises", "Romance", "Rhythm", "Secrets", "Show", "Smile", "Song", "Story", "Tales", "Tomorrow", "Tonight" };

    /// <summary>
    /// The empty entries make the title start with a space, as in " Come Back"; the others add an
    /// address ending in a comma, as in "Baby, Come Back".
    /// </summary>
    private string[] names7 = new string[]       { string.Empty, string.Empty, "Baby,", "Honey,", "Sweetie,", "Babe,", "Darling,", "Dear Idiot," };

    private string[] names8 = new string[]       { "Come Back", "I Love You", "I'll Love You Forever", "Let's Party", "Let's Go", "Let's Start This Party", "Get Out", "Love Me", "Love Me Like I Love You", "I Need You", "I Need Your Love", "You're My World", "Let's Rock This World", "Let's Do This", "Come With Me", "I'm With You", "I Think I Like You", "I Wish You Were Mine", "Let's Be Free Tonight", "Tonight's The Night", "You're On My Mind", "I Can't Take My Eyes Off You", "I'm Falling For You", "You Broke My Heart", "You're Crazy", "We're Crazy", "We're Crazy In Love", "Smile With Me", "Imagine The Future", "Come On", "Come With Me", "Dance With Me", "Sing With Me", "Stand By Me", "I Want You", "Maybe Tomorrow", "Remember Yesterday?", "Remember The Times", "Do You Remember?", "Do You Like Me?", "I Love You So", "I Miss You", "Let's Be Lazy", "You're My Number One", "You're My One And Only", "Never Let Me Go", "I'll Never Let You Go", "I'll Be There For You", "Nobody Knows", "You're Amazing", "Hold Me", "Oh Baby", "You're Strange", "You're Stange And I Like It", "I Like You A Lot", "Pretty Baby", "Remember Me", "Do You Feel The Rhythm", "You're My Everything", "Let's Be Silly", "Set Me Free", "Smile For Me", "You And I Forever", "Remember Tomorrow", "So Do I", "Take My Breath Away", "Take A Chance With Me", "Thank You", "You're My World", "This Love Of Mine", "Time After Time", "Until I Met You", "I Waited For You", "Wait And See", "We'Ve Only Just Begun", "When You're Smiling", "When You're Gone", "You're Wild", "Let's Go Wild", "Without You", "Wouldn't It Be Nice", "We Got It", "You Make Me Feel So.." };

    private string[] names9 = new string[]       { string.Empty, string.Empty, string.Empty, string.Empty, "I think", "I Love", "She Loves", "He Loves", "He thinks", "She Thinks", "I know", "He knows", "She knows", "I hope", "He Hopes", "She Hopes", "I heard", "He heard", "She heard", "I said", "He said", "She said"};

    private string[] names10 = new string[]      { "I Like You", "I Am Crazy", "I Love You", "She Loves You", "She's Crazy", "He's Crazy", "He Likes You", "She Likes You", "He Loves You", "I Want You", "He Wants You", "She Wants You", "I Need You", "He Needs You", "She Needs You", "I'm In Love With You", "I Like To Party", "We Like To Party", "She Likes To Party", "He Likes To Party", "I Can Do This", "She Can Do This", "He Can Do This", "We Can Do This", "We're In Love", "I'll Love You Forever", "I'm Falling For You", "You're On My Mind", "She's On My Mind", "He's On My Mind", "You Miss Me", "You're My Everything", "I'm Madly In Love", "I'm A Troublemaker", "She's A Troublemaker", "He's A Troublemaker", "I Don't Care", "She Doesn't Care", "He Doesn't Care", "I'm Bad", "He's Bad", "She's Bad", "I Will Try", "He Will Try", "She Will Try", "I Love Somebody", "I Love It", "We Can't Stop", "I Won't Stop", "I Am Trouble", "You're Trouble", "She's Trouble", "He's Trouble", "They Can't Hold Us", "They Can't Hold Us Down", "We Know", "I Know", "She Knows", "He Knows" };

    void Start()
    {
        // Start runs once, after the first OnEnable, so the name list is loaded once per component
        // and not on every reopen.
        loadRecordNames();
    }

    void OnEnable()
    {
        // Runs each time the panel becomes active, so a reopened form starts with a blank name and
        // both spinners at 1 instead of showing the previous record's values.
        recordNameInput.text = string.Empty;
        amountOfTracksSpinner.Value = 1;
        productionTimeSpinner.Value = 1;
    }
    #region Functions
    void loadRecordNames()
    {
        // When no text asset is assigned, the split is skipped and recordNames stays as it was;
        // otherwise the whole array is replaced with one entry per line.
        if (recordNamesText != null)
            recordNames = recordNamesText.text.Split('\n');

        System.Array.Resize(ref recordNames, recordNames.Length);
    }

    /// <summary>
    /// Reads the inputs by polling each frame instead of through change events, so the holder
    /// fields lag the UI by at most one frame.
    /// </summary>
    void Update()
    {
        //collecting data
        recordName = recordNameInput.text;
        amountOfTracks = amountOfTracksSpinner.Value;
        productionTime = productionTimeSpinner.Value;
    }
    //this is called from Unity UI
    public bool Validate()
    {
        //checking if the name is empty
        bool checkname = recordNameInput.text.Trim().Length > 0;

        // Trim makes a name made only of spaces count as empty, so "   " fails just like "".
        if (!checkname)
        {
            // Moves focus back to the name field so the player can type a name right away.
            recordNameInput.Select();
        }

        // The caller gets false to block the action; nothing else in the form changes here.
        return checkname;
    }
    //this is called by Unity events
    public void RandomRecord()
    {
        string randomString = string.Empty;

        // Integer Random.Range excludes its upper bound, so rand is 0 to 8. The values 0-1, 2-3,
        // 4-5 and 6-7 each select one pattern with a 2/9 chance, and only 8 reaches the last
        // pattern, at 1/9.
        int rand = UnityEngine.Random.Range(0, 9);

        if (rand < 2)		// something of something
        {
            // Each index uses its array's Length as the exclusive bound, so it always falls inside
            // that array.
            int index1 = UnityEngine.Random.Range(0, names1.Length);
            int index2 = UnityEngine.Random.Range(0, names2.Length);

            randomString = names1[index1] + " " + names2[index2];
        }
        else if (rand < 4)		// something your something
        {
            int index1 = UnityEngine.Random.Range(0, names3.Length);
            int index2 = UnityEngine.Random.Range(0, names3b.Length);
            int index3 = UnityEngine.Random.Range(0, names4.Length);

            // For example, "Dream Of", "My" and "Heart" join into "Dream Of My Heart".
            randomString = names3[index1] + " " + names3b[index2] + " " + names4[index3];
        }
        else if (rand < 6)		// something something
        {
            int index1 = UnityEngine.Random.Range(0, names5.Length);
            int index2 = UnityEngine.Random.Range(0, names6.Length);

            // Two words with one space between them, for example "Golden" and "Fever" give "Golden
            // Fever".
            randomString = names5[index1] + " " + names6[index2];
        }
        else if (rand < 8)		// baby, something
        {
            int index1 = UnityEngine.Random.Range(0, names7.Length);
            int index2 = UnityEngine.Random.Range(0, names8.Length);

            randomString = names7[index1] + " " + names8[index2];
        }
        else		// I something
        {
            int index1 = UnityEngine.Random.Range(0, names9.Length);
            int index2 = UnityEngine.Random.Range(0, names10.Length);

            randomString = names9[index1] + " " + names10[index2];
        }

        // Writing to the input field is enough, because Update copies the new text into recordName
        // on the next frame.
        recordNameInput.text = randomString;
        // With integer bounds Random.Range never returns Max itself: for Min 1 and Max 10 the
        // value is 1 to 9. The same applies to the production time spinner below.
        amountOfTracksSpinner.Value = UnityEngine.Random.Range(amountOfTracksSpinner.Min, amountOfTracksSpinner.Max);
        productionTimeSpinner.Value = UnityEngine.Random.Range(productionTimeSpinner.Min, productionTimeSpinner.Max);
    }
    #endregion
}
