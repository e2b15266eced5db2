/*
 * Plays clips through two AudioSources that Scenes.sound puts on one object. Each ambient call
 * replaces music's clip and loops it, while the other calls layer one-shot clips on effects.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds: the ambient calls switch the looping music, the others play one shot.
/// </summary>
public class SoundManager : MonoBehaviour {
    public AudioSource music;
    public AudioSource effects;

    public AudioClip ambient_menu;
    public AudioClip ambient_level;
    public AudioClip ambient_boss;
    public AudioClip menu_click;
    public AudioClip pause;
    public AudioClip resurrect;
    public AudioClip player_move;
    public AudioClip player_dead;
    public AudioClip player_up_down;
    public AudioClip player_knock_back_platform;
    public AudioClip line_break;
    public AudioClip swap_platform;
    public AudioClip laser_shot;
    public AudioClip boss_shoot;
    public AudioClip boss_impact;
    public AudioClip boss_dead;

    /// <summary>
    /// Play restarts from the beginning, even when the same ambient clip was already playing.
    /// </summary>
    void play_music(AudioClip clip)
    {
        music.clip = clip;
        music.loop = true;
        music.Play();
    }

    public void play_ambientmenu_sound() { play_music(ambient_menu); }
    public void play_ambient_level() { play_music(ambient_level); }
    public void play_ambient_boss() { play_music(ambient_boss); }

    /// <summary>
    /// PlayOneShot leaves effects.clip unchanged, so quick repeated shots overlap instead of
    /// cutting each other off.
    /// </summary>
    public void play_menu_click() { effects.PlayOneShot(menu_click); }
    public void play_pause() { effects.PlayOneShot(pause); }
    public void play_resurrect() { effects.PlayOneShot(resurrect); }
    public void play_player_move() { effects.PlayOneShot(player_move); }
    public void play_player_dead() { effects.PlayOneShot(player_dead); }
    public void play_player_up_down() { effects.PlayOneShot(player_up_down); }
    public void play_player_knock_back_platform() { effects.PlayOneShot(player_knock_back_platform); }
    public void play_line_break() { effects.PlayOneShot(line_break); }
    public void play_swap_platform_sound() { effects.PlayOneShot(swap_platform); }
    public void play_laser_shot() { effects.PlayOneShot(laser_shot); }
    public void play_boss_shoot() { effects.PlayOneShot(boss_shoot); }
    public void play_boss_impact() { effects.PlayOneShot(boss_impact); }
    public void play_boss_dead() { effects.PlayOneShot(boss_dead); }
}
