/*
 * Moves a mallet up its lane to an upper border and back down to its rest height, with a stretched
 * chain sprite trailing below it. spawnme must run first: it places the mallet at the boss height,
 * creates and sizes the chain, and sets both borders from the manager. shoot_up_down starts one
 * trip. Update then speeds the mallet upward, reverses it at the upper border, and on its return
 * snaps it to the lower border, stops it and resets the speed for the next trip.
 */
using System;
using UnityEngine;

public class boss_mallet : MonoBehaviour
{
    public GameObject mallet_chain;
    public GameObject chains;
    private bool shoot;
    /// <summary>
    /// True while heading up; reset to true at the end of each trip, so the next trip starts
    /// upward.
    /// </summary>
    private bool shoot_up_down_flag = true;
    private bool shot_flag;
    public Main_Manager mm;
    private bool send_me_back_now;
    public GameObject self;
    private float y_upper_border = 16f;
    private float y_lower_border = -18f;
    public float speeddelta = 7.5f;
    /// <summary>
    /// Travel speed; each trip starts at 7 and it grows by 1 per second of travel.
    /// </summary>
    private float y_accel = 7f;

    private void Start()
    {
        float mnogitel = this.mm.get_mnogitel();
        base.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
    }

    public void spawnme(float line)
    {
        base.GetComponent<Rigidbody2D>().transform.position = new Vector2(line, this.mm.get_boss_y_pos());
        this.chains = Instantiate(this.mallet_chain);
        SpriteRenderer chain_sprite = this.chains.GetComponent<SpriteRenderer>();
        chain_sprite.size *= new Vector2(this.mm.get_mnogitel(), this.mm.get_mnogitel());
        // After scaling, the chain height is stretched tenfold, e.g. a scaled height of 1.5
        // becomes 15.
        chain_sprite.size = new Vector2(chain_sprite.size.x, chain_sprite.size.y * 10f);
        this.chains.transform.position = new Vector2(line, this.mm.get_boss_y_pos() - chain_sprite.size.y);
        this.y_upper_border = this.mm.get_y_mallet_coord();
        this.y_lower_border = this.mm.get_boss_y_pos();
    }

    /// <summary>
    /// shoot_up and shoot_down only preset the direction flag; they do not start any movement.
    /// </summary>
    public void shoot_up()
    {
        this.shoot_up_down_flag = true;
    }

    public void shoot_down()
    {
        this.shoot_up_down_flag = false;
    }

    public void shoot_up_down()
    {
        // Has no further effect during a trip, so calls made while the mallet is moving do not
        // queue another trip.
        this.shoot = true;
    }

    private void Update()
    {
        if (this.shoot)
        {
            this.y_accel += Time.deltaTime;
            if ((base.transform.position.y >= this.y_upper_border) && this.shoot_up_down_flag)
            {
                this.shoot_up_down_flag = false;
            }
            else if ((base.transform.position.y <= this.y_lower_border) && !this.shoot_up_down_flag)
            {
                // Snapping removes the last frame's overshoot, so each trip ends exactly at the
                // rest height.
                base.transform.position = new Vector2(base.transform.position.x, this.y_lower_border);
                this.shoot_up_down_flag = true;
                this.shoot = false;
                this.y_accel = 7f;
            }
            if (!this.shoot)
            {
                base.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            }
            else if (this.shoot_up_down_flag)
            {
                base.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, this.y_accel);
            }
            else
            {
                base.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -this.y_accel);
            }
            // The chain moves only during trips, with its centre kept half a chain height below
            // the mallet's position.
            this.chains.transform.position = new Vector2(this.chains.transform.position.x, base.transform.position.y - (this.chains.GetComponent<SpriteRenderer>().size.y / 2f));
        }
    }
}
