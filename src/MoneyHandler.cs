/*
 * Shows a modal "can't afford" notice through a static instance that is set in Awake.
 */
using UnityEngine;
using UIWidgets;

public class MoneyHandler : MonoBehaviour {

	public static MoneyHandler instance;

	public Dialog dialogBox;

	private void Awake () {
		instance = this;
	}

	//PLAYER CANT AFFORD 
	public void CantAfford (int price) {
		Dialog dialog_dupl = dialogBox.Template ();
		dialog_dupl.Show (
			"$$ :(",
			"You can't afford to do this as it costs: " + price.ToString ("n0") + ".", new DialogActions { 
				{ "Okay", Dialog.Close }, },
			"Okay",
			null, null, true, null,
			new Color (0, 0, 0, 0.8f),
			null);
	}
}
