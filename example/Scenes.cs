/*
 * Builds both scenes in code and registers each builder under its scene index for SceneManager.
 * menu wires the title buttons, panels, save manager and high score text. game creates the player
 * and the managers, the inactive templates the scripts clone (projectiles, lines, bosses, lasers,
 * platforms), the stage table and the UI. Small helpers each create one kind of object and return
 * it, so callers can set the fields that link scripts to objects and to one another.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, wired as the scripts' fields imply: 0 the menu, 1 the game.
/// Sprites and clips are blank placeholders. What the scripts instantiate is an inactive template.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host.start calls this before SceneManager.LoadScene(0), so index 0 resolves to menu and
    /// index 1 to game.
    /// </summary>
    public static void register()
    {
        SceneManager.builders[0] = menu;
        SceneManager.builders[1] = game;
    }

    public static void menu()
    {
        SoundManager sm = sound();
        make("play_games").AddComponent<PlayGameManger>();
        GameObject canvas = make("canvas");
        Play_button_script pb = make("menu_buttons").AddComponent<Play_button_script>();
        pb.sm = sm;
        // The logo is itself a button; its click handler is pb.hide_logo_show_menu.
        pb.logo = button("logo", canvas, pb.hide_logo_show_menu);
        // start_menu starts inactive, so its child buttons are inactive in the hierarchy and
        // Host's "click play" finds no active button until the panel is shown.
        pb.start_menu = ui("start_menu", canvas, false);
        button("play", pb.start_menu, pb.play_button);
        // The sound button is kept so the save manager can be handed its Button.
        GameObject sound_button = button("sound", pb.start_menu, pb.sound_button);
        button("credits", pb.start_menu, pb.credits_button);
        button("leaders", pb.start_menu, pb.leaders_button);
        pb.credits = ui("credits_panel", canvas, false);
        button("credits_back", pb.credits, pb.credits_back_button);
        pb.loading_screen = ui("loading_screen", canvas, false);
        pb.save_manager = save(false, sound_button);
        Main_Menu_Manager menu_manager = make("menu_manager").AddComponent<Main_Menu_Manager>();
        // The menu manager and the play buttons share one Save_Manager.
        menu_manager.save_manager = pb.save_manager;
        menu_manager.high_score_text = text("high_score", canvas, "");
    }

    public static void game()
    {
        // The player comes first: its Start finds the lanes before Main_Manager's Start sizes it.
        GameObject player = thing("player", 0, 1, 1, null, true);
        player_controll pc = player.AddComponent<player_controll>();
        pc.animator = player.AddComponent<Animator>();
        // Walls are active objects on layer 13 with only a 0.2 by 40 collider and no sprite.
        pc.leftWall = wall("left_wall");
        pc.rightWall = wall("right_wall");
        // The hit effect is an inactive child of the player that ends its own animation after 0.3
        // s.
        pc.line_hit_effect = hides_itself("line_hit_effect", player, 0.3f);
        pc.line_hit_effect.AddComponent<deactivate_object_on_Animation>().self = pc.line_hit_effect;

        Main_Manager mm = make("main_manager").AddComponent<Main_Manager>();
        // The player and the main manager hold references to each other.
        pc.main_manager = mm;
        mm.playercontroll = pc;
        // Each scene builds its own SoundManager; the menu's is not reused here.
        mm.sm = sound();
        Play_button_script pb = make("game_buttons").AddComponent<Play_button_script>();
        pb.mm = mm;
        pb.sm = mm.sm;
        GameObject ads = make("ads_manager");
        mm.adsManager = ads.AddComponent<AdsManager>();
        mm.adsManager.mm = mm;
        mm.adsManager.self = ads;

        mm.bm = make("background").AddComponent<Background_Manager>();
        mm.bm.mm = mm;
        mm.bm.timer_start = 1;
        mm.bm.timer_end = 3;
        mm.bm.star1 = star("star1");
        mm.bm.star2 = star("star2");
        mm.bm.star3 = star("star3");

        mm.pm = make("projectile_manager").AddComponent<Projectile_Manager>();
        mm.pm.mm = mm;
        // The projectile template is inactive, on layer 11 and 0.3 by 0.3.
        mm.pm.projectile = thing("projectile", 11, 0.3f, 0.3f);
        mm.pm.projectile.AddComponent<projectile_script>();

        GameObject ground = make("ground");
        sprite(ground, 3, 0.2f);
        // Set after the sprite is made; the ground is 3 by 0.2 and sits at (2, -4.5).
        ground.transform.position = new Vector2(2, -4.5f);
        ground.AddComponent<res_change>().followme = player;

        // The line: a door, two tiles and the marker that rides on the door.
        GameObject line = make("line", null, false);
        // The line root is inactive, so its door, tiles and marker are inactive in the hierarchy
        // even though each is active itself.
        line.tag = "clean";
        lines_constructor lc = line.AddComponent<lines_constructor>();
        lc.mm = mm;
        lc.self = line;
        lc.floor_door = block("door", 9, line, mm);
        lc.floor_tile = new[] { block("tile", 8, line, mm), block("tile", 8, line, mm) };
        // The marker is a child of the door on layer 10 with a 0.2 square collider.
        lc.marker = make("marker", lc.floor_door, true, 10);
        lc.marker.AddComponent<line_marker_script>().lc = lc;
        box(lc.marker, 0.2f, 0.2f);
        mm.line_const = line;
        // The manager's floor_tile is the first of the line's two tiles.
        mm.floor_tile = lc.floor_tile[0];

        stage_controll_manager sc = make("stage_controll").AddComponent<stage_controll_manager>();
        sc.mm = mm;
        mm.stage_controll = sc;
        // The spawner and swapper start inactive; each has a body and a 6 by 0.2 collider, and
        // only the swapper has a visible child, a 3 by 0.05 sprite.
        sc.line_spawner = make("line_spawner", null, false);
        sc.line_spawner.AddComponent<Rigidbody2D>();
        box(sc.line_spawner, 6, 0.2f);
        mm.line_construct_marker = sc.line_spawner.AddComponent<line_spawner_script>();
        mm.line_construct_marker.mm = mm;
        sc.line_swapper = make("line_swapper", null, false);
        sc.line_swapper.AddComponent<Rigidbody2D>();
        box(sc.line_swapper, 6, 0.2f);
        line_swapper_script swapper = sc.line_swapper.AddComponent<line_swapper_script>();
        swapper.mm = mm;
        swapper.visual = make("swapper", sc.line_swapper);
        sprite(swapper.visual, 3, 0.05f);
        // 0 lines, 1 swap, 2 boss 1, 3 lasers, 4 up/down, 6 boss 2, 7 boss 3, 9 end of the round.
        // Entry 0 only names the first stage; entry i counts the events of the stage entry i - 1 started
        // and holds the pause before that stage starts: 2 s lets the last line of a stage pass the spawner.
        sc.stage_Struct = new[] { stage(0, 0, 0), stage(8, 1, 1), stage(6, 2, 2), stage(1, 3, 2), stage(6, 4, 2), stage(6, 6, 2), stage(1, 7, 2), stage(1, 9, 2), stage(1, 0, 2) };

        boss_prefab_script boss1 = boss<boss_prefab_script>("boss1", mm);
        // boss returns the script; its self field is the boss object.
        sc.boss1 = boss1.self;
        boss1.bfm = sc.boss1.AddComponent<boss_fire_Manager>();
        boss1.bfm.mm = mm;
        // The bad platform is on layer 11 and the good one on layer 0, as with the balls.
        boss1.bfm.bad_platform = thing("bad_platform", 11, 0.8f, 0.3f);
        boss_platform_bad_script bad_platform = boss1.bfm.bad_platform.AddComponent<boss_platform_bad_script>();
        bad_platform.mm = mm;
        bad_platform.self = boss1.bfm.bad_platform;
        boss1.bfm.good_platform = thing("good_platform", 0, 0.8f, 0.3f);
        boss_platform_good_script good_platform = boss1.bfm.good_platform.AddComponent<boss_platform_good_script>();
        good_platform.mm = mm;
        // The good platform also gets the boss script it belongs to.
        good_platform.bps = boss1;
        good_platform.self = boss1.bfm.good_platform;

        boss_2_prefab_script boss2 = boss<boss_2_prefab_script>("boss2", mm);
        sc.boss2 = boss2.self;
        boss2.bfm = sc.boss2.AddComponent<Boss_2_fire_manager>();
        boss2.bfm.mm = mm;
        boss2.bfm.bad_platform = ball("bad_ball", mm, null);
        // Passing a boss makes a good ball on layer 0 that holds that boss; null makes a bad ball
        // on layer 11.
        boss2.bfm.good_platform = ball("good_ball", mm, boss2);

        boss_3_prefab_script boss3 = boss<boss_3_prefab_script>("boss3", mm);
        sc.boss3 = boss3.self;
        boss3.bfm = sc.boss3.AddComponent<Boss_3_fire_script>();
        boss3.bfm.mm = mm;
        // One chain object is handed to both mallets.
        boss3.bfm.mallet_chain = make("chain", null, false);
        sprite(boss3.bfm.mallet_chain, 0.2f, 0.5f);
        // The mallets are inactive children of the third boss.
        boss3.bfm.left_mallet = mallet(sc.boss3, boss3.bfm.mallet_chain, mm);
        boss3.bfm.right_mallet = mallet(sc.boss3, boss3.bfm.mallet_chain, mm);
        // The third boss gets its own balls, separate from the second boss's.
        boss3.bfm.projectile_bad = ball("bad_ball", mm, null);
        boss3.bfm.projectile_good = ball("good_ball", mm, boss3);

        mm.lvm = make("laser_manager").AddComponent<Laser_Vert_Manager>();
        mm.lvm.mm = mm;
        // The vertical laser is wrapped in a plain warning_laser_script.
        mm.lvm.warning_sign = warning<warning_laser_script>("warning", laser("laser", mm, true), mm);

        sc.up_down_stage_manager = make("up_down_manager", null, false);
        up_down_manager up_down = sc.up_down_stage_manager.AddComponent<up_down_manager>();
        up_down.mm = mm;
        up_down.up_platform = up_down_platform("up_platform", true, mm);
        up_down.down_platform = up_down_platform("down_platform", false, mm);
        // The row warning gets a horizontal laser.
        up_down.warning_horizontal = warning<warning_script_horizontal>("row_warning", laser("row_laser", mm, false), mm);

        GameObject canvas = make("canvas");
        mm.score_text = text("score", canvas, "Score 0");
        mm.game_over = ui("game_over", canvas, false);
        mm.Score_gameover_text = text("final_score", mm.game_over, "0");
        // new_best is an inactive UI image, and it fills the field named high_score_text.
        mm.high_score_text = ui("new_best", mm.game_over, false);
        // The resurrect panel is active itself but sits under the inactive game_over panel; mm and
        // pb share it.
        mm.Ressurect_panel = pb.Ressurect_panel = ui("resurrect_panel", mm.game_over);
        pb.resurect_text = text("resurrect_text", mm.Ressurect_panel, "Watch a video to play on?");
        button("resurrect", mm.Ressurect_panel, pb.ressurect_button);
        button("replay", mm.game_over, pb.replay_button);
        // mm and pb share the pause menu.
        mm.pause_menu = pb.pause_menu = ui("pause_menu", canvas, false);
        button("back_to_game", pb.pause_menu, pb.pause_menu_back_to_game);
        button("back_to_start", pb.pause_menu, pb.pause_menu_back_to_start);
        GameObject sound_button = button("sound", pb.pause_menu, pb.sound_button);
        mm.speed_panel = ui("speed_panel", canvas, false);
        mm.speed_text = text("speed", mm.speed_panel, "Speed");
        mm.sorry_panel = ui("sorry", canvas, false);
        text("sorry_text", mm.sorry_panel, "No video to watch now, sorry");
        pb.tutorial_screen = ui("tutorial", canvas, false);
        button("tutorial_ok", pb.tutorial_screen, pb.tutorial_button);
        // mm and pb share this save manager; is_game is true here, unlike the menu's.
        mm.savemanager = pb.save_manager = save(true, sound_button);
        mm.savemanager.tutorial_screen = pb.tutorial_screen;
    }

    static GameObject make(string name, GameObject parent = null, bool active = true, int layer = 0)
    {
        GameObject o = new GameObject(name);
        o.layer = layer;
        // A new object sits at the origin, and setting a parent keeps its world position: under a
        // parent at (2, -4.5) its local offset becomes (-2, 4.5).
        if (parent != null) o.transform.parent = parent.transform;
        // SetActive runs last, so the layer and parent are already in place when the object is
        // woken.
        o.SetActive(active);
        return o;
    }

    static SpriteRenderer sprite(GameObject o, float width, float height)
    {
        SpriteRenderer renderer = o.AddComponent<SpriteRenderer>();
        // A blank placeholder sprite named after the object; the renderer's size is the drawn
        // size.
        renderer.sprite = new Sprite { name = o.name };
        renderer.size = new Vector2(width, height);
        return renderer;
    }

    static void box(GameObject o, float width, float height)
    {
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    /// <summary>A sprite with a body and a collider the size of the sprite; inactive unless said.</summary>
    static GameObject thing(string name, int layer, float width, float height, GameObject parent = null, bool active = false)
    {
        GameObject o = make(name, parent, active, layer);
        sprite(o, width, height);
        o.AddComponent<Rigidbody2D>();
        // No size is set on this collider, unlike box.
        o.AddComponent<BoxCollider2D>().autoTiling = true;
        return o;
    }

    static GameObject wall(string name)
    {
        GameObject o = make(name, null, true, 13);
        box(o, 0.2f, 40);
        return o;
    }

    /// <summary>An inactive sprite whose animation ends with the event deactivate.</summary>
    static GameObject hides_itself(string name, GameObject parent, float seconds)
    {
        GameObject o = make(name, parent, false);
        sprite(o, 1, 1);
        // The Animator gets one event named deactivate at the given second.
        o.AddComponent<Animator>().events.Add((seconds, "deactivate"));
        return o;
    }

    static GameObject star(string name)
    {
        GameObject o = hides_itself(name, null, 1);
        o.AddComponent<deactivate_object_on_Animation>().self = o;
        return o;
    }

    static GameObject boss_die(string name)
    {
        GameObject o = hides_itself(name, null, 1);
        o.AddComponent<boss_die_animation_script>().self = o;
        return o;
    }

    /// <summary>
    /// An inactive boss with three parts on layer 12 and a die animation. The three boss scripts
    /// share these field names, so they are set by name.
    /// </summary>
    static T boss<T>(string name, Main_Manager mm) where T : MonoBehaviour, new()
    {
        GameObject o = make(name, null, false);
        T boss = o.AddComponent<T>();
        // Type.GetField finds public fields only and returns null when the name is missing, so
        // SetValue would then throw a NullReferenceException.
        typeof(T).GetField("mm").SetValue(boss, mm);
        typeof(T).GetField("self").SetValue(boss, o);
        typeof(T).GetField("die_anim").SetValue(boss, boss_die(name + "_die"));
        foreach (string part in new[] { "boss_left", "boss_mid", "boss_right" })
        {
            // Each part is active and on layer 12, 1 by 0.6, under the inactive boss, so the parts
            // appear only once the boss is activated.
            GameObject p = thing(part, 12, 1, 0.6f, o, true);
            p.AddComponent<boss_part_script>();
            typeof(T).GetField(part).SetValue(boss, p);
        }
        return boss;
    }

    static GameObject block(string name, int layer, GameObject line, Main_Manager mm)
    {
        // Tiles and the door are active children of the line, 1 by 0.4.
        GameObject o = thing(name, layer, 1, 0.4f, line, true);
        floor_block block = o.AddComponent<floor_block>();
        block.line = line;
        block.mm = mm;
        return o;
    }

    static GameObject ball(string name, Main_Manager mm, MonoBehaviour boss)
    {
        GameObject o = thing(name, boss == null ? 11 : 0, 0.4f, 0.4f);
        if (boss == null)
        {
            boss_balls_bad_script bad = o.AddComponent<boss_balls_bad_script>();
            bad.mm = mm;
            bad.self = o;
        }
        else
        {
            boss_balls_good_script good = o.AddComponent<boss_balls_good_script>();
            good.mm = mm;
            good.self = o;
            good.bps = boss;
        }
        return o;
    }

    static GameObject mallet(GameObject boss, GameObject chain, Main_Manager mm)
    {
        // Mallets are inactive, on layer 11, 0.8 square and parented to the boss.
        GameObject o = thing("mallet", 11, 0.8f, 0.8f, boss);
        boss_mallet m = o.AddComponent<boss_mallet>();
        m.mallet_chain = chain;
        m.mm = mm;
        m.self = o;
        return o;
    }

    static GameObject up_down_platform(string name, bool up, Main_Manager mm)
    {
        // Both platforms are inactive, on layer 0 and 0.8 by 0.3; only is_it_up_platform tells
        // them apart.
        GameObject o = thing(name, 0, 0.8f, 0.3f);
        up_down_platform platform = o.AddComponent<up_down_platform>();
        platform.mm = mm;
        platform.is_it_up_platform = up;
        platform.self = o;
        return o;
    }

    /// <summary>A laser tagged "clean" whose sprite's animation enables, then disables, its deadly collider.</summary>
    static GameObject laser(string name, Main_Manager mm, bool vertical)
    {
        // The root stays inactive; its sprite child is active on layer 11, so the laser shows once
        // the root is activated.
        GameObject o = make(name, null, false);
        o.tag = "clean";
        laser_script l = o.AddComponent<laser_script>();
        l.self = o;
        l.mm = mm;
        l.is_it_vertical = vertical;
        l.laser_sprite = make("laser_sprite", o, true, 11);
        // Vertical lasers are 0.5 by 20 and horizontal ones 4 by 0.5; the collider below is given
        // the same size.
        sprite(l.laser_sprite, vertical ? 0.5f : 4, vertical ? 20 : 0.5f);
        l.laser_sprite.AddComponent<Rigidbody2D>();
        box(l.laser_sprite, vertical ? 0.5f : 4, vertical ? 20 : 0.5f);
        laser_shoot_script shot = l.laser_sprite.AddComponent<laser_shoot_script>();
        shot.mm = mm;
        shot.main_laser = o;
        // GetComponent returns the box added just above, the only collider on this child.
        shot.collider = l.laser_sprite.GetComponent<BoxCollider2D>();
        Animator animator = l.laser_sprite.AddComponent<Animator>();
        animator.events.Add((0.3f, "enable_collider"));
        // The collider is enabled at 0.3 s and disabled at 0.6 s into the animation.
        animator.events.Add((0.6f, "disable_collider"));
        return o;
    }

    static GameObject warning<T>(string name, GameObject laser, Main_Manager mm) where T : warning_laser_script, new()
    {
        GameObject o = make(name, null, false);
        sprite(o, 1, 1);
        // The warning gets a body; warning_script_horizontal moves the warning through its
        // Rigidbody2D's transform.
        o.AddComponent<Rigidbody2D>();
        T warning = o.AddComponent<T>();
        warning.laser = laser;
        warning.mm = mm;
        warning.self = o;
        return o;
    }

    static stage_struct stage(int how_much_to_achieve, int stage_to_start, float timer)
    {
        return new stage_struct { how_much_to_achieve = how_much_to_achieve, stage_to_start = stage_to_start, timer = timer };
    }

    static SoundManager sound()
    {
        GameObject o = make("sound_manager");
        SoundManager sm = o.AddComponent<SoundManager>();
        // Both sources are on one object; GetComponent<AudioSource> would return music, the first
        // one added.
        sm.music = o.AddComponent<AudioSource>();
        sm.effects = o.AddComponent<AudioSource>();
        // GetFields returns the public fields, so every AudioClip field, including any added
        // later, gets a blank clip named after the field.
        foreach (var field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(sm, new AudioClip { name = field.Name });
        }
        return sm;
    }

    static Save_Manager save(bool is_game, GameObject sound_button)
    {
        Save_Manager s = make("save_manager").AddComponent<Save_Manager>();
        s.is_game = is_game;
        // The sound button must come from button, which adds the Button; a plain object would give
        // null here.
        s.Sound_button = sound_button.GetComponent<Button>();
        s.sound_on = new Sprite { name = "sound_on" };
        s.sound_off = new Sprite { name = "sound_off" };
        return s;
    }

    static GameObject ui(string name, GameObject parent, bool active = true)
    {
        GameObject o = make(name, parent, active);
        // The Image is what makes Host.show list the object by name.
        o.AddComponent<Image>();
        return o;
    }

    static Text text(string name, GameObject parent, string value)
    {
        // Text objects get no Image, so show prints them with their text.
        Text t = make(name, parent).AddComponent<Text>();
        t.text = value;
        return t;
    }

    static GameObject button(string name, GameObject parent, Action click)
    {
        GameObject o = ui(name, parent);
        // The handler is added to onClick; Host's click command runs every handler in the list.
        o.AddComponent<Button>().onClick.Add(click);
        return o;
    }
}
