/*
 * Applies random stat changes to the player for each enabled activity and membership, then hands
 * memberships to the dashboard component when the bank balance is not positive. It also runs a
 * gender transition that updates the player, the icon, the alerts and the event log. All game
 * state is read from and written to the referenced player object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeisureHandler : MonoBehaviour {
   public GameObject LeisureDashboard;

   public You player;

#region Dashboard
   public void OpenLeisureDashboard () {
      LeisureDashboard.SetActive (true);
   }

   public void CloseLeisureDashboard () {
      LeisureDashboard.SetActive (false);
   }
#endregion


#region Boosts

   [Header ("Activties")]
   public bool publicSpeaking;
   public bool studying;

   [Header ("Memberships")]
   public bool artClass;
   public bool gym;
   public bool musicLessons;

   /// <summary>
   /// Each enabled flag rolls its own integer from 1 to 4, since the upper bound is excluded. For
   /// example, a roll of 3 while studying adds 3 intelligence and takes away 3 happiness. The debt
   /// check runs only after every boost is applied.
   /// </summary>
   public void LeisureActivityBoosts () {
      if (publicSpeaking) {
         int randomBoost = Random.Range (1, 5);
         player.social += randomBoost;
         player.happiness -= randomBoost;
      }
      if (studying) {
         int randomBoost = Random.Range (1, 5);
         player.intelligence += randomBoost;
         player.happiness -= randomBoost;
      }
      if (artClass) {
         int randomBoost = Random.Range (1, 5);
         player.artistic += randomBoost;
      }
      if (gym) {
         int randomBoost = Random.Range (1, 5);
         player.fitness += randomBoost;
         // Appearance and health each gain 0 or 1, as the int maximum is excluded.
         player.appearance += Random.Range (0, 2);
         player.health += Random.Range (0, 2);
      }
      if (musicLessons) {
         int randomBoost = Random.Range (1, 5);
         player.musical += randomBoost;
      }

      EndMembershipsIfInDebt ();
   }

   void EndMembershipsIfInDebt () {
      // A balance of exactly zero counts as debt. Each active membership is passed to the
      // dashboard method of the same name.
      if (player.bankBalance <= 0) {
         if (artClass) {
            //Close Membership
            LeisureDashboard.GetComponent<LeisureDashboard> ().artClass ();
         }
         if (gym) {
            //Close Membership
            LeisureDashboard.GetComponent<LeisureDashboard> ().gym ();
         }
         if (musicLessons) {
            //Close Membership
            LeisureDashboard.GetComponent<LeisureDashboard> ().musicLessons ();
         }
      }
   }
#endregion

#region Transition
   public void Transition () {
      // Both flags are set whatever the current gender is. A gender other than "Male" or "Female"
      // keeps its value and icon, yet the alerts below still report it.
      player.transgender = true;
      player.happiness = 100;

      //Transition To Female
      if (player.gender == "Male") {
         player.gender = "Female";
         You.instance.personalIcon.sprite = You.instance.femaleIcon;
      } //Transition To Male
      else if (player.gender == "Female") {
         player.gender = "Male";
         You.instance.personalIcon.sprite = You.instance.maleIcon;
      }

      //Post Transition
      EventHandler.instance.GeneralAlert ("Harsh", "You transitioned to a " + player.gender.ToLower () + ".");
      EventHandler.instance.GenericEvent ("\nI transitioned to a " + player.gender.ToLower () + ".", false);

      // Only the first matching illness is cured, and only at age 18 or over. The name must match
      // exactly, in lowercase.
      foreach (IllnessHandler.Illness illness in player.illnesses) {
         if (illness.name == "gender dysphoria" && player.age >= 18) {
            IllnessHandler.instance.cureIllness (illness, player);
            break;
         }
      }

      // Disabling the stats-page button stops the transition from being offered again.
      StatsPageHandler.instance.transitionButton.interactable = false;
   }
#endregion /*Transition*/
}
