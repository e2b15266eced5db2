/*
 * Checks one at a time the rules that the scene tests depend on: the best-score save, stage
 * counting and pauses, the door swap on a line, boss damage and its red flash, and the ad failure
 * handlers. Most tests start a game and then skip ahead by feeding stage events directly or
 * through pass_stages. They call play only where frames must actually pass.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class Rule_tests : Scene_test
{
    [Fact]
    public void save_score_keeps_only_a_higher_score()
    {
        // The Save_Manager sits on a new bare object, so nothing from the scene is involved.
        Save_Manager save = new GameObject("save").AddComponent<Save_Manager>();
        Assert.True(save.save_score(5));
        // An equal score is refused as well: 5 after 5 returns false, so only a strictly higher
        // score counts.
        Assert.False(save.save_score(5));
        Assert.False(save.save_score(3));
        Assert.Equal(5, save.load_score());
        Assert.True(save.save_score(6));
        // Reading the file from disk shows that the 6 has been written, not only held in memory.
        Assert.Contains("score=6", File.ReadAllText(PlayerPrefs.path));
    }

    [Fact]
    public void a_stage_ends_at_its_event_count_and_the_next_starts_after_its_pause()
    {
        start_game();
        stage_controll_manager sc = mm.stage_controll;
        // The loop stops one event short. The stage stays open with the counter at 7, so this
        // stage needs 8 events.
        for (int i = 1; i < sc.stage_Struct[1].how_much_to_achieve; i++)
        {
            mm.stage_event_counter_add();
            sc.check_stage_change();
        }
        Assert.Equal(7, mm.stage_event_counter_get());
        mm.stage_event_counter_add();
        sc.check_stage_change();
        // The eighth event ends the stage and resets the counter to 0.
        Assert.Equal(0, mm.stage_event_counter_get());
        // The pause between stages is longer than 115 frames but no longer than 125: line_swapper
        // is still off after the first span and on after ten more.
        play(115, () => false);
        Assert.False(sc.line_swapper.activeSelf);
        play(10, () => false);
        Assert.True(sc.line_swapper.activeSelf);
    }

    [Fact]
    public void up_down_lasers_and_platforms_stop_two_events_before_the_stage_ends()
    {
        start_game();
        stage_controll_manager sc = mm.stage_controll;
        pass_stages(4);
        // pass_stages only feeds events, so frames must run before the up/down stage object comes
        // on.
        play(200, () => sc.up_down_stage_manager.activeSelf);
        // Events are fed to two short of stage 5's count, and play has to earn the last two.
        for (int i = 0; i < sc.stage_Struct[5].how_much_to_achieve - 2; i++)
        {
            mm.stage_event_counter_add();
            sc.check_stage_change();
        }
        play(3000, () => mm.stage_event_counter_get() == 5);
        Assert.Equal(5, mm.stage_event_counter_get());
        // While those last two events are still owed, no row warning and no platform may be on
        // screen.
        Assert.False(shown("row_warning(Clone)") || shown("up_platform(Clone)") || shown("down_platform(Clone)"));
        play(3000, () => sc.boss2.activeSelf);
        Assert.False(sc.up_down_stage_manager.activeSelf);
        Assert.True(sc.boss2.activeSelf);
    }

    [Fact]
    public void swap_door_mirrors_the_door_from_each_lane_and_fills_the_others_with_tiles()
    {
        start_game();
        // Lines keep coming until the door has stood in all three lanes, with at most 30 lines
        // spawned.
        HashSet<int> lanes = new HashSet<int>();
        for (int i = 0; i < 30 && lanes.Count < 3; i++)
        {
            mm.call_another_line();
            // The wait lets the new line become active so that newest finds it.
            cmd("wait 1");
            lines_constructor line = newest<lines_constructor>();
            float door = line.floor_door.transform.position.x;
            lanes.Add(lane(door));
            line.swap_door();
            // The lanes are symmetric about 0, so a door at 1.875 moves to -1.875, and a door at 0
            // stays put.
            Assert.Equal(-door, line.floor_door.transform.position.x);
            // Sorted by x, the tiles must match the get_lines lanes other than the door's new
            // lane.
            Assert.Equal(mm.get_lines().Where(l => l != -door), line.floor_tile.Select(t => t.transform.position.x).OrderBy(l => l));
        }
        Assert.Equal(3, lanes.Count);
    }

    [Fact]
    public void a_boss_takes_five_hits_of_20_and_its_red_fades_after_a_hit()
    {
        start_game();
        pass_stages(5);
        play(200, () => mm.stage_controll.boss2.activeSelf);
        boss_2_prefab_script boss = find<boss_2_prefab_script>();
        // refill_hp runs after the 30 is written, so the hits that follow start from what
        // refill_hp sets.
        boss.boss_life = 30;
        boss.SendMessage("refill_hp");
        for (int i = 0; i < 4; i++) boss.get_damaged();
        Assert.Equal(20, boss.boss_life);
        Assert.True(boss.gameObject.activeSelf);
        Assert.Equal(Color.red, boss.boss_mid.GetComponent<SpriteRenderer>().color);
        // The red is still there right after a hit and has turned back to white within 15 waits.
        cmd("wait 15");
        Assert.Equal(Color.white, boss.boss_mid.GetComponent<SpriteRenderer>().color);
        boss.get_damaged();
        Assert.False(boss.gameObject.activeSelf);
    }

    [Fact]
    public void failed_ad_loads_resume_time_without_leaving_the_game_or_ask_for_another_video()
    {
        start_game();
        AdsManager ads = mm.adsManager;
        play(1000, () => shown("game_over"), false);
        // This Main_Manager is kept so that Assert.Same can show no scene load followed the failed
        // interstitial.
        Main_Manager game = mm;
        ads.HandleInterstitialFailedToLoad(null, new AdFailedToLoadEventArgs { Message = "no fill" });
        cmd("wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(BannerView.shown);
        Assert.Same(game, mm);
        // A fresh video object is put in place, so IsLoaded reflects only what the failure handler
        // did to it.
        ads.rewardBasedVideo = new RewardBasedVideoAd();
        ads.HandleRewardBasedVideoFailedToLoad(null, new AdFailedToLoadEventArgs { Message = "no fill" });
        Assert.True(ads.rewardBasedVideo.IsLoaded());
    }
}
