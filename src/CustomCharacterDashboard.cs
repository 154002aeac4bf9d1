using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CustomCharacterDashboard : MonoBehaviour
{
    public GameObject CustomCharacterDesignerObj;
    [Header("Character Details")]
    public InputField firstname;
    public InputField surname;
    public Dropdown gender;
    public Dropdown countryOfBirth;
    public InputField nationality;
    List<string> countryNames = new List<string>(); //So country names can be assigned into a Dropdown list as "text"


    /// <summary>
    /// The names and options are cleared first, so enabling the panel again lists each country once.
    /// </summary>
    void OnEnable()
    {
        countryNames.Clear();
        countryOfBirth.options.Clear();
        //Populate countries into the dropdown
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            countryNames.Add(CountryHandler.instance.country[i].countryName); //Load the countries into a list so they can be individually assigned as options
        }
        // The names are sorted, so dropdown indexes do not match CountryHandler's list order;
        // matching is always done by caption text.
        countryNames.Sort();
        for (int i = 0; i < countryNames.Count; i++)
        {
            countryOfBirth.options.Add(new Dropdown.OptionData() { text = countryNames[i] }); //Assign these names as options into the dropdown
        }
        countryOfBirth.RefreshShownValue();
    }

    // Update is called once per frame
    void Update()
    {
        CustomCharacterHandler.instance.firstname = firstname.text;
        CustomCharacterHandler.instance.surname = surname.text;
        CustomCharacterHandler.instance.gender = gender.captionText.text; //This is a Male/Female Dropdown
        GetCountry();
        CustomCharacterHandler.instance.nationality = nationality.text;
    }

    /// <summary>
    /// If no country name matches, the previous value is kept.
    /// </summary>
    void GetCountry()
    {
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            if (countryOfBirth.captionText.text == CountryHandler.instance.country[i].countryName)
            {
                CustomCharacterHandler.instance.countryOfBirth = CountryHandler.instance.country[i];
            }
        }
    }

    /// <summary>
    /// Focus goes to the first empty field, first name before surname. Whitespace-only input counts
    /// as empty.
    /// </summary>
    bool validate()
    {
        bool _firstNameComplete = firstname.text.Trim().Length > 0; //Has to contain more than 0 characters
        bool _surnameComplete = surname.text.Trim().Length > 0; //Has to contain more than 0 characters
        if (!_firstNameComplete) firstname.Select();
        else if (!_surnameComplete) surname.Select();

        return _firstNameComplete && _surnameComplete;
    }

    public void PopulateNationality()
    {
        for (int i = 0; i < CountryHandler.instance.country.Count; i++) //It gets the country Object based off the name selected
        {
            if (countryOfBirth.captionText.text == CountryHandler.instance.country[i].countryName)
            {
                nationality.text = CountryHandler.instance.country[i].nationality; //Assigns the nationality
            }
        }
    }

    public void CreateCustomCharacter()
    {
        //Enters here after all the information has been filled in
        if (validate())
        {
            CustomCharacterHandler.instance.CustomCharacter = true; //This is so that on the next scene it knows it's a custom character and can do different events
            SceneManager.LoadScene("InstLife");
        }
    }

    public void CloseCCD()
    {
        CustomCharacterDesignerObj.SetActive(false);
    }

    public void RandomiseCharacter()
    {
        CountryHandler.Country countryOfBirthObj = CountryHandler.instance.country[Random.Range(0, CountryHandler.instance.country.Count)]; //This will be the country of birth for the randomised name
        // Only the caption text changes, not the dropdown value, and the rest of this method
        // relies on the caption alone.
        countryOfBirth.captionText.text = countryOfBirthObj.countryName;

        //Sets the correct nationality to match the Random Country
        for (int i = 0; i < CountryHandler.instance.country.Count; i++) //It gets the country Object based off the name selected
        {
            if (countryOfBirth.captionText.text == CountryHandler.instance.country[i].countryName)
            {
                nationality.text = CountryHandler.instance.country[i].nationality; //Assigns the nationality
            }
        }

        if (Random.Range(0, 2) == 0) gender.captionText.text = "Male";
        else gender.captionText.text = "Female";
        if (!countryOfBirthObj.reversedName)
        {
            if (gender.captionText.text == "Male") firstname.text = countryOfBirthObj.maleNames[Random.Range(0, countryOfBirthObj.maleNames.Count)];
            else if (gender.captionText.text == "Female") firstname.text = countryOfBirthObj.femaleNames[Random.Range(0, countryOfBirthObj.femaleNames.Count)];
            surname.text = countryOfBirthObj.surnames[Random.Range(0, countryOfBirthObj.surnames.Count)];
        }
        else //Just so that surname gets the firstname, and vice versa (Used for Hungary as an example)
        {
            if (gender.captionText.text == "Male") surname.text = countryOfBirthObj.maleNames[Random.Range(0, countryOfBirthObj.maleNames.Count)];
            else if (gender.captionText.text == "Female") surname.text = countryOfBirthObj.femaleNames[Random.Range(0, countryOfBirthObj.femaleNames.Count)];
            firstname.text = countryOfBirthObj.surnames[Random.Range(0, countryOfBirthObj.surnames.Count)];
        }
    }

    public void RandomiseCharacterName()
    {
        // If the caption matches no country, the fresh Country object is used, with whatever name
        // lists it has by default.
        if (countryOfBirth.captionText.text.Length > 0)
        {
            CountryHandler.Country countryOfBirthObj = new CountryHandler.Country();
            for (int i = 0; i < CountryHandler.instance.country.Count; i++) //Get the correct country
            {
                if (countryOfBirth.captionText.text == CountryHandler.instance.country[i].countryName)
                {
                    countryOfBirthObj = CountryHandler.instance.country[i];
                }
            }

            if (!countryOfBirthObj.reversedName)
            {
                if (gender.captionText.text == "Male") firstname.text = countryOfBirthObj.maleNames[Random.Range(0, countryOfBirthObj.maleNames.Count)];
                else if (gender.captionText.text == "Female") firstname.text = countryOfBirthObj.femaleNames[Random.Range(0, countryOfBirthObj.femaleNames.Count)];
                surname.text = countryOfBirthObj.surnames[Random.Range(0, countryOfBirthObj.surnames.Count)];
            }
            else //Just so that surname gets the firstname, and vice versa (Used for Hungary as an example)
            {
                if (gender.captionText.text == "Male") surname.text = countryOfBirthObj.maleNames[Random.Range(0, countryOfBirthObj.maleNames.Count)];
                else if (gender.captionText.text == "Female") surname.text = countryOfBirthObj.femaleNames[Random.Range(0, countryOfBirthObj.femaleNames.Count)];
                firstname.text = countryOfBirthObj.surnames[Random.Range(0, countryOfBirthObj.surnames.Count)];
            }
        }
        else
        {
            EventHandler.instance.GeneralAlert(":(", "You haven't selected a country to pick a random name from!");
        }
    }
}
