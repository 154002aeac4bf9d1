/*
 * Runs a music-career simulation over the bands and records stored in player.bands. Bands and
 * records are created through cloned UIWidgets dialogs, whose buttons call back into validation
 * and creation methods here. MusicCareerLoopThrough is the periodic step: it resets the record and
 * tour allowances, releases records whose release age has come, and may roll one of three
 * accept-or-decline offers. Releasing a record draws sales from random brackets keyed on fan
 * count, may certify and chart it, and feeds sales back into money, fans and followers. That fan
 * growth lifts the bracket used by later releases and tours. Touring, disbanding, reforming and
 * details all act on the band chosen in the dashboard dropdown, whose value is used as an index
 * into player.bands.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;

public class BandHandler : MonoBehaviour
{
    public You player;

    /// <summary>
    /// The dialog fields are templates: each method calls Template() on one and shows the returned
    /// clone.
    /// </summary>
    public UIWidgets.Dialog BandCreator;
    public Button createBand;

    public UIWidgets.Dialog RecordCreator_;

    public UIWidgets.Dialog CompilationAppearance;
    public UIWidgets.Dialog FestivalAppearance;
    public UIWidgets.Dialog SongWritingAppearance;

    public MusicDashboardController MDC;

    /// <summary>
    /// Record cap per loop step. CreateRecordButton opens the dialog only while
    /// currentRecordsPerYear is below this, CreateRecord increments the counter, and
    /// MusicCareerLoopThrough resets it. With 2, a third press before the next loop step shows the
    /// studio-time alert instead.
    /// </summary>
    int maxRecordsPerYear = 2;
    int currentRecordsPerYear;

    /// <summary>
    /// Set the first time any record charts at number 1, so fame and its reason are added once per
    /// BandHandler, however many number-one records follow.
    /// </summary>
    bool numberOneSongFame = false;

    public Person tempSongwriter;

    [System.Serializable]
    public class Artist
    {
        public string artistName;
        public string genre;
        public int members;
        public int amountOfFans;
        public int timesToured;
        public List<Record> records = new List<Record>();
        public bool canTour;
        public bool active;
    }

    [System.Serializable]
    public class Record
    {
        public string recordName;
        public int productionTime;
        public int albumReleaseDate;
        public int amountOfTracks;
        public string recordType;
        public int numberOfRecordsSold;
        public string certification;
        public int chartPosition;
    }

    public TextAsset genresText;
    /// <summary>
    /// Genre names, one per line of genresText. BandCreator fills its dropdown from this array.
    /// </summary>
    public string[] genres;

    public TextAsset festivalNames1;
    public TextAsset festivalNames2;

    string[] festivalText1;
    string[] festivalText2;

    /// <summary>
    /// Months toured since the last loop step. It is a single counter shared by all bands, so a
    /// tour by one band uses up the months for the others.
    /// </summary>
    int monthsToured = 0;

    private EventHandler events;

    void Start()
    {
        LoadGenres();
        // GeneralAlert calls use this reference, found by the GameObject name "EventSystem", while
        // GenericEvent calls use EventHandler.instance. Methods that show an alert therefore need
        // Start to have run first.
        events = GameObject.Find("EventSystem").GetComponent<EventHandler>();
    }

    public void LoadGenres()
    {
        // Without a genresText asset, genres keeps the array assigned in the inspector.
        if (genresText != null)
        {
            genres = genresText.text.Split('\n');
        }

        Array.Resize(ref genres, genres.Length);
    }

    public string GetFestivalName()
    {
        // Both name lists are split again on every call. The result joins one random line from
        // each list with a space.
        if (festivalNames1 != null)
        {
            festivalText1 = festivalNames1.text.Split('\n');
        }

        if (festivalNames2 != null)
        {
            festivalText2 = festivalNames2.text.Split('\n');
        }

        return festivalText1[UnityEngine.Random.Range(0, festivalText1.Length)] + " " + festivalText2[UnityEngine.Random.Range(0, festivalText2.Length)];
    }

    public void CreateArtistButton()
    {
        createAnArtist();
    }

    public void CreateRecordButton()
    {
        if (currentRecordsPerYear < maxRecordsPerYear)
        {
            createARecord();
        }
        else
        {
            events.GeneralAlert("Studio Time", "There is no more studio time available.");
        }
    }

    /// <summary>
    /// Called once per simulation step. It resets the allowances first, so tours and a new record
    /// are available again before any release or offer happens.
    /// </summary>
    public void MusicCareerLoopThrough()
    {
        monthsToured = 0;
        MDC.GoOnTour.interactable = true;

        currentRecordsPerYear = 0;

        if (player.alive)
        {
            for (int a = 0; a < player.bands.Count; a++)
            {
                player.bands[a].canTour = true;

                for (int b = 0; b < player.bands[a].records.Count; b++)
                {
                    // A record is released only on the step where player.age equals its
                    // albumReleaseDate exactly.
                    if (player.bands[a].records[b].albumReleaseDate == player.age)
                    {
                        ReleaseAlbum(player.bands[a], player.bands[a].records[b]);
                    }
                }
            }
        }

        // Int Range excludes its upper bound, so this gives 0 to 14. Each of the three offers
        // below has a 1 in 15 chance per step, and at most one can fire.
        int randCareerEvent = UnityEngine.Random.Range(0, 15);

        if (randCareerEvent == 1)
        {
            // A random band is picked, active or not, and its records' sales are summed; a total
            // of 200,000 or more earns a compilation offer.
            Artist targetArtist = player.bands[UnityEngine.Random.Range(0, player.bands.Count)];
            int totalBandSales = 0;

            for (int i = 0; i < targetArtist.records.Count; i++)
            {
                totalBandSales = totalBandSales + targetArtist.records[i].numberOfRecordsSold;
            }

            if (totalBandSales >= 200000)
            {
                CompilationAppearanceEvent(targetArtist);
            }
        }

        if (randCareerEvent == 2)
        {
            Artist targetArtist = player.bands[UnityEngine.Random.Range(0, player.bands.Count)];
            // A festival needs at least 40,000 fans and the player not being a prisoner.
            if (targetArtist.amountOfFans >= 40000 && !player.prisoner)
            {
                FestivalAppearanceEvent(targetArtist);
            }
        }

        if (randCareerEvent == 3)
        {
            Artist targetArtist = player.bands[UnityEngine.Random.Range(0, player.bands.Count)];
            int totalBandSales = 0;

            for (int i = 0; i < targetArtist.records.Count; i++)
            {
                totalBandSales = totalBandSales + targetArtist.records[i].numberOfRecordsSold;
            }

            // The songwriting offer needs 2,000,000 total sales from the drawn band, but its
            // payout does not depend on that band.
            if (totalBandSales >= 2000000)
            {
                SongWritingEvent();
            }
        }
    }

    bool createAnArtist()
    {
        // The Create lambda runs at click time. It therefore reads the BandCreator fields on the
        // cloned dialog as that component's Update last copied them from the inputs.
        UIWidgets.Dialog createBandD = BandCreator.Template();
        createBandD.Show(
            null, null,
            new UIWidgets.DialogActions() {
            { "Create", () => ValidateArtistName(createBandD.GetComponent<BandCreator>(), createBandD.GetComponent<BandCreator>().artistName, createBandD.GetComponent<BandCreator>().genre, createBandD.GetComponent<BandCreator>().amountOfMembers) },
            { "Back Out", UIWidgets.Dialog.Close},
            },
            "Create",
            null,
            null,
            true,
            null,
            new Color(0, 0, 0, 0.8f)
        );

        return true;
    }

    /// <summary>
    /// Dialog actions return bool. When Validate fails, no band is made and false is returned, with
    /// focus already moved to the empty field.
    /// </summary>
    bool ValidateArtistName(BandCreator bandCreator, string name, string genre, int members)
    {
        if (!bandCreator.Validate())
        {
            return false;
        }

        CreateArtist(name, genre, members);
        return true;
    }

    /// <summary>
    /// Starting fans are musical times 10. For example, musical 35 gives 350 fans, which puts the
    /// band in the pub bracket of GetVenue and the 100 to 499 bracket of GetRecordSales.
    /// </summary>
    bool CreateArtist(string name, string genre, int members)
    {
        Artist artist = new Artist();
        artist.artistName = name;
        artist.genre = genre;
        artist.members = members;
        artist.amountOfFans = player.musical * 10;
        artist.timesToured = 0;
        artist.active = true;

        player.bands.Add(artist);

        EventHandler.instance.GenericEvent("\nI created " + artist.artistName + ", it's " + artist.genre.ToLower() + " oriented.", false);

        // The dashboard is refreshed after the add so its band dropdown includes the new band at
        // the end of the list.
        MDC.RefreshBands();

        return true;
    }

    bool createARecord()
    {
        UIWidgets.Dialog createRecordD = RecordCreator_.Template();
        createRecordD.Show(
            null, null,
            new UIWidgets.DialogActions() {
            { "Drop Fire", () => ValidateRecordName(createRecordD.GetComponent<RecordCreator>(), createRecordD.GetComponent<RecordCreator>().recordName, createRecordD.GetComponent<RecordCreator>().amountOfTracks, createRecordD.GetComponent<RecordCreator>().productionTime) },
            { "Back Out", UIWidgets.Dialog.Close},
            },
            "Drop Fire",
            null,
            null,
            true,
            null,
            new Color(0, 0, 0, 0.8f)
        );

        return true;
    }

    bool ValidateRecordName(RecordCreator recordCreator, string name, int tracks, int productTime)
    {
        if (!recordCreator.Validate())
        {
            return false;
        }

        CreateRecord(name, tracks, productTime);
        return true;
    }

    bool CreateRecord(string name, int tracks, int productTime)
    {
        // The counter rises only for records that passed validation, so a cancelled or failed
        // dialog does not use up studio time.
        currentRecordsPerYear++;

        Record record = new Record();
        record.recordName = name;

        record.amountOfTracks = tracks;
        record.productionTime = productTime;
        // Release age equals current age plus production time. For example, age 24 with production
        // time 2 is released on the loop step when age is 26.
        record.albumReleaseDate = player.age + productTime;

        record.recordType = GetRecordType(tracks);

        // The dashboard dropdown's value is used directly as a list index, so its options must
        // stay in the same order as player.bands.
        Artist selectedArtist = player.bands[MDC.yourSelectedArtist.value];

        selectedArtist.records.Add(record);

        return true;
    }

    /// <summary>
    /// A count of 1 is a single. Counts of 2 to 4 are an EP, because the EP test runs first and so
    /// takes 4. Counts of 5 or more are an album, and zero or negative counts give an empty string.
    /// </summary>
    string GetRecordType(int amountOfTracks)
    {
        string recordType = string.Empty;

        if (amountOfTracks == 1)
        {
            recordType = "single";
        }
        else if (amountOfTracks > 1 && amountOfTracks <= 4)
        {
            recordType = "EP";
        }
        else if (amountOfTracks >= 4)
        {
            recordType = "album";
        }

        return recordType;
    }

    public void ReleaseAlbum(Artist artist, Record record)
    {
        int rand = UnityEngine.Random.Range(0, 100);

        // Record and Artist are classes, so modRecord and modArtist point at the caller's objects.
        // The sales, certification, chart and fan changes below therefore land in player.bands.
        Record modRecord = record;
        Artist modArtist = artist;

        // Names ending in s take a bare apostrophe, as in "Wolves' new EP"; others take 's.
        if (artist.artistName.Trim().EndsWith("s"))
        {
            EventHandler.instance.GenericEvent("\n" + artist.artistName + "' new " + modRecord.recordType + " has been released.", false);
        }
        else
        {
            EventHandler.instance.GenericEvent("\n" + artist.artistName + "'s new " + modRecord.recordType + " has been released.", false);
        }

        // rand is 0 to 99, so this hit path is tried 21 times in 100. It also needs musical to be
        // at least a second 0 to 99 roll.
        if (rand <= 20)
        {
            if (player.musical >= UnityEngine.Random.Range(0, 100))
            {
                // This counts the band's records already certified. The three graded messages
                // appear only while the band has no certified record.
                int certTest = 0;

                for (int i = 0; i < artist.records.Count; i++)
                {
                    if (artist.records[i].certification != null)
                    {
                        certTest++;
                    }
                }

                if (certTest == 0)
                {
                    // The message is chosen by the hit-doubled sales: 5,000 or fewer, 30,000 or
                    // more, or anything between.
                    modRecord.numberOfRecordsSold = GetRecordSales(artist.amountOfFans, true);

                    if (modRecord.numberOfRecordsSold <= 5000)
                    {
                        EventHandler.instance.GenericEvent("\n" + modRecord.recordName + " was an underground hit! It sold " + modRecord.numberOfRecordsSold.ToString("N0") + " copies.", false);
                    }
                    else if (modRecord.numberOfRecordsSold >= 30000)
                    {
                        EventHandler.instance.GenericEvent("\n" + modRecord.recordName + " was a mainstream breakthrough! It sold " + modRecord.numberOfRecordsSold.ToString("N0") + " copies.", false);
                    }
                    else
                    {
                        EventHandler.instance.GenericEvent("\n" + modRecord.recordName + " has drawn people's attention! It sold " + modRecord.numberOfRecordsSold.ToString("N0") + " copies.", false);
                    }
                }
                else
                {
                    modRecord.numberOfRecordsSold = GetRecordSales(artist.amountOfFans, true);
                    EventHandler.instance.GenericEvent("\n" + modRecord.recordName + " was a hit! It sold " + modRecord.numberOfRecordsSold.ToString("N0") + " copies.", false);
                }
            }
            else
            {
                modRecord.numberOfRecordsSold = GetRecordSales(artist.amountOfFans, false);
                EventHandler.instance.GenericEvent("\n" + modRecord.recordName + " sold " + modRecord.numberOfRecordsSold.ToString("N0") + " copies.", false);
            }
        }
        else
        {
            modRecord.numberOfRecordsSold = GetRecordSales(artist.amountOfFans, false);
            EventHandler.instance.GenericEvent("\n" + modRecord.recordName + " sold " + modRecord.numberOfRecordsSold.ToString("N0") + " copies.", false);
        }

        // Certification starts above 300,000. Computing the certificate a second time for the
        // chart gives the same value as the stored one, since sales have not changed.
        if (modRecord.numberOfRecordsSold > 300000)
        {
            modRecord.certification = GetCertificate(modRecord.numberOfRecordsSold);
            EventHandler.instance.GenericEvent("\n" + modRecord.recordName + " has been certified " + modRecord.certification.ToLower() + ".", false);

            modRecord.chartPosition = GetChartPosition(GetCertificate(modRecord.numberOfRecordsSold));

            EventHandler.instance.GenericEvent("\n" + modRecord.recordName + " charted at number " + modRecord.chartPosition.ToString("N0") + ".", false);

            if (modRecord.chartPosition == 1 && !numberOneSongFame)
            {
                player.famous = true;
                player.famousReasons.Add("Having a #1 record");
                numberOneSongFame = true;
                EventHandler.instance.GenericEvent("\nI've become famous for a #1 record.", false);
            }
        }

        // Integer division splits the sales. For example, 60,000 sold by 4 members adds 15,000
        // money, 6,000 fans and 1,500 followers. members is a divisor here, so it must not be
        // zero.
        player.bankBalance = player.bankBalance + (modRecord.numberOfRecordsSold / artist.members);
        modArtist.amountOfFans = modArtist.amountOfFans + (modRecord.numberOfRecordsSold / 10);
        player.socialMediaFollowers = player.socialMediaFollowers + (modRecord.numberOfRecordsSold / 4 / 10);

        Social.ReportScore(modRecord.numberOfRecordsSold, "YOUR_LEADERBOARD_ID", success =>
        {
            return;
        });

        record = modRecord;
        artist = modArtist;
    }

    /// <summary>
    /// Bands by copies sold: Silver is 300,001 to 499,999, Gold up to 999,999, Platinum up to
    /// 1,999,999, Multi-Platinum up to 9,999,999, and Diamond above. Anything of 300,000 or less
    /// returns an empty string.
    /// </summary>
    string GetCertificate(int amountSold)
    {
        string certType = string.Empty;

        if (amountSold > 300000 && amountSold <= 499999)
        {
            certType = "Silver";
        }
        else if (amountSold > 499999 && amountSold <= 999999)
        {
            certType = "Gold";
        }
        else if (amountSold > 999999 && amountSold <= 1999999)
        {
            certType = "Platinum";
        }
        else if (amountSold > 1999999 && amountSold <= 9999999)
        {
            certType = "Multi-Platinum";
        }
        else if (amountSold > 9999999)
        {
            certType = "Diamond";
        }

        return certType;
    }

    /// <summary>
    /// With the exclusive upper bound, Silver charts 1 to 29, Gold 1 to 19 and Platinum 1 to 9.
    /// Multi-Platinum and Diamond are always number 1, and any other string gives 200.
    /// </summary>
    int GetChartPosition(string certType)
    {
        int chartPosition = 200;

        if (certType == "Silver")
        {
            chartPosition = UnityEngine.Random.Range(1, 30);
        }
        else if (certType == "Gold")
        {
            chartPosition = UnityEngine.Random.Range(1, 20);
        }
        else if (certType == "Platinum")
        {
            chartPosition = UnityEngine.Random.Range(1, 10);
        }
        else if (certType == "Multi-Platinum")
        {
            chartPosition = 1;
        }
        else if (certType == "Diamond")
        {
            chartPosition = 1;
        }

        return chartPosition;
    }

    /// <summary>
    /// Only the active flag changes. The band stays in player.bands, so the dropdown indices of the
    /// other bands do not shift.
    /// </summary>
    public void quitBand()
    {
        Artist artist = player.bands[MDC.yourSelectedArtist.value];
        artist.active = false;

        player.bands[MDC.yourSelectedArtist.value] = artist;

        EventHandler.instance.GenericEvent("\nI disbanded " + artist.artistName + ".", false);

        MDC.RefreshBands();
    }

    /// <summary>
    /// The reverse of quitBand: it sets active on the same selected index and refreshes the
    /// dashboard.
    /// </summary>
    public void reviveBand()
    {
        Artist artist = player.bands[MDC.yourSelectedArtist.value];
        artist.active = true;

        player.bands[MDC.yourSelectedArtist.value] = artist;

        EventHandler.instance.GenericEvent("\n" + artist.artistName + " has reformed.", false);

        MDC.RefreshBands();
    }

    /// <summary>
    /// Venue comes from fans, crowd from venue, and income is crowd divided by members plus 5. For
    /// example, a crowd of 2,400 with 4 members earns 605 money, adds 800 fans and adds 80
    /// followers.
    /// </summary>
    public void GoOnTour()
    {
        Artist artist = player.bands[MDC.yourSelectedArtist.value];

        string theVenueType = GetVenue(artist.amountOfFans);
        int theCrowd = GetCrowd(theVenueType);
        int howMuchMade = (theCrowd / artist.members) + 5;
        int theMonthsTheyTourForInTotal = 0;

        // The first tour after a loop step lasts 1 to 11 months, and the next one fills the
        // remainder. For example, a roll of 7 leaves a 5-month second tour, bringing the total to
        // 12, which disables touring until the next step.
        if (monthsToured == 0)
        {
            theMonthsTheyTourForInTotal = UnityEngine.Random.Range(1, 12);
            monthsToured = monthsToured + theMonthsTheyTourForInTotal;
        }
        else if (monthsToured < 12)
        {
            theMonthsTheyTourForInTotal = 12 - monthsToured;
            monthsToured = monthsToured + theMonthsTheyTourForInTotal;
        }

        if (monthsToured >= 12)
        {
            MDC.GoOnTour.interactable = false;
            artist.canTour = false;
        }

        events.GeneralAlert(string.Empty, artist.artistName + " started, and finished the " + theVenueType + " tour after " + theMonthsTheyTourForInTotal + " month(s). \n\nThe average crowd size played to was " + theCrowd.ToString("N0") + " people. \n\nI made " + howMuchMade.ToString("N0") + ".");
        artist.timesToured++;
        artist.amountOfFans = artist.amountOfFans + (theCrowd / 3);
        player.bankBalance = player.bankBalance + howMuchMade;

        player.bands[MDC.yourSelectedArtist.value] = artist;

        player.socialMediaFollowers = player.socialMediaFollowers + ((theCrowd / 3) / 10);
    }

    /// <summary>
    /// Fan brackets are half-open, e.g. 500 to 9,999 is "club". Negative fans match no bracket and
    /// return an empty string, which GetCrowd turns into a crowd of 0.
    /// </summary>
    string GetVenue(int bandFans)
    {
        string venueType = string.Empty;

        if (bandFans >= 0 && bandFans < 100)
        {
            venueType = "house";
        }
        else if (bandFans >= 100 && bandFans < 500)
        {
            venueType = "pub";
        }
        else if (bandFans >= 500 && bandFans < 10000)
        {
            venueType = "club";
        }
        else if (bandFans >= 10000 && bandFans < 500000)
        {
            venueType = "venue";
        }
        else if (bandFans >= 500000 && bandFans < 1000000)
        {
            venueType = "large venue";
        }
        else if (bandFans >= 1000000 && bandFans < 2000000)
        {
            venueType = "arena";
        }
        else if (bandFans >= 2000000)
        {
            venueType = "stadium";
        }

        return venueType;
    }

    int GetCrowd(string venue)
    {
        // Each venue draws a crowd from its range, excluding the upper bound; an unknown venue
        // string leaves the crowd at 0.
        int crowdTotal = 0;

        if (venue == "house")
        {
            crowdTotal = UnityEngine.Random.Range(0, 100);
        }
        else if (venue == "pub")
        {
            crowdTotal = UnityEngine.Random.Range(100, 300);
        }
        else if (venue == "club")
        {
            crowdTotal = UnityEngine.Random.Range(300, 1000);
        }
        else if (venue == "venue")
        {
            crowdTotal = UnityEngine.Random.Range(1000, 5000);
        }
        else if (venue == "large venue")
        {
            crowdTotal = UnityEngine.Random.Range(5000, 10000);
        }
        else if (venue == "arena")
        {
            crowdTotal = UnityEngine.Random.Range(10000, 20000);
        }
        else if (venue == "stadium")
        {
            crowdTotal = UnityEngine.Random.Range(20000, 90000);
        }

        return crowdTotal;
    }

    /// <summary>
    /// Sales are drawn from the bracket matching the fan count. A hit then redraws between that
    /// value and twice it. For example, 20,000 fans gives a base of 10,000 to 49,999; a base of
    /// 30,000 becomes 30,000 to 59,999 on a hit. A base of 0 stays 0.
    /// </summary>
    int GetRecordSales(int bandFans, bool hit)
    {
        int totalRecordSales = 0;

        if (bandFans >= 0 && bandFans < 100)
        {
            totalRecordSales = UnityEngine.Random.Range(0, 100);
        }
        else if (bandFans >= 100 && bandFans < 500)
        {
            totalRecordSales = UnityEngine.Random.Range(100, 500);
        }
        else if (bandFans >= 500 && bandFans < 10000)
        {
            totalRecordSales = UnityEngine.Random.Range(500, 10000);
        }
        else if (bandFans >= 10000 && bandFans < 50000)
        {
            totalRecordSales = UnityEngine.Random.Range(10000, 50000);
        }
        else if (bandFans >= 50000 && bandFans < 100000)
        {
            totalRecordSales = UnityEngine.Random.Range(50000, 100000);
        }
        else if (bandFans >= 100000 && bandFans < 250000)
        {
            totalRecordSales = UnityEngine.Random.Range(100000, 250000);
        }
        else if (bandFans >= 250000 && bandFans < 500000)
        {
            totalRecordSales = UnityEngine.Random.Range(250000, 500000);
        }
        else if (bandFans >= 500000 && bandFans < 750000)
        {
            totalRecordSales = UnityEngine.Random.Range(500000, 750000);
        }
        else if (bandFans >= 750000 && bandFans < 1000000)
        {
            totalRecordSales = UnityEngine.Random.Range(750000, 1000000);
        }
        else if (bandFans >= 1000000 && bandFans < 2000000)
        {
            totalRecordSales = UnityEngine.Random.Range(1000000, 2000000);
        }
        else if (bandFans >= 2000000)
        {
            totalRecordSales = UnityEngine.Random.Range(2000000, 10000000);
        }

        if (hit)
        {
            totalRecordSales = UnityEngine.Random.Range(totalRecordSales, totalRecordSales * 2);
        }

        return totalRecordSales;
    }

    /// <summary>
    /// The summary is built by walking the records. It counts those with a non-null certification,
    /// which are the ones that sold over 300,000.
    /// </summary>
    public void ViewArtistDetails()
    {
        Artist artist = player.bands[MDC.yourSelectedArtist.value];

        int totalRecords = 0;
        int recordsSold = 0;
        int recordsCertified = 0;

        for (int i = 0; i < artist.records.Count; i++)
        {
            totalRecords++;
            recordsSold = recordsSold + artist.records[i].numberOfRecordsSold;

            if (artist.records[i].certification != null)
            {
                recordsCertified++;
            }
        }

        events.GeneralAlert(artist.artistName, "\n<b>Fans:</b> " + artist.amountOfFans.ToString("N0") + "\n<b>Times Toured:</b> " + artist.timesToured.ToString("N0") + "\n<b>Total Records Written:</b> " + totalRecords.ToString("N0") + "\n<b>Total Records Sold:</b> " + recordsSold.ToString("N0") + "\n<b>Total Records Certified:</b> " + recordsCertified.ToString("N0"));
    }

    void CompilationAppearanceEvent(Artist artist)
    {
        // The name is drawn once and captured by both buttons, so the dialog text and the message
        // for either choice show the same name.
        string compName = CompilationNames(artist);
        UIWidgets.Dialog compilationD = CompilationAppearance.Template();
        compilationD.Show(
                    "Compilation", artist.artistName + " have been asked to appear on the Compilation Album '" + compName + "'\n\n Will you accept?",
                    new UIWidgets.DialogActions() {
            { "Accept", () => AcceptCompilation(compName,artist) },
            { "Decline", () => DeclineCompilation(compName)},
                    },
                    "Accept",
                    null,
                    null,
                    true,
                    null,
                    new Color(0, 0, 0, 0.8f)
                );
    }

    string CompilationNames(Artist artist)
    {
        string compMarketName = string.Empty;

        // Gives 0 to 30, one value for each of the 31 name templates below.
        int randListItem = UnityEngine.Random.Range(0, 31);

        if (randListItem == 0)
        {
            compMarketName = artist.genre + "'s Finest";
        }

        if (randListItem == 1)
        {
            compMarketName = "The Guide To " + artist.genre;
        }

        if (randListItem == 2)
        {
            // For example, 4 members gives "The Top 40 Tracks of" followed by the genre.
            compMarketName = "The Top " + artist.members * 10 + " Tracks of " + artist.genre;
        }

        if (randListItem == 3)
        {
            int total = 0;

            for (int i = 0; i < artist.records.Count; i++)
            {
                total = total + artist.records[i].numberOfRecordsSold;
            }

            compMarketName = total.ToString("N0") + " Sold and Still Going!";
        }

        if (randListItem == 4)
        {
            compMarketName = "A Tribute To " + artist.genre;
        }

        if (randListItem == 5)
        {
            compMarketName = artist.genre + "'s Greatest Hits";
        }

        if (randListItem == 6)
        {
            // The year is a random value from 12 to one below the player's age.
            compMarketName = "The Tour Of '" + UnityEngine.Random.Range(12, player.age) + " Live";
        }

        if (randListItem == 7)
        {
            compMarketName = "Now That's What I Call " + artist.genre + "!";
        }

        if (randListItem == 8)
        {
            compMarketName = "A Very " + artist.genre + " Christmas";
        }

        if (randListItem == 9)
        {
            compMarketName = "The Clubbers Guide to " + artist.genre;
        }

        if (randListItem == 10)
        {
            // All whitespace is removed from the genre before it is appended, e.g. "Hip Hop"
            // becomes "InstHipHop".
            compMarketName = "Inst" + Regex.Replace(artist.genre, @"\s+", string.Empty);
        }

        if (randListItem == 11)
        {
            compMarketName = "Two Old Men and A " + artist.genre +" Record";
        }

        if (randListItem == 12)
        {
            compMarketName = artist.genre + " Sampler";
        }

        if (randListItem == 13)
        {
            compMarketName = artist.genre + "-O-Rama";
        }

        if (randListItem == 14)
        {
            compMarketName = artist.genre + " Nation";
        }

        if (randListItem == 15)
        {
            // A random surname from the player's birth country is appended.
            compMarketName = artist.genre + " Against " + player.countryOfBirth.surnames[UnityEngine.Random.Range(0, player.countryOfBirth.surnames.Count)];
        }

        if (randListItem == 16)
        {
            compMarketName = artist.genre + "'s Most Hated";
        }

        if (randListItem == 17)
        {
            compMarketName = "Essential " + artist.genre;
        }

        if (randListItem == 18)
        {
            compMarketName = "Simply " + artist.genre;
        }

        if (randListItem == 19)
        {
            compMarketName = "It's All About " + artist.genre;
        }

        if (randListItem == 20)
        {
            compMarketName = "Legends Of " + artist.genre;
        }

        if (randListItem == 21)
        {
            compMarketName = "The " + artist.artistName + " Collection";
        }

        if (randListItem == 22)
        {
            compMarketName = artist.genre + " Anthems";
        }

        if (randListItem == 23)
        {
            compMarketName = "The " + player.age + "s";
        }

        if (randListItem == 24)
        {
            compMarketName = artist.genre + " Party";
        }

        if (randListItem == 25)
        {
            compMarketName = artist.genre + "'s Not Dead";
        }

        if (randListItem == 26)
        {
            compMarketName = player.CountryLivingIn.nationality + " Classics";
        }

        if (randListItem == 27)
        {
            compMarketName = artist.genre + "zilla";
        }

        if (randListItem == 28)
        {
            compMarketName = player.CountryLivingIn.nationality + " Trash";
        }

        if (randListItem == 29)
        {
            compMarketName = "The Decline Of " + artist.artistName;
        }

        if (randListItem == 30)
        {
            compMarketName = "Bippity-Bop, it's " + artist.genre;
        }
        
        return compMarketName;
    }

    /// <summary>
    /// The same 0 to 4,999 draw is added to fans in full and to money split across members.
    /// </summary>
    bool AcceptCompilation(string compName, Artist artist)
    {
        int cash = UnityEngine.Random.Range(0, 5000);

        EventHandler.instance.GenericEvent("\nAppeared on the compilation " + compName + ".",false);
        EventHandler.instance.GenericEvent("\nMade " + cash.ToString("N0") + ".", false);

        artist.amountOfFans = artist.amountOfFans + cash;
        player.bankBalance = player.bankBalance + (cash / artist.members);

        return true;
    }

    bool DeclineCompilation(string compName)
    {
        EventHandler.instance.GenericEvent("\nDecided not to appear on " + compName + ".", false);

        return true;
    }

    void FestivalAppearanceEvent(Artist artist)
    {
        string festName = GetFestivalName();

        UIWidgets.Dialog festivalD = FestivalAppearance.Template();
        festivalD.Show(
            "Festival Season", artist.artistName + " have been asked to play " + festName + "\n\n Will you accept?",
            new UIWidgets.DialogActions() {
            { "Accept", () => AcceptFestival(festName,artist) },
            { "Decline", () => DeclineFestival(festName)},
            },
            "Accept",
            null,
            null,
            true,
            null,
            new Color(0, 0, 0, 0.8f)
        );
    }

    /// <summary>
    /// The crowd is 20,000 to 99,999 and is added in full to fans. The cash is below the crowd and
    /// is split across members before it reaches the bank.
    /// </summary>
    bool AcceptFestival(string festivalName, Artist artist)
    {
        int crowdNum = UnityEngine.Random.Range(20000, 100000);
        int cash = UnityEngine.Random.Range(0, crowdNum);

        EventHandler.instance.GenericEvent("\nPlayed at " + festivalName + ".", false);
        EventHandler.instance.GenericEvent("\nIt had a crowd of " + crowdNum.ToString("N0") + " people, and I made " + cash.ToString("N0") + ".", false);

        artist.amountOfFans = artist.amountOfFans + crowdNum;
        player.bankBalance = player.bankBalance + (cash / artist.members);

        return true;
    }

    bool DeclineFestival(string festivalName)
    {
        EventHandler.instance.GenericEvent("\nDecided not to play " + festivalName + ".", false);

        return true;
    }

    void SongWritingEvent()
    {
        // The Person built here is replaced immediately by a component on a new GameObject, which
        // is destroyed once the dialog is shown, as only its name is read later.
        Person songwriter = new Person();

        GameObject o = new GameObject();
        o.AddComponent<Person>();
        songwriter = o.GetComponent<Person>();
        songwriter.age = UnityEngine.Random.Range(18, 50);
        songwriter.CompleteGeneration();

        UIWidgets.Dialog songWritingD = SongWritingAppearance.Template();
        songWritingD.Show(
                    "Collab", "You have been invited to write a song with " + songwriter.fullName + "\n\n Will you accept?",
                    new UIWidgets.DialogActions() {
            { "Accept", () => AcceptSongWriting(songwriter.fullName) },
            { "Decline", () => DeclineSongWriting(songwriter.fullName)},
                    },
                    "Accept",
                    null,
                    null,
                    true,
                    null,
                    new Color(0, 0, 0, 0.8f)
                );
        Destroy(o);
    }

    /// <summary>
    /// Sales are below musical times 20,000, and the cash is below a third of sales and goes to the
    /// player unsplit. A musical of 0 makes both draws 0.
    /// </summary>
    bool AcceptSongWriting(string writerFullname)
    {
        int saleCalc = UnityEngine.Random.Range(0, player.musical * 20000);
        int cash = UnityEngine.Random.Range(0, saleCalc / 3);

        EventHandler.instance.GenericEvent("\nI wrote a song with " + writerFullname + ".", false);
        EventHandler.instance.GenericEvent("\nIt sold " + saleCalc.ToString("N0") + " copies, and I made " + cash.ToString("N0") + ".", false);

        player.bankBalance = player.bankBalance + cash;

        return true;
    }

    bool DeclineSongWriting(string writerFullname)
    {
        EventHandler.instance.GenericEvent("\nDecided not to collaborate with " + writerFullname + ".", false);

        return true;
    }
}
