/*
 * A platform fired by the boss. spawnme places it on a lane at the boss's height. Update drives it
 * along y with a speed that grows every frame and deactivates it once it passes the main manager's
 * upper or lower bound.
 */
using UnityEngine;

public class boss_platform_bad_script : MonoBehaviour {
    public Main_Manager mm;
    public GameObject self;

    private float y_accel = 2.0f;
    public float speeddelta = 8.0f;
	// Use this for initialization
	void Start () {
        float mnogitel = mm.get_mnogitel();
        GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
    }

    public void spawnme(float line)
    {
        GetComponent<Rigidbody2D>().transform.position = new Vector2(line, mm.get_boss_y_pos());
    }
	// Update is called once per frame
	void Update () {
        // Vertical speed grows by speeddelta per second: starting at 2 with speeddelta 8, it
        // reaches 10 after one second. Horizontal velocity is kept.
        y_accel += Time.deltaTime* speeddelta;
        GetComponent<Rigidbody2D>().velocity = new Vector2 (GetComponent<Rigidbody2D>().velocity.x, y_accel);
		if(GetComponent<Rigidbody2D>().transform.position.y >= mm.get_upper_bounds() || 
            GetComponent<Rigidbody2D>().transform.position.y <= mm.get_lower_bounds())
        {
            self.SetActive(false);
        }	
	}
}
