/*
 * Moves a projectile that climbs at ever-growing speed from the boss height along a lane, and
 * hides it once it leaves the manager's vertical bounds. direction sets the sideways drift: 0
 * drifts right at the climbing speed, 1 goes straight up, and any other value drifts left.
 * Touching a layer-13 collider swaps between the right and left drifts.
 */
using UnityEngine;

public class boss_balls_bad_script : MonoBehaviour
{
    public Main_Manager mm;
    public GameObject self;
    private int direction;
    public float speeddelta = 15f;
    /// <summary>
    /// Climb speed in units per second; it grows by speeddelta each second, e.g. 2 + 15 = 17 after
    /// one second.
    /// </summary>
    private float y_accel = 2f;

    private void Start()
    {
        float mnogitel = this.mm.get_mnogitel();
        base.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
    }

    public void spawnme(float line, int direct)
    {
        base.GetComponent<Rigidbody2D>().transform.position = new Vector2(line, this.mm.get_boss_y_pos());
        this.direction = direct;
    }

    private void Update()
    {
        float x_speed = 0f;
        this.y_accel += Time.deltaTime * this.speeddelta;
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
        if ((base.transform.position.y >= this.mm.get_upper_bounds()) || (base.transform.position.y <= this.mm.get_lower_bounds()))
        {
            this.self.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 13)
        {
            // A straight-up ball (1) is sent right (0) by its first bounce; 0 becomes 3, which
            // Update treats as left.
            if (this.direction == 0)
            {
                this.direction = 3;
            }
            else
            {
                this.direction = 0;
            }
        }
    }
}
