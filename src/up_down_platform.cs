/*
 * A platform that appears on a lane at mm's boss height, with its sprite scaled by mm's
 * multiplier, and moves along y until it leaves mm's bounds. Touching the object named player
 * plays a sound, adds a point and sets the player's row, the upper row for up platforms.
 */
using UnityEngine;

public class up_down_platform : MonoBehaviour
{
    float y_accel = 2;
    public float speeddelta = 8;
    public Main_Manager mm;
    public bool is_it_up_platform = true;
    public GameObject self;
    void Start()
    {
        float mnogitel = mm.get_mnogitel();
        GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);

    }
    public void spawnme(float line)
    {
        GetComponent<Rigidbody2D>().transform.position = new Vector2(line, mm.get_boss_y_pos());

    }
    // Update is called once per frame
    void Update()
    {
        // y speed starts at 2 and gains speeddelta per second: 10 after one second at the default
        // 8.
        y_accel += Time.deltaTime * speeddelta;
        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, y_accel);
        if (transform.position.y >= mm.get_upper_bounds() || transform.position.y <= mm.get_lower_bounds()) {
            self.SetActive(false) ;
        }

    }


    void OnTriggerEnter2D(Collider2D collision)
    {


        if (collision.gameObject.name == "player") // наехал на препятствие
        {
            mm.sm.play_player_up_down();
            mm.score_add(1);
            collision.GetComponent<player_controll>().upper_lower_flag_set(is_it_up_platform);
            self.SetActive(false);

        }

    }

}
