/*
 * Clears the career list selection and disables the dashboard button on each open.
 */
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class CareerPage : MonoBehaviour
{
    public ListView careerList;
    public Button openDashboard;

    void OnEnable()
    {
        openDashboard.interactable = false;
        careerList.SelectedIndex = -1;
    }
}
