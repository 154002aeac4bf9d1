/*
 * Backs a naming dialog. The input is cleared on enable and copied into babyName every frame.
 * Validate rejects blank or whitespace-only names and focuses the field, and RandomBabyName fills
 * the field from the player's country name lists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BabyNamerDialog : MonoBehaviour
{
    [SerializeField] public InputField inputBaby;

    public string babyName;

    public Text description;

    void OnEnable()
    {
        inputBaby.text = string.Empty;
    }

    void Update()
    {
        babyName = inputBaby.text;
    }


    public bool Validate()
    {
        var hasName = inputBaby.text.Trim().Length > 0;
        if (!hasName)
        {
            inputBaby.Select();
        }
        return hasName;
    }

    public void RandomBabyName()
    {
        // Any description containing "Female" picks from the female list; every other description
        // picks from the male list.
        if (description.text.Contains("Female"))
        {
            // Integer Random.Range excludes the count, so the index is always inside the list; an
            // empty list would throw.
            inputBaby.text = GameObject.Find("Player").GetComponent<You>().CountryLivingIn.femaleNames[Random.Range(0, GameObject.Find("Player").GetComponent<You>().CountryLivingIn.femaleNames.Count)];
        }
        else
        {
            inputBaby.text = GameObject.Find("Player").GetComponent<You>().CountryLivingIn.maleNames[Random.Range(0, GameObject.Find("Player").GetComponent<You>().CountryLivingIn.maleNames.Count)];
        }

    }
}
