/*
 * Runs a player's education from starting school at 6 through college and university, as a series
 * of age and flag checks in Educate. Each graduation calls GetGrade, which turns intelligence into
 * a count and letter grade held in fields, then writes the result to the player, the event log and
 * the qualList CV text, and calls CVRank. College and university offers open dialogs whose
 * callbacks set the flags that later checks read. SelectDegree sets uniLeavingAge, and Educate
 * ends a degree when age reaches it.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class EducationHandler : MonoBehaviour {

	/// <summary>
	/// True until the first degree is picked; while true, a player with intelligence 95 or more has
	/// uniLeavingAge set to 20 on every Educate call.
	/// </summary>
	public bool uniFirstTime = true;

	public Text qualList;
	public Button quitSchool;
	public Text qualRank;
	public Button GoBackToUniversityButton;

	/// <summary>
	/// Early-finish paths for players with intelligence of 95 or more use one year less: 15 for
	/// school, 17 for college.
	/// </summary>
	int schoolLeavingAge = 16;
	int collegeLeavingAge = 18;

	public Dialog dialogBox;
	public Dialog degreeSelector;
	public Dropdown degreeList;

	public TextAsset degreeData;
	public string [] dialogLines;

	public HouseHandler.House studentAccomadation;

	You player;
	EventHandler events;

	/// <summary>
	/// GetGrade sets this and both the school and the college results read it, so each graduation
	/// calls GetGrade before reading it.
	/// </summary>
	string averageGrade;
	string uniGrade;
	int amountRecentQualifications;
	int amountRecentCollegeQualifications;
	/// <summary>
	/// Zero until SelectDegree or Educate's intelligence check sets it; Educate ends a degree when
	/// age equals it.
	/// </summary>
	int uniLeavingAge;
	int universityYear;

	public SocialHandler social;
	public VicesHandler vices;
	public MenuHandler MH;
	public RomanceHandler romanceH;



	/// <summary>
	/// Educate and QuitSchool rely on the player found here by the "Player" tag, so this must run
	/// before them.
	/// </summary>
	public void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<You> ();
		events = GameObject.Find ("EventSystem").GetComponent<EventHandler> ();
		LoadDegrees ();
	}

    /// <summary>
    /// A surname ending in "s" gets a bare apostrophe, so the heading reads "...' CV" rather than
    /// "...'s CV".
    /// </summary>
    public void TitleCV()
    {
        string cVTitle = "CV";
		if (player.surname.Trim().EndsWith("s"))
           qualList.text += "\n\n<size=60><b>" + player.fullName + "' " + cVTitle + "</b></size>";
        else
		qualList.text += "\n\n<size=60><b>" + player.fullName + "'s " + cVTitle + "</b></size>";
    }

	/// <summary>
	/// Adds 10 random draws, taken with replacement, so a degree can appear more than once. Without
	/// an asset, the lines already held in dialogLines are used.
	/// </summary>
	public void LoadDegrees()
	{
		if (degreeData != null) 
		{
			dialogLines = (degreeData.text.Split('\n'));
		}

		for (int i = 0; i < 10; i++) 
		{
			int degreeIndex = UnityEngine.Random.Range (0, dialogLines.Length);
			degreeList.options.Add (new Dropdown.OptionData () {text = dialogLines[degreeIndex]});
		}
	}

	/// <summary>
	/// The order of the blocks matters. A graduation block clears inEducation, which lets the offer
	/// block after it fire in the same call, so a player finishes school at 16 and is offered
	/// college at once.
	/// </summary>
	public void Educate()
	{
		if (player.age == 6) 
		{
			EventHandler.instance.GenericEvent ("\nI started School.", false);
			player.inEducation = true;
		}

		if (player.inEducation && player.age >= 12) 
		{
			quitSchool.interactable = true;
			player.socialMediaFollowers += Random.Range (2, 5);
		}

		else
			quitSchool.interactable = false;


		if (player.inEducation && !player.dropout) 	//what happens when you reach 16yo in secondary school
		{
			// Intelligence of 10 or less fails at 16, and the result is zero qualifications at U,
			// whatever GetGrade found.
			if (player.age == schoolLeavingAge && player.intelligence <= 10)
			{
				GetGrade ();
				quitSchool.interactable = false;
				EventHandler.instance.GenericEvent ("\nI failed to graduate from secondary school.", false);	//you failed and get a U juat and sad face
				player.GCSEAmount = 0;
				player.GCSEGrade = "U";
				player.happiness -= 5;
				player.inEducation = false;
				player.unemployed = true;
				player.secondarySchool = false;
				qualList.text += "\n\n" + player.GCSEAmount + " qualifications from Secondary School.";
				CVRank ();
			}

			else if(player.age == schoolLeavingAge - 1 && player.intelligence >= 95 && player.inEducation)
			{
				// With intelligence 95 at 15, GetGrade gives 9 qualifications at A*, so happiness
				// rises by 18 and the college offer below follows in this same call.
				GetGrade ();
				quitSchool.interactable = false;
				EventHandler.instance.GenericEvent ("\nI graduated from Secondary School, a year early, with " + amountRecentQualifications + " qualification(s) at grade " + averageGrade + ".", false);	
				//the event log statement,how many achievements and what grade avereage is cacluated

				player.GCSEAmount = amountRecentQualifications;
				player.GCSEGrade = averageGrade;
				player.happiness += amountRecentQualifications * 2;
				player.secondarySchool = true;
				player.inEducation = false;
				player.unemployed = true;
				qualList.text += "\n\n" + player.GCSEAmount + " Secondary Diploma qualification(s) at " + player.GCSEGrade + " grade.";
				CVRank ();
			}

			else if (player.age == schoolLeavingAge && !qualList.text.Contains ("Secondary Diploma")) 
			{
				// The Contains check stops a second school graduation: a bright player who left at
				// 15 and started college is in education again at 16, but qualList already holds
				// "Secondary Diploma".
				GetGrade ();
				quitSchool.interactable = false;
				EventHandler.instance.GenericEvent ("\nI graduated from Secondary School with " + amountRecentQualifications + " qualification(s) at grade " + averageGrade + ".", false);	
				//the event log statement,how many achievements and what grade avereage is cacluated

				player.GCSEAmount = amountRecentQualifications;
				player.GCSEGrade = averageGrade;
				player.happiness += amountRecentQualifications * 2;
				player.secondarySchool = true;
				player.inEducation = false;
				player.unemployed = true;
				qualList.text += "\n\n" + player.GCSEAmount + " Secondary Diploma qualification(s) at " + player.GCSEGrade + " grade.";
				CVRank ();
			}
		}
		
		
		
		// if you are the correct age, qualifications and out of education
		if ( (player.age == schoolLeavingAge && player.GCSEAmount >= 4 && !player.inEducation) || (player.age == schoolLeavingAge - 1 && player.intelligence >= 95 && !player.inEducation)) 
		{
			// The offer needs 4 or more qualifications, which means intelligence of at least 40
			// since the count is intelligence / 10, or else the early path at 15. In either case
			// the grade must be C or better.
			if (player.GCSEGrade == "C" || player.GCSEGrade == "B" || player.GCSEGrade == "A" || player.GCSEGrade == "A*") 
			{
				dialogBox.Template ().Show("Going Away To College",
					"You have got enough qualifications to go to higher education.\n\nWill you go?",
					new DialogActions{
						{"Yes", OffToCollege},
						{"No", NoToCollege},
					},
					"Yes",
					new Color(0f, 0f, 0f, 0.8f));
			}
		}




		if (player.inEducation && !player.dropout) 	//college leaving age chosen according to intelligence
		{
			// This runs on every call while in education, school years included; the college count
			// is a fresh random 2, 3 or 4, because int Random.Range excludes its maximum.
			GetGrade ();
			if (player.age == collegeLeavingAge - 1 && player.intelligence >= 95 && player.college) 
			{
				EventHandler.instance.GenericEvent ("\nI graduated from Higher Education, a year early, with " + amountRecentCollegeQualifications + " qualification(s) at grade " + averageGrade + ".", false);
				player.ALevelAmount = amountRecentCollegeQualifications;
				player.ALevelGrade = averageGrade;
				player.college = true;
				player.happiness += amountRecentCollegeQualifications * 3;
				qualList.text += "\n\n" + player.ALevelAmount + " qualification(s) from Higher Education at " + player.ALevelGrade + " grade.";
				player.inEducation = false;
				CVRank ();
			}

			else if (player.age == collegeLeavingAge && player.inEducation && !qualList.text.Contains ("Higher Education")) 
			{
				// As at school, the Contains check stops a student who left college at 17 and
				// started university from graduating college again at 18.
				EventHandler.instance.GenericEvent ("\nI graduated from Higher Education with " + amountRecentCollegeQualifications + " qualification(s) at grade " + averageGrade + ".", false);
				player.ALevelAmount = amountRecentCollegeQualifications;
				player.ALevelGrade = averageGrade;
				player.college = true;
				player.happiness += amountRecentCollegeQualifications * 3;
				qualList.text += "\n\n" + player.ALevelAmount + " qualification(s) from Higher Education at " + player.ALevelGrade + " grade.";
				player.inEducation = false;
				CVRank ();
			}

		}




		// Mirrors the college offer: a college leaver at 18 with 2 or more results, or a bright
		// player at 17, with a grade of C or better.
		if ((player.age == collegeLeavingAge && player.college && player.ALevelAmount >= 2 && !player.dropout && !player.inEducation) || (player.age == collegeLeavingAge - 1 && player.intelligence >= 95 && !player.inEducation)) 
		{
			if (player.ALevelGrade == "C" || player.ALevelGrade == "B" || player.ALevelGrade == "A" || player.ALevelGrade == "A*") 
			{
				dialogBox.Template ().Show("Party Time",
					"You have got enough qualifications to go to University.\n\nWill you go?",
					new DialogActions{
						{"Yes", OffToUni},
						{"No", NoToUni},
					},
					"Yes",
					new Color(0f, 0f, 0f, 0.8f));
			}
		}




		// Because && binds tighter than ||, this opens the selector for a university student whose
		// degree is empty at 19, or at 18 with intelligence of 95 or more.
		if (player.university && player.age == 19 && player.degree == string.Empty || player.university && player.age == 18 && player.intelligence >= 95 && player.degree == string.Empty) 
		{

			var degreeDialog = degreeSelector.Template ();
			degreeDialog.Show("Degree Selector",
				"Your University offers:",
				new DialogActions
				{
					{"Select", () => ValidateDegreeName(degreeDialog.GetComponent<DegreeSelectorHelper>())},
				},
				"Select",
				new Color(0f, 0f, 0f, 0.8f));


		}



		if (player.intelligence >= 95 && uniFirstTime == true) 
		{
			uniLeavingAge = 20;
		}


		// Each year at university takes a net 2500 from the bank balance and adds 0 to 2 social
		// and 5 to 14 followers.
		if (player.university && player.inEducation) 
		{
			social.SocialChance ();
			vices.AlwaysVice ();
			player.bankBalance += 500;
			player.bankBalance -= 3000;
			player.social += Random.Range (0, 3);
			universityYear++;
			player.socialMediaFollowers += Random.Range (5, 15);
		}


		// getting the Final grade after uni ends
		if (player.age == uniLeavingAge  && player.university && player.inEducation) 
		{
			// Sets uniGrade, applies the degree bonuses and re-ranks the CV before the event text
			// below reads uniGrade.
			getUniDegree();
			EventHandler.instance.GenericEvent ("\nI graduated from University with a " + uniGrade + " in " + player.degree + ".", false);

			player.degreeClassification = uniGrade;
			player.university = true;
			player.inEducation = false;
			qualList.text += "\n\n" + player.degreeClassification + " in " + player.degree + " from University.";
			quitSchool.interactable = false;

			// Reports full progress on an achievement through Unity's Social API and ignores
			// whether the report succeeded.
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER", 100.0d, (bool success) => {});
		}
	}



	/// <summary>
	/// These four dialog callbacks set the flags that Educate checks next and return true.
	/// OffToCollege and OffToUni also relabel the quit button for the new stage.
	/// </summary>
	bool OffToCollege()
	{
		EventHandler.instance.GenericEvent ("\nI started college.", false);
		player.college = true;
		player.inEducation = true;
		quitSchool.GetComponentInChildren<Text> ().text = "Dropout (College)"; 
		return true;
	}

	bool NoToCollege()
	{
		EventHandler.instance.GenericEvent ("\nI decided not to go to College.", false);
		player.inEducation = false;
		player.college = false;
		quitSchool.interactable = false;
		return true;
	}



	bool OffToUni()
	{
		EventHandler.instance.GenericEvent ("\nI started University.", false);
		player.university = true;
		player.inEducation = true;
		GoBackToUniversityButton.interactable = false;
		quitSchool.GetComponentInChildren<Text> ().text = "Dropout (University)"; 
		return true;
	}

	bool NoToUni()
	{
		EventHandler.instance.GenericEvent ("\nI decided not to go to University.", false);
		player.inEducation = false;
		player.university = false;
		quitSchool.interactable = false;
		return true;
	}

	/// <summary>
	/// Returns false without selecting when the helper rejects the choice.
	/// </summary>
	bool ValidateDegreeName(DegreeSelectorHelper helper)
	{

		if (!helper.Validate ()) 
		{
			return false;
		}
		SelectDegree ();

		return true;

	}

	bool SelectDegree()
	{
		EventHandler.instance.GenericEvent ("\nI am studying " + player.degree + ".", false);
		// A first degree ends at 21 (20 for a bright player who starts before 20), or three years
		// on when begun at 21 or later; a later one takes three years from the current age, so
		// starting at 30 means leaving at 33.
		if (uniFirstTime == true) 
		{
			uniLeavingAge = player.age < 21 ? 21 : player.age + 3;
			if (player.intelligence >= 95 && player.age < 20) 
			{
				uniLeavingAge = 20;
			}

		} 
		else if (uniFirstTime == false) 
		{
			uniLeavingAge = player.age + 3;
		}

		// Clearing uniFirstTime makes any later degree use the three-year rule and stops Educate
		// from forcing uniLeavingAge to 20. The dropout flag that QuitSchool set is also reset.
		uniFirstTime = false;
		player.inEducation = true;
		player.university = true;
		player.dropout = false;
		MH.OpenEventsPage ();
		GoBackToUniversityButton.interactable = false;
		return true;
	}


	/// <summary>
	/// The count is intelligence / 10, so 57 gives 5 qualifications at C. Bands share borders at 32
	/// and 42, and there the earlier branch wins, so 42 is a D. Intelligence of 10 or less matches
	/// no band and leaves averageGrade unchanged.
	/// </summary>
	void GetGrade()
	{
		amountRecentQualifications = player.intelligence / 10;
		amountRecentCollegeQualifications = UnityEngine.Random.Range (2, 5);
		

		if (player.intelligence > 10 && player.intelligence <= 21) 
		{
			averageGrade = "F";
		} 

		else if (player.intelligence >= 22 && player.intelligence <= 32) 
		{
			averageGrade = "E";
		} 

		else if (player.intelligence >= 32 && player.intelligence <= 42) 
		{
			averageGrade = "D";
		} 

		else if (player.intelligence >= 42 && player.intelligence <= 65) 
		{
			averageGrade = "C";
		}

		else if (player.intelligence >= 66 && player.intelligence <= 75) 
		{
			averageGrade = "B";
		}

		else if (player.intelligence >= 76 && player.intelligence <= 87) 
		{
			averageGrade = "A";
		}

		else if (player.intelligence >= 88) 
		{
			averageGrade = "A*";
		}
	}


	/// <summary>
	/// For example, 65 gives a 2:1 and 70 or more gives a First. A negative value matches no band
	/// and leaves uniGrade unchanged.
	/// </summary>
	void getUniDegree()
	{
		
		if (player.intelligence >= 0 && player.intelligence <= 39) 
		{
			uniGrade = "Fail";
		}
		else if (player.intelligence >= 40 && player.intelligence <= 49) 
		{
			uniGrade = "Third";
		}
		else if (player.intelligence >= 50 && player.intelligence <= 59) 
		{
			uniGrade = "2:2";
		}
		else if (player.intelligence >= 60 && player.intelligence <= 69) 
		{
			uniGrade = "2:1";
		}
		else if (player.intelligence >= 70) 
		{
			uniGrade = "First";
		}
		degreeStatBonuses ();
		CVRank ();
	}


	/// <summary>
	/// Keyword checks are case-sensitive and the first match wins, so a degree name containing both
	/// "Art" and "Science" only raises artistic. Every degree then appends "Graduate" and adds the
	/// same 1 to 4 to both intelligence and social; intBonus, 5 to 9, only feeds the art, music and
	/// fitness branches.
	/// </summary>
	void degreeStatBonuses()
	{
		int intBonus = Random.Range (5, 10);
		int socialBonus = Random.Range (1, 5);
		if (player.degree.Contains ("Art")) 
		{
			player.artistic += intBonus;
		} 
		else if (player.degree.Contains ("Busi")) 
		{
			player._CVRank += "Business";
		} 
		else if (player.degree.Contains ("Compu") || player.degree.Contains ("Hardware") || player.degree.Contains ("Software")) 
		{
			player._CVRank += "Computer";
		} 
		else if (player.degree.Contains ("Edu") || player.degree.Contains ("Teach")) 
		{
			player._CVRank += "Education";
		} 
		else if (player.degree.Contains ("Health") || player.degree.Contains ("Medical") || player.degree.Contains ("Nursing")) 
		{
			player._CVRank += "Medical";
		} 
		else if (player.degree.Contains ("Music")) 
		{
			player.musical += intBonus;
		} 
		else if (player.degree.Contains ("Physical") || player.degree.Contains ("Sport")) 
		{
			player.fitness += intBonus;
		} 
		else if (player.degree.Contains ("Science") || player.degree.Contains ("Bio") || player.degree.Contains ("Chemistry")) 
		{
			player._CVRank += "Science";
		}
		player._CVRank += "Graduate";
		player.intelligence += socialBonus;
		player.social += socialBonus;
		player.degreeCount++;
	}


	public void QuitSchool()
	{
		// The stage quit is judged by age: under 16 is school, 16 to 20 is college, 21 or more is
		// university, as is any age for a university student.
		if (player.age < 16) 
		{
			EventHandler.instance.GenericEvent ("I decided to quit school.", false);
		}

		else if (player.age >= 16 && player.age < 21 && !player.university) 
		{
			EventHandler.instance.GenericEvent ("\nI decided to quit college.", false);
		}

		else if (player.age >= 21 || player.university) 
		{
			EventHandler.instance.GenericEvent ("\nI decided to quit university.", false);
			player.degree = string.Empty;
			player.degreeClassification = string.Empty;
		}

		events.GeneralAlert ("Dropout", "You have left education.");
		// The school and college blocks in Educate both need dropout to be false, so setting it
		// stops them.
		player.dropout = true;
		player.inEducation = false;
		player.unemployed = true;
		quitSchool.interactable = false;

		// A partner may argue over dropping out unless net worth reaches one million; Normal
		// partners always argue, others on a roll of 0 to 75 out of 0 to 99, about 76%.
		if (player.partner != null && player.netWorth < 1000000) 
		{
			if (player.partnerPersonality == BasePerson.PartnerPersonalityType.Normal) 
			{
				romanceH.argument ("I dropped out of education");
			} 
			else if (UnityEngine.Random.Range (0, 100) <= 75) 
			{
				romanceH.argument ("I dropped out of education");
			}
		}
	}

	/// <summary>
	/// Tiers are tested strictest first, and each call appends a tag to _CVRank, so repeated calls
	/// pile up tags. For example, college and university with 12 years' experience and 3 degrees
	/// gives "High". The "Medium" tier leaves the qualRank text unchanged.
	/// </summary>
	public void CVRank()
	{
		if (player.college == true && player.university == true && player.yearsOfExperience >= 10 && player.degreeCount >= 5) {
			qualRank.text = "You are Einstein.";
			player._CVRank += "Genius";
		} else if (player.college == true && player.university == true && player.yearsOfExperience >= 10) {
			qualRank.text = "You are super qualified.";
			player._CVRank += "High";
		} else if (player.college == true && player.university == true) {
			player._CVRank += "Medium";
		} else if (player.college == true) {
			qualRank.text = "You have a good amount of qualifications.";
			player._CVRank += "Low";
		} else if (player.secondarySchool == true) {
			qualRank.text = "You have a low amount of qualifications.";
			player._CVRank += "Low";
		}else if (player.secondarySchool == false && player.drivingLicense == true) {
			qualRank.text = "At least you can drive...";
		} else {
			qualRank.text = "You are not qualified for much (or anything).";
		}
	}

	/// <summary>
	/// Reopens the degree selector for a return to study, with a Cancel option that Educate's
	/// version lacks.
	/// </summary>
	public void GoBackToUniversity()
	{
		var degreeDialog = degreeSelector.Template ();
		degreeDialog.Show("Degree Selector",
			"Your University offers:",
			new DialogActions
			{
				{"Select", () => ValidateDegreeName(degreeDialog.GetComponent<DegreeSelectorHelper>())},
				{"Cancel", Dialog.Close},
			},
			"Select",
			new Color(0f, 0f, 0f, 0.8f));

	}

}
