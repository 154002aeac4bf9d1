/*
 * Switches between seven UI pages so that exactly one is active, and shows the events page when
 * the scene starts. Each Open method sets every page's GameObject explicitly, so the result does
 * not depend on which page was open before. Adding a page means adding a field and a SetActive
 * line to every method.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour {

   /// <summary>
   /// These CanvasGroups are used only for their GameObjects. All seven must be assigned, because
   /// each Open method touches every one of them.
   /// </summary>
   public CanvasGroup eventPage;
   public CanvasGroup educationPage;
   public CanvasGroup workPage;
   public CanvasGroup romancePage;
   public CanvasGroup housePage;
   public CanvasGroup personalPage;
   public CanvasGroup settingsPage;

   /// <summary>
   /// Forces the events page on at startup, whatever active state each page had in the scene.
   /// </summary>
   public void Start () {
      OpenEventsPage ();
   }

   public void OpenEventsPage () {
      eventPage.gameObject.SetActive (true);
      educationPage.gameObject.SetActive (false);
      workPage.gameObject.SetActive (false);
      romancePage.gameObject.SetActive (false);
      housePage.gameObject.SetActive (false);
      personalPage.gameObject.SetActive (false);
      settingsPage.gameObject.SetActive (false);
   }

   /// <summary>
   /// Opening education hides the events page along with the rest.
   /// </summary>
   public void OpenEducationPage () {
      eventPage.gameObject.SetActive (false);
      educationPage.gameObject.SetActive (true);
      workPage.gameObject.SetActive (false);
      romancePage.gameObject.SetActive (false);
      housePage.gameObject.SetActive (false);
      personalPage.gameObject.SetActive (false);
      settingsPage.gameObject.SetActive (false);
   }

   public void OpenWorkPage () {
      eventPage.gameObject.SetActive (false);
      educationPage.gameObject.SetActive (false);
      workPage.gameObject.SetActive (true);
      romancePage.gameObject.SetActive (false);
      housePage.gameObject.SetActive (false);
      personalPage.gameObject.SetActive (false);
      settingsPage.gameObject.SetActive (false);
   }

   /// <summary>
   /// Like the others, this sets all seven pages, not just the one being shown.
   /// </summary>
   public void OpenRomancePage () {
      eventPage.gameObject.SetActive (false);
      educationPage.gameObject.SetActive (false);
      workPage.gameObject.SetActive (false);
      romancePage.gameObject.SetActive (true);
      housePage.gameObject.SetActive (false);
      personalPage.gameObject.SetActive (false);
      settingsPage.gameObject.SetActive (false);
   }

   public void OpenHousePage () {
      eventPage.gameObject.SetActive (false);
      educationPage.gameObject.SetActive (false);
      workPage.gameObject.SetActive (false);
      romancePage.gameObject.SetActive (false);
      housePage.gameObject.SetActive (true);
      personalPage.gameObject.SetActive (false);
      settingsPage.gameObject.SetActive (false);
   }

   /// <summary>
   /// Callers must use this exact method name to reach the personal page.
   /// </summary>
   public void OpenPesonalPage () {
      eventPage.gameObject.SetActive (false);
      educationPage.gameObject.SetActive (false);
      workPage.gameObject.SetActive (false);
      romancePage.gameObject.SetActive (false);
      housePage.gameObject.SetActive (false);
      personalPage.gameObject.SetActive (true);
      settingsPage.gameObject.SetActive (false);
   }

   /// <summary>
   /// Settings is treated as an ordinary page, so opening it hides all game pages.
   /// </summary>
   public void OpenSettingsPage () {
      eventPage.gameObject.SetActive (false);
      educationPage.gameObject.SetActive (false);
      workPage.gameObject.SetActive (false);
      romancePage.gameObject.SetActive (false);
      housePage.gameObject.SetActive (false);
      personalPage.gameObject.SetActive (false);
      settingsPage.gameObject.SetActive (true);
   }
}
