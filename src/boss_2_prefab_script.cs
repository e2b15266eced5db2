/*
 * Controls a three-part boss body. Start scales the left, middle and right sprites and colliders
 * by the manager's multiplier and places each part on its lane. get_damaged, which
 * boss_balls_good_script can call by name, subtracts damage and then either starts a red flash or
 * runs the death sequence. Update times the flash: the parts stay red for one blink_timer_set
 * interval, then their colour is restored, and the flag clears after blink_phase_set further
 * intervals.
 */
using System;
using UnityEngine;

public class boss_2_prefab_script : MonoBehaviour
{
    public GameObject boss_left;
    public GameObject boss_mid;
    public GameObject boss_right;
    public GameObject die_anim;
    public Main_Manager mm;
    public GameObject self;
    public Boss_2_fire_manager bfm;
    private float blink_timer;
    private bool get_hitted;
    private int blink_phase;
    private Color def_color;
    /// <summary>
    /// With damage 20, five hits take the default 100 down to 0.
    /// </summary>
    public int boss_life = 100;
    public int damage = 20;
    private float startypos = 10f;
    private float blink_timer_set = 0.2f;
    public int blink_phase_set = 3;

    public void get_damaged()
    {
        this.get_hitted = true;
        // A repeat hit restarts only the phase; blink_timer keeps its value, so the red can last
        // less than a full interval.
        this.blink_phase = 0;
        this.boss_left.GetComponent<SpriteRenderer>().color = Color.red;
        this.boss_mid.GetComponent<SpriteRenderer>().color = Color.red;
        this.boss_right.GetComponent<SpriteRenderer>().color = Color.red;
        this.boss_life -= this.damage;
        // The check is zero or below, so a damage value that overshoots still ends the fight.
        if (this.boss_life <= 0)
        {
            this.mm.sm.play_boss_dead();
            this.mm.sm.play_ambient_level();
            GameObject deadanim = Instantiate(this.die_anim);
            deadanim.GetComponent<SpriteRenderer>().size *= new Vector2(this.mm.get_mnogitel(), this.mm.get_mnogitel());
            // Centred on the middle lane, at the same height Start uses for the body parts.
            deadanim.transform.position = new Vector2(this.mm.get_lines()[1], this.startypos + (this.boss_mid.GetComponent<SpriteRenderer>().size.y / 2f));
            deadanim.SetActive(true);
            this.self.SetActive(false);
            this.mm.stage_event_counter_add();
            this.mm.stage_controll.check_stage_change();
            this.mm.score_add(20);
        }
        else
        {
            this.mm.sm.play_boss_impact();
        }
    }

    public void refill_hp()
    {
        this.mm.sm.play_ambient_boss();
        // Always restores a fixed 100, whatever boss_life was set to in the inspector.
        this.boss_life = 100;
    }

    private void Start()
    {
        this.def_color = this.boss_left.GetComponent<SpriteRenderer>().color;
        float mnogitel = this.mm.get_mnogitel();
        this.startypos = this.mm.get_boss_y_pos();
        this.bfm.activate();
        this.boss_left.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_mid.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_right.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_left.GetComponent<BoxCollider2D>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_mid.GetComponent<BoxCollider2D>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_right.GetComponent<BoxCollider2D>().size *= new Vector2(mnogitel, mnogitel);
        // The height uses boss_mid's already scaled sprite, so all three parts sit half a scaled
        // body above startypos.
        this.boss_left.GetComponent<Rigidbody2D>().position = new Vector2(this.mm.get_lines()[0], this.startypos + (this.boss_mid.GetComponent<SpriteRenderer>().size.y / 2f));
        this.boss_mid.GetComponent<Rigidbody2D>().position = new Vector2(this.mm.get_lines()[1], this.startypos + (this.boss_mid.GetComponent<SpriteRenderer>().size.y / 2f));
        this.boss_right.GetComponent<Rigidbody2D>().position = new Vector2(this.mm.get_lines()[2], this.startypos + (this.boss_mid.GetComponent<SpriteRenderer>().size.y / 2f));
    }

    private void Update()
    {
        if (this.get_hitted)
        {
            if (this.blink_timer < this.blink_timer_set)
            {
                this.blink_timer += Time.deltaTime;
            }
            else if (this.blink_phase < this.blink_phase_set)
            {
                // Only the first pass through this branch changes the colour; later passes just
                // wait. With blink_phase_set 3, the flag clears after about four intervals,
                // roughly 0.8 s.
                Debug.Log("blink phase = " + this.blink_phase + "  blink phase set = " + this.blink_phase_set);
                this.blink_timer = 0f;
                this.blink_phase++;
                this.boss_left.GetComponent<SpriteRenderer>().color = this.def_color;
                this.boss_mid.GetComponent<SpriteRenderer>().color = this.def_color;
                this.boss_right.GetComponent<SpriteRenderer>().color = this.def_color;
            }
            else
            {
                Debug.Log("blink phase reach end  + " + this.blink_phase);
                this.get_hitted = false;
                this.blink_phase = 0;
                this.blink_timer = 0f;
            }
        }
    }
}
