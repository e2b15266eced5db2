/*
 * Controls a three-part boss laid across the columns. Start scales each part's sprite and collider
 * by Main_Manager's scale factor and sets each part on its column centre. get_damaged lowers life,
 * tints the parts red and, when life reaches zero, spawns a death animation and advances the
 * stage. Update then restores the colour after a timed blink.
 */
using UnityEngine;

public class boss_prefab_script : MonoBehaviour {

    public GameObject boss_left;
    public GameObject boss_mid;
    public GameObject boss_right;
    public GameObject die_anim;
    public Main_Manager mm;
    public GameObject self;
    /// <summary>
    /// With the default 100 life and 20 damage, the boss dies on the fifth hit.
    /// </summary>
    public int boss_life = 100;
    public int damage = 20;
    public boss_fire_Manager bfm;
    private float startypos = 10f;
    private float blink_timer;
    private float blink_timer_set = 0.2f;
    public int blink_phase_set = 1;
    private bool get_hitted;
    private int blink_phase;
    private Color def_color;

    public void get_damaged()
    {
        get_hitted = true;
        blink_phase = 0;
        boss_left.GetComponent<SpriteRenderer>().color = Color.red;
        boss_mid.GetComponent<SpriteRenderer>().color = Color.red;
        boss_right.GetComponent<SpriteRenderer>().color = Color.red;
        boss_life -= damage;
        
        // On death the stage counter is raised before check_stage_change so the check counts this
        // kill, and 10 points are added through score_add.
        if (boss_life <= 0)
        {
            mm.sm.play_ambient_level();
            mm.sm.play_boss_dead();
            GameObject deadanim = Instantiate(die_anim);
            deadanim.GetComponent<SpriteRenderer>().size *= new Vector2(mm.get_mnogitel(), mm.get_mnogitel());
            // The death animation is centred on the middle column at the same height the parts
            // were placed.
            deadanim.transform.position = new Vector2(mm.get_lines()[1], startypos + boss_mid.GetComponent<SpriteRenderer>().size.y / 2);
            deadanim.SetActive(true);

            self.SetActive(false);
            mm.stage_event_counter_add();
            mm.stage_controll.check_stage_change();
            mm.score_add(10);
        }
        else
        {
            mm.sm.play_boss_impact();
        }
    }

    public void refill_hp()
    {
        boss_life = 100;
        mm.sm.play_ambient_boss();
    }

	// Use this for initialization
	void Start () {
        // All three parts are later restored to the left part's starting colour.
        def_color = boss_left.GetComponent<SpriteRenderer>().color;
        float mnogitel = mm.get_mnogitel();
        startypos = mm.get_boss_y_pos();
        bfm.activate();
        boss_left.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        boss_mid.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        boss_right.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        boss_left.GetComponent<BoxCollider2D>().size *= new Vector2(mnogitel, mnogitel);
        boss_mid.GetComponent<BoxCollider2D>().size *= new Vector2(mnogitel, mnogitel);
        boss_right.GetComponent<BoxCollider2D>().size *= new Vector2(mnogitel, mnogitel);
        // Every part uses the middle part's scaled height, so all three sit half that height above
        // the boss spawn y.
        boss_left.GetComponent<Rigidbody2D>().position = new Vector2(mm.get_lines()[0], startypos + boss_mid.GetComponent<SpriteRenderer>().size.y / 2);
        boss_mid.GetComponent<Rigidbody2D>().position = new Vector2(mm.get_lines()[1], startypos + boss_mid.GetComponent<SpriteRenderer>().size.y / 2);
        boss_right.GetComponent<Rigidbody2D>().position = new Vector2(mm.get_lines()[2], startypos + boss_mid.GetComponent<SpriteRenderer>().size.y / 2);

    }

	// Update is called once per frame
	void Update () {
        if (get_hitted == true)
        {
            // With blink_phase_set 1, the parts stay red for 0.2 seconds, their colour is
            // restored, and after another 0.2 seconds the blink ends. get_damaged resets the phase
            // but not blink_timer.
            if (blink_timer < blink_timer_set)
            {
                blink_timer += Time.deltaTime;
            }
            else
            {
                if (blink_phase < blink_phase_set)
                {
                    Debug.Log("blink phase = " + blink_phase + "  blink phase set = " + blink_phase_set);
                    blink_timer = 0;
                    blink_phase++;
                    boss_left.GetComponent<SpriteRenderer>().color = def_color;
                    boss_mid.GetComponent<SpriteRenderer>().color = def_color;
                    boss_right.GetComponent<SpriteRenderer>().color = def_color;
                }
                else
                {
                    Debug.Log("blink phase reach end  + " + blink_phase);
                    get_hitted = false;
                    blink_phase = 0;
                    blink_timer = 0;
                }
            }
        }
	}
}
