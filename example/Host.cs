/*
 * Runs the stubbed game from text commands. start registers the scene builders, loads scene 0 and
 * steps two frames. command turns one line into frames stepped through Engine.frame: it sets
 * Input.held or Input.touches around those frames, or hands a button's click handlers to a frame.
 * show reports the visible screen as text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of a Unity player: loads scene 0, then turns commands into frames, held keys,
/// touches and clicks, and shows what the screen shows.
/// </summary>
public static class Host
{
    const string help = "commands: wait N | hold KEY N | touch X N | click NAME | show\n";

    public static void start()
    {
        Scenes.register();
        SceneManager.LoadScene(0);
        Engine.frame();
        Engine.frame();
    }

    /// <summary>Runs one command; returns what it prints.</summary>
    public static string command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        if (words[0] == "show") return show();
        if (words.Length < 2) return help;
        // The optional third word is the frame count for hold and touch, and is 1 when absent;
        // wait takes its count from the second word instead. A word that is not a number makes
        // int.Parse throw.
        int frames = words.Length > 2 ? int.Parse(words[2]) : 1;
        switch (words[0])
        {
            case "wait":
                run(int.Parse(words[1]));
                break;
            case "hold":
                KeyCode key = Input.key(words[1]);
                Input.held.Add(key);
                run(frames);
                Input.held.Remove(key);
                // One more frame runs after the key is released, so "hold left 3" gives three
                // frames with the key down and a fourth without it.
                Engine.frame();
                break;
            case "touch":
                Vector2 at = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), Screen.height / 2);
                for (int i = 0; i <= frames; i++)
                {
                    // With frames 2 the loop runs three frames: Began, Stationary, Ended. With
                    // frames 1 it runs only Began, then Ended.
                    TouchPhase phase = i == 0 ? TouchPhase.Began : i < frames ? TouchPhase.Stationary : TouchPhase.Ended;
                    Input.touches = new[] { new Touch { position = at, phase = phase } };
                    Engine.frame();
                }
                Input.touches = new Touch[0];
                break;
            case "click":
                // The button's object and all its parents must be active. When several buttons
                // share the name, the first in Engine.objects wins.
                GameObject target = Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == words[1] && o.GetComponent<Button>() != null);
                if (target == null) return "no active button " + words[1] + "\n";
                Engine.frame(() => target.GetComponent<Button>().onClick.ForEach(click => click()));
                break;
            default:
                return help;
        }
        return "";
    }

    static void run(int frames)
    {
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.frame();
    }

    /// <summary>Every active UI object by name, with its text, and each sprite in the camera's view with its position.</summary>
    public static string show()
    {
        StringBuilder screen = new StringBuilder();
        // The multiplication runs before the division, so the ratio stays in floats: size 5 on
        // 1920x1080 gives a half width of about 8.89.
        float half_height = Camera.main.orthographicSize, half_width = half_height * Screen.width / Screen.height;
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            Vector3 p = o.transform.position;
            // Text takes precedence over Image, and Image over a sprite, so each object prints at
            // most one line; sprites outside the camera's box are skipped.
            if (text != null) screen.AppendLine(o.name + ": " + text.text);
            else if (o.GetComponent<Image>() != null) screen.AppendLine(o.name);
            else if (sprite != null && sprite.enabled && Math.Abs(p.x) <= half_width && Math.Abs(p.y) <= half_height)
            {
                screen.AppendLine(FormattableString.Invariant($"{o.name} at ({p.x:0.00}, {p.y:0.00})"));
            }
        }
        return screen.ToString();
    }
}
