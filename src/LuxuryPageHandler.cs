/*
 * Opens and closes the car and house sub-pages by toggling their game objects. CloseAllLuxuryPages
 * hides both at once.
 */
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;
public class LuxuryPageHandler : MonoBehaviour
{
    public GameObject carPage;
    public GameObject housePage;

    public void OpenHousePage() 
    {
        housePage.SetActive(true);
    }

    public void CloseHousePage() 
    {
        housePage.SetActive(false);
    }

    public void OpenCarPage() 
    {
        carPage.SetActive(true);
    }

    public void CloseCarPage() 
    {
        carPage.SetActive(false);
    }

    public void CloseAllLuxuryPages() 
    {
        carPage.SetActive(false);
        housePage.SetActive(false);
    }
}
