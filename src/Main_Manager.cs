/*
 * Central scene controller. At Start it measures the camera's visible area in world units and
 * derives the three column x positions, a sprite scale factor, spawn and despawn heights and a
 * cell size, which other scripts read through its getters. It also owns the score, the accumulated
 * line speed and the round counter that drive speed scaling. On request it spawns each new floor
 * line, advancing the stage counter before asking stage_controll whether to change stage. Update
 * handles screenshots, Escape (close a panel, leave game over, or pause) and the number keys that
 * jump straight to a stage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Main_Manager : MonoBehaviour {

    public GameObject floor_tile;
    public line_spawner_script line_construct_marker;
    public GameObject line_const;
	public player_controll playercontroll;
    public int score = 0;
    public GameObject game_over;
    public UnityEngine.UI.Text score_text;
    /// <summary>
    /// Three column centre x values; get_lines hands out this same array, so every caller shares
    /// it.
    /// </summary>
    private float[] lines;
    public float speed_to_add = 0.5f;
    public float max_speed = 15f;
    public Projectile_Manager pm;
    /// <summary>
    /// Extra upward speed added to each newly spawned line; it grows in score_add and can be
    /// overwritten by set_acc_speed.
    /// </summary>
    private float acc_speed;
    private float line_startypos = -15;
    private float mnogitel;
    private float halfway ;
    private int stage_event_counter = 0;
    public GameObject test_on_off;
    public stage_controll_manager stage_controll;
    private int last_door_spawned_at;
    public Save_Manager savemanager;
    public Laser_Vert_Manager lvm;
    private int screenshot_name = 0;
    private float y_upper;
    private float y_lower;
    private float y_out_of_bounds_up = 1;
    private float y_out_of_bounds_down = 20;
    private float left_border_x;
    private float right_border_x;
    public float round_speed_divider = 2;
    public float speed_multiplier_by_stage = 1;
    public float cellsize_multiplier = 10;
    public GameObject high_score_text;
    public bool show_video_ad;
    public Background_Manager bm;
    public SoundManager sm;
    public GameObject pause_menu;
    public GameObject speed_panel;
    private float cell_size = 1f;
    public Text speed_text;
    public AdsManager adsManager;
    public bool resurrected;
    public GameObject Ressurect_panel;
    private float y_coord_for_mallet = 1f;

    public GameObject sorry_panel;
    private float boss_y_pos = -10;
    int number_of_rounds = 1;
    public Text Score_gameover_text;


    void Start () {
        lines = new float[3];
        sm.play_resurrect();
        Vector3 vectorLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 vectorRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));


        left_border_x = vectorLeft.x;
        right_border_x = vectorRight.x;
        bm.activate(left_border_x, right_border_x);

        // The screen is split into three equal columns; halfway is half a column width.
        float width = vectorRight.x - vectorLeft.x;
        float partitialWidth = width / 3;
        halfway = partitialWidth / 2;
        SpriteRenderer floorSprite = floor_tile.GetComponent<SpriteRenderer>();
        float floorwidth = (floorSprite.bounds.size).x;
        // Spawn height for new lines: the negated y of the top screen edge, moved down by one full
        // column width (halfway * 2).
        line_startypos = -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y - halfway * 2;

        boss_y_pos = -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;

        // With a top edge at y 5 and a bottom edge at -5, the height term is -10, giving an upper
        // bound of 15 and a lower bound of -15, three half-heights from the centre.
        float cameras_height_units_amount = -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y - Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        y_out_of_bounds_up = -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y + cameras_height_units_amount;
        y_out_of_bounds_down = -Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y - cameras_height_units_amount;
        y_out_of_bounds_down = -y_out_of_bounds_down;
       
        y_out_of_bounds_up = -y_out_of_bounds_up;

        y_coord_for_mallet =  Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        Debug.Log("y_cap for mallet is " + y_coord_for_mallet);

        // Always the larger width divided by the smaller, so it is at least 1. A floor tile of 1
        // with columns of 2 gives 2, and so does a tile of 4 with columns of 2.
        if (floorwidth <= partitialWidth)
        {
            mnogitel = partitialWidth / floorwidth;
        }
        else
        {
            mnogitel = floorwidth / partitialWidth;
        }
        // Each entry is the centre of its column. For screen edges -3 and 3, the columns are 2
        // wide and the centres are -2, 0 and 2.
        lines[0] = vectorLeft.x + partitialWidth - halfway;
        lines[1] = vectorLeft.x + partitialWidth * 2 - halfway;
        lines[2] = vectorLeft.x + partitialWidth * 3 - halfway;

        // Cell size is the negated world y at 1/cellsize_multiplier of the screen height, minus
        // the top edge's world y; it also sets the player size and the two y levels below.
        cell_size = -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height / (cellsize_multiplier), 0)).y - Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        playercontroll.fix_size(cell_size);
        y_upper = -Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y + cell_size;
        y_lower = -Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y + cell_size * 2;

        stage_controll.start_lines_stage(); 
        sm.play_ambient_level();
    }

    public float get_speed_multiplier()
    {
        // number_of_rounds is an int divided by a float, so the result is fractional: 1 / 2 * 1 =
        // 0.5 in round one and 1.0 in round two, with the field defaults.
        return number_of_rounds / round_speed_divider * speed_multiplier_by_stage; 
    }

    public void add_round_number()
    {
        number_of_rounds++;
        // The cap is scaled after the round is increased. From 15 with the field defaults, round
        // two multiplies by 1.0 (still 15) and round three by 1.5 (22.5).
        max_speed = max_speed * get_speed_multiplier();
        speed_text.text = speed_text.text + "+";
        speed_panel.SetActive(true);

    }
    public float get_mnogitel()
    {
        return mnogitel;
    }
	
    public float get_y_mallet_coord()
    {
        return y_coord_for_mallet;
    }

    public void set_acc_speed(float speed)
    {
        acc_speed = speed;
    }

    public void stage_event_reset()
    {
        stage_event_counter = 0;
    }
    
    public int stage_event_counter_get()
    {
        return stage_event_counter;
    }

    public void stage_event_counter_add()
    {
        stage_event_counter++;
    }
	

    public float get_cell_size()
    {
        return cell_size;
    }

    public float get_y_upper()
    {
        return y_upper;
    }

    public float get_y_lower()
    {
        return y_lower;
    }

    public float get_upper_bounds()
    {
        return y_out_of_bounds_up;
    }

    public float get_lower_bounds()
    {
        return y_out_of_bounds_down;
    }

    public float get_start_y_pos()
    {
        return line_startypos;
    }

    public float get_halfway()
    {
        return halfway;
    }

    public float get_boss_y_pos()
    {
        return boss_y_pos;
    }


    public void set_lines(float[] l)
    {
        lines = l;
        Debug.Log("setlines = " + l[0] +  l[1] + l[2]);
    }

    public float[] get_lines()
    {
        return lines;
    }

    public int get_last_door_num()
    {
        return last_door_spawned_at;
    }

    public void door_spawned(int doornum)
    {
        last_door_spawned_at = doornum;

    }

    public void call_another_line()
    {
        // The counter is raised before check_stage_change so the check sees this line; the new
        // line's speed is its own line_speed plus acc_speed.
        stage_event_counter_add();
        stage_controll.check_stage_change();
        GameObject line = Instantiate(line_const);
        line.SetActive(true);
        line.GetComponent<lines_constructor>().add_line_speed(acc_speed);

    }

    public void game_over_screen()
    {
        game_over.SetActive(true);
        adsManager.show_banner();
    }

    public void score_add(int score_to_add)
    {
        score += score_to_add;
        // acc_speed only grows while it is below max_speed, so it can end up to speed_to_add above
        // the cap: 14.8 becomes 15.3 with a cap of 15.
        if (acc_speed < max_speed)
            acc_speed += speed_to_add;

        score_text.text = "Score " + score;
    }

    public void ressurect()
    {
        Debug.Log("MM Ressurect script fired");
        Ressurect_panel.SetActive(false);
        game_over.SetActive(false);
        playercontroll.alive = true;
        // Resurrection unpauses time in case it was stopped, then hands control back to
        // stage_controll.
        Time.timeScale = 1;
        stage_controll.revive();
        sm.play_resurrect();
    }
    void Update () {


        if (Input.GetKeyDown("space"))
        {
            // Each press writes a new file name, because the counter rises after every capture.
            ScreenCapture.CaptureScreenshot("hp_screen_" + screenshot_name + ".png");
            screenshot_name++;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape acts on the first open state in this order: close the sorry panel, leave game
            // over to scene 0, or pause a living player.
            if (sorry_panel.active == true)
            {
                adsManager.removeBanner();
                sorry_panel.SetActive(false);
            }
            else if (game_over.active == true)
            {
                adsManager.removeBanner();
                // timeScale is global and survives a scene load, so it is reset before reloading.
                Time.timeScale = 1;
                SceneManager.LoadScene(0);
            }
            else if (playercontroll.alive == true)
            {
                pause_menu.SetActive(true);
                adsManager.RequestBanner();
                Time.timeScale = 0;
                sm.play_pause();
            }
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Debug keys stop every running stage before starting the chosen one.
            stage_controll.stop_all();
            stage_controll.start_boss1_stage();
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            stage_controll.stop_all();
            stage_controll.start_laser_stage();
        }


        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            stage_controll.stop_all();
            stage_controll.start_lines_swap_stage();
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {

            stage_controll.stop_all();
            stage_controll.start_up_down_stage();
        }

        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            stage_controll.stop_all();
            stage_controll.start_lines_stage();
        }
    }
}
