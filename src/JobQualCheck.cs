/*
 * Holds scene references for a job requirement display and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class JobQualCheck : MonoBehaviour
{
    public You player;
    public JobsHandler job;
    public Image req;
    public Text jobTitle;
}
