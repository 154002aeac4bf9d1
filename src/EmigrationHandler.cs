/*
 * Moves the player to another country by legal emigration, by illegal immigration or, from a North
 * Korea that bars leaving, by defection. A chosen destination is validated and then looked up by
 * name in CountryHandler. FullEmigration then either moves the player at once if one of four tests
 * passes, or offers the illegal route. A move quits the job, records the previous country, decides
 * whether the partner and each child follow, drops social media where the new country bans it, and
 * then rebuilds job names and houses.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;


public class EmigrationHandler : MonoBehaviour {

	public You player;

	public Dialog emigrationDialog;
	public Dialog immigrationDialog;
	public Dialog defectDialog;

	public JobsHandler jobH;
	public PrisonHandler prisonH;
	public RomanceHandler romanceH;
	public HouseHandler houses;
    public MenuHandler MH;

	/// <summary>
	/// Set to the target country just before an arrest for illegal entry or defection.
	/// </summary>
	public string immigrationCountry;



	public void LoadEmigrationDialog()
	{
		// A North Korea that bars leaving offers only defection, and the return skips the normal
		// migrate dialog.
		if(player.CountryLivingIn.countryName == "North Korea" && player.CountryLivingIn.allowCitizenLeave == false)
		{
			defectDialog.Template().Show("Defector",
				"You unable to leave the country. \n\n Will you try to defect to South Korea?",
				new DialogActions{
					{"Defect", defection},
					{"Cancel", Dialog.Close},
				},
				"Defect",
				new Color(0f, 0f, 0f, 0.8f));
			return;
		}

		// The Emigrate lambda reads emigrateDestination when it is clicked, so it gets the choice
		// made in this shown copy of the dialog.
		var emiD = emigrationDialog.Template ();
		emiD.Show("Migrate",
			null,
			new DialogActions
			{
				{"Emigrate", () => ValidateEmigrateDestination(emiD.GetComponent<EmigrationDialog> (), emiD.GetComponent<EmigrationDialog>().emigrateDestination)},
				{"Cancel", Dialog.Close},
			},
			"Emigrate",
			new Color(0f, 0f, 0f, 0.8f));
	}

	/// <summary>
	/// Returns false without moving when the dialog rejects its input.
	/// </summary>
	bool ValidateEmigrateDestination(EmigrationDialog emigrateD, string country)
	{
		if (!emigrateD.Validate ()) {
			return false;
		}
		emigrate (country);
		return true;
	}


	/// <summary>
	/// In this linear search a later match overwrites an earlier one. A name found nowhere leaves a
	/// new default Country, which still goes on to FullEmigration.
	/// </summary>
	public bool emigrate(string place)
	{
		CountryHandler.Country country = new CountryHandler.Country();
		for (int i = 0; i < CountryHandler.instance.country.Count; i++) 
		{
			if (CountryHandler.instance.country [i].countryName == place) 
			{
				country = CountryHandler.instance.country [i];
			}
		}
		FullEmigration (country);
		return true;
	}


	public void FullEmigration(CountryHandler.Country country)
	{
		// Any one test qualifies: being at university, five or more past jobs, a salary at or
		// above the average income, or net worth of at least twelve times that income. With an
		// average of 30000, a net worth of 360000 passes.
		if (player.university == true || player.jobHistory.Count >= 5 || player.currentJob.annualSalary >= country.avgCountryIncome || player.netWorth >= country.avgCountryIncome * 12) 
		{
			if (player.unemployed == false && player.retired == false)
				jobH.QuitJob ();

			EventHandler.instance.GenericEvent ("\nI emigrated to " + country.countryName + ".", false);
			player.immigrant = false;
			player.previousCountry = player.CountryLivingIn;
			player.CountryLivingIn = country;

			if (player.partner != null) 
			{
				// The partner follows on a roll of 0 to 99 at or below relationshipStability, so a
				// stability of 60 succeeds on 61 of 100 rolls.
				if (UnityEngine.Random.Range (0, 100) <= player.relationshipStability) 
				{
					EventHandler.instance.GenericEvent ("\nMy partner " + player.partner.firstName + " came with me.", false);
					player.partner.CountryLivingIn = country;
				} 
				else 
				{
					EventHandler.instance.GenericEvent ("\nMy partner " + player.partner.firstName + " didn't come with me.", false);
					romanceH.youLeave ();
				}
			}

			if (player.children.Count > 0)
			{
				string childrenString = "Your children:\n";
				// Under 18 always come; adults stay if moved out or employed, judged by an empty job
				// title.
				foreach (Person kid in player.children) 
				{
					if (kid.age < 18) 
					{
						childrenString += kid.firstName + " is coming with you\n";
						kid.CountryLivingIn = country;
					} 

					else if (kid.movedOutOfParents == true) 
					{
						childrenString += kid.firstName + " is <b>not</b> coming with you\n";
					}

					else if (kid.age >= 18 && string.IsNullOrEmpty(kid.currentJob.jobTitle) && kid.movedOutOfParents == false) 
					{
						childrenString += kid.firstName + " is coming with you\n";
						kid.CountryLivingIn = country;
					}

					else if (kid.age >= 18 && !string.IsNullOrEmpty(kid.currentJob.jobTitle)) 
					{
						childrenString += kid.firstName + " is <b>not</b> coming with you\n";
					}

					else
					{
						childrenString += kid.firstName + " is coming with you\n";
						kid.CountryLivingIn = country;
					}
				}
				EventHandler.instance.GeneralAlert (country.countryName, childrenString);

			}

			// This is checked after the move, so it tests the new country's rules.
			if (player.CountryLivingIn.allowSocialMedia == false && player.onSocialMedia == true) 
			{
				EventHandler.instance.GenericEvent ("\nMy social media account was deactivated.", false);
				player.onSocialMedia = false;
			}

			jobH.ConstructJobNames ();
			houses.HousesAvailable ();
			return;
		}

		immigrationDialog.Template().Show("Sneaky",
			"You can't emigrate to " + country.countryName + ". You have the chance to immigrate illegally. \n\n Will you try?",
			new DialogActions{
				{"Yes", () => ImmigrateYes(country)},
				{"No", () => ImmigrateNo(country)},
			},
			"No",
			new Color(0f, 0f, 0f, 0.8f));
		return;
	}


	bool ImmigrateYes(CountryHandler.Country country)
	{
		// Gives four equally likely outcomes, 0 to 3: success, deportation, arrest or death.
		int randomOutcome = UnityEngine.Random.Range (0, 4);
		if (randomOutcome == 0) 
		{
			EventHandler.instance.GenericEvent("\nI immigrated to " + country.countryName + ".",false);
			Emigrate (country, true);
            MH.OpenEventsPage();
        }
		else if(randomOutcome == 1)
		{
			EventHandler.instance.GenericEvent ("\nI was caught trying to immigrate to " + country.countryName + " and I was deported.", false);
			MH.OpenEventsPage ();
		}
		else if(randomOutcome == 2)
		{
			immigrationCountry = country.countryName;
			prisonH.Arrested (player, "immigration", string.Empty);
		}
		else if(randomOutcome == 3)
		{
			// The country changes before death is called.
			player.CountryLivingIn = country;
			player.death (player, "trying to cross the border");
		}
		return true;
	}

	bool ImmigrateNo(CountryHandler.Country country)
	{
		EventHandler.instance.GenericEvent ("\nI didn't immigrate to " + country.countryName + ".", false);
		return true;
	}


	/// <summary>
	/// Used for illegal immigration and defection with immigrated set to true. It quits any job
	/// while employed, with no retired check, and the partner follows on a 50/50 roll rather than
	/// on relationshipStability.
	/// </summary>
	void Emigrate(CountryHandler.Country country, bool immigrated)
	{
		
		if (player.unemployed == false) 
		{
			jobH.QuitJob ();

		}
		
		if(immigrated == false)
		{
			EventHandler.instance.GenericEvent ("\nI emigrated to " + country.countryName + ".", false);
			player.immigrant = false;
		}

		if (immigrated == true) 
		{
			player.immigrant = true;

		}

			player.previousCountry = player.CountryLivingIn;
			player.CountryLivingIn = country;

		if (player.partner != null) 
		{
			if (UnityEngine.Random.Range (0, 2) == 0) 
			{
				EventHandler.instance.GenericEvent ("\nMy partner " + player.partner.firstName + " came with me.", false);
				player.partner.CountryLivingIn = country;
			} 
			else 
			{
				EventHandler.instance.GenericEvent ("\nMy partner " + player.partner.firstName + " didn't come with me.", false);
				romanceH.youLeave ();
			}
		}

		if (player.children.Count > 0)
		{
			string childrenString = "Your children:\n";

			foreach (Person kid in player.children) 
			{
				if (kid.age < 18) 
				{
					childrenString += kid.firstName + " is coming with you\n";
					kid.CountryLivingIn = country;
				} 

				else if (kid.movedOutOfParents == true) 
				{
					childrenString += kid.firstName + " is <b>not</b> coming with you\n";
				}

				else if (kid.age >= 18 && string.IsNullOrEmpty(kid.currentJob.jobTitle) && kid.movedOutOfParents == false) 
				{
					childrenString += kid.firstName + " is coming with you\n";
					kid.CountryLivingIn = country;
				}

				else if (kid.age >= 18 && !string.IsNullOrEmpty(kid.currentJob.jobTitle)) 
				{
					childrenString += kid.firstName + " is <b>not</b> coming with you\n";
				}

				else
				{
					childrenString += kid.firstName + " is coming with you\n";
					kid.CountryLivingIn = country;
				}
			}
			EventHandler.instance.GeneralAlert (country.countryName, childrenString);

		}

		if (player.CountryLivingIn.allowSocialMedia == false && player.onSocialMedia == true) 
		{
			EventHandler.instance.GenericEvent ("\nMy social media account was deactivated.", false);
			player.onSocialMedia = false;
		}

		jobH.ConstructJobNames ();
		houses.HousesAvailable ();
	}


	/// <summary>
	/// On a roll of 0 to 99, 61 to 99 (39%) kills the player, 21 to 60 (40%) leads to arrest, and 0
	/// to 20 (21%) succeeds.
	/// </summary>
	bool defection()
	{
		int defectionRandom = Random.Range (0, 100);
		CountryHandler.Country country = new CountryHandler.Country();
		for (int i = 0; i < CountryHandler.instance.country.Count; i++) 
		{
			if(CountryHandler.instance.country[i].countryName == "South Korea")
				country = CountryHandler.instance.country [i];
		}
		if (defectionRandom <= 100 && defectionRandom > 60) 
		{
			player.CountryLivingIn = country;
			player.death (player, "trying to defect");
		} 
		else if (defectionRandom <= 60 && defectionRandom > 20) 
		{
			immigrationCountry = "South Korea";
			prisonH.Arrested (player, "defecting", string.Empty);
		} 
		else 
		{
			EventHandler.instance.GenericEvent ("\nI defected to " + country.countryName + ".", false);
			Emigrate (country, true);
            MH.OpenEventsPage();
		}
		return true;
	}
}
