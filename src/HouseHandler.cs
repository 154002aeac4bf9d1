/*
 * Generates property listings and handles buying them outright or by mortgage, plus viewing,
 * selling and parties for the player's homes. HousesAvailable refills the houses list and the
 * houseList view together through the generate methods, which keeps both in the same order so that
 * a selected row's index finds its House. buyHouse either pays in full through GetHouse or offers
 * a mortgage, whose dialog feeds mortgagePlan; mortgagePlan fills in the Mortgage before calling
 * GetHouse. GetHouse moves the listing into player.houses and ownedHouseList. The sell, details
 * and party actions then index player.houses by the owned list's selection.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using UnityEngine.Analytics;
using UIWidgets;

public class HouseHandler : MonoBehaviour {

    public ListView houseList; //<! The list for properies we haven't owned yet (as of current gen)
    public ListView ownedHouseList; //<! The list for what properties we currently own

    // Just used as a buffer to store what we just selected from either list.
    public string selectedHouseName;

    private You player; //<! Refers to the player
    private EventHandler events; //<! Refers to the EventHandler script

    public HousePageHandler HPH; //<! We need a reference to this to keep the amount updated

    //Mortgage Pop-ups
    [Header ("Dialog Windows")]
    public Dialog dialogBox;
    public Dialog mortgageDialog;
    public MortgageDialog morD;
    public Dialog houseDetails;

    //Used to choose between "a" and "an" before a property type
    private char[] vowels = { 'a', 'e', 'i', 'o', 'u' };

    //Generated properties available for purchase
    public List<House> houses = new List<House> ();

    /// <summary>
    /// Held by value, so every assignment, parameter and list read makes a separate copy; changes
    /// to a copy stay out of any list until that copy is stored again.
    /// </summary>
    [System.Serializable]
    public struct House {
        public string name;
        public List<Person> occupants;
        public string propertyType;
        /// <summary>
        /// Set to value / 1000 with integer division, so a 360,000 property has bills of 360.
        /// </summary>
        public int bills;
        public Mortgage mortgage;
        public bool
            houseInsurance;
        public int
            numberOfBedrooms;
        public int numberOfBathrooms;
        public bool parking;
        public bool garden;
        public int value;
        /// <summary>
        /// A letter from A to H that GetTaxBand derives from value.
        /// </summary>
        public string taxBand;
        public int annualTax;
        public bool livingIn;
        public bool owned;
    }

    /// <summary>
    /// Stays zeroed for properties bought outright; GetHouse treats a zero monthlyAmount, and
    /// HouseSold a zero repaymentTerm, as meaning there is no mortgage.
    /// </summary>
    [System.Serializable]
    public struct Mortgage {
        public int deposit;
        public int repaymentTerm;
        public int interestRate;
        public int monthlyAmount;
        public int totalPaid;
        /// <summary>
        /// Starts in mortgagePlan as value minus deposit; HouseSold subtracts it from the sale
        /// price.
        /// </summary>
        public int mortgageLeft;
        public int bankWarnings;
    }

    // Finds the player and the event handler
    public void Start () {
        // Needs a GameObject tagged Player with a You component and one named EventSystem with an
        // EventHandler; if either lookup finds nothing, the GetComponent call throws.
        player = GameObject.FindGameObjectWithTag ("Player").GetComponent<You>();
        events = GameObject.Find("EventSystem").GetComponent<EventHandler>();
        houseList.Start();
    }

    // Generates a number of homes and gives one of them to the father
    public void ParentHousesAvailable () {

        // Builds eight homes into houses without adding labels to houseList, then gives a random
        // one to the father; houses stays out of step with houseList until HousesAvailable clears
        // it.
        for (int i = 0; i < 8; i++)
        {

            House house = new House();
            // Int Range excludes the upper bound, giving 1 to 5 bedrooms here and 1 to 2 bathrooms
            // below.
            house.numberOfBedrooms = Random.Range (1, 6);
            {
                var bathrooms = house.numberOfBathrooms = Random.Range (1, 3);
                var baseValue = Random.Range (25000, 90000);
                var bedroomCost = baseValue * (house.numberOfBedrooms * 11) / 10;
                var bathroomCost = baseValue * (bathrooms * 5) / 10;

                house.name = house.numberOfBedrooms + " bedroom home, " + bathrooms + " bathroom(s)";

                int gardenCost = 0, parkingCost = 0;

                if (Random.Range (0, 2) == 1)
                    house.garden = true;
                if (Random.Range (0, 2) == 1)
                    house.parking = true;
                if (house.garden)
                {
                    house.name = house.name + ", garden";
                    gardenCost = baseValue * Random.Range (1, 20) / 10;
                }
                if (house.parking)
                {
                    house.name = house.name + ", off street parking";
                    parkingCost = baseValue * Random.Range (1, 5) / 10;
                }

                house.value = baseValue + bedroomCost + bathroomCost + gardenCost + parkingCost;
            }
            house.bills = house.value / 1000;
            house.taxBand = GetTaxBand (house.value);
            house.annualTax = GetAnnualTax (house.taxBand);
            houses.Add (house);
            
        }

        // The father receives a copy of the struct, so later changes to the listing do not reach
        // his house.
        player.father.houses.Add (houses[Random.Range (0, houses.Count)]);

    }

    public void HousesAvailable () {
        //Reset lists
        houses.Clear ();

        // houses was cleared above, so both lists start empty together and their indexes stay
        // paired.
        if (houseList.DataSource.Count > 0) {
            houseList.Clear();
        }

        for(int i = 0; i < 8; i++) {
            // Random.Range(0, 1) can only return 0, so every pass adds a house. Apartments come on
            // half the passes and mansions on one in ten, giving eight houses, about four
            // apartments and under one mansion on average, interleaved.
            if (Random.Range (0, 1) == 0) {
                generateHouse();
            }

            if (Random.Range(0, 2) == 0) {
                generateApartment();
            }

            if (Random.Range(0, 10) == 0) {
                generateMansion();
            }
        }
    }

    /// <summary>
    /// Builds a random house, derives its price, bills and tax, then appends the House to houses
    /// and its label to houseList at matching positions.
    /// </summary>
    private void generateHouse () {
        House house = new House ();
        house.numberOfBedrooms = Random.Range (1, 5);

        {
            var bathrooms = house.numberOfBathrooms = Random.Range (1, 3);
            var baseValue = Random.Range (50000, 90000);
            // Integer math on the base: each bedroom adds 110% of baseValue and each bathroom 50%,
            // so a 60,000 base with 3 bedrooms adds 198,000, and 2 bathrooms add 60,000.
            var bedroomCost = baseValue * (house.numberOfBedrooms * 11) / 10;
            var bathroomCost = baseValue * (bathrooms * 5) / 10;

            house.name = house.numberOfBedrooms + " bedroom home, " + bathrooms + " bathroom(s)";
            house.propertyType = "House";

            int gardenCost = 0, parkingCost = 0;
            if (Random.Range (0, 2) == 1)
                house.garden = true;
            if (Random.Range (0, 2) == 1)
                house.parking = true;
            if (house.garden)
            {
                house.name = house.name + ", garden";
                // Adds 10% to 190% of the base, in steps of 10%.
                gardenCost = baseValue * Random.Range (1, 20) / 10;
            }
            if (house.parking)
            {
                house.name = house.name + ", off street parking";
                // Adds 10% to 40% of the base.
                parkingCost = baseValue * Random.Range (1, 5) / 10;
            }

            // With a 60,000 base, 3 bedrooms, 2 bathrooms, a 50% garden and 20% parking, this
            // gives 60,000 + 198,000 + 60,000 + 30,000 + 12,000 = 360,000, which falls in band G.
            house.value = baseValue + bedroomCost + bathroomCost + gardenCost + parkingCost;
        }
        house.bills = house.value / 1000;
        house.taxBand = GetTaxBand (house.value);
        house.annualTax = GetAnnualTax (house.taxBand);
        houses.Add (house);

        int price = house.value / 1000;
        // Shows the value in whole thousands, such as "(360k)", and is added right after the House
        // so their indexes stay paired.
        houseList.DataSource.Add (house.name + " (" + price.ToString () + "k)");
    }

    private void generateApartment() {
        House apartment = new House();
        apartment.numberOfBedrooms = Random.Range(1, 3);

        {
            // Apartments always have exactly one bathroom, so bathroomCost is half the base.
            var bathrooms = apartment.numberOfBathrooms = 1;
            var baseValue = Random.Range (15000, 50000);
            var bedroomCost = baseValue * (apartment.numberOfBedrooms * 11) / 10;
            var bathroomCost = baseValue * (bathrooms * 5) / 10;

            apartment.name = apartment.numberOfBedrooms + " bedroom apartment, " + bathrooms + " bathroom(s)";
            apartment.propertyType = "Apartment";

            int gardenCost = 0, parkingCost = 0;
            // Apartments never get a garden, so the garden branch below does not run for them.
            apartment.garden = false;
            if (Random.Range (0, 2) == 1)
                apartment.parking = true;
            if (apartment.garden)
            {
                apartment.name = apartment.name + ", garden";
                gardenCost = baseValue * Random.Range (1, 20) / 10;
            }
            if (apartment.parking)
            {
                apartment.name = apartment.name + ", off street parking";
                parkingCost = baseValue * Random.Range (1, 5) / 10;
            }

            apartment.value = baseValue + bedroomCost + bathroomCost + gardenCost + parkingCost;
        }
        apartment.bills = apartment.value / 1000;
        apartment.taxBand = GetTaxBand(apartment.value);
        apartment.annualTax = GetAnnualTax(apartment.taxBand);
        houses.Add(apartment);

        int price = apartment.value / 1000;
        houseList.DataSource.Add(apartment.name + " (" + price.ToString() + "k)");
    }

    private void generateMansion() {
        House mansion = new House();
        // 6 to 9 bedrooms and 2 to 4 bathrooms. With garden and parking forced on, the lowest
        // possible value is 100,000 + 660,000 + 100,000 + 10,000 + 10,000 = 880,000.
        mansion.numberOfBedrooms = Random.Range(6, 10);

        {
            var bathrooms = mansion.numberOfBathrooms = Random.Range (2, 5);
            var baseValue = Random.Range (100000, 250000);
            var bedroomCost = baseValue * (mansion.numberOfBedrooms * 11) / 10;
            var bathroomCost = baseValue * (bathrooms * 5) / 10;

            mansion.name = mansion.numberOfBedrooms + " bedroom mansion, " + bathrooms + " bathroom(s)";
            mansion.propertyType = "Mansion";

            int gardenCost = 0, parkingCost = 0;
            mansion.garden = true;
            mansion.parking = true;
            if (mansion.garden)
            {
                mansion.name = mansion.name + ", garden";
                gardenCost = baseValue * Random.Range (1, 20) / 10;
            }
            if (mansion.parking)
            {
                mansion.name = mansion.name + ", off street parking";
                parkingCost = baseValue * Random.Range (1, 5) / 10;
            }

            mansion.value = baseValue + bedroomCost + bathroomCost + gardenCost + parkingCost;
        }
        mansion.bills = mansion.value / 1000;
        mansion.taxBand = GetTaxBand(mansion.value);
        mansion.annualTax = GetAnnualTax(mansion.taxBand);
        houses.Add(mansion);

        int price = mansion.value;
        string units = string.Empty;

        // Values of one million or more show in millions to one decimal, so 1,234,567 reads
        // "(1.2M)". Smaller ones, possible from 880,000 up, show in thousands, such as "(950K)".
        if (price >= 1000000 && price < 1000000000) {
            units = " (" + (price / 1000000.0).ToString ("0.#M") + ")" ;
        } else {
            price /= 1000;
            units =  " (" + price.ToString ("#,##0") + "K)" ;
        }

        houseList.DataSource.Add(mansion.name + units);
    }


    // Grade based on generated value
    private string GetTaxBand (int houseValue) {
        // Each band runs from just above the previous limit up to its own limit inclusive, so
        // 72,000 is A and 72,001 is B; every int reaches one of the eight branches, including
        // values at or below zero, which land in A.
        string taxBand = string.Empty;

        if (houseValue <= 72000)
            taxBand = "A";

        else if (houseValue > 72000 && houseValue <= 93000)
            taxBand = "B";

        else if (houseValue > 93000 && houseValue <= 122000)
            taxBand = "C";

        else if (houseValue > 122000 && houseValue <= 156000)
            taxBand = "D";

        else if (houseValue > 156000 && houseValue <= 216000)
            taxBand = "E";

        else if (houseValue > 216000 && houseValue <= 288000)
            taxBand = "F";

        else if (houseValue > 288000 && houseValue <= 577000)
            taxBand = "G";

        else if (houseValue > 577000)
            taxBand = "H";

        return taxBand;
    }

    //gets a tax amount based on current tax band from GetTaxBand 
    private int GetAnnualTax (string taxBand) {
        // A band not listed leaves the tax at 0. Upper bounds are exclusive, so band C yields
        // 1,400 to 1,599.
        int tax = 0;

        if (taxBand == "A")
            tax = Random.Range (1000, 1200);

        if (taxBand == "B")
            tax = Random.Range (1200, 1400);

        if (taxBand == "C")
            tax = Random.Range (1400, 1600);

        if (taxBand == "D")
            tax = Random.Range (1600, 1800);

        if (taxBand == "E")
            tax = Random.Range (1900, 2300);

        if (taxBand == "F")
            tax = Random.Range (2300, 2600);

        if (taxBand == "G")
            tax = Random.Range (2600, 3200);

        if (taxBand == "H")
            tax = Random.Range (3200, 3400);

        return tax;
    }

    //prep for purchase of a house
    public void SelectHouse () {
        selectedHouseName = houseList.DataSource[houseList.SelectedIndex];
        // The first "(" in a name is the one in "bathroom(s)", so the kept text ends at "...
        // bathroom".
        int index = selectedHouseName.IndexOf("(");

        // Requiring an index above 0 stops a label that starts with "(" from being cut down to
        // nothing.
        if (index > 0) {
            selectedHouseName = selectedHouseName.Substring(0, index)
                .Trim ();
        }
    }

    public void SelectOwnedHouse () {
        selectedHouseName = ownedHouseList.DataSource[ownedHouseList.SelectedIndex];
        // Owned rows hold the bare House name, so this cut also lands in "bathroom(s)".
        int index = selectedHouseName.IndexOf("(");

        if (index > 0) {
            selectedHouseName = selectedHouseName.Substring(0, index)
                .Trim ();
        }
    }

    public void buyHouse () {
        // An index of -1 means no row is selected.
        if (houseList.SelectedIndex == -1) {
            events.GeneralAlert ("Try Again", "You haven't selected a property...");
        } else {
            var tempHouse = houses[houseList.SelectedIndex];

            int housePrice = tempHouse.value;
            // An integer tenth of the price: a 360,000 property needs at least 36,000 in the bank
            // before a mortgage is offered.
            int minimumDeposit = housePrice / 10;

            if (player.bankBalance >= housePrice) {
                GetHouse (tempHouse);
            } else if (player.bankBalance >= minimumDeposit) {
                // Beginning of mortgage evaluation
                int interest = Random.Range (1, 10);

                Dialog dialog = dialogBox.Template();
                dialog.Show (
                    "Bad News", "You can't afford the " + tempHouse.propertyType.ToLower () + ".\n\nDo you want to get a mortgage with a " + interest + "% interest rate?",
                    new DialogActions () {
                        { "Yes", () => mortgageCustomiser(tempHouse, interest) },
                        { "No", () => Dialog.Close () }
                    },
                    "Yes",
                    null, null,
                    true,
                    null,
                    new Color (0f, 0f, 0f, 0.8f)
                );
            } else if (player.bankBalance < minimumDeposit) {
                events.GeneralAlert (":(", "You can't afford the minimum deposit for this " + tempHouse.propertyType.ToLower () + ".");
            }
        }
    }

    /// <summary>
    /// The Buy Property lambda reads deposit, repayments and monthlyAmount from the dialog's
    /// MortgageDialog when clicked, so it uses what the player set there rather than values taken
    /// at Show time.
    /// </summary>
    public bool mortgageCustomiser (House tempHouse, int interest) {
        Dialog mortDialogC = mortgageDialog.Template ();
        mortDialogC.Show ( null, null,
                new DialogActions () {
                    { "Buy Property", () => mortgagePlan (tempHouse, mortDialogC.GetComponent<MortgageDialog> ()._deposit,
                        mortDialogC.GetComponent<MortgageDialog> ().repayments, interest, mortDialogC.GetComponent<MortgageDialog> ().monthlyAmount) },
                    { "Back Out", () => Dialog.Close () }

                },
                "Buy Property",
                null, null,
                true,
                null,
                new Color (0f, 0f, 0f, 0.8f)
        );

        // Passes the price to the MortgageDialog component after the dialog is shown.
        mortDialogC.GetComponent<MortgageDialog> ().houseValue = tempHouse.value;
        return true;
    }

    //houses that we have bought, manage mortgage
    public void GetHouse (House tempHouse) {

        string article = string.Empty;
        // Checks the first letter in lower case, so "Apartment" gets "an " and "House" gets "a ".
        if (vowels.Contains (tempHouse.propertyType.ToLower () [0])) {
            article = "an ";
        } else {
            article = "a ";
        }
        
        // A non-zero monthlyAmount, set only by mortgagePlan, marks a mortgaged purchase. In that
        // case only the deposit leaves the bank, and owned and amountOfOwnedHouses stay as they
        // were.
        if (tempHouse.mortgage.monthlyAmount != 0) {
            //Mortgage!
            EventHandler.instance.GenericEvent ("\nI bought " + article + tempHouse.propertyType.ToLower () + " for " + tempHouse.value.ToString ("N0") + ", but now have mortgage repayments of " + tempHouse.mortgage.monthlyAmount + "/month over " + tempHouse.mortgage.repaymentTerm.ToString () + " years.", false);
            player.bankBalance -= tempHouse.mortgage.deposit;
        } else {
            //No mortgage!
            events.GeneralAlert ("Congratulations!", "You bought the " + tempHouse.propertyType.ToLower () + " for " + tempHouse.value.ToString ("N0"));
            EventHandler.instance.GenericEvent ("\nI bought " + article + tempHouse.propertyType.ToLower () + " for " + tempHouse.value.ToString ("N0") + ".", false);
            player.bankBalance -= tempHouse.value;
            // Set before the copy is added to player.houses below, so the stored copy carries the
            // flag.
            tempHouse.owned = true;
            player.amountOfOwnedHouses += 1;
            
            if (player.amountOfOwnedHouses >= 5) {
                //Google Play Achiev
                Social.ReportProgress( "ACHIEVEMENT_ID_OWN_FIVE_PROPERTIES", 100.0, ( bool success ) => {
                });
    
            }
        }
        // The player's copy is stored first, and the RemoveAt calls below use
        // houseList.SelectedIndex, which must still point at the bought listing, including when
        // the call comes through mortgagePlan.
        player.houses.Add (tempHouse);
        ownedHouseList.Add (tempHouse.name);

        // Removing from houses and from the view together keeps their indexes paired.
        houses.RemoveAt (houseList.SelectedIndex);
        houseList.DataSource.RemoveAt (houseList.SelectedIndex);
        player.movedOutOfParents = true;

        HPH.SetBankAccText ();
        
        //Google play achiev
        Social.ReportProgress( "ACHIEVEMENT_ID_FIRST_PROPERTY", 100.0, ( bool success ) => {
        });

        // Removing "Start" house manually (as I seem to be inconsistent in making this good)
        foreach (House house in player.houses) {
            // The break stops the foreach right after Remove, so the loop never moves on over the
            // changed list, which would throw; only the first match is removed.
            if (house.name == "Cardboard Box") {
                player.houses.Remove (house);
                break;
            }
        }

        if (player.houses.Count == 0) {
            tempHouse.livingIn = true;
            player.MoveIntoHouse (tempHouse, player);
        }

        // analytics reporting (because we bought a house)
        boughtHouseStats (tempHouse);
    }

    public void UpdateHome () {
    }

    private bool getInsurance () {
        return true;
    }

    //OnClick for the 'Buy Property' button 
    private bool mortgagePlan (House house, int deposit, int repaymentTerm, int interest, int monthlyAm) {
        // house is a copy, so the mortgage fields set here exist only in the copy passed to
        // GetHouse. With a value of 360,000 and a deposit of 36,000, mortgageLeft starts at
        // 324,000.
        mortgageDialog.Hide ();
        house.mortgage.deposit = deposit;
        house.mortgage.repaymentTerm = repaymentTerm;
        house.mortgage.monthlyAmount = monthlyAm;
        house.mortgage.interestRate = interest;
        house.mortgage.totalPaid = deposit;
        house.mortgage.mortgageLeft = house.value - house.mortgage.totalPaid;
        GetHouse (house);
        return true;
    }

    //OnClick for the owned properties menu "View Details" button 
    public void viewHouseDetails () {
        if (ownedHouseList.SelectedIndex == -1) {
            events.GeneralAlert ("Try Again", "You haven't selected a property...");
        } else {
            // Depends on ownedHouseList rows being in the same order as player.houses.
            var tempHouse = player.houses[ownedHouseList.SelectedIndex];

            Dialog dialog = houseDetails.Template();
            dialog.Show (
                tempHouse.name,null,
                 new DialogActions () {
                        { "Close", () => Dialog.Close () }
                },
                "Close",
                null, null,
                true,
                null,
                new Color (0f, 0f, 0f, 0.8f)
            );

            // The fields are pushed into the shown dialog's HouseDetails component after Show has
            // been called.
            dialog.GetComponent<HouseDetails> ().value = tempHouse.value;
            dialog.GetComponent<HouseDetails> ().taxBand = tempHouse.taxBand;
            dialog.GetComponent<HouseDetails> ().annualTax = tempHouse.annualTax;
            dialog.GetComponent<HouseDetails> ().bedrooms = tempHouse.numberOfBedrooms;
            dialog.GetComponent<HouseDetails> ().bathrooms = tempHouse.numberOfBathrooms;
            dialog.GetComponent<HouseDetails> ().garden = tempHouse.garden;
            dialog.GetComponent<HouseDetails> ().parking = tempHouse.parking;
        }
    }

    //OnClick for the Owned Property "Sell" button
    public void sellHouse () {
        if(ownedHouseList.SelectedIndex == -1) {
            events.GeneralAlert("Try Again", "You haven't selected a property...");
        } else {
            House tempHouse = player.houses[ownedHouseList.SelectedIndex];

            HouseSold(tempHouse);
        }
    }

    public void HouseSold (House tempHouse) {
        // A non-zero repaymentTerm marks a mortgaged property.
        if (tempHouse.mortgage.repaymentTerm != 0) {
            // Only the equity is paid out: a value of 360,000 with 324,000 left credits 36,000.
            // When nothing is left over, the property is kept and no message is shown.
            if (tempHouse.value - tempHouse.mortgage.mortgageLeft > 0) {
                int profit = tempHouse.value - tempHouse.mortgage.mortgageLeft;
                player.bankBalance += profit;

                string article = string.Empty;
                if (vowels.Contains (tempHouse.propertyType.ToLower () [0])) {
                    article = "an ";
                } else {
                    article = "a ";
                }

                EventHandler.instance.GenericEvent ("\nI sold " + article + tempHouse.propertyType.ToLower () + " and made " + profit.ToString ("N0") + ".", false);
                EventHandler.instance.GenericEvent ("\n" + tempHouse.mortgage.mortgageLeft.ToString("N0") + " was used to pay off my remaining mortgage.", false);
                events.GeneralAlert ("Congratulations!", "You sold " + article + tempHouse.propertyType.ToLower () + " and made " + profit.ToString ("N0") + ".\n" + tempHouse.mortgage.mortgageLeft.ToString ("N0") + " was used to pay off my remaining mortgage.");
                // List.Remove on a struct matches by field equality and removes the first owned
                // entry equal to this copy; the view row is removed by name, so the first row with
                // that name goes.
                player.houses.Remove (tempHouse);
                ownedHouseList.DataSource.Remove (tempHouse.name);
            }
        } else {

            string article = string.Empty;
            if (vowels.Contains (tempHouse.propertyType.ToLower () [0])) {
                article = "an ";
            } else {
                article = "a ";
            }
            events.GeneralAlert ("Congratulations!", "You sold the " + tempHouse.propertyType.ToLower () + " for " + tempHouse.value.ToString ("N0"));
            EventHandler.instance.GenericEvent ("\nI sold " + article + tempHouse.propertyType.ToLower () + " for " + tempHouse.value.ToString ("N0") + ".", false);
            player.bankBalance += tempHouse.value;
            player.houses.Remove (tempHouse);
            ownedHouseList.DataSource.Remove (tempHouse.name);
        }
    }

    //analytics stuff

    private void boughtHouseStats(House house) {
    
        // Sends data only when the player's analytics toggle is on, as one Unity Analytics custom
        // event carrying seven fields of the bought property.
        if (SettingsHandler.instance.analyticsSending.isOn) {
            string eventName = "boughtHouseStats";

            //create dictionary of key-value pairs
            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("bedrooms", house.numberOfBedrooms);
            eventData.Add("bathrooms", house.numberOfBathrooms);
            eventData.Add("garden", house.garden);
            eventData.Add("parking", house.parking);
            eventData.Add("taxBand", house.taxBand);
            eventData.Add("taxAmount", house.annualTax);
            eventData.Add("value", house.value);

            //send off info
            Analytics.CustomEvent(eventName, eventData);
        }

    }
    //end analytics stuff

    //Throws a party in the selected owned property
    public void throwParty() {
        if(ownedHouseList.SelectedIndex == -1) {
            events.GeneralAlert("Try Again", "You haven't selected a property to have a party in.");
        } else {
            // Like viewHouseDetails, this depends on ownedHouseList and player.houses sharing one
            // order.
            House tempHouse = player.houses[ownedHouseList.SelectedIndex];

            // Hands a copy of the selected property to the SocialHandler on the GameObject named
            // Handlers.
            GameObject.Find("Handlers").GetComponent<SocialHandler>().haveParty(tempHouse);
        }
    }
}
