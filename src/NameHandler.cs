/*
 * Returns a random trimmed line from the male, female or surname text asset.
 */
using UnityEngine;

public class NameHandler : MonoBehaviour {

	public TextAsset MaleNames;
	public TextAsset FemaleNames;
	public TextAsset Surnames;
	/// <summary>
	/// All three methods share this array. An unassigned asset leaves the previous call's lines in
	/// use.
	/// </summary>
	private string[] dialogLines;
	
	public string GetMaleNames () {
		if (MaleNames != null) {
			dialogLines = (MaleNames.text.Split ('\n'));
		}
		// Trim removes the carriage return left by Windows line endings.
		return dialogLines[Random.Range (0, dialogLines.Length)].Trim ();
	}

	public string GetFemaleNames () {
		if (FemaleNames != null) {
			dialogLines = (FemaleNames.text.Split ('\n'));
		}
		return dialogLines[Random.Range (0, dialogLines.Length)].Trim ();
	}

	public string GetSurnames () {
		if (Surnames != null) {
			dialogLines = (Surnames.text.Split ('\n'));
		}
		return dialogLines[Random.Range (0, dialogLines.Length)].Trim ();
	}
}
