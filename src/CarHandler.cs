/*
 * Generates a random stock of cars for sale, lets the player buy cars into an owned list and sell
 * them back, and keeps the bank balance, alert text and UI lists in step. CarsAvailable refills
 * the cars list and the carList rows in parallel. buyCar and GetCar move the selected entry from
 * those two lists into player.cars and ownedCarList, and sellCar and CarSold reverse that. Entries
 * are matched by index between cars and carList, and between player.cars and ownedCarList, so
 * every add or remove must touch both lists of a pair.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random; 
using UIWidgets;
using System;
using System.Linq;

public class CarHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recent instance, so other scripts can reach this handler without a
    /// reference.
    /// </summary>
    public static CarHandler instance;

    [System.Serializable]
    public struct Car
    {
        public string name;
        public float engineSize;
        public string vehicleType;
        public enum fuelType { Diesel, Electric, Petrol }
        public fuelType _fuelType;
        public enum gearbox { Automatic, Manual }
        public gearbox _gearbox;
        public int numberOfDoors;
        public int value;
        public bool owned; //when the player buys the car, it will be in their ownedCars list
    }

    /// <summary>
    /// Cars on sale; index i matches row i of carList.DataSource, which buyCar and GetCar rely on.
    /// </summary>
    public List<Car> cars = new List<Car>();
    public ListView carList; //the cars available to buy
    public ListView ownedCarList;

    public string selectedCarName;

    public You player; //reference to player

    private void Awake()
    {
        instance = this;
    }

    public void Start()
    {
        carList.Start();
        ownedCarList.Start();
    }

    public void CarsAvailable()
    {        
        // Clears the stock and any shown rows before regenerating, so cars and carList stay the
        // same length.
        cars.Clear();

        if (carList.DataSource.Count > 0)
        {
            carList.Clear();
        }

        //randomly generates some cars
        for (var i = 0; i < 8; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so Range(0, 1) always
            // returns 0 and each of the 8 passes adds one normal car; with the sports roll the
            // stock holds 8 to 16 cars.
            if(Random.Range(0, 1) == 0) //always generates a normal car
            {
                generateCar();
            }

            if(Random.Range(0, 10) == 0) //10% chance of generating a sports car
            {
                generateSportsCar();
            }
        }
    }

    void generateCar()
    {
        Car tempCar = new Car();

        if(Random.Range(0, 2) == 0) //50% of having this many doors
        {
            tempCar.numberOfDoors = 2;
        }
        else
        {
            tempCar.numberOfDoors = 5;
        }


        // The float range includes both ends, and rounding to one place gives sizes from 1.0 to
        // 2.1 litres.
        tempCar.engineSize = (float)Math.Round(Random.Range(1f, 2.1f), 1);
        tempCar._fuelType = (Car.fuelType)Random.Range(0, 3);
        tempCar._gearbox = (Car.gearbox)Random.Range(0, 2);
        tempCar.vehicleType = "Car";

        int baseValue = Random.Range(750, 2000);
        // The door bonus is 1.1 times base per door, in integers: a base of 1000 with 5 doors
        // gives 1000*55/10 = 5500, and with 2 doors gives 2200.
        int doorsValue = (baseValue * (11 * tempCar.numberOfDoors)) / 10;
        int enginetypeValue = 0;
        if (tempCar._fuelType == Car.fuelType.Petrol)
        {
            enginetypeValue = Random.Range(500, 2500);
        }
        else if (tempCar._fuelType == Car.fuelType.Diesel)
        {
            enginetypeValue = Random.Range(1000, 3000);
        }
        else if (tempCar._fuelType == Car.fuelType.Electric)
        {
            enginetypeValue = Random.Range(4500, 6000);
        }

        // Electric cars leave the engine size out of their name.
        if (tempCar._fuelType == Car.fuelType.Electric)
        {
            tempCar.name = tempCar.numberOfDoors + " door " + tempCar._fuelType.ToString().ToLower() + " " + tempCar.vehicleType.ToLower();
        }
        else
        {
            tempCar.name = tempCar.engineSize + "L engine, " + tempCar.numberOfDoors + " door " + tempCar._fuelType.ToString().ToLower() + " " + tempCar.vehicleType.ToLower();
        }

        // Worked example: base 1000, 5 doors (5500) and petrol 500 give 7000, listed as "(7k)";
        // integer division truncates, so 7999 also shows as 7k.
        tempCar.value = baseValue + doorsValue + enginetypeValue;
        cars.Add(tempCar);
        int valueInThousands = tempCar.value / 1000;
        carList.DataSource.Add(tempCar.name + " (" + valueInThousands + "k)"); //show the car in the carList
    }

    void generateSportsCar()
    {
        Car tempCar = new Car();

        tempCar.numberOfDoors = 2; //always likely to be 2 door for a sports car

        tempCar.engineSize = (float)Math.Round(Random.Range(5f, 8.1f), 1); //more engine power
        tempCar._fuelType = (Car.fuelType)Random.Range(0, 3);
        tempCar._gearbox = (Car.gearbox)Random.Range(0, 2);
        tempCar.vehicleType = "Sports Car";

        int baseValue = Random.Range(15000, 55000);
        // With two doors this is 2.2 times base, so a 15000 base adds 33000 before the fuel
        // amount.
        int doorsValue = (baseValue * (11 * tempCar.numberOfDoors)) / 10;
        int enginetypeValue = 0;
        if (tempCar._fuelType == Car.fuelType.Petrol)
        {
            enginetypeValue = Random.Range(500, 2500);
        }
        else if (tempCar._fuelType == Car.fuelType.Diesel)
        {
            enginetypeValue = Random.Range(1000, 3000);
        }
        else if (tempCar._fuelType == Car.fuelType.Electric)
        {
            enginetypeValue = Random.Range(4500, 6000);
        }

        if (tempCar._fuelType == Car.fuelType.Electric)
        {
            tempCar.name = tempCar.numberOfDoors + " door " + tempCar._fuelType.ToString().ToLower() + " " + tempCar.vehicleType.ToLower();
        }
        else
        {
            tempCar.name = tempCar.engineSize + "L engine, " + tempCar.numberOfDoors + " door " + tempCar._fuelType.ToString().ToLower() + " " + tempCar.vehicleType.ToLower();
        }

        tempCar.value = baseValue + doorsValue + enginetypeValue;
        cars.Add(tempCar);
        int valueInThousands = tempCar.value / 1000;
        carList.DataSource.Add(tempCar.name + " (" + valueInThousands + "k)");  //show the car in the carList
    }

    public void SelectCar()
    {
        
        // Strips the " (Nk)" suffix, so "2 door electric car (7k)" becomes "2 door electric car";
        // a row without "(" is kept whole. A row must be selected.
        selectedCarName = carList.DataSource[carList.SelectedIndex];
        int i = selectedCarName.IndexOf("(");
        if (i > 0)
            selectedCarName = selectedCarName.Substring(0, i).Trim();
    }

    public void SelectOwnedCar()
    {
        
        // Owned rows are added by name only, so for them the suffix strip leaves the text as it
        // is.
        selectedCarName = ownedCarList.DataSource[ownedCarList.SelectedIndex];
        int i = selectedCarName.IndexOf("(");
        if (i > 0)
            selectedCarName = selectedCarName.Substring(0, i).Trim();
    }

    public void buyCar()
    {
        if (carList.SelectedIndex == -1)
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a vehicle...");
            return;
        }

        Car tempCar = cars[carList.SelectedIndex];

        if(player.bankBalance >= tempCar.value)
        {
            GetCar(tempCar);
        } else if(player.bankBalance < tempCar.value)
        {
            EventHandler.instance.GeneralAlert(":(", "You can't afford this " + tempCar.vehicleType.ToLower() + ".");
        }
    }

    public void GetCar(Car tempCar)
    {
        string article = string.Empty;
        // Picks "an " when the lowercased vehicle type starts with a vowel; "car" and "sports car"
        // both get "a ".
        if (vowels.Contains(tempCar.vehicleType.ToLower()[0]))
        {
            article = "an ";
        } else
        {
            article = "a ";
        }

        EventHandler.instance.GeneralAlert("Congratulations!", "You bought the " + tempCar.vehicleType.ToLower() + " for " + tempCar.value.ToString("N0"));
        
        EventHandler.instance.GenericEvent("\nI bought " + article + tempCar.vehicleType.ToLower() + " for " + tempCar.value.ToString("N0") + ".", false);
        player.bankBalance = player.bankBalance - tempCar.value;

        //Platform
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, (bool success) => { });

        // The struct is a copy, so marking it owned affects only the copy stored in player.cars,
        // not the entry about to be removed.
        tempCar.owned = true;
        player.cars.Add(tempCar);
        ownedCarList.Add(tempCar.name);
        // Both removals use the same carList.SelectedIndex, which keeps cars and carList rows
        // aligned; this relies on the bought car being the selected row.
        cars.RemoveAt(carList.SelectedIndex);
        carList.DataSource.RemoveAt(carList.SelectedIndex);
    }
    
    public void sellCar()
    {
        if(ownedCarList.SelectedIndex == -1)
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a vehicle...");
            return;
        }

        // The owned car is looked up by the ownedCarList selection, which relies on player.cars
        // and ownedCarList rows sharing positions.
        Car tempCar = player.cars[ownedCarList.SelectedIndex];

        CarSold(tempCar);

    }

    public void CarSold(Car tempCar)
    {
        string article = string.Empty;
        if (vowels.Contains(tempCar.vehicleType.ToLower()[0]))
        {
            article = "an ";
        }
        else
        {
            article = "a ";
        }

        EventHandler.instance.GeneralAlert("Congratulations!", "You sold the " + tempCar.vehicleType.ToLower() + " for " + tempCar.value.ToString("N0"));
        
        EventHandler.instance.GenericEvent("\nI sold " + article + tempCar.vehicleType.ToLower() + " for " + tempCar.value.ToString("N0") + ".", false);
        // A sale refunds the full stored value, the same amount that GetCar took.
        player.bankBalance = player.bankBalance + tempCar.value;

        // Remove takes the first equal entry: player.cars compares the struct field by field and
        // the UI list compares names, so when two cars are identical the first match in each list
        // goes.
        player.cars.Remove(tempCar);
        ownedCarList.DataSource.Remove(tempCar.name);
    }

    private char[] vowels = new char[] { 'a', 'e', 'i', 'o', 'u' };
}
