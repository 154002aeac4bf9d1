/*
 * Back-fills schooling for a generated person from their age, asking the WorldHandler on the
 * object tagged Handlers for grades or a degree.
 */
using UnityEngine;

public class Person : BasePerson
{
    /// <summary>
    /// Fills in schooling for a generated adult. Under 16 nothing is set; from 18 without four
    /// GCSEs, and from 21, the final branch grants every stage whose grade threshold is met.
    /// </summary>
    public void EducationUpToSpeed(Person person)
    {
        if (person.age < 16)
        {
            return;
        }
        else if (person.age >= 16 && person.age < 18)
        {
            person.secondarySchool = true;
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetGrades(person);
        }
        else if (person.age >= 18 && person.age < 21 && person.GCSEAmount >= 4)
        {
            person.college = true;
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetGrades(person);
        }
        else if (person.age > 21 && person.ALevelAmount >= 2)
        {
            person.university = true;
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetDegree(person);
        }
        else
        {
            // The GCSE and A-level checks below run after GetGrades, so they see whatever counts
            // it leaves. For example, at 30 with one A-level a person gets secondary school and
            // grades, then college if GCSEAmount reaches 4, and university only if the A-level
            // count has reached 2 by then.
            person.secondarySchool = true;
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetGrades(person);
            if (person.GCSEAmount >= 4)
            {
                person.college = true;
                GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetGrades(person);
            }
            if (person.ALevelAmount >= 2)
            {
                person.university = true;
                GameObject.FindGameObjectWithTag("Handlers").GetComponent<WorldHandler>().GetDegree(person);
            }
        }
    }
}
