/*
 * Keeps the owned-homes panel in step with the player's state each time the object is enabled.
 * PanelCheck chooses between two layouts. With no houses, ShowPanel shows the empty-state text,
 * hides the list and disables every action button. With at least one house, HidePanel swaps those
 * visibilities and each action button is enabled by its own rule. PanelCheck is public, so it can
 * be called again after the house list changes while the panel stays open.
 */
using UnityEngine;
using UIWidgets;
using UnityEngine.UI;

public class CurrentHouseChecker : MonoBehaviour
{
    public Text noHomeText;
    public ListView ownedHomeList;
    public Button invitePartner;
    public Button moveBackToParents;
    public Button viewDetails;
    public Button throwHouseParty;
    public Button sellHouse;
    public You player;

    /// <summary>
    /// Runs on every activation, so the buttons match the current house count without a separate
    /// refresh call.
    /// </summary>
    void OnEnable()
    {
        PanelCheck();
    }

    public void PanelCheck()
    {
        if (player.houses.Count > 0)
        {
            HidePanel();

            viewDetails.interactable = true;
            throwHouseParty.interactable = true;
            sellHouse.interactable = true;

            // Invite is enabled only when there is a partner who is not already living with the
            // player; the other two branches both disable it.
            if (player.partner != null && !player.livingWithPartner)
            {
                invitePartner.interactable = true;
            }
            else if (player.partner != null && player.livingWithPartner)
            {
                invitePartner.interactable = false;
            }
            else if (player.partner == null)
            {
                invitePartner.interactable = false;
            }

            // Moving back needs at least one living parent, and both father and mother must be
            // non-null for this check.
            if (player.father.alive || player.mother.alive)
            {
                moveBackToParents.interactable = true;
            }
            else
            {
                moveBackToParents.interactable = false;
            }
        }
        else
        {
            ShowPanel();
        }
    }

    private void ShowPanel()
    {
        noHomeText.gameObject.SetActive(true);
        ownedHomeList.gameObject.SetActive(false);

        viewDetails.interactable = false;
        throwHouseParty.interactable = false;
        sellHouse.interactable = false;
        invitePartner.interactable = false;
        moveBackToParents.interactable = false;
    }

    private void HidePanel()
    {
        noHomeText.gameObject.SetActive(false);
        ownedHomeList.gameObject.SetActive(true);
    }
}
