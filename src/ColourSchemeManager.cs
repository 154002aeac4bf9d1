/*
 * Recolours the game's UI from a colour scheme and lets the player pick and save a scheme. On
 * Start it fills the scheme list and applies the scheme named in PlayerPrefs, or "InstCoffee" when
 * none is saved; UpdateColourScheme then writes that scheme's colours into every widget wired into
 * the Inspector arrays. Picking a row (SelectColourScheme) only records a name, and
 * ApplyColourScheme only stores it in PlayerPrefs, so a new choice appears the next time Start
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class ColourSchemeManager : MonoBehaviour {
    /// <summary>
    /// Scheme name picked in the list with any text from "(" onward removed; ApplyColourScheme
    /// writes it to PlayerPrefs.
    /// </summary>
    public string selectedColourScheme;
    public ListView schemeList;
    public List<ColourScheme> colourSchemes = new List<ColourScheme>();
    public EventHandler EH;
    public Image NavBar;
    public Image educationRank;
    public Button[] NavBarButtons;
    public Image[] Pages;
    public Button[] Buttons;
    public Slider[] Sliders;
    public Scrollbar[] Scrollbars;
    public ListView[] Lists;
    public Button[] listTabs;
    public Button[] activeTabs;
    public Image[] Panels;
    public Text[] Texts;
    public Dropdown[] Dropdowns;
    public Image[] ProgressbarBackgrounds;
    public Image[] Progressbars;
    public Toggle[] Checkboxes;
    public Spinner[] PlusMinus;
    public InputField[] textFields;
    public Image[] textboxes;
    
    // Use this for initialization
    void Start () {
        // The list widget is started here by hand, before LoadSchemes adds the scheme names to its
        // DataSource.
        schemeList.Start();

        ColourScheme cs;
        if (PlayerPrefs.HasKey("Colour Scheme"))
        {
            // The saved name is matched by substring, so the first scheme whose name contains it
            // is used; a saved "Ocean" would also match an earlier "Ocean Night".
            cs = colourSchemes.Find(x => x.schemeName.Contains(PlayerPrefs.GetString("Colour Scheme")));
        }
        else
        {
            cs = colourSchemes.Find(x => x.schemeName.Contains("InstCoffee"));
        }

        LoadSchemes();
        UpdateColourScheme(cs);
    }

    public void UpdateColourScheme(ColourScheme cs)
    {
        Debug.Log("Setting " + cs.schemeName + " as colour scheme!");

        NavBar.color = cs.NavBar;

        foreach(Image p in Pages)
        {
            p.color = cs.PageBackground;
        }

        educationRank.color = cs.PageBackground;

        // ColorBlock is a struct, so each loop copies it, edits the copy and assigns it back; the
        // assignment is what changes the widget.
        foreach (Button b in Buttons)
        {
            ColorBlock cb = b.colors;
            cb.normalColor = cs.NormalButton;
            cb.highlightedColor = cs.HighlightedButton;
            cb.pressedColor = cs.PressedButton;
            cb.disabledColor = cs.DisabledButton;
            b.colors = cb;
        }

        // Nav bar buttons rest at the page background colour, while hover, press and disabled
        // states follow the general button colours.
        foreach (Button b in NavBarButtons)
        {
            ColorBlock cb = b.GetComponent<Button>().colors;
            cb.normalColor = cs.PageBackground;
            cb.highlightedColor = cs.HighlightedButton;
            cb.pressedColor = cs.PressedButton;
            cb.disabledColor = cs.DisabledButton;
            b.GetComponent<Button>().colors = cb;
        }

        foreach (Slider s in Sliders)
        {
            ColorBlock cb = s.colors;
            cb.normalColor = cs.NormalButton;
            cb.highlightedColor = cs.HighlightedButton;
            cb.pressedColor = cs.PressedButton;
            cb.disabledColor = cs.DisabledButton;
            s.colors = cb;
        }

        foreach (Button b in listTabs)
        {
            ColorBlock cb = b.colors;
            cb.normalColor = cs.TabBackground;
            cb.highlightedColor = cs.TabHighlighted;
            cb.pressedColor = cs.TabSelected;
            cb.disabledColor = cs.DisabledButton;
            b.colors = cb;
        }
        // Tabs in activeTabs show TabSelected even at rest, while listTabs above rest at
        // TabBackground and show TabSelected only while pressed.
        foreach (Button b in activeTabs)
        {
            ColorBlock cb = b.colors;
            cb.normalColor = cs.TabSelected;
            cb.highlightedColor = cs.TabHighlighted;
            cb.pressedColor = cs.TabSelected;
            cb.disabledColor = cs.DisabledButton;
            b.colors = cb;
        }

        foreach (ListView lv in Lists)
        {
            lv.BackgroundColor = cs.ListBackground;
            lv.HighlightedBackgroundColor = cs.ListHighlighted;
            lv.SelectedBackgroundColor = cs.ListSelected;
            lv.TextColor = cs._text;
        }

        // Scrollbars use the disabled button colour at rest and on hover, changing only while
        // pressed.
        foreach (Scrollbar s in Scrollbars)
        {
            ColorBlock cb = s.colors;
            cb.normalColor = cs.DisabledButton;
            cb.highlightedColor = cs.DisabledButton;
            cb.pressedColor = cs.PressedButton;
            cb.disabledColor = cs.DisabledButton;
            s.colors = cb;
        }

        foreach (Image i in Panels)
        {
            i.color = cs.PanelBackground;
        }
        
        foreach (Text t in Texts)
        {
            t.color = cs._text;
        }

        foreach(Image i in ProgressbarBackgrounds)
        {
            i.color = cs.BarBackground;
        }
        foreach (Image i in Progressbars)
        {
            i.color = cs.BarMain;
        }
        // Dropdowns, checkboxes, spinners and input fields share the tab colours; dropdowns,
        // spinners and input fields also get their text recoloured, input fields including the
        // placeholder.
        foreach (Dropdown b in Dropdowns)
        {
            ColorBlock cb = b.colors;
            cb.normalColor = cs.TabBackground;
            cb.highlightedColor = cs.TabHighlighted;
            cb.pressedColor = cs.TabSelected;
            cb.disabledColor = cs.DisabledButton;

            b.captionText.color = cs._text;

            b.colors = cb;
        }
        foreach (Toggle b in Checkboxes)
        {
            ColorBlock cb = b.colors;
            cb.normalColor = cs.TabBackground;
            cb.highlightedColor = cs.TabHighlighted;
            cb.pressedColor = cs.TabSelected;
            cb.disabledColor = cs.DisabledButton;
            b.colors = cb;
        }

        foreach (Spinner b in PlusMinus)
        {
            ColorBlock cb = b.colors;
            cb.normalColor = cs.TabBackground;
            cb.highlightedColor = cs.TabHighlighted;
            cb.pressedColor = cs.TabSelected;
            cb.disabledColor = cs.DisabledButton;

            b.textComponent.color = cs._text;

            b.colors = cb;
        }

        foreach (InputField b in textFields)
        {
            ColorBlock cb = b.colors;
            cb.normalColor = cs.TabBackground;
            cb.highlightedColor = cs.TabHighlighted;
            cb.pressedColor = cs.TabSelected;
            cb.disabledColor = cs.DisabledButton;

            b.textComponent.color = cs._text;
            b.placeholder.color = cs._text;

            b.colors = cb;
        }

        foreach (Image i in textboxes)
        {
            i.color = cs.TextboxBackground;
        }
    }

    /// <summary>
    /// Adds one row per scheme in colourSchemes order, so a row's index matches the scheme at the
    /// same index; calling it again appends every name a second time.
    /// </summary>
    public void LoadSchemes()
    {
        for(int i = 0; i < colourSchemes.Count; i++)
        {
            schemeList.DataSource.Add(colourSchemes[i].schemeName);
        }
    }

    public void SelectColourScheme()
    {
        selectedColourScheme = schemeList.DataSource[schemeList.SelectedIndex];

        // Drops a bracketed suffix: "Ocean (dark)" has "(" at 6 and becomes "Ocean". A name with
        // no "(" or starting with one (index 0) is kept whole.
        int bracketPosKey = selectedColourScheme.IndexOf("(");
        if (bracketPosKey > 0)
        {
            selectedColourScheme = selectedColourScheme.Substring(0, bracketPosKey).Trim();
        }
    }

    public void ApplyColourScheme()
    {
        Debug.Log("Setting preference " + selectedColourScheme + " as colour scheme!");

        // Only the preference is stored; the scheme on screen stays until Start next reads this
        // key.
        PlayerPrefs.SetString("Colour Scheme", selectedColourScheme);

        EH.GeneralAlert("Colour Scheme", "The theme '" + selectedColourScheme + "' will be applied on your next life.");
    }

    /// <summary>
    /// Formats the colour as six uppercase hex digits in RRGGBB order, dropping alpha; e.g. (255,
    /// 128, 0) gives "FF8000".
    /// </summary>
    public static string colorToHex(Color32 color)
    {
        return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
    }

    /// <summary>
    /// One named set of colours, serializable so schemes are edited in the Inspector; the Header
    /// attributes only group its fields there.
    /// </summary>
    [System.Serializable]
    public class ColourScheme
    {
        public string schemeName;
        [Header("Starters")]
        public Color32 NavBar;
        public Color32 PageBackground;
        public Color32 eventLogHeader;
        public Color32 _text;

        [Header("Buttons / Scrollbar / Sliders")]
        public Color32 NormalButton;
        public Color32 HighlightedButton;
        public Color32 PressedButton;
        public Color32 DisabledButton;

        [Header("Tabs")]
        public Color32 TabBackground;
        public Color32 TabHighlighted;
        public Color32 TabSelected;

        [Header("Lists")]
        public Color32 ListBackground;
        public Color32 ListHighlighted;
        public Color32 ListSelected;

        [Header("Progress Bars")]
        public Color32 BarBackground;
        public Color32 BarMain;

        [Header("Background Panels")]
        public Color32 PanelBackground;

        [Header("Textboxes")]
        public Color32 TextboxBackground;
    }
}
