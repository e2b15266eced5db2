/*
 * Builds one floor row from two plain tiles and one door tile placed on the three column centres,
 * then pushes all three upward at line_speed every frame. Start scales the sprites, takes the
 * column array from Main_Manager and picks the door column at random. swap_door later mirrors the
 * door to the opposite outer column, and Main_Manager raises the row's speed through
 * add_line_speed when it spawns the row.
 */
using UnityEngine;

public class lines_constructor : MonoBehaviour {
    public GameObject floor_door;
    public GameObject[] floor_tile;
    private float[] line;
    public float line_speed = 5f;
    public Main_Manager mm;
    public GameObject marker;
    public int max_gap = 3;
    public GameObject self;
    private float startypos = -10f;
    private int prev_doornum;
    public float reset_speed = 8f;
    private int door_pos;

    public void clean()
    {
        Debug.Log("line_cleared");
        self.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        marker.SetActive(true);
        line = new float[3];
        float mnogitel =mm.get_mnogitel();
        startypos = mm.get_start_y_pos();
        floor_tile[0].GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        floor_tile[1].GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        floor_door.GetComponent<SpriteRenderer>().size *= new Vector2(mnogitel, mnogitel);
        // This replaces the array allocated above with Main_Manager's shared column array.
        line = mm.get_lines();
        mm.door_spawned(prev_doornum);


        int doornum = Random.Range(0, 2);
        form_line(doornum);
        prev_doornum = doornum;


    }

    public void reset_speed_f()
    {
        line_speed = reset_speed;
    }

    /// <summary>
    /// Outer columns 0 and 2 exchange and the middle stays put; only x changes, so every piece
    /// keeps its current height.
    /// </summary>
    public void swap_door()
    {
        int door_pos = 0;
        int inactive_pos = 0;
        if (this.door_pos == 0)
        {
            door_pos = 2;
        }
        else if (this.door_pos == 2)
        {
            door_pos = 0;
        }
        else door_pos = 1;


       


        // Tiles fill the non-door columns from left to right: with the door in column 2, tile 0
        // goes to column 0 and tile 1 to column 1.
        for (int i = 0; i <= 2; i++)
        {
            if (door_pos == i)
            {
                floor_door.transform.position = new Vector2(line[i], floor_door.transform.position.y);
            }
            else
            {
                floor_tile[inactive_pos].transform.position = new Vector2(line[i], floor_tile[inactive_pos].transform.position.y);
                inactive_pos++;
            }


        }


    }

    public void add_line_speed( float sp)
    {
        line_speed += sp;
    }

    public void set_line_speed(float sp)
    {
        line_speed = sp;
    }

    
    private void form_line( int prev_door)
    {
        int false_one = 0;
        // Random.Range(0, 3) yields 0 to 2, so the door can land in any column.
        false_one = Random.Range(0, 3);
        door_pos = false_one;

        int inactive_pos = 0;
        for (int i = 0; i <= 2; i++)
        {
            if (false_one == i)
            {
                // Every piece starts at the spawn height from Main_Manager.
                floor_door.transform.position = new Vector2(line[i], startypos);
            }
            else
            {
                floor_tile[inactive_pos].transform.position = new Vector2(line[i], startypos);
                inactive_pos++;
            }


        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is set again every frame, keeping the x part and replacing any vertical change
        // with line_speed.
        floor_door.GetComponent<Rigidbody2D>().velocity = new Vector2(floor_door.GetComponent<Rigidbody2D>().velocity.x, line_speed);
        floor_tile[0].GetComponent<Rigidbody2D>().velocity = new Vector2(floor_tile[0].GetComponent<Rigidbody2D>().velocity.x, line_speed);
        floor_tile[1].GetComponent<Rigidbody2D>().velocity = new Vector2(floor_tile[1].GetComponent<Rigidbody2D>().velocity.x, line_speed);
    }
}
