using UnityEngine;

public class CustomCharacterHandler : MonoBehaviour
{
    public static CustomCharacterHandler instance;

    public bool CustomCharacter;

    public string firstname;
    public string surname;
    public string gender;
    public string nationality;
    public CountryHandler.Country countryOfBirth;

    /// <summary>
    /// The first instance survives scene loads; any later copy destroys its own GameObject so the
    /// data stays in one place.
    /// </summary>
    public void Awake() //Awake rather than Start, because start doesnt complete before others are called 
    {
        DontDestroyOnLoad(this); //Keeps the custom character data when the next scene loads

        if (instance == null) //If this instance is the only one, then do all the unique settings.
        {
            instance = this;
        }
        else if (instance != this) Destroy(gameObject);
    }
}
