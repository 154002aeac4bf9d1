using System;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UIWidgets;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OptionsHandler : MonoBehaviour {

	public static OptionsHandler instance;

	private void Awake () {
		instance = this;
	}

	public Text eventsLog;
	public string eventLogTemp;
	private EventHandler eventH;
	public Dialog newLifeDialog;
	public AdButtonHandler adH;

	[SerializeField] string androidGameId = "YOUR_ANDROID_GAME_ID";
	[SerializeField] string iosGameId = "YOUR_IOS_GAME_ID";

	private void Start () {
		string gameId = androidGameId;
		if (Advertisement.isSupported && !Advertisement.isInitialized)
			Advertisement.Initialize (gameId, Advertisement.testMode);
		eventH = GameObject.Find ("EventSystem").GetComponent<EventHandler> ();
	}

#region NEW LIFE
	public void NewLife () {
		Dialog dialog_dupl = newLifeDialog.Template ();
		dialog_dupl.Show (
			"A New Life",
			"Are you sure you want to start a new life?",
			new DialogActions { 
				{ "Random", NewLifeYes },
				{ "Custom", CustomLifeYes },
				{ "No", Dialog.Close }, },
			"Random",
			null, null, true, null,
			new Color (0, 0, 0, 0.8f),
			null);
	}

	public void ObituaryNewLifeRandom () {
		SceneManager.LoadScene ("InstLife");
	}

	public void ObituaryNewLifeCustom () {
		CustomCharacterDesigner.SetActive (true);
	}

	private bool NewLifeYes () {
		SceneManager.LoadScene ("InstLife");
		return true;
	}

	private bool CustomLifeYes () {
		CustomCharacterDesigner.SetActive (true);
		return true;
	}
#endregion

#region Watch Ad
	public void WatchAd () {
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	private void HandleShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			//REWARD THE PLAYER
			int RewardVal = 25000;
			You player = GameObject.Find ("Player").GetComponent<You> ();
			if (player.alive == true) {
				player.bankBalance += RewardVal;
				eventH.GeneralAlert ("Easy Money", RewardVal.ToString ("N0") + " has been wired to your bank account.");
				adH.adWatched = true;
				adH.watchAd.interactable = false;
			} else {
				eventH.GeneralAlert ("Easy Money", "Your character is dead, so we can't wire the funds :(");
			}
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
#endregion

#region Changelog
	public void LoadChangelog () {
		string url = "http://changelog.example/notes-" + Application.version.Replace (".", "-");
		LoadURL (url);
	}

	public void LoadURL (string url) {
		Application.OpenURL (url);
	}
#endregion

	public void ShareEventsLog () {

		eventLogTemp = string.Empty;

		//Get Complete Event Log
		for (int i = 0; i < EventHandler.instance.eventLog.Count; i++) {
			eventLogTemp += EventHandler.instance.eventLog[i] + "\n";
		}

		/***************************************************/
		/* REMOVE RICH TEXT FORMATTING BEFORE SHARING
		/***************************************************/

		string plainLog = Regex.Replace (eventLogTemp, "<.*?>", String.Empty);

		#if UNITY_ANDROID
		You player = GameObject.Find ("Player").GetComponent<You> ();
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), "Event Log: " + player.fullName);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), plainLog);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
		#endif

	}

	public void ShowLeaderboards () {
		PlayGamesPlatform.Instance.ShowLeaderboardUI ();
	}

	public void ShowAchievements () {
		PlayGamesPlatform.Instance.ShowAchievementsUI ();
	}

	public void ExitGame () {
		Application.Quit ();
	}

	const string TwitterAddress = "https://twitter.com/intent/tweet";
	public void SendTweet (string text, string url, string related, string lang = "en") {

		Application.OpenURL (TwitterAddress +
			"?text=" + WWW.EscapeURL (text) +
			"&url=" + WWW.EscapeURL (url) +
			"&related=" + WWW.EscapeURL (related) +
			"&lang=" + WWW.EscapeURL (lang));

	}

	public GameObject CustomCharacterDesigner;

	public void TakeScreenshot () {
		You player = GameObject.Find ("Player").GetComponent<You> ();
		Application.CaptureScreenshot (player.fullName + " - " + player.CountryLivingIn.countryName + ".png");
	}

#region Watch Cinema Ad
	public void WatchCinemaAd () {
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleCinemaShowResult };
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	private void HandleCinemaShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			//REWARD THE PLAYER
			int RewardVal = 25;
			You player = GameObject.Find ("Player").GetComponent<You> ();
			if (player.alive == true) {
				player.happiness += RewardVal;
				eventH.GeneralAlert ("Great Film!", "Your happiness has increased by " + RewardVal.ToString ("N0") + ".");
				EventHandler.instance.GenericEvent ("\nI saw a film at the cinema.", false);
				Social.ReportProgress ("CgkI_7LkieQEEAIQHQ", 100, (bool success) => {
				});
			} else {
				eventH.GeneralAlert ("Great Film!", "Your character is dead, so we can't make them any happier :(");
			}
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
#endregion

}
