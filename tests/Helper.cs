using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh engine in a folder of its own (PlayerPrefs and screenshots land
/// there), with the menu loaded as the host loads it; plays frames as a player would.
/// </summary>
public abstract class Scene_test : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected Scene_test()
    {
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        Engine.reset();
        UnityEngine.Random.InitState(1);
        PlayGameManger.Instance = null;
        PlayGamesPlatform.Instance = null;
        RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        BannerView.shown = null;
        Console.SetOut(log);
        Host.start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.SetCurrentDirectory(Path.GetTempPath());
        Directory.Delete(folder, true);
    }

    protected static void cmd(params string[] lines)
    {
        foreach (string line in lines) Assert.Equal("", Host.command(line));
    }

    protected static T find<T>() where T : Component
    {
        return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>The newest active one, such as the last line spawned.</summary>
    protected static T newest<T>() where T : Component
    {
        return Engine.objects.Select(o => o.GetComponent<T>()).LastOrDefault(c => c != null && c.gameObject.activeInHierarchy);
    }

    protected static bool shown(string name)
    {
        return Engine.objects.Any(o => o.activeInHierarchy && o.name == name);
    }

    protected static Main_Manager mm { get { return find<Main_Manager>(); } }
    protected static string played { get { return find<SoundManager>().effects.last_played.name; } }
    protected static float x { get { return mm.playercontroll.transform.position.x; } }
    protected static float y { get { return mm.playercontroll.transform.position.y; } }

    /// <summary>The lane (0 to 2) at that x: the lanes stand 1.875 apart, centred on 0.</summary>
    protected static int lane(float at)
    {
        return (int)Math.Round(at / 1.875f) + 1;
    }

    /// <summary>Opens the menu from the logo and starts a game; closes the tutorial if asked.</summary>
    protected static void start_game(bool close_tutorial = true)
    {
        cmd("click logo", "click play", "wait 2");
        if (close_tutorial && shown("tutorial")) cmd("click tutorial_ok");
    }

    /// <summary>Feeds the stage table the events of its entries 1 to last, as the running stages would.</summary>
    protected static void pass_stages(int last)
    {
        stage_controll_manager sc = mm.stage_controll;
        for (int i = 1; i <= last; i++)
        {
            for (int k = 0; k < sc.stage_Struct[i].how_much_to_achieve; k++)
            {
                mm.stage_event_counter_add();
                sc.check_stage_change();
            }
        }
    }

    /// <summary>
    /// Plays frames until done or out of frames: into the lane of the nearest door or good shot
    /// that rises toward the player, out of a lane that something deadly is about to reach. With
    /// live false, into a tile.
    /// </summary>
    protected static void play(int frames, Func<bool> done, bool live = true)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Vector3 me = mm.playercontroll.transform.position;
            float nearest = float.MinValue;
            int want = 1;
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
            {
                Vector3 p = o.transform.position;
                bool good = o.layer == 9 || o.GetComponent<boss_platform_good_script>() != null || o.GetComponent<boss_balls_good_script>() != null;
                if (good && p.y < me.y && p.y > nearest && o.GetComponent<Rigidbody2D>().velocity.y >= 0)
                {
                    nearest = p.y;
                    want = lane(p.x);
                }
            }
            if (!live) want = (want + 1) % 3;
            else if (danger(want, me)) want = new[] { lane(me.x), 1, 0, 2 }.Where(l => !danger(l, me)).DefaultIfEmpty(lane(me.x)).First();
            Input.held.Clear();
            if (want == 0) Input.held.Add(KeyCode.A);
            if (want == 2) Input.held.Add(KeyCode.D);
            Engine.frame();
        }
        Input.held.Clear();
    }

    /// <summary>Whether something deadly (layer 11) would reach the player in that lane within 0.3 s.</summary>
    static bool danger(int at, Vector3 me)
    {
        float px = (at - 1) * 1.875f;
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.layer == 11))
        {
            BoxCollider2D box = o.GetComponent<BoxCollider2D>();
            Rigidbody2D body = o.GetComponent<Rigidbody2D>();
            if (box == null || !box.enabled) continue;
            for (float t = 0; t <= 0.3f; t += 0.05f)
            {
                Vector3 p = o.transform.position;
                if (Math.Abs(p.x + body.velocity.x * t - px) * 2 < box.size.x + 1 && Math.Abs(p.y + body.velocity.y * t - me.y) * 2 < box.size.y + 1) return true;
            }
        }
        return false;
    }
}
