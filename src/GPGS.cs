/*
 * Keeps a single persistent object that activates the Google Play Games platform with a default
 * configuration and begins sign-in when it starts; the sign-in result is not used.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public class GPGS : MonoBehaviour
{
    public static GPGS instance;

    public void Awake()
    {
        DontDestroyOnLoad(this);

        // A duplicate from a later scene load destroys itself.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        PlayGamesClientConfiguration pgPlayGamesClientConfiguration = new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.InitializeInstance(pgPlayGamesClientConfiguration);
        PlayGamesPlatform.Activate();

        PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
    }

    public void SignInCallback(bool success)
    {
    }
}
