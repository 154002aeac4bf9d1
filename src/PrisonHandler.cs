/*
 * Runs a character's arrest, sentencing and prison life. PoliceWarning either lets the person off
 * or calls Arrested, which calls GetJailTime to pick a sentence and add a PrisonSentence record to
 * the person's crimes, then strips job and education. InJail is then called once per year served;
 * it applies random fights, riots and partner break-ups, and calls ReleasedFromJail once the
 * person's age reaches the release age of their latest record. ViewCrime lists those records back
 * for the player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PrisonHandler : MonoBehaviour {
	[System.Serializable]
	public struct PrisonSentence {
		public string crime;
		public int prisonTime;
		public int releaseAge;
	}
		
	public DamageHandler damage;
	public JobsHandler job;
	public TextAsset _crimes;
	/// <summary>
	/// Filled from the lines of _crimes when that asset is set; otherwise it keeps whatever was
	/// assigned in the inspector.
	/// </summary>
	public string[] crimes;
	public Text CVRank;
	/// <summary>
	/// Becomes interactable once GetJailTime records the first conviction.
	/// </summary>
	public Button criminalHistory;
	private AgeHandler ageH;
	private You player;
	public EmigrationHandler emigrationH;
	public MenuHandler MH;

	[Header("Dialogs")]
	public UIWidgets.Dialog convictionsD;
	public UIWidgets.Dialog joinRiotD;

	public void Start () {
		LoadCrimes ();
		ageH = GameObject.FindGameObjectWithTag ("Handlers").GetComponent<AgeHandler> ();
		player = GameObject.Find ("Player").GetComponent<You> ();
	}

	public void LoadCrimes () {
		if (_crimes != null) {
			crimes = _crimes.text.Split ('\n');	
		}
		System.Array.Resize (ref crimes, crimes.Length);
	}

	/// <summary>
	/// Draws one number in 0–34, so a fight, a riot or a partner leaving each has a 1 in 35 chance
	/// per call, and at most one of them happens.
	/// </summary>
	public void InJail (Person person) {
		person.happiness -= 5;
		int rnd = Random.Range (0, 35);
		person.yearsInPrison ++;
		if (rnd == 2) {
			PrisonFight (person);
		}
		else if (rnd == 4) {
			PrisonRiot (person);
		}
		else if (rnd == 6) {
			if (person.partner != null) {
				GameObject.Find("Handlers").GetComponent<RomanceHandler>().partnerLeaves();
			}
		}
		// The release check uses only the latest record, so release happens in the call where age
		// equals the last releaseAge exactly.
		if (person.crimes.Last().releaseAge == person.age) {
			ReleasedFromJail (person);
		}
		// This checks the player rather than the person passed in, and gives the transfer message
		// when the player turns 18 inside.
		if (player.age == 18 && player.prisoner) {
			EventHandler.instance.GenericEvent ("\nI was transferred to a prison.");
		}
	}

	public void PoliceWarning (Person person, string arrestReason, string situation = null) {
		// The first detention only gives a warning. Every later one leads to an arrest, and the
		// message depends on whether there are earlier convictions or only earlier warnings.
		if (person.policeWarnings == 0) {
			EventHandler.instance.GenericEvent ("\nI was detained by police, and released with a warning.");
		}
		else if (person.crimes.Count > 0) {
			EventHandler.instance.GenericEvent ("\nI was detained by police.");
			EventHandler.instance.GenericEvent ("\nMy previous crimes have gone against me.");
			Arrested (person, arrestReason, null);
		}
		else {
			EventHandler.instance.GenericEvent ("\nI was detained by police.");
			EventHandler.instance.GenericEvent ("\nMy previous warnings have gone against me.");
			Arrested (person, arrestReason, null);
		}
		// The counter goes up on every call, including calls that end in an arrest.
		person.policeWarnings ++;
	}

	/// <summary>
	/// Sentencing runs first, so the new record exists before the job, school and partner effects
	/// that follow.
	/// </summary>
	public void Arrested (Person person, string arrestReason, string situation = null) {
		person.prisoner = true;
		GetJailTime (person, arrestReason, situation);
		if (person.name == "Player") {
			ageH.PrisonButtonDisable();
			MH.OpenEventsPage ();
		}
		if (!person.unemployed && !person.retired) {
			job.GetFired (person);	
		}
		// School leavers under 16 and college students aged 16–18 are handled in separate bands.
		// The university check below is separate, so it can also apply.
		if (person.inEducation && person.age < 16) {
			person.inEducation = false;
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI was kicked out of school.");
				CVRank.text = "You went to prison before finishing school.";
				GameObject.Find ("Handlers").GetComponent<EducationHandler> ().quitSchool.interactable = false;
				player.secondarySchool = false;
			}
		}
		else if (person.inEducation && person.age >= 16 && person.age <= 18) {
			person.inEducation = false;
			person.college = false;
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI was kicked out of college.");
				GameObject.Find ("Handlers").GetComponent<EducationHandler> ().quitSchool.interactable = false;
			}
		}
		if (person.inEducation && person.university) {
			person.inEducation = false;
			person.university = false;
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI was kicked off of my " + person.degree +" university course.");
			}
			person.degree = string.Empty;
			person.degreeClassification = string.Empty;
		}
		// Random.Range(1, 3) returns 1 or 2, so a partner leaves half the time.
		if (person.partner != null && Random.Range (1, 3) == 1) {
			GameObject.Find ("Handlers").GetComponent<RomanceHandler> ().partnerLeaves ();
		}
		// Hides every open dialog so that no prompt from before the arrest stays on screen.
		var objects = FindObjectsOfType(typeof(UIWidgets.Dialog)) as UIWidgets.Dialog[];
		foreach (var obj in objects) {
			if (obj.gameObject.activeSelf) {
				obj.Hide ();
			}
		}
		job.jobs.Clear ();
	}

	public void GetJailTime (Person person, string arrestReason, string situation) {
		int sentence = 0;
		string arrestString = string.Empty;
		string jailType = string.Empty;
		if (person.age < 18) {
			jailType = "young offender institute";
		}
		else if (person.age >= 18) {
			jailType = "prison";
		}
		if (arrestReason == "assault") {
			// Unity's integer Random.Range excludes its maximum, so this gives 1–4 years. Ranges
			// such as (1,2) always give 1.
			sentence = Random.Range (1,5);
			arrestString = "I was caught fighting and I was jailed for " + sentence + " years.";
		}
		else if (arrestReason == "arguing") {
			sentence = Random.Range (1,2);
			arrestString = "I was jailed for " + sentence + " year(s) for being a public nuisance.";
		}
		else if (arrestReason == "burglary") {
			sentence = Random.Range (2,10);
			arrestString = "I was jailed for " + sentence + " year(s) for burglary.";
		}
		else if (arrestReason == "defecting") {
			// Equal bounds return that value, so the sentence equals the current age. At 30 this
			// means 30 years and release at 60.
			sentence = Random.Range (person.age, person.age);
			arrestString = "I was jailed for " + sentence + " year(s) for defecting.";
		}
		else if (arrestReason == "drug dealing") {
			// A repeat offender gets the age-length sentence described as life; a first offence
			// gets 1–13 years.
			if (person.crimes.Count > 0) {
				sentence = Random.Range (person.age, person.age);
				arrestString = "I was jailed for life for dealing drugs because of my previous offences.";
			}
			else {
				sentence = Random.Range (1, 14);
				arrestString = "I was jailed for " + sentence + " year(s) for dealing drugs.";
			}
		}
		else if (arrestReason == "drug possession") {
			sentence = Random.Range (1,2);
			arrestString = "I was jailed for " + sentence + " year(s) for the possession of drugs.";
		}
		else if (arrestReason == "immigration") {
			sentence = Random.Range (4,10);
			arrestString = "I was caught trying to immigrate to " + emigrationH.immigrationCountry + " and I was jailed for " + sentence + " years.";
		}
		else if (arrestReason == "manslaughter") {
			sentence = Random.Range (1,10);
			arrestString = "I was jailed for " + sentence + " years for manslaughter.";
		}
		else if (arrestReason == "murder") {
			// With a partner, 0–2 is drawn and values up to 1 start an argument, which is 2
			// chances in 3.
			if (player.partner != null && Random.Range (0,3) <= 1) {
				GameObject.Find("Handlers").GetComponent<RomanceHandler>().argument ("I murdered someone");
			}
			sentence = Random.Range (10,29);
			arrestString = "I was jailed for " + sentence + " years for murder.";
		}
		else if (arrestReason == "noise complaint") {
			sentence = Random.Range (1,1);
			arrestString = "I was jailed for " + sentence + " year for a noise complaint.";
		}
		else if (arrestReason == "obstruction of justice") {
			sentence = Random.Range (4,10);
			arrestString = "I was jailed for " + sentence + " years for the obstruction of justice.";
		}
		else if (arrestReason == "protesting") {
			sentence = Random.Range (5,10);
			arrestString = "I was jailed for " + sentence + " years for protesting against the Government.";
		}
		else if (arrestReason == "soliciting a prostitute") {
			sentence = Random.Range (1,2);
			arrestString = "I was jailed for " + sentence + " years for soliciting a prostitute.";
		}
		// A reason not matched above leaves the sentence at 0 and the message empty.
		if (person.name == "Player") {
			EventHandler.instance.GenericEvent ("\n" + arrestString);
			EventHandler.instance.GenericEvent ("\nI started serving my sentence in a " + jailType + ".");
		}
		// The burglary situation reports the sentence as a third party's, in addition to any
		// messages for the player.
		if (situation == "burglary") {
			EventHandler.instance.GenericEvent ("\nThe burglar was jailed for " + sentence + " years.");
		}
		person.happiness -= sentence;
		PrisonSentence newCrime;
		newCrime.crime = arrestReason;
		newCrime.prisonTime = sentence;
		// Example: arrested at 25 for a 4-year sentence gives releaseAge 29, the age InJail
		// compares against.
		newCrime.releaseAge = person.age + sentence;
		person.crimes.Add (newCrime);
		criminalHistory.interactable = true;
	}

	private void PrisonFight (Person person) {
		if (person.name == "Player") {
			EventHandler.instance.GenericEvent ("\nI was involved in a fight.");
		}
		int fightDamage = Random.Range (1, 5);
		damage.getDamage (person, fightDamage, "BeAssaulted", "prison fight", false);
	}

	/// <summary>
	/// Only shows the choice. The "Join" action runs JoinPrisonRiot, and "Ignore" closes the dialog
	/// with no effect.
	/// </summary>
	public void PrisonRiot (Person person) {
		string jailType = string.Empty;
		if (person.age < 18) {
			jailType = "young offender institute";
		}
		else if (person.age >= 18) {
			jailType = "prison";
		}
		joinRiotD
			.Template()
			.Show("Riot!", "There is a riot in the " + jailType + ".\n\nWhat will you do?", 
				new UIWidgets.DialogActions(){
					{ "Join", delegate {
						return JoinPrisonRiot (person);
					} },
					{ "Ignore", UIWidgets.Dialog.Close},
				}, "Join", null, null, true, null, 
				new Color(0,0,0,0.8f), null);
	}

	private bool JoinPrisonRiot (Person person) {
		// riotOutcome 0–14 splits into three equal bands of five: a light beating, a weapon attack
		// and a gang beating.
		int riotOutcome = Random.Range (0, 15);
		// injuryDamage (2–7) is the damage for the weapon and gang cases. healthLoss (1–4) is taken
		// straight from health in the light case.
		int injuryDamage = Random.Range (2, 8);
		int healthLoss = Random.Range (1, 5);
		if (person.name == "Player") {
			EventHandler.instance.GenericEvent ("\nI was involved in a prison riot.");
		}
		if (riotOutcome < 5) {
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI have been beaten but suffered no serious injuries.");
			}
			// The light case lowers health directly instead of going through the damage handler.
			person.health -= healthLoss;
		}
		else if (riotOutcome >= 5 && riotOutcome < 10) {
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI have been attacked with a " + damage.GetRandomWeapon ("melee") + ".");
			}
			damage.getDamage (person, injuryDamage, "BeAssaulted", "prison riot", false);
		}
		else if (riotOutcome >= 10 && riotOutcome < 15) {
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI have been beaten by a gang of people.");
			}
			// Same damage as the weapon case, but recorded under the "fight" label rather than
			// "prison riot".
			damage.getDamage (person, injuryDamage, "BeAssaulted", "fight", false);
		}
		return true;
	}

	public void ReleasedFromJail (Person person) {
		// The person leaves prison unemployed, whatever job they had before.
		person.SetUnemployed (person);
		person.prisoner = false;
		if (person.name == "Player") {
			EventHandler.instance.GenericEvent ("\nI finished serving my sentence after " + person.crimes.Last().prisonTime + " year(s).");
			// A player who had immigrated is sent back to the country they came from, and the
			// immigrant flag is cleared.
			if (player.immigrant == true) {
				EventHandler.instance.GenericEvent ("\nI was deported back to " + player.previousCountry.countryName + ".");
				player.CountryLivingIn = player.previousCountry;
				player.immigrant = false;
			}
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f, (bool success) => { });
			// The latest sentence length is submitted as the score.
			Social.ReportScore (person.crimes.Last().prisonTime, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => { });
		}
		// This runs for every release, not only the player's.
		ageH.DeadButtonEnable ();
	}

	public void ViewCrime () {
		string allCrimes = string.Empty;
		for (int i = 0; i < player.crimes.Count; i++) {
			// Sentencing age comes from releaseAge minus prisonTime. For example, release at 40
			// after 10 years prints "at age 30".
			allCrimes = allCrimes + "Served " + player.crimes[i].prisonTime + " year(s) for " + player.crimes[i].crime
				+ " at age " + (player.crimes[i].releaseAge - player.crimes[i].prisonTime) + ".\n";
		}
		// Shows every conviction in one dialog whose only action is Close.
		convictionsD
			.Template()
			.Show("Convictions", allCrimes, 
				new UIWidgets.DialogActions(){
					{ "Close", UIWidgets.Dialog.Close},
				},"Yes", null, null, true, null, 
				new Color(0,0,0,0.8f), null);
	}
}
