using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The jobs of scene 1, the game, but for its bosses and stages.</summary>
public class Game_tests : Scene_test
{
    [Fact]
    public void the_game_starts_with_three_lanes_the_player_on_top_and_the_lines_after_their_pause()
    {
        start_game();
        Assert.Equal(new[] { -1.875f, 0, 1.875f }, mm.get_lines());
        Assert.Equal(1.875f, mm.get_mnogitel());
        Assert.Equal(new Vector2(1, 1), mm.playercontroll.GetComponent<SpriteRenderer>().size);
        Assert.Equal((0f, 4f), (x, y));
        Assert.Equal((15f, -15f), (mm.get_upper_bounds(), mm.get_lower_bounds()));
        Assert.Equal("ambient_level", mm.sm.music.last_played.name);
        Assert.Equal(x, find<res_change>().transform.position.x);
        Assert.False(mm.stage_controll.line_spawner.activeSelf);
        cmd("wait 61");
        Assert.True(mm.stage_controll.line_spawner.activeSelf);
        Assert.True(shown("line(Clone)"));
    }

    [Fact]
    public void the_tutorial_pauses_the_first_game_only()
    {
        start_game(false);
        Assert.True(shown("tutorial"));
        Assert.Equal(0, Time.timeScale);
        cmd("click tutorial_ok");
        Assert.False(shown("tutorial"));
        Assert.Equal(1, Time.timeScale);
        cmd("hold Escape 1", "click back_to_start", "click logo", "click play", "wait 2");
        Assert.False(shown("tutorial"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void keys_and_touches_move_the_player_between_lanes()
    {
        start_game();
        Input.held.Add(KeyCode.A);
        cmd("wait 1");
        Assert.Equal(-1.875f, x);
        Assert.Equal("player_move", played);
        Input.held.Clear();
        cmd("wait 1");
        Assert.Equal(0, x);
        Input.held.Add(KeyCode.D);
        cmd("wait 1");
        Assert.Equal(1.875f, x);
        Input.held.Clear();
        cmd("wait 1");
        Input.touches = new[] { new Touch { position = new Vector2(100, 500), phase = TouchPhase.Stationary } };
        cmd("wait 1");
        Assert.Equal(-1.875f, x);
        Input.touches = new[] { new Touch { position = new Vector2(1000, 500), phase = TouchPhase.Stationary } };
        cmd("wait 1");
        Assert.Equal(1.875f, x);
        cmd("touch 1000 3");
        Assert.Equal(0, x);
        Input.held.Add(KeyCode.A);
        cmd("wait 1", "hold Escape 1");
        Input.held.Clear();
        cmd("wait 1", "click back_to_game", "wait 1");
        Assert.Equal(0, x);
    }

    [Fact]
    public void passing_through_doors_breaks_lines_that_rise_ever_faster()
    {
        start_game();
        cmd("wait 61");
        float first_speed = newest<lines_constructor>().line_speed;
        play(1000, () => mm.score == 1);
        Assert.Equal("Score 1", mm.score_text.text);
        Assert.Equal("line_break", played);
        Assert.True(shown("line_hit_effect(Clone)"));
        cmd("wait 20");
        Assert.False(shown("line_hit_effect(Clone)"));
        play(1000, () => mm.score == 3);
        Assert.True(newest<lines_constructor>().line_speed > first_speed);
    }

    [Fact]
    public void hitting_a_tile_ends_the_game_and_keeps_the_best_score()
    {
        start_game();
        play(1000, () => mm.score == 2);
        play(1000, () => shown("game_over"), false);
        Assert.NotNull(BannerView.shown);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("score"));
        Assert.True(shown("new_best"));
        Assert.Equal("2", mm.Score_gameover_text.text);
        Assert.Equal(2, PlayGamesPlatform.Instance.scores["YOUR_LEADERBOARD_ID"]);
        Assert.Equal(1, mm.savemanager.get_death_counter());
        Assert.False(mm.show_video_ad);
        Assert.Equal("player_dead", played);
    }

    [Fact]
    public void replay_reloads_the_game_through_the_interstitial_when_one_is_due()
    {
        start_game();
        play(1000, () => shown("game_over"), false);
        Main_Manager first = mm;
        cmd("click replay", "wait 1");
        Assert.NotSame(first, mm);
        Assert.Null(BannerView.shown);
        Assert.DoesNotContain("HandleInterstitialClosed", log.ToString());
        mm.savemanager.set_death_counter(4);
        play(1000, () => shown("game_over"), false);
        Assert.True(mm.show_video_ad);
        Assert.Equal(0, mm.savemanager.get_death_counter());
        first = mm;
        cmd("click replay", "wait 1");
        Assert.Contains("HandleInterstitialClosed", log.ToString());
        Assert.NotSame(first, mm);
        Assert.Equal(1, Time.timeScale);
        cmd("hold Alpha1 1", "wait 400");
        Assert.True(shown("game_over"));
        int deaths = log.ToString().Split("kiled by projectile").Length;
        cmd("click replay", "wait 150");
        Assert.Equal(deaths, log.ToString().Split("kiled by projectile").Length);
        Assert.True(shown("line(Clone)"));
    }

    [Fact]
    public void a_rewarded_video_revives_the_player_else_the_sorry_panel_shows()
    {
        start_game();
        play(1000, () => shown("game_over"), false);
        find<Play_button_script>().ressurect_button();
        Assert.Equal("resurrect", played);
        Assert.False(shown("game_over"));
        Assert.True(mm.playercontroll.alive);
        Assert.Equal(1, Time.timeScale);
        Assert.False(shown("line(Clone)"));
        cmd("wait 70");
        Assert.True(shown("line(Clone)"));
        play(1000, () => shown("game_over"), false);
        mm.Ressurect_panel.SetActive(true);
        mm.adsManager.rewardBasedVideo = new RewardBasedVideoAd();
        cmd("click resurrect");
        Assert.True(shown("sorry"));
        Assert.False(shown("resurrect_panel"));
        cmd("hold Escape 1");
        Assert.False(shown("sorry"));
        Assert.True(shown("game_over"));
        Assert.False(shown("pause_menu"));
    }

    [Fact]
    public void escape_pauses_and_the_pause_menu_resumes_or_leaves()
    {
        start_game();
        cmd("hold Escape 1");
        Assert.True(shown("pause_menu"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("pause", played);
        cmd("click back_to_game");
        Assert.False(shown("pause_menu"));
        Assert.Equal(1, Time.timeScale);
        cmd("hold Escape 1", "click back_to_start", "wait 1");
        Assert.NotNull(find<Main_Menu_Manager>());
        start_game();
        play(1000, () => shown("game_over"), false);
        cmd("hold Escape 1", "wait 1");
        Assert.NotNull(find<Main_Menu_Manager>());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void the_swapper_mirrors_each_passing_door()
    {
        start_game();
        cmd("hold Alpha3 1");
        lines_constructor line = null;
        play(600, () => (line = newest<lines_constructor>()) != null && line.floor_door.transform.position.x != 0 && line.floor_door.transform.position.y < -1);
        Assert.True(mm.stage_controll.line_swapper.activeSelf);
        float door = line.floor_door.transform.position.x;
        play(200, () => line.floor_door.transform.position.y > 0.3f);
        Assert.Equal(-door, line.floor_door.transform.position.x);
        Assert.Equal("swap_platform", played);
    }

    [Fact]
    public void the_swap_stage_after_the_lines_deals_one_line_at_a_time_and_its_six_events_lead_to_boss_1()
    {
        start_game();
        stage_controll_manager sc = mm.stage_controll;
        play(3000, () => sc.line_swapper.activeSelf);
        float gap = float.MaxValue;
        play(3000, () =>
        {
            float[] doors = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<lines_constructor>() != null)
                .Select(o => o.GetComponent<lines_constructor>().floor_door.transform.position.y).OrderBy(door => door).ToArray();
            for (int i = 1; i < doors.Length; i++) gap = System.Math.Min(gap, doors[i] - doors[i - 1]);
            return sc.boss1.activeSelf;
        });
        Assert.True(sc.boss1.activeSelf && mm.playercontroll.alive);
        Assert.True(gap > 1, "doors " + gap + " apart");
    }

    [Fact]
    public void stars_show_one_at_a_time_and_hide_themselves()
    {
        start_game();
        play(200, () => shown("star1(Clone)") || shown("star2(Clone)") || shown("star3(Clone)"));
        GameObject star = Engine.objects.Last(o => o.name.StartsWith("star") && o.activeSelf);
        Assert.Equal(-5, star.transform.position.y);
        Assert.InRange(star.transform.position.x, -2.8125f, 2.8125f);
        play(61, () => false);
        Assert.False(star.activeSelf);
    }

    [Fact]
    public void debug_keys_start_stages_and_space_saves_screenshots()
    {
        start_game();
        stage_controll_manager sc = mm.stage_controll;
        cmd("hold Alpha1 1", "wait 61");
        Assert.True(sc.boss1.activeSelf);
        cmd("hold Alpha4 1", "wait 61");
        Assert.True(sc.up_down_stage_manager.activeSelf);
        Assert.False(sc.boss1.activeSelf);
        cmd("hold Alpha3 1");
        play(61, () => false);
        Assert.True(sc.line_swapper.activeSelf && sc.line_spawner.activeSelf);
        cmd("hold Alpha0 1");
        play(61, () => false);
        Assert.False(sc.line_swapper.activeSelf);
        Assert.True(sc.line_spawner.activeSelf);
        cmd("hold Alpha2 1");
        play(400, () => shown("warning(Clone)"));
        Assert.True(shown("warning(Clone)"));
        cmd("hold Space 1", "hold Space 1");
        Assert.True(File.Exists("hp_screen_0.png") && File.Exists("hp_screen_1.png"));
    }
}
