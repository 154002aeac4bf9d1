/*
 * Each time the owned-cars panel is enabled, rebuilds the list from the names in player.cars, in
 * order. It then shows the list with selling enabled if any car exists, or the no-car text with
 * selling disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class CurrentCarChecker : MonoBehaviour
{
    public Text noCarText;
    public ListView ownedCarList;
    public Button sellCar;
    public You player;

    void OnEnable()
    {
        LoadCars();
        PanelCheck();
    }

    public void PanelCheck()
    {
        if (player.cars.Count > 0)
        {
            HidePanel();
            sellCar.interactable = true;
        }
        else ShowPanel();
    }

    void ShowPanel()
    {
        noCarText.gameObject.SetActive(true);
        ownedCarList.gameObject.SetActive(false);
        sellCar.interactable = false;
    }

    void HidePanel()
    {
        noCarText.gameObject.SetActive(false);
        ownedCarList.gameObject.SetActive(true);
    }

    void LoadCars()
    {
        // Clearing first stops repeated enables from duplicating rows.
        ownedCarList.Clear();
        for (int i = 0; i < player.cars.Count; i++) ownedCarList.Add(player.cars[i].name);
    }
}
