/*
 * Drives the partner page. It shows either the partner's stats and relationship stability or a
 * no-partner panel, and it decides which relationship buttons can be pressed. ButtonCheck holds
 * the main rule set and runs on enable and after losing a partner. GetPartner repeats the
 * partnered rules inline when a new partner arrives and resets stability to 50. StabilityChecker
 * clamps the player's stability to 0–100 in place and colours its image green or red.
 */
using System;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class PartnerPageHandler : MonoBehaviour
{
    public You player;
    public Text partnerHeader;
    public CanvasRenderer noPartnerPanel;
    public Progressbar relationshipStability;
    public Progressbar artisticProgress;
    public Progressbar appearanceProgress;
    public Progressbar fitnessProgress;
    public Progressbar intelligenceProgress;
    public Progressbar musicalProgress;
    public Progressbar socialProgress;
    public Image relationshipStabilityImage;
    public Button findLove;
    public Button leavePartner;
    public Button propose;
    public Button wedding;
    public Button tryBaby;
    public Button adopt;


    private void OnEnable()
    {
        //partner exists
        if (player.partner != null)
        {
            noPartnerPanel.gameObject.SetActive(false);

            // The trimmed name decides the suffix, but the header shows the untrimmed name; a name
            // ending in s takes a bare apostrophe, so "Chris" aged 30 gives "Chris' Stats (30)".
            if (player.partner.fullName.Trim().EndsWith("s"))
            {
                partnerHeader.text = player.partner.fullName + "' Stats" + " (" + player.partner.age + ")";
            }
            else
            {
                partnerHeader.text = player.partner.fullName + "'s Stats" + " (" + player.partner.age + ")";
            }

            // The bar receives the value before StabilityChecker clamps
            // player.relationshipStability.
            relationshipStability.Value = player.relationshipStability;
            artisticProgress.Value = player.partner.artistic;
            appearanceProgress.Value = player.partner.appearance;
            fitnessProgress.Value = player.partner.fitness;
            intelligenceProgress.Value = player.partner.intelligence;
            musicalProgress.Value = player.partner.musical;
            socialProgress.Value = player.partner.social;
            ButtonCheck();
            StabilityChecker();
        }
        else if (player.partner == null)
        {
            noPartnerPanel.gameObject.SetActive(true);
            ButtonCheck();
        }
    }

    /// <summary>
    /// Later checks overwrite earlier ones, so for tryBaby the last matching rule wins, and the
    /// disabling rules near the end override any earlier enabling.
    /// </summary>
    public void ButtonCheck()
    {
        // From age 21 adoption is enabled; this method never disables it.
        if (player.age >= 21)
        {
            adopt.interactable = true;
        }
        // Single players aged 12 or over who are not in prison can look for love, and every other
        // relationship action is switched off.
        if (player.relationshipStatus == BasePerson.RelationshipStatus.Single && player.age >= 12 && player.prisoner == false)
        {
            partnerHeader.text = "Partner's Stats";
            findLove.interactable = true;
            leavePartner.interactable = false;
            propose.interactable = false;
            wedding.interactable = false;
            tryBaby.interactable = false;
            // When no orientation flag is set, the button reads "Sexuality" instead of "Find
            // Love".
            if (player.heterosexual == false && player.bisexual == false && player.homosexual == false)
            {
                findLove.GetComponentInChildren<Text>().text = "Sexuality";
            }
            else
            {
                findLove.GetComponentInChildren<Text>(true).text = "Find Love";
            }
        }
        // Each status enables only its next step: Taken allows proposing, Engaged allows the
        // wedding, and Married relabels Leave as Divorce. Any other status falls back to the
        // single layout.
        if (player.partner != null)
        {
            if (player.relationshipStatus == BasePerson.RelationshipStatus.Taken)
            {
                findLove.interactable = false;
                leavePartner.interactable = true;
                leavePartner.GetComponentInChildren<Text>(true).text = "Leave Partner";
                propose.interactable = true;
                wedding.interactable = false;
            }
            else if (player.relationshipStatus == BasePerson.RelationshipStatus.Engaged)
            {
                findLove.interactable = false;
                leavePartner.interactable = true;
                leavePartner.GetComponentInChildren<Text>(true).text = "Leave Partner";
                propose.interactable = false;
                wedding.interactable = true;
            }
            else if (player.relationshipStatus == BasePerson.RelationshipStatus.Married)
            {
                findLove.interactable = false;
                leavePartner.interactable = true;
                leavePartner.GetComponentInChildren<Text>().text = "Divorce";
                propose.interactable = false;
                wedding.interactable = false;
            }
            else
            {
                partnerHeader.text = "Partner's Stats";
                findLove.interactable = true;
                leavePartner.interactable = false;
                leavePartner.GetComponentInChildren<Text>().text = "Leave Partner";
                propose.interactable = false;
                wedding.interactable = false;
            }
            // Sets the baseline for trying for a baby: enabled from age 14 and disabled below it;
            // the checks that follow can switch it off again.
            if (player.age < 14)
            {
                tryBaby.interactable = false;
            }
            else
            {
                tryBaby.interactable = true;
            }
            // A heterosexual player from 14 is enabled here.
            if (player.heterosexual == true && player.age >= 14)
            {
                tryBaby.interactable = true;
            }
            // && binds tighter than ||, so each side requires bisexual on its own. Only bisexual
            // players from 14 with an opposite-gender partner are enabled here.
            if (player.bisexual == true && player.age >= 14 && (player.gender == "Male" && player.partner.gender == "Female") || (player.bisexual == true && player.age >= 14 && player.gender == "Female" && player.partner.gender == "Male"))
            {
                tryBaby.interactable = true;
            }
            // Bisexual players with a same-gender partner are disabled, whichever side of the ||
            // matches.
            if (player.bisexual == true && (player.gender == "Male" && player.partner.gender == "Male") || (player.bisexual == true && player.gender == "Female" && player.partner.gender == "Female"))
            {
                tryBaby.interactable = false;
            }
            if (player.homosexual == true)
            {
                tryBaby.interactable = false;
            }
            // Either person being infertile or pregnant, or the player being transgender, disables
            // the button whatever earlier rules set.
            if (player.partner.infertile == true || player.infertile == true)
            {
                tryBaby.interactable = false;
            }
            if (player.pregnant == true)
            {
                tryBaby.interactable = false;
            }
            else if (player.partner.pregnant == true)
            {
                tryBaby.interactable = false;
            }
            if (player.transgender == true)
            {
                tryBaby.interactable = false;
            }
        }
    }
    /// <summary>
    /// Must be called after player.partner is set, because it reads the partner's name, gender,
    /// fertility and stats straight away.
    /// </summary>
    public void GetPartner()
    {
        noPartnerPanel.gameObject.SetActive(false);

        if (player.partner.fullName.Trim().EndsWith("s"))
        {
            partnerHeader.text = player.partner.fullName + "' Stats" + " (" + player.partner.age + ")";
        }
        else
        {
            partnerHeader.text = player.partner.fullName + "'s Stats" + " (" + player.partner.age + ")";
        }

        // A new partner gets the Taken layout: proposing is possible and the wedding is not.
        findLove.interactable = false;
        leavePartner.interactable = true;
        leavePartner.GetComponentInChildren<Text>(true).text = "Leave Partner";
        propose.interactable = true;
        wedding.interactable = false;
        if (player.age < 14)
        {
            tryBaby.interactable = false;
        }
        else
        {
            tryBaby.interactable = true;
        }
        if (player.heterosexual == true && player.age >= 14)
        {
            tryBaby.interactable = true;
        }
        // Grouped differently from ButtonCheck but with the same effect: the player is bisexual,
        // 14 or over, and in an opposite-gender pairing.
        if (player.bisexual == true && player.age >= 14 && (player.gender == "Male" && player.partner.gender == "Female" || (player.bisexual == true && player.gender == "Female" && player.partner.gender == "Male")))
        {
            tryBaby.interactable = true;
        }
        if (player.bisexual == true && (player.gender == "Male" && player.partner.gender == "Male" || (player.bisexual == true && player.gender == "Female" && player.partner.gender == "Female")))
        {
            tryBaby.interactable = false;
        }
        if (player.homosexual == true)
        {
            tryBaby.interactable = false;
        }
        if (player.partner.infertile == true || player.infertile == true)
        {
            tryBaby.interactable = false;
        }
        if (player.pregnant == true)
        {
            tryBaby.interactable = false;
        }
        else if (player.partner.pregnant == true)
        {
            tryBaby.interactable = false;
        }
        if (player.transgender == true)
        {
            tryBaby.interactable = false;
        }
        // Every new relationship starts at 50, which StabilityChecker colours green.
        player.relationshipStability = 50;
        relationshipStability.Value = player.relationshipStability;
        artisticProgress.Value = player.partner.artistic;
        appearanceProgress.Value = player.partner.appearance;
        fitnessProgress.Value = player.partner.fitness;
        intelligenceProgress.Value = player.partner.intelligence;
        musicalProgress.Value = player.partner.musical;
        socialProgress.Value = player.partner.social;
        StabilityChecker();
    }

    /// <summary>
    /// The buttons are reset to the single state first, with Find Love enabled only when the age
    /// and prison rules allow it.
    /// </summary>
    public void LosePartner()
    {
        partnerHeader.text = "Partner's Stats";
        findLove.interactable = player.age >= 12 && !player.prisoner;
        leavePartner.interactable = false;
        leavePartner.GetComponentInChildren<Text>(true).text = "Leave Partner";
        propose.interactable = false;
        wedding.interactable = false;
        tryBaby.interactable = false;

        // ButtonCheck runs after this reset, so its status, age and adoption rules have the final
        // say.
        ButtonCheck();

        noPartnerPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clamps the stored value in place, so 130 becomes 100 and -5 becomes 0, then colours the
    /// image green at 50 or above and red below.
    /// </summary>
    private void StabilityChecker()
    {
        if (player.relationshipStability < 0)
        {
            player.relationshipStability = 0;
        }
        else if (player.relationshipStability > 100)
        {
            player.relationshipStability = 100;
        }

        if (player.relationshipStability >= 50)
        {
            relationshipStabilityImage.color = new Color32(0x00, 0xFF, 0x00, 0xFF);
        }
        else
        {
            relationshipStabilityImage.color = new Color32(0xFF, 0x00, 0x00, 0xFF);
        }
    }
}
