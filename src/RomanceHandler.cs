/*
 * Runs the player's love life. Each call to Romance rolls, gated by age, appearance and
 * relationshipStability, for meeting someone, being proposed to or being left. New people are
 * built by generatePartner or generateCheatingPartner into tempPartner or cheatingPartner. They
 * become player.partner only through a dialog callback or getCheatingPartner. Status moves from
 * Taken to Engaged through propose or acceptPropose, then to Married through PlanWedding,
 * ValidateWedding, HaveWedding and Marriage, and every ending path adds the partner to
 * previousPartners before MakeSingle and PPH.LosePartner. Most methods only show a Dialog
 * template, so the real state change happens later, in the button callback, when the player
 * clicks.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Boo.Lang;
using UIWidgets;
using System;

public class RomanceHandler : MonoBehaviour
{
    public You player;
    public IllnessHandler illnessH;
    public HouseHandler houseH;
    public CurrentHouseChecker houseCheck;
    public PregnancyHandler pregH;
    public UnityEngine.UI.Button findPartner;
    public UnityEngine.UI.Button leavePartner;
    public UnityEngine.UI.Button proposeParner;
    public UnityEngine.UI.Button haveBabu;
    /// <summary>
    /// Most recent candidate from generatePartner. It stays set after a rejection or "Leave It"
    /// until the next generatePartner replaces it, and getCheatingPartner reuses this field for the
    /// affair partner.
    /// </summary>
    public Person tempPartner;
    /// <summary>
    /// Affair candidate filled by generateCheatingPartner. OneNightStand and getCheatingPartner
    /// read it without checking, so it must be generated first.
    /// </summary>
    public Person cheatingPartner;
    public Dialog dialogBox;
    public Dialog sexualityDialogBox;
    public Dialog MoveBackToParentsDialog;
    /// <summary>
    /// While true, a successful meeting roll asks for a sexuality instead of generating a partner.
    /// Only setSexuality clears it.
    /// </summary>
    bool firstLove;
    /// <summary>
    /// Appearance shown in the meeting dialog. YesToRelationship copies it onto the partner, so the
    /// number shown is the number the partner keeps.
    /// </summary>
    int promisedAttraction;
    public string breakupReason;
    EventHandler events;
    public PartnerPageHandler PPH;
    public Dialog weddingPlanner;
    /// <summary>
    /// Proposal rejections in the current relationship. Both ways of starting a relationship reset
    /// it to zero.
    /// </summary>
    int marriageRejections;
    /// <summary>
    /// Player age at the latest rejected proposal. It is written and read only inside propose.
    /// </summary>
    int ageLastProposed;
    public HolidayHandler holiday;
    public List<string> oneNightStandCaptureReasons;

    /// <summary>
    /// Starts with firstLove set, so the first successful meeting roll goes to getSexuality. It
    /// fills the seven catch reasons that OneNightStandFindOut picks from.
    /// </summary>
    public RomanceHandler()
    {
        firstLove = true;
        List<string> captureReasons = new List<string>();
		captureReasons.Add("I came home late");
		captureReasons.Add("I smell like the other person");
		captureReasons.Add("I smell like sex");
		captureReasons.Add("I had birth control in my pocket");
		captureReasons.Add("someone took a photo of me cheating");
		captureReasons.Add("my partner went through my phone");
		captureReasons.Add("my partner walked in");
        this.oneNightStandCaptureReasons = captureReasons;
	}
    
    public void Start()
    {
        // events stays null until Start runs, so every GeneralAlert call depends on Start having
        // run and on a GameObject named EventSystem carrying an EventHandler. Log lines use
        // EventHandler.instance instead.
        events = GameObject.Find("EventSystem").GetComponent<EventHandler>();
    }

    public void Romance()
    {
        // The int overload of Random.Range excludes its upper bound, giving 0 to 9. Values 0 to 2
        // (3 in 10) allow a meeting and 5 (1 in 10) allows a proposal, so one roll can never do
        // both.
        int romanceRoll = UnityEngine.Random.Range(0, 10);
        // Gives 0 to 98, which the appearance check below compares against.
        int partnerRoll = UnityEngine.Random.Range(0, 99);

        if (player.age >= 12 && player.age < 60 && player.partner == null && romanceRoll <= 2)
        {
            // The appearance check gates both branches, so a player with appearance 40 passes with
            // partnerRoll 0 to 40, about 41 in 99. Until a sexuality is chosen, a success only
            // asks for it and does not create a partner.
            if (partnerRoll <= player.appearance && firstLove)
            {
                getSexuality();
            }
            else if (partnerRoll <= player.appearance && !firstLove)
            {
                getPartner();
            }
        }

        // A proposal needs both people to be adults, a plain Taken relationship and stability of
        // at least 65. Because leaving needs stability under 50, the two checks below never fire
        // in the same call.
        if (player.partner != null && romanceRoll == 5 && (player.age >= 18 && player.partner.age >= 18) && player.relationshipStatus == BasePerson.RelationshipStatus.Taken && player.relationshipStability >= 65)
        {
            proposedTo();
        }

        if (player.partner != null)
        {
            if (player.relationshipStatus == BasePerson.RelationshipStatus.Taken && player.relationshipStability < 50)
            {
                // Lower stability means a likelier breakup. At stability 30 the roll of 0 to 99
                // exceeds it for 31 to 99, so 69 in 100. At 0, the value left by a discovered
                // affair, it is 99 in 100. Engaged and married players never reach this check.
                if (UnityEngine.Random.Range(0, 100) > player.relationshipStability)
                {
                    partnerLeaves();
                }
            }
        }
    }

    /// <summary>
    /// firstLove is cleared only once a sexuality is chosen, so until then later rolls ask again
    /// rather than moving on to getPartner with no sexuality flag set.
    /// </summary>
    public void getSexuality()
    {
        // Each of the three buttons calls setSexuality with one fixed lowercase word.
        Dialog create = sexualityDialogBox.Template();
        create.Show("Feelings", "What is your sexuality?", new DialogActions{
            { "Heterosexual", () => setSexuality("heterosexual")},
            { "Bisexual", () => setSexuality("bisexual")},
            { "Homosexual", () => setSexuality("homosexual")}
        }, "Heterosexual", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
    }

    /// <summary>
    /// All three flags are cleared first, so exactly one is true afterwards. Any other string
    /// leaves all three false while still clearing firstLove.
    /// </summary>
    bool setSexuality(string sexuality)
    {
        player.heterosexual = false;
        player.bisexual = false;
        player.homosexual = false;
        firstLove = false;

        if(sexuality == "heterosexual")
        {
            player.heterosexual = true;
        }
        else if(sexuality == "bisexual")
        {
            player.bisexual = true;
        }
        else if(sexuality == "homosexual")
        {
            player.homosexual = true;
        }

        EventHandler.instance.GenericEvent("\nI am " + sexuality.ToLower() + ".", false);
        // Refreshes the partner page buttons, which depend on the new sexuality.
        PPH.ButtonCheck();
        return true;
    }

    public void getPartner()
    {   if (!firstLove)
        {
            generatePartner();

            // Rolled separately from the appearance that generatePartner sets. This value is the
            // one shown here and later applied.
            promisedAttraction = UnityEngine.Random.Range(0, 100);
            Dialog create = dialogBox.Template();
            // Nothing changes until a button is pressed. "Leave It" maps to NoToRelationship,
            // which does nothing, so the candidate is simply dropped.
            create.Show("Love <3", "You have met a " + tempPartner.gender.ToLower() +" called " + tempPartner.fullName + ".\n\nAge: " + tempPartner.age + ".\nNationality: " + tempPartner.nationality + ".\n\nAppearance: " + promisedAttraction + ".", new DialogActions{
                { "Go For A Date", YesToRelationship},
                { "Leave It", NoToRelationship}
            }, "Go For A Date", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
        }
        else
        {
            getSexuality();
        }
    }

    /// <summary>
    /// Requires cheatingPartner to have been made by generateCheatingPartner. It runs with or
    /// without a current partner, and only the discovery step needs one.
    /// </summary>
    public bool OneNightStand()
    {
        EventHandler.instance.GenericEvent("\nI had a one night stand with " + cheatingPartner.firstName + ".", false);
        // Range(0, 4) gives 0 to 3, so an STD is passed on in 1 of 4 encounters.
        if(UnityEngine.Random.Range(0, 4) == 0)
        {
            illnessH.GiveSTD(player);
        }

        // Range(0, 100) < 15 gives a 15 in 100 chance of a pregnancy attempt before the gender and
        // age checks below.
        if(UnityEngine.Random.Range(0, 100) < 15)
        {
            // No gender check is needed here, because generateCheatingPartner gives a heterosexual
            // player an opposite-gender partner. Homosexual players never reach a pregnancy call.
            if(player.heterosexual)
            {
                if (!player.pregnant && player.age <= 55)
                {
                    pregH.GetCheatingPregnant(cheatingPartner);
                }
                
            }
            else if(player.bisexual)
            {
                //if we're a boy and they're a girl, easy to get pregnant
                if(player.gender == "Male" && cheatingPartner.gender == "Female")
                {
                    if (!player.pregnant && player.age <= 55)
                    {
                        pregH.GetCheatingPregnant(cheatingPartner);
                    }
                }
                else if(player.gender == "Female" && cheatingPartner.gender == "Male")
                {					
					if (!player.pregnant && player.age <= 55)
                    {
                        pregH.GetCheatingPregnant(cheatingPartner);
                    }
                }
            }
        }

        // A partner finds out 80 in 100 times. Single players are never caught.
        if(player.partner != null && UnityEngine.Random.Range(0, 100) < 80)
        {
            OneNightStandFindOut();
        }

        return true;
    }

    void OneNightStandFindOut()
    {
        // Range(0, Count) excludes Count, so every index of the list can be drawn.
        string reason = "I was caught cheating because " + oneNightStandCaptureReasons[UnityEngine.Random.Range(0, oneNightStandCaptureReasons.Count)];
        // argument needs player.partner set, which OneNightStand checks before calling here.
        argument(reason);
        // Set after argument so the stability of 0 replaces argument's decrease of 10. That makes
        // a later breakup roll in Romance almost certain.
        player.relationshipStability = 0;
    }

    /// <summary>
    /// Turns the affair into the main relationship. Any current partner is left through youLeave,
    /// which divorces instead of breaking up when married.
    /// </summary>
    public bool getCheatingPartner()
    {
        //leave old partner
        if (player.partner != null)
        {
            // youLeave takes 25 happiness and one follower, and the lines below add them back, so
            // the net change is zero when a partner is replaced.
            youLeave();
        }
        //remove them from previous partners if you were going out with them before
        if (player.previousPartners.Contains(cheatingPartner))
        {
            player.previousPartners.Remove(cheatingPartner);
        }

        tempPartner = cheatingPartner;
        marriageRejections = 0;
        player.partner = tempPartner;
        player.relationshipStatus = BasePerson.RelationshipStatus.Taken;
        tempPartner.partner = player;
        tempPartner.relationshipStatus = BasePerson.RelationshipStatus.Taken;
        player.livingWithPartner = false;
        player.happiness += 25;
        EventHandler.instance.GenericEvent("\nI'm now in a relationship with " + player.partner.firstName + ".", false);
        events.GeneralAlert("True Love", "You are in a relationship with " + player.partner.firstName + ".");
        Person p = player.partner;
        // generateCheatingPartner sets no appearance, so the partner's value comes from the
        // SocialHandler on the Handlers GameObject.
        p.appearance = GameObject.Find("Handlers").GetComponent<SocialHandler>().randomAttractiveness;
        player.partner = p;
        PPH.GetPartner();
        PPH.ButtonCheck();
        player.socialMediaFollowers += 1;
        return true;
        
    }

    bool YesToRelationship()
    {
        // Range(0, 80) gives 0 to 79, and 0 to 70 accept, so a date succeeds 71 in 80 times.
        int acceptRoll = UnityEngine.Random.Range(0, 80);
        if (acceptRoll <= 70)
        {
            marriageRejections = 0;

            player.partner = tempPartner;
            player.relationshipStatus = BasePerson.RelationshipStatus.Taken;
            Person p = player.partner;
            // Replaces the appearance rolled in generatePartner with the figure that was shown in
            // the dialog.
            p.appearance = promisedAttraction;
            player.partner = p;
            tempPartner.partner = player;
            tempPartner.relationshipStatus = BasePerson.RelationshipStatus.Taken;
            player.livingWithPartner = false;
            player.happiness += 25;
            EventHandler.instance.GenericEvent("\nI'm now in a relationship with " + player.partner.firstName + ".", false);
            events.GeneralAlert("True Love", "You are in a relationship with " + player.partner.firstName + ".");
			
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIRST_RELATIONSHIP", 100.0, (bool success) =>
			{
			});
			
            PPH.GetPartner();
            player.socialMediaFollowers += 1;
            int parentialApprovalRoll = UnityEngine.Random.Range(0, 100);
            // Range(0, 100) <= 10 covers 0 to 10, which is 11 in 100. It also needs at least one
            // living parent, and ParentalDisapproval relies on that for its wording.
            if (parentialApprovalRoll <= 10 && (player.father.alive || player.mother.alive))
            {
                ParentalDisapproval();
            }
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI was rejected by " + tempPartner.fullName + ".", false);
            events.GeneralAlert("</3", "You were rejected by " + tempPartner.firstName + ".");
            player.happiness -= 25;
        }
        return true;
    }

    bool NoToRelationship()
    {
        return true;
    }

    /// <summary>
    /// Mirrors generatePartner for an affair candidate, but sets no appearance and uses a different
    /// personality split.
    /// </summary>
    public void generateCheatingPartner()
    {
        GameObject newObject = new GameObject();
        newObject.AddComponent<Person>();
        cheatingPartner = newObject.GetComponent<Person>();
        int birthCountryRoll = UnityEngine.Random.Range(0, 100);
        // 90 in 100 candidates are born in the player's current country. The rest draw any country
        // from CountryHandler with equal odds.
        if (birthCountryRoll < 90)
        {
            cheatingPartner.countryOfBirth = player.CountryLivingIn;
        }
        else
        {
            int countryIndex = UnityEngine.Random.Range(0, CountryHandler.instance.country.Count);
            cheatingPartner.countryOfBirth = CountryHandler.instance.country[countryIndex];
        }
        cheatingPartner.nationality = cheatingPartner.countryOfBirth.nationality;

        // Gender follows the player's sexuality. Bisexual players get Male or Female with equal
        // odds. If no flag is set, or the player's gender is neither string, gender keeps its
        // default.
        if (player.heterosexual)
        {
            if (player.gender == "Male")
            {
                cheatingPartner.gender = "Female";
            }
            else if (player.gender == "Female")
            {
                cheatingPartner.gender = "Male";
            }
        }
        else if (player.bisexual)
        {
            int genderRoll = UnityEngine.Random.Range(0, 2);
            Debug.Log(genderRoll);
            if (genderRoll == 0)
            {
                cheatingPartner.gender = "Male";
            }
            else if (genderRoll == 1)
            {
                cheatingPartner.gender = "Female";
            }
        }
        else if (player.homosexual)
        {
            if (player.gender == "Male")
            {
                cheatingPartner.gender = "Male";
            }
            else if (player.gender == "Female")
            {
                cheatingPartner.gender = "Female";
            }
        }

        if (UnityEngine.Random.value > 0.95f && cheatingPartner.countryOfBirth.doubleBarrel)
        {
            cheatingPartner.firstName = cheatingPartner.GetName(cheatingPartner.gender) + " " + cheatingPartner.GetName(cheatingPartner.gender);
        }
        else
        {
            cheatingPartner.firstName = cheatingPartner.GetName(cheatingPartner.gender);
        }
        if (UnityEngine.Random.value > 0.95f && cheatingPartner.countryOfBirth.doubleBarrel)
        {
            cheatingPartner.surname = cheatingPartner.GetSurname() + "-" + cheatingPartner.GetSurname();
        }
        else
        {
            cheatingPartner.surname = cheatingPartner.GetSurname();
        }
        // The final names are chosen here. For reversedName countries firstName holds a surname
        // and surname a given name, so fullName reads surname first. The GameObject name copies
        // fullName.
        if (!cheatingPartner.countryOfBirth.reversedName)
        {
            cheatingPartner.firstName = cheatingPartner.GetName(cheatingPartner.gender);
            cheatingPartner.surname = cheatingPartner.GetSurname();
            cheatingPartner.fullName = cheatingPartner.firstName + " " + cheatingPartner.surname;
        }
        else
        {
            cheatingPartner.firstName = cheatingPartner.GetSurname();
            cheatingPartner.surname = cheatingPartner.GetName(cheatingPartner.gender);
            cheatingPartner.fullName = cheatingPartner.firstName + " " + cheatingPartner.surname;
        }
        newObject.name = cheatingPartner.fullName;
        // Exclusive upper bounds apply. Age 60 gives 55 to 64, and age 16 gives 14 to 17. Ages 20
        // to 50 use the middle band, where age 30 gives 22 to 52.
        if (player.age > 50)
        {
            cheatingPartner.age = UnityEngine.Random.Range(player.age - 5, player.age + 5);
        }
        else if (player.age < 20)
        {
            cheatingPartner.age = UnityEngine.Random.Range(player.age - 2, player.age + 2);
        }
        else
        {
            cheatingPartner.age = UnityEngine.Random.Range((player.age / 2) + 7, (player.age * 2) - 7);
        }

        cheatingPartner.happiness = UnityEngine.Random.Range(15, 100);
        cheatingPartner.CountryLivingIn = player.CountryLivingIn;
        cheatingPartner.health = UnityEngine.Random.Range(1, 100);
        cheatingPartner.unemployed = true;

        // Written to the player rather than to the candidate, so generating an affair partner
        // replaces player.partnerPersonality even while the current partner stays. Values 0 to 75
        // (76 in 100) are Normal.
        int personalityRoll = UnityEngine.Random.Range(0, 100);
        if (personalityRoll <= 75)
        {
            player.partnerPersonality = BasePerson.PartnerPersonalityType.Normal;
        }
        else if (personalityRoll > 75)
        {
            player.partnerPersonality = BasePerson.PartnerPersonalityType.Crazy;
        }
    }

    /// <summary>
    /// Builds a regular dating candidate into tempPartner. Country, gender, names and age follow
    /// the same rules as generateCheatingPartner.
    /// </summary>
    public void generatePartner()
    {
        GameObject newObject = new GameObject();
        newObject.AddComponent<Person>();
        tempPartner = newObject.GetComponent<Person>();
        int birthCountryRoll = UnityEngine.Random.Range(0, 100);
        if (birthCountryRoll < 90)
        {
            tempPartner.countryOfBirth = player.CountryLivingIn;
        }
        else
        {
            int countryIndex = UnityEngine.Random.Range(0, CountryHandler.instance.country.Count);
            tempPartner.countryOfBirth = CountryHandler.instance.country[countryIndex];
        }
        tempPartner.nationality = tempPartner.countryOfBirth.nationality;

        if (player.heterosexual)
        {
            if (player.gender == "Male")
            {
                tempPartner.gender = "Female";
            }
            else if (player.gender == "Female")
            {
                tempPartner.gender = "Male";
            }
        }
        else if (player.bisexual)
        {
            int genderRoll = UnityEngine.Random.Range(0, 2);
            if (genderRoll == 0)
            {
                tempPartner.gender = "Male";
            }
            else if (genderRoll == 1)
            {
                tempPartner.gender = "Female";
            }
        }
        else if (player.homosexual)
        {
            if (player.gender == "Male")
            {
                tempPartner.gender = "Male";
            }
            else if (player.gender == "Female")
            {
                tempPartner.gender = "Female";
            }
        }

        if (UnityEngine.Random.value > 0.95f && tempPartner.countryOfBirth.doubleBarrel)
        {
            tempPartner.firstName = tempPartner.GetName(tempPartner.gender) + " " + tempPartner.GetName(tempPartner.gender);
        }
        else
        {
            tempPartner.firstName = tempPartner.GetName(tempPartner.gender);
        }
        if (UnityEngine.Random.value > 0.95f && tempPartner.countryOfBirth.doubleBarrel)
        {
            tempPartner.surname = tempPartner.GetSurname() + "-" + tempPartner.GetSurname();
        }
        else
        {
            tempPartner.surname = tempPartner.GetSurname();
        }
        if (!tempPartner.countryOfBirth.reversedName)
        {
            tempPartner.firstName = tempPartner.GetName(tempPartner.gender);
            tempPartner.surname = tempPartner.GetSurname();
            tempPartner.fullName = tempPartner.firstName + " " + tempPartner.surname;
        }
        else
        {
            tempPartner.firstName = tempPartner.GetSurname();
            tempPartner.surname = tempPartner.GetName(tempPartner.gender);
            tempPartner.fullName = tempPartner.firstName + " " + tempPartner.surname;
        }
        newObject.name = tempPartner.fullName;
        if (player.age > 50)
        {
            tempPartner.age = UnityEngine.Random.Range(player.age - 5, player.age + 5);
        }
        else if (player.age < 20)
        {
            tempPartner.age = UnityEngine.Random.Range(player.age - 2, player.age + 2);
        }
        else
        {
            // Integer division truncates. At age 25 the bounds are 19 and 43, giving 19 to 42, and
            // at 20 they give 17 to 32.
            tempPartner.age = UnityEngine.Random.Range((player.age / 2) + 7, (player.age * 2) - 7);
        }

        tempPartner.happiness = UnityEngine.Random.Range(15, 100);
        tempPartner.CountryLivingIn = player.CountryLivingIn;
        tempPartner.health = UnityEngine.Random.Range(1, 100);
        tempPartner.unemployed = true;
        // Only a placeholder: YesToRelationship overwrites it with promisedAttraction.
        tempPartner.appearance = UnityEngine.Random.Range(0, 100);

        int personalityRoll = UnityEngine.Random.Range(0, 100);
        // Values 0 to 90 are Normal, 91 in 100, which is friendlier than the 76 in 100 for affair
        // partners.
        if (personalityRoll <= 90)
        {
            player.partnerPersonality = BasePerson.PartnerPersonalityType.Normal;
        }
        else if (personalityRoll > 90)
        {
            player.partnerPersonality = BasePerson.PartnerPersonalityType.Crazy;
        }
    }

    /// <summary>
    /// Requires a current partner. Each argument costs both sides 5 happiness and the relationship
    /// 10 stability.
    /// </summary>
    public void argument(string argumentReason)
    {
        player.happiness = player.happiness - 5;
        player.timesArgued += 1;
        player.partner.happiness = player.partner.happiness - 5;
        player.partner.timesArgued = player.partner.timesArgued + 1;
        player.relationshipStability -= 10;
        events.GeneralAlert(":(", "You and your partner had an argument.");
        EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " and I had an argument because " + argumentReason + ".", false);
    }

    public void partnerLeaves()
    {
        // Only Married counts as a divorce. Engaged and Taken partners both just break up.
        if (player.relationshipStatus != BasePerson.RelationshipStatus.Married)
        {
            // name is the GameObject name, set to fullName at creation. A surname change from
            // Marriage does not reach it.
            events.GeneralAlert("</3", player.partner.name + " broke up with you.");
            EventHandler.instance.GenericEvent("\n" + player.partner.name + " broke up with me.", false);
            player.previousPartners.Add(player.partner);
            player.MakeSingle(player, false);
            PPH.LosePartner();
        }
        else
        {
            PartnerDivorce();
        }
        // Followers and happiness drop for a breakup and a divorce alike.
        player.socialMediaFollowers -= 1;
        player.happiness -= 25;
    }

    public void LeavePartnerButton()
    {
        // Engaged couples get the "Leave" wording, because only Married means divorce.
        string breakupType = string.Empty;
        if (player.relationshipStatus == BasePerson.RelationshipStatus.Married)
        {
            breakupType = "Divorce";
        }
        else
        {
            breakupType = "Leave";
        }

        Dialog create = dialogBox.Template();
        create.Show(breakupType + " Partner", "Are you sure you want to " + breakupType.ToLower() + " " + player.partner.firstName + " ?", new DialogActions{
                { "Yes", YesToLeave},
                { "No", Dialog.Close}
        }, "Yes", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
    }

    bool YesToLeave()
    {
        youLeave();
        return true;
    }

    /// <summary>
    /// Also used by getCheatingPartner to end the current relationship before the affair partner
    /// takes over.
    /// </summary>
    public void youLeave()
    {
        if (player.relationshipStatus != BasePerson.RelationshipStatus.Married)
        {
            events.GeneralAlert("</3", "You broke up with " + player.partner.name + ".");
            EventHandler.instance.GenericEvent("\nI broke up with " + player.partner.name + ".", false);
            player.previousPartners.Add(player.partner);
            player.MakeSingle(player, false);
            PPH.LosePartner();
        }
        else
        {
            Divorce();
        }
        player.socialMediaFollowers -= 1;
        player.happiness -= 25;
    }

    public void propose()
    {
        // Range(0, 2) gives 0 or 1, so half of all proposals are rejected.
        int proposeRoll = UnityEngine.Random.Range(0, 2);
        EventHandler.instance.GenericEvent("\nI proposed to " + player.partner.firstName + ".", false);
        if (proposeRoll == 0)
        {
            events.GeneralAlert("Maybe Next Time", "Your marriage proposal was rejected.");
            EventHandler.instance.GenericEvent("\nMy marriage proposal was rejected.", false);
            player.happiness -= 25;
            marriageRejections++;
            ageLastProposed = player.age;
            // Rejections pile up. Three rejections alone take 30 stability, plus 10 more from the
            // argument on the second.
            player.relationshipStability -= 10;
            if(marriageRejections == 2 && ageLastProposed == player.age)
            {
                argument("I keep proposing");
            }
            // On the third rejection the player breaks up, but the counter is not reset here. It
            // goes back to zero only when a new relationship begins.
            if (marriageRejections == 3)
            {
                // This breakup adds no follower or happiness change beyond the 25 already taken
                // for the rejection.
                EventHandler.instance.GenericEvent("\nI broke up with " + player.partner.name + ".", false);
                // As in youLeave, the partner is added to previousPartners.
                player.previousPartners.Add(player.partner);
                player.MakeSingle(player, false);
                PPH.LosePartner();
            }
        }
        else if (proposeRoll == 1)
        {
            events.GeneralAlert("Soulmates", player.partner.firstName + " accepted your marriage proposal!");
            EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " accepted my marriage proposal!", false);
            // Both sides are set so checks on either Person see the engagement. PlanWedding can
            // then lead to Marriage.
            player.relationshipStatus = BasePerson.RelationshipStatus.Engaged;
            player.partner.relationshipStatus = BasePerson.RelationshipStatus.Engaged;
            player.happiness += 25;
            player.relationshipStability += 10;
            PPH.ButtonCheck();
        }
    }

    /// <summary>
    /// Shown from Romance. The outcome is settled only when the player picks Accept or Decline.
    /// </summary>
    public void proposedTo()
    {
        Dialog create = dialogBox.Template();
        create.Show("Love <3", "Your partner, " + player.partner.firstName + " has proposed.", new DialogActions{
                { "Accept", acceptPropose},
                { "Decline", declinePropose}
            }, "Accept", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
    }

    bool acceptPropose()
    {
        // The dialog waits for the player, so the partner's alive flag is checked at click time.
        // If the partner has died, status stays as it was and only happiness drops.
        if (player.partner.alive == true)
        {
            events.GeneralAlert("<3", "You accepted " + player.partner.firstName + "'s marriage proposal.");
            EventHandler.instance.GenericEvent("\nI accepted " + player.partner.firstName + "'s marriage proposal.", false);
            player.relationshipStatus = BasePerson.RelationshipStatus.Engaged;
            player.partner.relationshipStatus = BasePerson.RelationshipStatus.Engaged;
            player.happiness += 25;
            player.relationshipStability += 10;
            PPH.ButtonCheck();
        }
        else if (player.partner.alive == false)
        {
            events.GeneralAlert("</3", "Your partner died during their proposal.");
            EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " passed away during their proposal.", false);
            player.happiness -= 25;
        }
        return true;
    }

    bool declinePropose()
    {
        EventHandler.instance.GenericEvent("\nI didn't accept " + player.partner.name + "'s marriage proposal.", false);
        // Declining keeps the relationship but costs 10 stability, which can push it below the
        // breakup threshold of 50.
        player.relationshipStability -= 10;
        return true;
    }

    public void PlanWedding()
    {
        Dialog wedPlan = weddingPlanner.Template();
        // The lambda reads the WeddingPlanner fields on this dialog instance when "Get Married!"
        // is pressed, so the player's final selections are used rather than those present when the
        // dialog opened.
        wedPlan.Show("Tying the Knot", null, new DialogActions{
                    { "Get Married!", () => ValidateWedding(
                        wedPlan.GetComponent<WeddingPlanner>(),
                        wedPlan.GetComponent<WeddingPlanner>().cake,
                        wedPlan.GetComponent<WeddingPlanner>().catering,
                        wedPlan.GetComponent<WeddingPlanner>().entertainment,
                        wedPlan.GetComponent<WeddingPlanner>().flowers,
                        wedPlan.GetComponent<WeddingPlanner>().photographer,
                        wedPlan.GetComponent<WeddingPlanner>().stationary,
                        wedPlan.GetComponent<WeddingPlanner>().flightClass,
                        wedPlan.GetComponent<WeddingPlanner>().honeymoonDestination,
                        wedPlan.GetComponent<WeddingPlanner>().hotelRating,
                        wedPlan.GetComponent<WeddingPlanner>().weddingCost
                        )},

                    { "Cancel!", Dialog.Close}

            }, "Get Married!", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
    }

    bool ValidateWedding(WeddingPlanner weddingBook, bool cake, bool catering, bool entertainment, bool flowers, bool photographer, bool stationary, string flightClass, string honeymoon, int hotelRate, int cost)
    {
        // A failed form check returns false before any money or status changes.
        if (!weddingBook.Validate())
        {
            return false;
        }

        if (player.bankBalance >= cost)
        {
            // HaveWedding takes honeymoon before flightClass, the reverse of this method's
            // parameters, and the order here matches that signature.
            HaveWedding(cake, catering, entertainment, flowers, photographer, stationary, honeymoon, flightClass, hotelRate, cost);
        }
        else
        {
            // Returns true here as well, but nothing is recorded when the player cannot pay.
            MoneyHandler.instance.CantAfford(cost);
        }
        return true;
    }
    bool HaveWedding(bool cake, bool catering, bool entertainment, bool flowers, bool photographer, bool stationary, string honeymoon, string flightClass, int hotelRate, int cost)
    {
        weddingPlanner.Hide();
        // Grows the weddings array by one. Each wedding stays as a record in that array, so a new
        // marriage after a divorce adds another entry.
        int weddingsAmount = player.weddings.Length + 1;
        Array.Resize(ref player.weddings, weddingsAmount);
        // Wedding is a struct, so fields are written through the array index to change the stored
        // element. Copying to a local first would only change the copy.
        player.weddings[weddingsAmount - 1].marriedTo = player.partner;
		player.weddings[weddingsAmount - 1].cake = cake;
		player.weddings[weddingsAmount - 1].catering = catering;
		player.weddings[weddingsAmount - 1].entertainment = entertainment;
		player.weddings[weddingsAmount - 1].flowers = flowers;
		player.weddings[weddingsAmount - 1].photographer = photographer;
		player.weddings[weddingsAmount - 1].stationary = stationary;
        CountryHandler.Country weddingCountryDestination = new CountryHandler.Country();
        // Linear match on countryName, where a later duplicate wins. If nothing matches, the new
        // Country created above is kept.
        for(int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            if(CountryHandler.instance.country[i].countryName == honeymoon)
            {
                weddingCountryDestination = CountryHandler.instance.country[i];
            }
        }
		player.weddings[weddingsAmount - 1].honeymoonDestination = weddingCountryDestination;
		player.weddings[weddingsAmount - 1].hotelRating = hotelRate;
		player.weddings[weddingsAmount - 1].weddingCost = cost;
		// Passes a copy of the struct, which Marriage only reads.
		Marriage(player.weddings[weddingsAmount - 1]);
        // Hotel price is 1250 per rating point, so a rating of 4 books at 5000. This amount is
        // separate from weddingCost.
        holiday.BookHoliday(honeymoon, flightClass, player.weddings[weddingsAmount - 1].hotelRating, (1250 * player.weddings[weddingsAmount - 1].hotelRating), false, false, player.age, true);
        return true;
    }

    /// <summary>
    /// Marked Serializable so Unity's serializer can handle Wedding values. HaveWedding adds one
    /// entry for each marriage.
    /// </summary>
    [System.Serializable]
    public struct Wedding
    {
        public Person marriedTo;

        public bool catering;
		public bool cake;
		public bool entertainment;
		public bool flowers;
		public bool photographer;
		public bool stationary;
		
		public CountryHandler.Country honeymoonDestination;

		public int hotelRating;
		public int weddingCost;
    }

    public void Marriage(Wedding wedding)
    {
        events.GeneralAlert("Happy Ever After", "You are now married to " + player.partner.name + ".");
        EventHandler.instance.GenericEvent("\nI got married to " + player.partner.name + ".", false);
        EventHandler.instance.GenericEvent("\nThe wedding cost " + wedding.weddingCost.ToString("N0") + ".", false);
        // Only fullName changes. A female player takes the partner's surname, otherwise the
        // partner takes the player's, and the surname fields stay unchanged.
        if (player.gender == "Female")
        {
            player.fullName = player.firstName + " " + player.partner.surname;
        }
        else
        {
            player.partner.fullName = player.partner.firstName + " " + player.surname;
        }
        player.relationshipStatus = BasePerson.RelationshipStatus.Married;
        player.partner.relationshipStatus = BasePerson.RelationshipStatus.Married;
        // ValidateWedding already checked bankBalance >= weddingCost, so this deduction cannot
        // take the balance below zero.
        player.bankBalance -= wedding.weddingCost;

        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_GET_MARRIED", 100.0, (bool success) =>
        {
        });

        player.relationshipStability += 25;
        PPH.ButtonCheck();
    }

    public void PartnerDivorce()
    {
        events.GeneralAlert("</3", player.partner.firstName + " filed for divorce.");
        EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " filed for divorce.", false);
        player.previousPartners.Add(player.partner);
        BGDivorce();
    }

    public void Divorce()
    {
        events.GeneralAlert("</3", "You filed for divorce.");
        EventHandler.instance.GenericEvent("\nI filed for divorce.", false);
        player.previousPartners.Add(player.partner);
        BGDivorce();
    }

    /// <summary>
    /// Shared end of both divorce paths. The caller has already recorded the partner, and
    /// MakeSingle runs last because the message above still reads player.partner.
    /// </summary>
    void BGDivorce()
    {
        // Range(0, 9) gives 0 to 8. Only 3 to 5, 3 in 9, split money. 0 to 2 and 6 to 8 take
        // nothing.
        int divorceTypeRoll = UnityEngine.Random.Range(0, 9);
        if (divorceTypeRoll < 3)
        {
            //they keep nothing

        }
        else if (divorceTypeRoll >= 3 && divorceTypeRoll < 6)
        {
            //half their money

            long moneyToLose = 0;
            // Only positive balances are halved, and integer division keeps the odd unit. A
            // balance of 1001 loses 500. At zero or below, the logged amount is 0.
            if (player.bankBalance > 0)
            {
                moneyToLose = player.bankBalance / 2;
            }
            EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " was entitled to " + moneyToLose.ToString("N0") + ".", false);
            player.bankBalance -= moneyToLose;
            player.partner.bankBalance += moneyToLose;

        }
        player.MakeSingle(player, false);
        PPH.LosePartner();
    }

    public void InvitePartner()
    {
        // Moving in adds 15 happiness and 5 stability only the first time. Later calls just show
        // an alert.
        if (player.livingWithPartner == false)
        {
            events.GeneralAlert("Roommates", "Your partner has moved in with you.");
            EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " moved in with me.", false);
            player.livingWithPartner = true;
            player.happiness += 15;
            houseCheck.PanelCheck();
            player.relationshipStability += 5;
        }
        else if (player.livingWithPartner == true)
        {
            events.GeneralAlert(string.Empty, "Your partner is already living with you.");
        }
    }

    public void MoveBackToParents()
    {
        Dialog create = MoveBackToParentsDialog.Template();
        create.Show("Move Back Home", "Do you really want to move back to your parents?\n\nThis will sell all your houses.", new DialogActions{
                { "Move Back", MoveToParents},
                { "Stay", Dialog.Close}
            }, "Move Back", null, null, true, null, new Color(0f, 0f, 0f, 0.8f), null);
    }

    /// <summary>
    /// Callback for "Move Back". It sells every house and ends cohabitation before
    /// movedOutOfParents is cleared and the house panel refreshed.
    /// </summary>
    bool MoveToParents()
    {
        // Walked from the end, because HouseSold removes each sold house from this list.
        for (int i = player.houses.Count - 1; i >= 0; i--)
        {
            houseH.HouseSold(player.houses[i]);

        }

        if (player.livingWithPartner)
        {
            player.livingWithPartner = false;
        }
        events.GeneralAlert(string.Empty, "You have moved back to your parents.");
        EventHandler.instance.GenericEvent("\nI moved back to my parents.", false);
        // Cleared after the sales so the panel check below sees the player living with parents and
        // owning no houses.
        player.movedOutOfParents = false;
        houseCheck.PanelCheck();
        return true;
    }

    /// <summary>
    /// Callers reach this only with at least one living parent, so parentType is never empty. Only
    /// the first matching reason is logged, and happiness drops by 10 in every case.
    /// </summary>
    void ParentalDisapproval()
    {
        string parentType = string.Empty;
        string pronoun = string.Empty;

        if(player.father.alive && player.mother.alive)
        {
            parentType = "My parents do ";
        }
        else if(player.father.alive)
        {
            parentType = "My Father does ";
        }
        else if(player.mother.alive)
        {
            parentType = "My Mother does ";
        }

        // Any other gender value leaves the pronoun empty in the messages below.
        if(player.partner.gender == "Male")
        {
            pronoun = "he";
        }
        else if(player.partner.gender == "Female")
        {
            pronoun = "she";
        }

        // Reasons are checked in a fixed order. A foreign partner always gets the nationality
        // message even when a lower salary or other reasons also apply.
        if(player.partner.nationality != player.nationality)
        {
            EventHandler.instance.GenericEvent("\n" + parentType + "not approve of " + player.partner.firstName + " because " + pronoun + " is not the same nationality.", false);
        }
        else if(player.partner.currentJob.annualSalary < player.currentJob.annualSalary)
        {
            EventHandler.instance.GenericEvent("\n" + parentType + "not approve of " + player.partner.firstName + " because " + pronoun + " does not earn the same money as me.", false);
        }
        else if(player.partner.university == false && player.partner.age >= 18)
        {
            EventHandler.instance.GenericEvent("\n" + parentType + "not approve of " + player.partner.firstName + " because " + pronoun + " does not have a university education.", false);
        }
        else if(player.homosexual == true)
        {
            EventHandler.instance.GenericEvent("\n" + parentType + "not approve of my homosexual relationship.", false);
        }
        else if(player.partner.appearance < 25)
        {
            EventHandler.instance.GenericEvent("\n" + parentType + "not approve of " + player.partner.firstName + " because " + pronoun + " is ugly.", false);
        }
        else if(player.partner.age > player.age || player.partner.age < player.age)
        {
            EventHandler.instance.GenericEvent("\n" + parentType + "not approve of " + player.partner.firstName + " because of the age difference.", false);
        }
        else
        {
            EventHandler.instance.GenericEvent("\n" + parentType + "not approve of " + player.partner.firstName + " because they had a bad first impression.", false);
        }
        player.happiness -= 10;
    }
}
