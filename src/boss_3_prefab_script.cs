/*
 * Sets up a three-part boss body and tracks its health. Start scales the parts' sprites and
 * colliders by the manager's multiplier, places them on the three lanes and activates its
 * Boss_3_fire_script. get_damaged subtracts damage and flashes the parts red; at zero life it
 * shows the death animation and advances the stage. Unlike boss_2_prefab_script, it plays no
 * sounds and adds no score, and its flash uses a single phase.
 */
using System;
using UnityEngine;

public class boss_3_prefab_script : MonoBehaviour
{
    public GameObject boss_left;
    public GameObject boss_mid;
    public GameObject boss_right;
    public GameObject die_anim;
    public Main_Manager mm;
    public GameObject self;
    public Boss_3_fire_script bfm;
    private float blink_timer;
    private bool get_hitted;
    private int blink_phase;
    private Color def_color;
    public int boss_life = 100;
    public int damage = 20;
    private float startypos = 10f;
    private float blink_timer_set = 0.2f;
    /// <summary>
    /// With one phase, the parts stay red for about 0.2 s and get_hitted clears after about 0.4 s.
    /// </summary>
    public int blink_phase_set = 1;

    public void get_damaged()
    {
        this.get_hitted = true;
        this.blink_phase = 0;
        this.boss_left.GetComponent<SpriteRenderer>().color = Color.red;
        this.boss_mid.GetComponent<SpriteRenderer>().color = Color.red;
        this.boss_right.GetComponent<SpriteRenderer>().color = Color.red;
        // Five hits of 20 take the default 100 down to 0.
        this.boss_life -= this.damage;
        if (this.boss_life <= 0)
        {
            GameObject deadanim = Instantiate(this.die_anim);
            deadanim.GetComponent<SpriteRenderer>().size *= new Vector2(this.mm.get_mnogitel(), this.mm.get_mnogitel());
            deadanim.transform.position = new Vector2(this.mm.get_lines()[1], this.startypos + (this.boss_mid.GetComponent<SpriteRenderer>().size.y / 2f));
            deadanim.SetActive(true);
            this.self.SetActive(false);
            this.mm.stage_event_counter_add();
            this.mm.stage_controll.check_stage_change();
            // The die_anim object itself is also scaled, placed and activated, besides its clone;
            // its size is multiplied by the current factor each time this branch runs.
            this.die_anim.GetComponent<SpriteRenderer>().size *= new Vector2(this.mm.get_mnogitel(), this.mm.get_mnogitel());
            this.die_anim.transform.position = new Vector2(this.mm.get_lines()[1], this.startypos + (this.boss_mid.GetComponent<SpriteRenderer>().size.y / 2f));
            this.die_anim.SetActive(true);
        }
    }

    public void refill_hp()
    {
        // Restores a fixed 100 and, unlike boss_2_prefab_script, plays no ambient sound.
        this.boss_life = 100;
    }

    private void Start()
    {
        this.def_color = this.boss_left.GetComponent<SpriteRenderer>().color;
        float mnogitel = this.mm.get_mnogitel();
        this.startypos = this.mm.get_boss_y_pos();
        // activate places the mallets from the manager's lanes and boss height, not from this
        // body's size, so calling it before the scaling does not move them.
        this.bfm.activate();
        this.boss_left.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_mid.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_right.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_left.GetComponent<BoxCollider2D>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_mid.GetComponent<BoxCollider2D>().size *= new Vector2(mnogitel, mnogitel);
        this.boss_right.GetComponent<BoxCollider2D>().size *= new Vector2(mnogitel, mnogitel);
        // The height uses boss_mid's already scaled sprite, so all three parts share one centre
        // line.
        this.boss_left.GetComponent<Rigidbody2D>().position = new Vector2(this.mm.get_lines()[0], this.startypos + (this.boss_mid.GetComponent<SpriteRenderer>().size.y / 2f));
        this.boss_mid.GetComponent<Rigidbody2D>().position = new Vector2(this.mm.get_lines()[1], this.startypos + (this.boss_mid.GetComponent<SpriteRenderer>().size.y / 2f));
        this.boss_right.GetComponent<Rigidbody2D>().position = new Vector2(this.mm.get_lines()[2], this.startypos + (this.boss_mid.GetComponent<SpriteRenderer>().size.y / 2f));
    }

    private void Update()
    {
        if (this.get_hitted)
        {
            // A repeat hit resets the phase but not blink_timer, so the red can be shorter than
            // one interval.
            if (this.blink_timer < this.blink_timer_set)
            {
                this.blink_timer += Time.deltaTime;
            }
            else if (this.blink_phase < this.blink_phase_set)
            {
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
