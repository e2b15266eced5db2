/*
 * Plays the later stages frame by frame and checks what a player would see: lasers after blinking
 * warnings, the up and down rows, each of the three bosses and the end of a round. Each test
 * reaches its stage either by holding a number key or through pass_stages, and then waits with
 * play until the stage object comes on. After that, play or a hand-written loop steers the player
 * until a condition holds, and the done callback records events along the way in flags that the
 * asserts read afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the game's later stages: lasers, up/down, the three bosses and the rounds.</summary>
public class Stage_tests : Scene_test
{
    [Fact]
    public void lasers_fire_where_warnings_blinked_and_kill_in_their_lane()
    {
        start_game();
        // Holding Alpha2 once is how this test reaches the lasers, with no pass_stages call.
        cmd("hold Alpha2 1");
        bool blinked = false, shot = false;
        // No key is held, so the loop ends when a laser kills the player or after 3000 waits.
        for (int i = 0; i < 3000 && mm.playercontroll.alive; i++)
        {
            cmd("wait 1");
            // An active warning whose renderer is off has been caught in the middle of a blink.
            blinked |= Engine.objects.Any(o => o.name == "warning(Clone)" && o.activeSelf && !o.GetComponent<SpriteRenderer>().enabled);
            shot |= played == "laser_shot";
        }
        Assert.True(blinked && shot);
        Assert.True(mm.score >= 1);
        Assert.True(mm.stage_event_counter_get() >= 3);
        Assert.True(shown("game_over"));
        Assert.Contains("kiled by projectile", log.ToString());
        Assert.Equal(1, mm.savemanager.get_death_counter());
        // At the moment of death, an active laser_sprite is still at x 0, the middle lane.
        Assert.Contains(0f, Engine.objects.Where(o => o.activeInHierarchy && o.name == "laser_sprite").Select(o => o.transform.position.x));
    }

    [Fact]
    public void up_down_platforms_move_the_player_between_rows_and_a_row_laser_follows_each_volley()
    {
        start_game();
        cmd("hold Alpha4 1");
        // The steering here is done by hand instead of play: each frame moves toward the lane of
        // the first active down platform, until y leaves 4.
        for (int i = 0; i < 3000 && y == 4; i++)
        {
            up_down_platform down = Engine.objects.Select(o => o.GetComponent<up_down_platform>()).FirstOrDefault(p => p != null && p.gameObject.activeSelf && !p.is_it_up_platform);
            Input.held.Clear();
            // A down platform in lane 0 means holding A, in lane 2 holding D, and in the middle
            // lane no key is held.
            if (down != null && lane(down.transform.position.x) != 1) Input.held.Add(lane(down.transform.position.x) == 0 ? KeyCode.A : KeyCode.D);
            Engine.frame();
        }
        // Riding a down platform moves the player from row 4 to row 3.
        Assert.Equal(3, y);
        Assert.True(mm.score >= 1);
        Assert.Equal("player_up_down", played);
        play(3000, () => shown("row_warning(Clone)"));
        float row = newest<warning_script_horizontal>().transform.position.y;
        // The row warning stands on one of the two player rows, y 3 or 4, centred at x 0.
        Assert.Contains(row, new[] { 3f, 4f });
        Assert.Equal(0, newest<warning_script_horizontal>().transform.position.x);
        play(3000, () => shown("row_laser(Clone)"));
        Assert.Equal(new Vector3(0, row), newest<laser_script>().laser_sprite.transform.position);
    }

    [Fact]
    public void boss_1_is_hurt_by_knocked_back_good_platforms_and_dies_on_the_fifth_hit()
    {
        start_game();
        pass_stages(2);
        play(200, () => mm.stage_controll.boss1.activeSelf);
        boss_prefab_script boss = find<boss_prefab_script>();
        bool blinked = false, impact = false;
        play(20000, () =>
        {
            // The hit flash shows as a green channel of 0 on the middle sprite.
            blinked |= boss.boss_mid.GetComponent<SpriteRenderer>().color.g == 0;
            impact |= played == "boss_impact";
            return !boss.gameObject.activeSelf || !mm.playercontroll.alive;
        });
        Assert.True(mm.playercontroll.alive);
        Assert.True(blinked && impact);
        Assert.Equal(10, mm.score);
        Assert.True(shown("boss1_die(Clone)"));
        // A warning comes within 400 frames after boss 1 is gone.
        play(400, () => shown("warning(Clone)"));
        Assert.True(shown("warning(Clone)"));
    }

    [Fact]
    public void boss_2_balls_bounce_off_the_walls_and_knocked_back_good_ones_kill_it()
    {
        start_game();
        pass_stages(5);
        play(200, () => mm.stage_controll.boss2.activeSelf);
        GameObject boss = mm.stage_controll.boss2;
        // Each bad ball's x velocity from the last frame is kept, so a change of sign marks a
        // bounce and the direction it turned to.
        Dictionary<GameObject, float> moving = new Dictionary<GameObject, float>();
        HashSet<float> turned_to = new HashSet<float>();
        play(20000, () =>
        {
            foreach (boss_balls_bad_script ball in Engine.objects.Select(o => o.GetComponent<boss_balls_bad_script>()).Where(b => b != null && b.gameObject.activeSelf))
            {
                float vx = ball.GetComponent<Rigidbody2D>().velocity.x;
                if (moving.TryGetValue(ball.gameObject, out float before) && before * vx < 0) turned_to.Add(System.Math.Sign(vx));
                moving[ball.gameObject] = vx;
            }
            return !boss.activeSelf || !mm.playercontroll.alive;
        });
        Assert.True(mm.playercontroll.alive);
        // Seeing both signs means the balls turned back from the left wall and from the right
        // wall.
        Assert.Equal(2, turned_to.Count);
        Assert.Equal(20, mm.score);
        play(200, () => mm.stage_controll.boss3.activeSelf);
        Assert.True(mm.stage_controll.boss3.activeSelf);
    }

    [Fact]
    public void boss_3_swings_mallets_and_dies_on_the_fifth_knocked_back_ball()
    {
        start_game();
        pass_stages(6);
        play(200, () => mm.stage_controll.boss3.activeSelf);
        boss_3_prefab_script boss = find<boss_3_prefab_script>();
        // The mallet rests at y -5, so highest starts there and rises while it swings.
        float highest = -5;
        bool back_at_rest = false;
        play(20000, () =>
        {
            Transform mallet = boss.bfm.left_mallet.transform;
            highest = System.Math.Max(highest, mallet.position.y);
            // A full swing to y 5 or higher must come first, then the mallet has to stop at -5
            // with no vertical speed.
            back_at_rest |= highest >= 5 && mallet.position.y == -5 && mallet.GetComponent<Rigidbody2D>().velocity.y == 0;
            return !boss.gameObject.activeSelf || !mm.playercontroll.alive;
        });
        Assert.True(mm.playercontroll.alive);
        Assert.True(back_at_rest);
        Assert.True(shown("boss3_die(Clone)"));
        // The 100 is reached some frames after boss 3 dies, so play waits for it.
        play(200, () => mm.score == 100);
        Assert.Equal(100, mm.score);
    }

    [Fact]
    public void the_round_end_adds_100_speeds_up_and_starts_the_table_again()
    {
        start_game();
        pass_stages(7);
        float speed = mm.get_speed_multiplier();
        // After 130 waits, the round bonus of 100 has been added and the speed multiplier has
        // doubled, while the line spawner is still off.
        cmd("wait 130");
        Assert.Equal(100, mm.score);
        Assert.Equal("Speed+", mm.speed_text.text);
        Assert.True(shown("speed_panel"));
        Assert.Equal(2 * speed, mm.get_speed_multiplier());
        Assert.False(mm.stage_controll.line_spawner.activeSelf);
        // 61 more waits bring the line spawner back.
        cmd("wait 61");
        Assert.True(mm.stage_controll.line_spawner.activeSelf);
        float line_speed = newest<lines_constructor>().line_speed;
        // After three points, the next line runs 1.5 faster than the line spawned before them.
        mm.score_add(1);
        mm.score_add(1);
        mm.score_add(1);
        mm.call_another_line();
        Assert.Equal(line_speed + 1.5f, newest<lines_constructor>().line_speed);
        play(1000, () => shown("game_over"), false);
        // Resurrecting from game over starts the spawner again within 70 waits.
        cmd("click resurrect", "wait 70");
        Assert.True(mm.stage_controll.line_spawner.activeSelf);
    }
}
