/*
 * A blinking warning that precedes a laser. fire_me counts a stage event, lets the stage
 * controller react and places the warning at the given x, an eighth of the screen below the top.
 * Update then toggles the sprite a set number of times, spawns the laser prefab, passes it the
 * same x through fire_me and switches itself off.
 */
using UnityEngine;

public class warning_laser_script : MonoBehaviour
{
    float blink_timer;
    public float blink_timer_set = 0.5f;
    public GameObject laser;
    float fire_line;
    public float timer_multiplier = 1;
    public Main_Manager mm;
    public GameObject self;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// The sign of cell_size is dropped; only its magnitude sets the sprite size.
    /// </summary>
    public void fix_size(float cell_size)
    {

        if (cell_size < 0)
        {
            GetComponent<SpriteRenderer>().size = new Vector2(-cell_size, -cell_size);

        }
        else
        {
            GetComponent<SpriteRenderer>().size = new Vector2(cell_size, cell_size);

        }
    }
    public void fire_me(float fireline)
    {
        mm.stage_event_counter_add();
        mm.stage_controll.check_stage_change();
        self.SetActive(true);
        fire_line = fireline;
        active = true;
        self.GetComponent<Rigidbody2D>().transform.position = new Vector2(fire_line, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height - Screen.height / 8)).y);
    }
    bool active;
    int current_blink_count = 0;
    public int blink_count = 6;
    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            if (current_blink_count < blink_count)
            {
                // Each toggle needs the timer to pass blink_timer_set. With the defaults 0.5 and 6
                // toggles and both multipliers at 1, the warning lasts about 3 seconds and ends
                // with the sprite in its starting state.
                if (blink_timer <= blink_timer_set)
                {
                    blink_timer += Time.deltaTime * timer_multiplier * mm.get_speed_multiplier();
                }
                else
                {
                    GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;
                    blink_timer = 0;
                    current_blink_count++;
                }

            }
            else
            {
                GameObject warninglaser = GameObject.Instantiate(laser);
                warninglaser.SetActive(true);
                warninglaser.SendMessage("fire_me", fire_line);
                self.SetActive(false);


            }
        }

    }
}
