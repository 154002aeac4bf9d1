/*
 * Handles the mortgage side of being in debt. On a coin flip, CheckDebt shows a debt dialog and
 * adds a bank warning to each house that is not owned. It then acts on the warning counts. A count
 * of exactly three sends the first such house to court through RepossessHouse. Four or more can
 * end in LoseHouse, which removes the house and makes the player homeless.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebtHandler : MonoBehaviour {

	public You player;
	public EventHandler events;
	public HouseHandler house;
	public UIWidgets.Dialog debtDialog;

	public void CheckDebt(){
		
		// Range(0, 2) gives 0 or 1, so the warning step runs on half the calls even when every
		// other condition holds.
		int coinFlip = Random.Range(0, 2);

		if (coinFlip == 0 && player.bankBalance < 0 && player.inEducation == false && player.age >= 18 && player.movedOutOfParents == true && player.prisoner == false){

			debtDialog.Template().Show("Debt!", "You are in debt!", new UIWidgets.DialogActions() {

				{ "OK", UIWidgets.Dialog.Close },

				{ "Get 25k (Watch Ad)", watchAd },

			}, "Get 25k (Watch Ad)", backgroundColor: new Color(0, 0, 0, 0.8f));

			if (player.houses.Count == 1){
				
				if (player.movedOutOfParents == true && player.bankBalance < 0) {
					
					if (player.houses [0].owned == false) {

						events.GeneralAlert("Debt!", "You are in debt!\n\nFind a better job or get a less expensive property.");

						EventHandler.instance.GenericEvent("\nMy mortgage lender has given me a warning as I have failed to make a payment on my mortgage.", false);

						HouseHandler.House house = player.houses [0];

						house.mortgage.bankWarnings++;

						player.houses [0] = house;
						
					}
					
				}
				
			} else if (player.houses.Count > 1){

				// With several unowned houses, each one gets a warning and its own alert in the
				// same call.
				for (int i = 0; i < player.houses.Count; i++){

					if (player.movedOutOfParents == true && player.bankBalance < 0) {

						if (player.houses[i].owned == false){

							events.GeneralAlert("Debt!", "You are in debt!\n\nFind a better job or sell some properties.");

							EventHandler.instance.GenericEvent("\nMy mortgage lender has given me a warning as I have failed to make a payment on my mortgage.", false);

							HouseHandler.House house = player.houses[i];

							house.mortgage.bankWarnings++;

							player.houses[i] = house;

						}

					}

				}

			}

		}

		for(int i = 0; i < player.houses.Count; i++){

			HouseHandler.House house = player.houses[i];

			// Only a count of exactly 3 goes to court, once per call. RepossessHouse never raises
			// the count, so the same house returns to court on later calls until another warning
			// moves it to 4.
			if (house.mortgage.bankWarnings == 3){

				RepossessHouse(i);

				break;

			}
			
		}

		// Losing a house at four or more warnings is itself a coin flip, and only the first
		// matching house is lost per call.
		int rand = Random.Range (0, 2);

		if (rand == 1){

			for(int i = 0; i < player.houses.Count; i++){

				HouseHandler.House house = player.houses[i];

				if (house.mortgage.bankWarnings >= 4){

					LoseHouse(player.houses[i]);

					break;

				}

			}

		}

	}

	bool watchAd(){
		
		OptionsHandler.instance.WatchAd ();

		return true;
	}

	void RepossessHouse(int i){
		
		// The branches that change the house store the changed copy back at i.
		HouseHandler.House house = player.houses[i];

		// Picks one of four equally likely outcomes, 1 to 4.
		int rand = Random.Range (1, 5);

		EventHandler.instance.GenericEvent("\nI have gone to court for not making payments on my mortgage.", false);

		if (rand == 1){
			
			LoseHouse(house);

		} else if (rand == 2){
			
			EventHandler.instance.GenericEvent("\nMy mortgage lender has given me another chance to make repayments.", false);

		} else if (rand == 3){

			int percent = Random.Range(5, 25);

			// Integer arithmetic: a 30000 salary at 10% takes 3000. monthlyAmount becomes (left /
			// term) / 12, so 120000 left over a 10-year term gives 1000.
			int salaryTaken = player.currentJob.annualSalary * percent / 100;

			house.mortgage.mortgageLeft -= salaryTaken;

			house.mortgage.totalPaid += salaryTaken;

			house.mortgage.monthlyAmount = (house.mortgage.mortgageLeft / house.mortgage.repaymentTerm) / 12;

			player.bankBalance -= salaryTaken;

			player.houses[i] = house;

			EventHandler.instance.GenericEvent("\nMy mortgage lender has taken " + percent + "% from my annual salary to help repayments.", false);

		} else if (rand == 4){

			int rand2 = Random.Range(1, 3);

			if (rand2 == 1){
				
				int randAmount = Random.Range (1, 10);

				house.mortgage.repaymentTerm += randAmount;

				house.mortgage.monthlyAmount = (house.mortgage.mortgageLeft / house.mortgage.repaymentTerm) / 12;

				EventHandler.instance.GenericEvent("\nMy mortgage lender extended my repayment term by " + randAmount + " years.", false);

			}

			if (rand2 == 2){
				
				// Range(1, rate - 1) gives 1 to rate - 2, so a rate of 5 drops to somewhere from 4
				// down to 2.
				int randAmount = Random.Range (1, house.mortgage.interestRate - 1);

				house.mortgage.interestRate -= randAmount;

				EventHandler.instance.GenericEvent("\nMy mortgage lender lowered my interest rate by " + randAmount + "%.", false);

			}

			player.houses[i] = house;

		}

	}

	void LoseHouse(HouseHandler.House house){
		
		string houseName = house.numberOfBedrooms + " bedroom " + house.propertyType.ToLower();

		// Both a call from RepossessHouse at three warnings and one from CheckDebt at four take
		// this message. Five or more warnings take the other one.
		if (house.mortgage.bankWarnings <= 4) {

			EventHandler.instance.GenericEvent ("\nThe court evicted me from my " + houseName + " because I did not follow previous instructions.", false);

		} else {

			EventHandler.instance.GenericEvent ("\nThe court granted my mortgage lender permission to evict me from my " + houseName + ".", false);

		}

		// Removes the house from the player's list and its name from the owned-house list. It then
		// makes the player homeless, whatever other houses they still hold.
		player.houses.Remove (house);

		HouseHandler h = GameObject.FindGameObjectWithTag ("Handlers").GetComponent<HouseHandler> ();

		h.ownedHouseList.DataSource.Remove (house.name);

		player.MakeHomeless (player);

	}

}
