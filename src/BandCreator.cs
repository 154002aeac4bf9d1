/*
 * Backs the band-creation dialog. OnEnable clears the name field and rebuilds the genre dropdown
 * from BandHandler.genres. Update copies the inputs into public fields every frame, and
 * BandHandler reads those fields when Create is pressed. Validate reports whether both a name and
 * a genre are filled in.
 */
using UnityEngine;
using UnityEngine.UI;

public class BandCreator : MonoBehaviour
{
    public BandHandler bandH;

    public string artistName;
    public int amountOfMembers;
    public string genre;

    public InputField artistNameInput;
    public UIWidgets.Spinner amountMembersSpinner;
    public Dropdown genresDropdown;

    void OnEnable()
    {
        artistNameInput.text = string.Empty;

        genresDropdown.options.Clear();
        genresDropdown.captionText.text = string.Empty;

        for (int i = 0; i < bandH.genres.Length; i++)
        {
            genresDropdown.options.Add(new Dropdown.OptionData() { text = bandH.genres[i] });
        }

        genresDropdown.RefreshShownValue();
    }

    void Update()
    {
        artistName = artistNameInput.text;
        amountOfMembers = amountMembersSpinner.Value;
        genre = genresDropdown.captionText.text;
    }

    public bool Validate()
    {
        var isArtistNameSelected = artistNameInput.text.Trim().Length > 0;
        var isGenreSelected = genresDropdown.captionText.text.Trim().Length > 0;

        // Focus moves to the first empty field, with the name checked before the genre; blank or
        // whitespace-only text counts as empty.
        if (!isArtistNameSelected)
        {
            artistNameInput.Select();
        }
        else if (!isGenreSelected)
        {
            genresDropdown.Select();
        }

        return isArtistNameSelected && isGenreSelected;
    }
}
