/*
 * Keeps one persistent Play Games sign-in object. The first instance initializes the Play Games
 * platform, activates it as Social's active platform, starts sign-in and survives scene loads,
 * while any later copy destroys itself.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class PlayGameManger : MonoBehaviour
{
    public bool isLogedIn;
    public static PlayGameManger Instance { get; set; }
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            isLogedIn = false;
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        SignIn();
        
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

    }



    public void SignIn(){
        if (!isLogedIn){
            Social.localUser.Authenticate((bool success) =>
            {
                // The flag takes the callback's result, so after a failed sign-in a later call to
                // SignIn tries again.
                isLogedIn = success;
                Debug.Log("Signin : " + success);
               
            });
        }
     }
}
