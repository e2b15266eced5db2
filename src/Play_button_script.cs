/*
 * Holds the click handlers for the menu and in-game buttons. Each one plays a click sound where
 * needed and switches panels on or off. It then either resumes play by setting Time.timeScale back
 * to 1 or loads a scene by build index: 0 from the pause menu, 1 to start or replay. Ad actions go
 * through the main manager's ads manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Play_button_script : MonoBehaviour
{

	public Save_Manager save_manager;
	public GameObject logo;
    public GameObject start_menu;
    public GameObject loading_screen;
    public GameObject pause_menu;
    public GameObject credits;
    public GameObject tutorial_screen;
    public GameObject Ressurect_panel;
    public Text resurect_text;
    public Main_Manager mm;
    public SoundManager sm;

    // Use this for initialization
    void Start () {
	}

    public void leaders_button()
    {
       GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
    }

    public void tutorial_button()
    {
        tutorial_screen.SetActive(false);
        // Resumes time, which Save_Manager sets to 0 when it shows the tutorial on the first game
        // start.
        Time.timeScale = 1;
    }

    public void ressurect_button()
    {
        // The rewarded video is shown only if one is already loaded; otherwise the sorry panel
        // takes the place of the resurrect panel.
        if (mm.adsManager.rewardBasedVideo.IsLoaded())
        {
            mm.adsManager.show_revarded_video();
            mm.adsManager.removeBanner();
        }
        else
        {
            mm.sorry_panel.gameObject.SetActive(true);
            Ressurect_panel.SetActive(false);
        }
	}

    public void hide_logo_show_menu()
    {
        sm.play_ambientmenu_sound();
        logo.SetActive(false);
        start_menu.SetActive(true);
    }

    public void sound_button()
    {
        sm.play_menu_click();
        save_manager.flip_sound();
    }

    public void play_button()
    {
        sm.play_menu_click();
        start_menu.SetActive(false);
        loading_screen.SetActive(true);
        SceneManager.LoadScene(1);
    }

    public void credits_button()
    {
        sm.play_menu_click();
        start_menu.SetActive(false);
        credits.SetActive(true);
    }

    public void credits_back_button()
    {
        sm.play_menu_click();
        start_menu.SetActive(true);
        credits.SetActive(false);
    }

    public void pause_menu_back_to_game()
    {
        sm.play_menu_click();
        Time.timeScale = 1;
        pause_menu.SetActive(false);
        mm.adsManager.removeBanner();
    }

    public void pause_menu_back_to_start()
    {
        sm.play_menu_click();
        // Time.timeScale carries over across scene loads, so it is reset before leaving a paused
        // game.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
        mm.adsManager.removeBanner();
    }

    public void replay_button()
    {
        sm.play_menu_click();
        Time.timeScale = 1;
        mm.adsManager.removeBanner();
        Debug.Log("mm_showvideo = " + mm.show_video_ad);
        // When the flag is set, it is cleared and an interstitial is shown instead of reloading
        // the scene, so each time the flag is set only one replay shows the ad.
        if (mm.show_video_ad)
        {
            mm.show_video_ad = false;
            mm.adsManager.show_intersite();
        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
