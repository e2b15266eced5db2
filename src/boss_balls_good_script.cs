/*
 * Moves a projectile much like boss_balls_bad_script, climbing at growing speed and drifting
 * according to direction, but it starts one cell below the boss height. Touching the player
 * toggles the player's attack animation state and switches the ball to falling straight down with
 * the speed it has built up.
 */
using UnityEngine;

/// <summary>
/// Ball the player can knock back. Only a knocked-back ball that reaches layer 12 damages the boss
/// in bps, boss 2 or boss 3, through its get_damaged.
/// </summary>
public class boss_balls_good_script : MonoBehaviour
{
    public Main_Manager mm;
    public GameObject self;
    public bool knocked_back;
    /// <summary>
    /// Receives get_damaged. Boss_3_fire_script does not assign it on its clones, so it must be set
    /// on the prefab.
    /// </summary>
    public MonoBehaviour bps;
    private int direction;
    public float speeddelta = 15f;
    private float y_accel = 2f;

    private void Start()
    {
        float mnogitel = this.mm.get_mnogitel();
        base.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
    }

    public void spawnme(float line, int direct)
    {
        // Starts one cell lower than bad balls, which spawn at the boss height.
        base.GetComponent<Rigidbody2D>().transform.position = new Vector2(line, this.mm.get_boss_y_pos() - this.mm.get_cell_size());
        this.direction = direct;
    }

    private void Update()
    {
        float x_speed = 0f;
        this.y_accel += Time.deltaTime * this.speeddelta;
        if (!this.knocked_back)
        {
            if (this.direction == 0)
            {
                x_speed = this.y_accel;
            }
            else if (this.direction == 1)
            {
                x_speed = 0f;
            }
            else
            {
                x_speed = -this.y_accel;
            }
            base.GetComponent<Rigidbody2D>().velocity = new Vector2(x_speed, this.y_accel);
        }
        else
        {
            // The fall keeps the speed y_accel reached while climbing and keeps accelerating, so a
            // late knock-back falls fast at once.
            base.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -this.y_accel);
        }
        if ((base.transform.position.y >= this.mm.get_upper_bounds()) || (base.transform.position.y <= this.mm.get_lower_bounds()))
        {
            this.self.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 13)
        {
            if (this.direction == 0)
            {
                this.direction = 3;
            }
            else
            {
                this.direction = 0;
            }
        }
        // Matched by name, not layer, and not gated by knocked_back, so touching the player again
        // toggles attack_state again.
        if (collision.name == "player")
        {
            collision.GetComponent<player_controll>().animator.SetBool("is_attack_playing", true);
            collision.GetComponent<player_controll>().animator.SetBool("attack_state", !collision.GetComponent<player_controll>().animator.GetBool("attack_state"));
            this.mm.sm.play_player_knock_back_platform();
            this.knocked_back = true;
        }
        // Before a player hit, the ball passes through layer-12 colliders without effect.
        if ((collision.gameObject.layer == 12) && this.knocked_back)
        {
            // SendMessage calls get_damaged on every script on bps's GameObject that defines it,
            // and by default logs an error if none does.
            this.bps.SendMessage("get_damaged");
            this.self.SetActive(false);
        }
    }
}
