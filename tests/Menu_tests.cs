/*
 * Exercises the menu scene, which the base class has already loaded for each test. Each test
 * drives the menu with host commands such as clicks, held keys and waits, then checks which
 * objects are shown, what sound played, what PlayerPrefs stored and what reached the console log.
 * Some tests start a game and return to the menu, so they also check what survives a scene load
 * and what the new scene restores.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs of scene 0, the menu.</summary>
public class Menu_tests : Scene_test
{
    [Fact]
    public void one_play_games_manager_signs_in_and_survives_scene_loads()
    {
        // Instance was set to null before Host.start, so a value here comes from the menu's own
        // start-up.
        PlayGameManger first = PlayGameManger.Instance;
        Assert.True(first.isLogedIn);
        Assert.Same(PlayGamesPlatform.Instance, Social.Active);
        start_game();
        // Holding Escape in the game brings up back_to_start, and the wait lets the menu scene
        // load again.
        cmd("hold Escape 1", "click back_to_start", "wait 2");
        Assert.NotNull(find<Main_Menu_Manager>());
        // Single fails if the reloaded menu left a second manager behind, so this also proves that
        // the first one is the manager kept.
        Assert.Same(first, Engine.objects.Select(o => o.GetComponent<PlayGameManger>()).Single(c => c != null));
    }

    [Fact]
    public void the_menu_shows_the_stored_best_score()
    {
        // Each test runs in a fresh folder with no stored score, so the text starts at 0.
        Assert.Equal("0", find<Main_Menu_Manager>().high_score_text.text);
        PlayerPrefs.SetInt("score", 12);
        // The 12 appears only after scene 0 loads again and reads the stored score.
        SceneManager.LoadScene(0);
        cmd("wait 2");
        Assert.Equal("12", find<Main_Menu_Manager>().high_score_text.text);
    }

    [Fact]
    public void the_logo_opens_the_menu_credits_go_back_and_play_loads_the_game()
    {
        SoundManager sm = find<SoundManager>();
        cmd("click logo");
        Assert.False(shown("logo"));
        Assert.True(shown("start_menu"));
        Assert.Equal("ambient_menu", sm.music.last_played.name);
        Assert.True(sm.music.loop);
        cmd("click credits");
        Assert.True(shown("credits_panel"));
        Assert.False(shown("start_menu"));
        Assert.Equal("menu_click", sm.effects.last_played.name);
        cmd("click credits_back");
        Assert.True(shown("start_menu"));
        Assert.False(shown("credits_panel"));
        Play_button_script pb = find<Play_button_script>();
        cmd("click play");
        // No wait comes before these checks: right after the click the loading screen is up, the
        // menu manager is gone and the game's Main_Manager exists.
        Assert.True(pb.loading_screen.activeSelf);
        Assert.Null(find<Main_Menu_Manager>());
        Assert.NotNull(mm);
    }

    [Fact]
    public void sound_flips_is_stored_and_restored_in_either_scene()
    {
        cmd("click logo", "click sound");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("sound_off", find<Save_Manager>().Sound_button.GetComponent<Image>().sprite.name);
        // The default of 1 would come back if nothing had been stored, so 0 proves that the click
        // was saved.
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        // Volume is put back to 1 here, so the check after the game loads proves that the game
        // scene restores 0 from PlayerPrefs.
        AudioListener.volume = 1;
        cmd("click play", "wait 2", "click tutorial_ok");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("sound_off", mm.savemanager.Sound_button.GetComponent<Image>().sprite.name);
        cmd("hold Escape 1", "click sound");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("sound_on", mm.savemanager.Sound_button.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void the_leaders_button_opens_the_leaderboard()
    {
        cmd("click logo", "click leaders");
        // The leaderboard opening shows only in the console output, which the base class captures
        // in log.
        Assert.Contains("leaderboard LEADERBOARD_ID opened", log.ToString());
    }

    [Fact]
    public void escape_on_the_menu_quits()
    {
        cmd("hold Escape 1");
        Assert.True(Engine.quit);
    }
}
