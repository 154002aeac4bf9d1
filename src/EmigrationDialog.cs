/*
 * Fills an emigration dropdown with random countries each time it is enabled, and then keeps the
 * chosen destination in sync. It also keeps a war warning in sync with it. It draws ten random
 * countries, which may repeat, and removes duplicates through a HashSet, so between one and ten
 * options appear. Update and getCountry both read the dropdown caption and run warCheck.
 */
using System.Collections.Generic;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class EmigrationDialog : MonoBehaviour
{
    public You player;
    public string emigrateDestination;
    public Dropdown emigrateSelector;
    public List<string> randomDestinations;

    public HashSet<string> unique_items;
    public Text warWarning;

    private void OnEnable()
    {
        emigrateSelector.options.Clear();
        randomDestinations.Clear();

        for (int i = 0; i < 10; i++)
        {
            int RandomCountry = Random.Range(0, CountryHandler.instance.country.Count);
            randomDestinations.Add(CountryHandler.instance.country[RandomCountry].countryName);
        }

        // Duplicate draws collapse here, e.g. ten draws that include two matches give nine
        // options.
        unique_items = new HashSet<string>(randomDestinations);

        foreach (string item in unique_items)
        {
            emigrateSelector.options.Add(new Dropdown.OptionData() { text = item });
        }

        emigrateSelector.RefreshShownValue();
    }

    private void Update()
    {
        emigrateDestination = emigrateSelector.captionText.text;
        warCheck();
    }

    public void getCountry()
    {
        emigrateDestination = emigrateSelector.captionText.text;
        warCheck();
    }

    public bool Validate()
    {
        // Any caption with non-whitespace text counts as valid; otherwise the selector gets focus.
        var result = emigrateSelector.captionText.text.Trim().Length > 0;
        if (!result)
        {
            emigrateSelector.Select();
        }
        return result;
    }

    void warCheck()
    {
        // Stops at the first ongoing war that lists the destination as a belligerent, leaving the
        // warning shown. With no wars, the warning keeps its previous state.
        for (int j = 0; j < WarHandler.instance.wars.Count; j++)
        {
            for (int i = 0; i < WarHandler.instance.wars[j].belligerents.Count; i++)
            {
                if (WarHandler.instance.wars [j].status == WarHandler.War.warStatus.Ongoing)
                {
                    if (WarHandler.instance.wars[j].belligerents[i].countryName == emigrateDestination)
                    {
                        warWarning.gameObject.SetActive (true);
                        return;
                    } else
                    {
                        warWarning.gameObject.SetActive (false);
                    }
                } else
                {
                    warWarning.gameObject.SetActive (false);
                }
            }
        }
    }
}
