/*
 * Two static GameObject lists of dialogs and modals, shared across the application.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarbageCollector : MonoBehaviour
{
    public static List<GameObject> dialogs = new List<GameObject>();
    public static List<GameObject> modals = new List<GameObject>();
}
