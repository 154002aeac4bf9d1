/*
 * Fills the degree dropdown with names drawn at random from the education handler's list each time
 * it is enabled. Every frame, it copies the shown caption into the degree of the object tagged
 * Player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DegreeSelectorHelper : MonoBehaviour
{
    [SerializeField]
    public Dropdown degreeList;

    public int selectedDegree;

    public EducationHandler EH;

    public List<string> randomDegrees;
    public HashSet<string> unique_items;


    private void OnEnable()
    {
        this.degreeList.options.Clear();
        randomDegrees.Clear();

        // The ten draws are made with replacement, and the set then drops repeats, so two draws of
        // the same name leave nine options.
        for (int i = 0; i < 10; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, EH.dialogLines.Length);
            randomDegrees.Add(EH.dialogLines[randomIndex]);
        }
        unique_items = new HashSet<string>(randomDegrees);

        foreach (string item in unique_items)
            this.degreeList.options.Add(new Dropdown.OptionData() { text = item });

        this.degreeList.RefreshShownValue();
    }

    private void Update()
    {
        selectedDegree = degreeList.value;
        // An empty caption writes a fixed fallback degree instead.
        if(degreeList.captionText.text != string.Empty)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<You>().degree = degreeList.captionText.text;
        }
        else
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<You>().degree = "Paying Attention 101";
        }
    }

    public bool Validate()
    {
        // A caption made only of whitespace fails, and the dropdown is then focused.
        bool pass = (this.degreeList.captionText.text.Trim().Length > 0);
        if (!pass)
            this.degreeList.Select();

        return pass;
    }
}
