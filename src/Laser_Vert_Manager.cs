/*
 * Spawns warning markers over the three floor columns in timed patterns of three. After activate
 * takes the column positions from Main_Manager, Update alternates between two phases. In the
 * firing phase, a timer scaled by the game's speed multiplier releases each column's warning once
 * its threshold passes. In the rest phase, a short pause ends with one of five init_fire_trinity
 * patterns picked at random. The patterns differ only in their per-column thresholds, and all five
 * map the three slots to the same columns. activate must run before Update or any init method,
 * because it allocates the arrays they write.
 */
using UnityEngine;

public class Laser_Vert_Manager : MonoBehaviour {
    /// <summary>
    /// Time, in speed-scaled seconds, of the latest warning in a pattern; earlier warnings fire at
    /// a half, a third or two thirds of it.
    /// </summary>
    public float trinity_timer = 3f;
    /// <summary>
    /// Pause in seconds between the end of one pattern and the random pick of the next.
    /// </summary>
    public float rest_timer_set = 0.2f;
    public GameObject warning_sign;
    /// <summary>
    /// Reference to Main_Manager's column array taken at activate; index 0 is the leftmost column
    /// centre, index 2 the rightmost.
    /// </summary>
    private float[] lines;
    private float[] firelines;
    private bool fire;
    public Main_Manager mm;
    /// <summary>
    /// Per-slot flags that make each of the three warnings spawn once per pattern while timer keeps
    /// rising past its threshold.
    /// </summary>
    private bool[] fired;
    private int firecount;
    private float rest_timer;
    private float timer;
    private float[] timer_set;
    private bool active_flag;
    // Use this for initialization
    void Start()
    {
        
    }

    public void activate()
    {
        
        firelines = new float[3];
        // get_lines returns Main_Manager's own array, so this holds that array as it was when
        // activate ran; a later set_lines there is only picked up by calling activate again.
        lines = mm.get_lines();
        timer_set = new float[3];
        fired = new bool[3] ;
        active_flag = true;
        

    }

    public void deactivate()
    {
        active_flag = false;
    }

    /// <summary>
    /// Slot 0 targets the right column and slot 2 the left. With trinity_timer 3, the left column
    /// warns at 1, the middle at 2 and the right at 3, so the sweep moves left to right.
    /// </summary>
    public void init_fire_trinity_left_to_right()
    {
        fire = true;
        firecount = 0;
        timer = 0;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        timer_set[0] = trinity_timer;
        timer_set[1] = (trinity_timer / 3) * 2;
        timer_set[2] = trinity_timer / 3;
        firelines[0] = lines[2];
        firelines[1] = lines[1];
        firelines[2] = lines[0];
    }

    /// <summary>
    /// Same slot-to-column mapping as left_to_right with the thresholds reversed: with
    /// trinity_timer 3, the right column warns at 1, the middle at 2 and the left at 3.
    /// </summary>
    public void init_fire_trinity_right_to_left()
    {
        fire = true;
        firecount = 0;
        timer = 0;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        timer_set[2] = trinity_timer;
        timer_set[1] = (trinity_timer / 3) * 2;
        timer_set[0] = trinity_timer / 3;
        firelines[0] = lines[2];
        firelines[1] = lines[1];
        firelines[2] = lines[0];
    }

    /// <summary>
    /// Both outer columns warn together at half the pattern time and the middle one at the full
    /// time; with trinity_timer 3 that is 1.5 and 3.
    /// </summary>
    public void init_fire_trinity_fork()
    {
        fire = true;
        firecount = 0;
        timer = 0;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        timer_set[2] = trinity_timer /2;
        timer_set[1] = trinity_timer;
        timer_set[0] = trinity_timer / 2;
        firelines[0] = lines[2];
        firelines[1] = lines[1];
        firelines[2] = lines[0];
    }

    /// <summary>
    /// The middle and right columns warn at half time, and the left column (slot 2) warns last at
    /// the full time.
    /// </summary>
    public void init_fire_trinity_gap_left()
    {
        fire = true;
        firecount = 0;
        timer = 0;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        timer_set[2] = trinity_timer;
        timer_set[1] = trinity_timer / 2;
        timer_set[0] = trinity_timer / 2;
        firelines[0] = lines[2];
        firelines[1] = lines[1];
        firelines[2] = lines[0];
    }

    /// <summary>
    /// The left and middle columns warn at half time, and the right column (slot 0) warns last at
    /// the full time.
    /// </summary>
    public void init_fire_trinity_gap_right()
    {
        fire = true;
        firecount = 0;
        timer = 0;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        timer_set[2] = trinity_timer / 2;
        timer_set[1] = trinity_timer / 2;
        timer_set[0] = trinity_timer;
        firelines[0] = lines[2];
        firelines[1] = lines[1];
        firelines[2] = lines[0];
    }

    private void Awake()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (active_flag == true)
        {
            if (fire == true) {
                if (firecount < 3)
                {
                    // Time advances multiplied by Main_Manager's speed multiplier; with its field
                    // defaults that is 0.5 at the start, so a threshold of 3 takes 6 real seconds.
                    timer += Time.deltaTime * mm.get_speed_multiplier();

                    // The three checks are separate ifs, so slots that share a threshold, as in
                    // fork, spawn in the same frame.
                    if (timer >= timer_set[0] && fired[0] == false)
                    {
                        fired[0] = true;
                        // Each warning is a fresh copy of warning_sign, placed on the slot's
                        // column and sized to Main_Manager's cell size.
                        GameObject warn = Instantiate(warning_sign);
                        warn.SetActive(true);
                        warn.GetComponent<warning_laser_script>().fire_me(firelines[0]);
                        warn.GetComponent<warning_laser_script>().fix_size(mm.get_cell_size());
                        firecount++;
                    }

                    if (timer >= timer_set[1] && fired[1] == false)
                    {
                        fired[1] = true;
                        GameObject warn = Instantiate(warning_sign);
                        warn.SetActive(true);
                        warn.GetComponent<warning_laser_script>().fire_me(firelines[1]);
                        warn.GetComponent<warning_laser_script>().fix_size(mm.get_cell_size());
                        firecount++;
                    }

                    if (timer >= timer_set[2] && fired[2] == false)
                    {
                        fired[2] = true;
                        GameObject warn = Instantiate(warning_sign);
                        warn.SetActive(true);
                        warn.GetComponent<warning_laser_script>().fire_me(firelines[2]);
                        warn.GetComponent<warning_laser_script>().fix_size(mm.get_cell_size());
                        firecount++;
                    }
                }
                else
                {
                    // Reached on the frame after the third warning; turning fire off starts the
                    // rest phase.
                    fire = false;
                    firecount = 0;
                }
            }
            else
            {

                if (rest_timer < rest_timer_set)
                {
                    // Rest time is not multiplied by the speed multiplier, so the gap between
                    // patterns stays the same as rounds increase.
                    rest_timer += Time.deltaTime;
                }
                else
                {
                    rest_timer = 0;
                    // Integer Random.Range excludes the upper bound, giving 0 to 4, one value per
                    // pattern.
                    int rand = Random.Range(0, 5);
                    if (rand == 0)
                    {
                        init_fire_trinity_fork();
                    }
                    else if (rand == 1)
                    {
                        init_fire_trinity_gap_left();
                    }
                    else if (rand == 2)
                    {
                        init_fire_trinity_gap_right();
                    }
                    else if (rand == 3)
                    {
                        init_fire_trinity_left_to_right();
                    }
                    else if (rand == 4)
                    {
                        init_fire_trinity_right_to_left();
                    }
                }
            }
        }
    }
}
