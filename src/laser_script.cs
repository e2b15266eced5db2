/*
 * Positions a laser sprite across the play area. A vertical laser is placed at a column x and
 * mid-screen height, a horizontal one at the right screen edge and a given y. Enabling the
 * collider and deactivating the laser are separate calls.
 */
using UnityEngine;

public class laser_script : MonoBehaviour {

    public GameObject self;
    public GameObject laser_sprite;
    public Main_Manager mm;
    private float timer;
    private float timerset = 0.5f;
    private float ypos;
    public bool is_it_vertical = true;
    private float xpos;

    // Use this for initialization
    void Start () {
        timer = 0;
        // ypos and xpos are only set here, so fire_me places the laser correctly once Start has
        // run.
        ypos = -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, 0)).y;
        xpos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width , 0, 0)).x;
    }

    public void enable_collider()
    {
        laser_sprite.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void clean()
    {
        self.SetActive(false);
    }

    public void fire_me(float line)
    {
        if (is_it_vertical == true)
        {
            laser_sprite.GetComponent<Rigidbody2D>().transform.position = new Vector2(line, ypos);
        }
        else
        {
            laser_sprite.GetComponent<Rigidbody2D>().transform.position = new Vector2(xpos, line);
        }
    }

    // Update is called once per frame
    void Update () {
        

        
    }
}
