/*
 * Boss-fight platform that rises with growing speed and turns back downward once the player
 * touches it. On its way down it damages the boss if it meets a layer-12 object, and it
 * deactivates itself once it leaves Main_Manager's vertical bounds.
 */
using UnityEngine;

public class boss_platform_good_script : MonoBehaviour {

    public Main_Manager mm;
    private bool knocked_back;
    public boss_prefab_script bps;
    public GameObject self;
    private float y_accel = 2f;
    public float speeddelta = 5f;

	// Use this for initialization
	void Start () {
        float mnogitel = mm.get_mnogitel();
        GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
    }

    public void spawnme(float line)
    {
        // Places the platform on the given column x at the boss spawn height.
        this.GetComponent<Rigidbody2D>().transform.position = new Vector2(line, mm.get_boss_y_pos());
    }

	// Update is called once per frame
	void Update () {
        // Speed grows linearly from 2: with speeddelta 5 it reaches 7 after one second. Knock-back
        // only flips the direction, not the size.
        y_accel += Time.deltaTime * speeddelta;
        if(knocked_back == false)
        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, y_accel);
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -y_accel);
        }
        if (transform.position.y >= mm.get_upper_bounds() || transform.position.y <= mm.get_lower_bounds())
        {
            self.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (collision.name == "player")
        {
            mm.sm.play_player_knock_back_platform();
            collision.GetComponent<player_controll>().animator.SetBool("is_attack_playing", true);
            collision.GetComponent<player_controll>().animator.SetBool("attack_state", !collision.GetComponent<player_controll>().animator.GetBool("attack_state"));
            knocked_back = true;
        }
        // Damage counts only after a knock-back, so touching layer 12 on the way up does nothing.
        if (collision.gameObject.layer == 12 && knocked_back == true)
        {
            bps.get_damaged();
            
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
    }

}
