/*
 * Runs the player's driving events: GoForADriveCheck checks licence, ownership and a selected car
 * before GoForADrive rolls one outcome. The traffic and sports-car outcomes open modal dialogs
 * whose buttons call back into the handlers here, while the thrown-object outcome resolves at
 * once. Strangers are built as new GameObjects with a Person component and CompleteGeneration, and
 * all harm goes through DamageHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class CarEvents : MonoBehaviour
{
    public You player;
    public SocialHandler socialH;
    public MenuHandler mph;
    public Dialog carTrafficDialog;
    public Dialog carAdmireLaughDialog;
    public TextAsset throwableItemsFile;
    /// <summary>
    /// Refilled from throwableItemsFile on every GetThrownObject call, one entry per line of the
    /// file.
    /// </summary>
    string[] throwableItems;

    public string GetThrownObject()
    {
        if (throwableItemsFile != null)
        {
            throwableItems = (throwableItemsFile.text.Split('\n'));
        }
        return throwableItems[Random.Range(0, throwableItems.Length)];
    }

    public void GoForADriveCheck()
    {
        if (player.drivingLicense)
        {
            if (player.cars.Count > 0)
            {
                // SelectedIndex -1 means no row is chosen. Otherwise it indexes player.cars
                // directly, so the list rows must be in the same order as player.cars.
                if (CarHandler.instance.ownedCarList.SelectedIndex == -1) EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a vehicle...");
                else GoForADrive(player.cars[CarHandler.instance.ownedCarList.SelectedIndex]);
            }
            else EventHandler.instance.GeneralAlert("Not Yet", "You do not own a vehicle.");
        }
        else EventHandler.instance.GeneralAlert("Not Yet", "You have not passed your driving test.");
    }

    public void GoForADrive(CarHandler.Car vehicle)
    {
        // Outcomes are 0 for traffic, 1 for a thrown object, and 2 for an onlooker but only on a
        // "Sports Car". A 3, or a 2 on any other car type, gives a plain drive alert, so
        // non-sports cars get the plain alert half the time.
        int random_Value = Random.Range(0, 4); //Can be 0, 1, 2 or 3
        EventHandler.instance.GenericEvent("\nI went for a drive in my "+vehicle.vehicleType.ToLower()+".", false);
        // Every drive adds one happiness before the outcome, whatever happens next.
        player.happiness++;
        if (random_Value == 0) CarTrafficEvent();
        else if (random_Value == 1) SomeoneThrowSomethingAtCar(vehicle);
        else if (random_Value == 2 && vehicle.vehicleType.Equals("Sports Car")) SomeoneAdmireSlagOffCar(vehicle);
        else EventHandler.instance.GeneralAlert("Drive", "You went for a drive in your "+vehicle.vehicleType.ToLower()+".");
    }

    public void CarTrafficEvent()
    {
        // Minutes stuck range 5-54 and speed 5-19, upper bounds excluded.
        int timeStuck = Random.Range(5, 55);
        int carSpeed = Random.Range(5, 20);
        EventHandler.instance.GenericEvent("\nI got stuck behind a car.", false);
        mph.OpenEventsPage();
        // The dialog is modal with Stay Behind as its default button; each action is a method
        // below.
        carTrafficDialog.Template().Show(
            "Road Rage",
            "You've been trying to overtake a car that's been going " + carSpeed.ToString("N0") + " miles per hour for the last " + timeStuck.ToString("N0") + " minutes, what will you do?",
            new DialogActions
            {
                    {"Stay Behind", stayBehindCar },
                    {"Beep Them", honkCar },
                    {"Overtake Them", overtakeCar }
            },
            "Stay Behind",
            placement: null,
            options: null,
            isModal: true,
            backButtonClose: null,
            background: new Color(0, 0, 0, 0.8f)
        );
    }

    bool stayBehindCar()
    {
        EventHandler.instance.GenericEvent("\nI stayed behind them.", false);
        player.happiness += 5;
        return (true);
    }

    bool honkCar()
    {
        EventHandler.instance.GenericEvent("\nI honked them.", false);
        // There is one chance in three that the other driver gets angry and assaults the player.
        if (Random.Range(0, 3) == 0)
        {
            EventHandler.instance.GenericEvent("\nThe driver infront got angry.", false);
            Person _streetPerson = new GameObject().AddComponent<Person>(); //So the script is only on this object and not attached to the game forever.
            // Age is assigned before CompleteGeneration and ranges 16-49.
            _streetPerson.age = Random.Range(16, 50);
            _streetPerson.CompleteGeneration(); //To Generate all values required such as completename, etc.
            socialH.BeAssaulted(_streetPerson); //Get assaulted by the people
        }
        else
        {
            EventHandler.instance.GenericEvent("\nThe driver infront let me past.", false);
            player.happiness += 5;
        }
        return (true);
    }

    bool overtakeCar()
    {
        EventHandler.instance.GenericEvent("\nI tried to overtake the car infront.", false);
        // This is an even chance, and a failed overtake calls carAccident, which crashes 80% of
        // the time, so overtaking leads to a crash in 40% of tries.
        if (Random.Range(0, 2) == 0)
        {
            EventHandler.instance.GenericEvent("\nI overtook the car successfully.", false);
            player.happiness += 5;
        }
        else
        {
            carAccident();
        }
        return (true);
    }

    /// <summary>
    /// accidentRoll covers 0 to 124, so 25 to 124 means an accident, a 100 in 125 (80%) chance. In
    /// that case severity 0 (one in five) is a minor crash costing 0 to 4 health. Values 1 to 4
    /// give damage equal to severity and record an injury.
    /// </summary>
    public void carAccident()
    {
        int accidentRoll = Random.Range(0, 125);
        int severity = Random.Range(0, 5);
        if (accidentRoll >= 25)
        {
            //Player had a car accident
            if (severity == 0)
            {
                EventHandler.instance.GenericEvent("\nI was involved in a car accident, but have no serious injuries.", false);
                EventHandler.instance.GeneralAlert("Oh No!", "You were involved in a car accident, but had no serious injuries.");
                int healthLoss = Random.Range(0, 5);
                player.health -= healthLoss;
            }
            else if (severity > 0)
            {
                EventHandler.instance.GenericEvent("\nI was involved in a car accident.\n", false);
                EventHandler.instance.GeneralAlert("Oh No!", "You were involved in a car accident.");
                DamageHandler.instance.getDamage(player, severity, "BeAssaulted", "car accident", false);
                // The injury's name "car accident" and its ageInjured are what death later matches
                // to turn a natural death within a year into accident complications.
                IllnessHandler.Injuries injury = new IllnessHandler.Injuries();
                injury.ageInjured = player.age;
                injury.injuryType = IllnessHandler.Injuries.InjuryType.Car_Accident;
                injury.name = "car accident";
                player.injuries.Add(injury);
                DamageHandler.instance.getDamage(player, severity, null, "car accident", false);
            }
        }
    }

    public void SomeoneThrowSomethingAtCar(CarHandler.Car vehicle)
    {
        mph.OpenEventsPage();
        string thrownObject = GetThrownObject();
        EventHandler.instance.GenericEvent("\nSomeone threw a " + thrownObject + " at my " + vehicle.vehicleType.ToLower() + ".", false);
        // There is an even chance that the object breaks the window and deals 1 or 2 damage;
        // otherwise it only bounces off.
        if (Random.Range(0, 2) == 0)
        {
            int Damage = Random.Range(1, 3);
            EventHandler.instance.GenericEvent("\nThe " + thrownObject + " smashed through the window and hit me.\n", false);
            DamageHandler.instance.getDamage(player, Damage, "BeAssaulted", thrownObject + " hitting them", false);
        }
        else EventHandler.instance.GenericEvent("\nThe " + thrownObject + " bounced off of my " + vehicle.vehicleType.ToLower() + ".", false);
    }

    //Spitting, Laughing, Kicking, Admiring, etc
    void SomeoneAdmireSlagOffCar(CarHandler.Car vehicle)
    {
        // Each entry fills the blank in "someone ... my sports car", so entries must read as a
        // verb phrase before a noun.
        string[] admireOrLaughList = { "admiring", "laughing at", "taking a picture of", "spitting at" };

        Person _streetPerson = new GameObject().AddComponent<Person>(); //So the script is only on this object and not attached to the game forever.
        // The stranger is an adult aged 18-59, generated before the dialog so the Argue and
        // Assault callbacks receive a complete person.
        _streetPerson.age = Random.Range(18, 60);
        _streetPerson.CompleteGeneration(); //To Generate all values required such as completename, etc.

        // The list is sampled once, so the logged action and the one shown are the same.
        string action = admireOrLaughList[Random.Range(0, admireOrLaughList.Length)];
        EventHandler.instance.GenericEvent("\nI saw someone " + action + " my sports car.", false);

        // The Argue and Assault lambdas capture this stranger, while Ignore just closes the dialog
        // and is also the default button.
        carAdmireLaughDialog.Template().Show(
            "Your Biggest Fan",
            "You see someone " + action + " your sports car, what will you do?",
            new DialogActions
            {
                    {"Argue", () => socialH.ArgueWithThem(_streetPerson) },
                    {"Assault", () => socialH.AssaultThem(_streetPerson, false) },
                    {"Ignore", Dialog.Close }
            },
            "Ignore",
            placement: null,
            options: null,
            isModal: true,
            backButtonClose: null,
            background: new Color(0, 0, 0, 0.8f)
        );
    }
}
