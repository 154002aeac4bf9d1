/*
 * Returns a random line of the Ethnicities asset, splitting the asset again on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class EthnicityHandler : MonoBehaviour {

	public TextAsset Ethnicities;
	string[] dialogLines;

	public string GetEthnicity()
	{
		if (Ethnicities != null) 
		{
			dialogLines = (Ethnicities.text.Split('\n'));
		}

		return dialogLines [Random.Range (0, dialogLines.Length)];
	}
}
