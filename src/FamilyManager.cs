using UIWidgets;
using UnityEngine;

public class FamilyManager : MonoBehaviour
{
    public You player;

    public void familyEvents() //Performs family events
    {
        childMoveOut();
    }

    /// <summary>
    /// Each call has a 1 in 10 chance, since Range(0,10) gives 0 to 9. On that chance, the first
    /// living child in list order who is 18 or older, has a job title and still lives at home moves
    /// out.
    /// </summary>
    private void childMoveOut() //Allows children to move out after 18 if not at uni
    {
        int chance = UnityEngine.Random.Range(0, 10);
        if (chance == 0)
        {
            foreach (Person child in player.children)
            {
                if (child.age >= 18 && !string.IsNullOrEmpty(child.currentJob.jobTitle) && !child.movedOutOfParents && child.alive)
                {
                    if (SettingsHandler.instance.familyNofitications.isOn)
                    {
                        EventHandler.instance.GenericEvent("\n" + child.firstName + " has moved out.", false);
                    }
                    // The child is marked as moved out even when family notifications are off. The
                    // setting only hides the message.
                    child.movedOutOfParents = true;
                    break; //Only one child moves out at a time
                }
            }
        }
    }
}
