/*
 * Alternates between resting for rest_timer_set seconds and firing a six-platform wave, using one
 * of three patterns picked at random. A pattern fills timer_set with when each slot spawns and
 * firelines with its lane x. Update spawns down_platform for slots 0 and 3 and up_platform for the
 * others as the scaled clock passes each time. A finished wave adds a stage event, lets the stage
 * controller check and, unless stopped, spawns a horizontal warning on a random player row.
 */
using UnityEngine;

public class up_down_manager : MonoBehaviour
{
    public float trinity_timer = 6;

    /// <summary>
    /// Отвечает за падающую линию трезубца и горизонтальный лазер посреди игрового поля
    /// </summary>
    public GameObject up_platform;
    public GameObject down_platform;
    public GameObject warning_horizontal;
    float[] lines;
    float[] firelines;
    
    bool stop_lasers = false;
    bool stop_fire = false;
    bool fire = false;
    bool[] fired;
    int firecount = 0;

    public Main_Manager mm;
    public float last_timer_set = 9;


    float last_timer;

    public float rest_timer_set = 0.1f;
    float rest_timer;
    float timer;
    float[] timer_set;
    bool active_flag = false;
    void Start()
    {
        // The stage controller also sends activate at each launch. activate must come before any
        // pattern, because it allocates fired, timer_set and firelines and reads the lane
        // positions.
        activate();
    }
    /// <summary>
    /// Called by the stage controller two events before its threshold. stop_fire lets the current
    /// wave end without spawns once trinity_timer passes, and stop_lasers skips the warning laser.
    /// </summary>
    public void stop_lasers_f()
    {
        stop_lasers = true;
        stop_fire = true;
    }
    public void activate()
    {
        stop_fire = false;
        stop_lasers = false;
        firelines = new float[6];
        lines = mm.get_lines();
        timer_set = new float[6];
        fired = new bool[6];
       
        active_flag = true;
        Debug.Log("updown_ activated");

    }
    public void init_fire_trinity_left_to_right()
    {

        fire = true;
        firecount = 0;

        timer = 0;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        fired[3] = false;
        fired[4] = false;
        fired[5] = false;


        // Each half takes trinity_timer / 2. With trinity_timer 6 the slots fire at 3, 2, 1, 6, 5
        // and 4: the first half goes up on lane 0 at 1, up on lane 1 at 2 and down on lane 2 at 3,
        // and the second half mirrors this from lane 2 back to lane 0.
        timer_set[0] = trinity_timer / 2;
        timer_set[1] = (trinity_timer / 2) / 3 * 2;
        timer_set[2] = (trinity_timer / 2) / 3 * 1;

        timer_set[3] = (trinity_timer / 2) + timer_set[0];
        timer_set[4] = (trinity_timer / 2) + timer_set[1];
        timer_set[5] = (trinity_timer / 2) + timer_set[2];

        
        firelines[0] = lines[2];
        firelines[1] = lines[1];
        firelines[2] = lines[0];
        firelines[3] = lines[0];
        firelines[4] = lines[1];
        firelines[5] = lines[2];

    }

    public void init_fire_trinity_right_to_left()
    {

        fire = true;
        firecount = 0;

        timer = 0;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        fired[3] = false;
        fired[4] = false;
        fired[5] = false;


        timer_set[0] = trinity_timer / 2;
        timer_set[1] = (trinity_timer / 2) / 3 * 2;
        timer_set[2] = (trinity_timer / 2) / 3 * 1;

        timer_set[3] = (trinity_timer / 2) + timer_set[0];
        timer_set[4] = (trinity_timer / 2) + timer_set[1];
        timer_set[5] = (trinity_timer / 2) + timer_set[2];
       
        // Timings match left_to_right, but each half draws one of three lane orders. Each order
        // uses every lane once, so each half still covers all three lanes, with the down platform
        // on the lane listed first.
        int shake_it = Random.Range(0, 3);
        if(shake_it == 0)
        {
            firelines[0] = lines[0];
            firelines[1] = lines[1];
            firelines[2] = lines[2];
            


        }else if(shake_it == 1){
            firelines[0] = lines[1];
            firelines[1] = lines[0];
            firelines[2] = lines[2];
        }
        else
        {
            firelines[0] = lines[2];
            firelines[1] = lines[0];
            firelines[2] = lines[1];
        }

        shake_it = Random.Range(0, 3);
        if (shake_it == 0)
        {
            firelines[3] = lines[0];
            firelines[4] = lines[1];
            firelines[5] = lines[2];



        }
        else if (shake_it == 1)
        {
            firelines[3] = lines[1];
            firelines[4] = lines[0];
            firelines[5] = lines[2];
        }
        else
        {
            firelines[3] = lines[2];
            firelines[4] = lines[0];
            firelines[5] = lines[1];
        }

    }

    public void init_fire_trinity_fork()
    {

        fire = true;
        firecount = 0;

        timer = 0;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        fired[3] = false;
        fired[4] = false;
        fired[5] = false;


        // With trinity_timer 6 these give 3, 1.5, 3, 6, 4.5 and 6: one up platform alone, then a
        // down and an up platform in the same frame, twice. Lanes are drawn as in right_to_left.
        timer_set[0] = trinity_timer / 2;
        timer_set[1] = (trinity_timer / 2) / 2 * 1;
        timer_set[2] = (trinity_timer / 2) / 1 * 1;

        timer_set[3] = (trinity_timer / 2) + timer_set[0];
        timer_set[4] = (trinity_timer / 2) + timer_set[1];
        timer_set[5] = (trinity_timer / 2) + timer_set[2];

        int shake_it = Random.Range(0, 3);
        if (shake_it == 0)
        {
            firelines[0] = lines[0];
            firelines[1] = lines[1];
            firelines[2] = lines[2];



        }
        else if (shake_it == 1)
        {
            firelines[0] = lines[1];
            firelines[1] = lines[0];
            firelines[2] = lines[2];
        }
        else
        {
            firelines[0] = lines[2];
            firelines[1] = lines[0];
            firelines[2] = lines[1];
        }

        shake_it = Random.Range(0, 3);
        if (shake_it == 0)
        {
            firelines[3] = lines[0];
            firelines[4] = lines[1];
            firelines[5] = lines[2];



        }
        else if (shake_it == 1)
        {
            firelines[3] = lines[1];
            firelines[4] = lines[0];
            firelines[5] = lines[2];
        }
        else
        {
            firelines[3] = lines[2];
            firelines[4] = lines[0];
            firelines[5] = lines[1];
        }

    }
    void Awake()
    {

    }
    void Update()
    {
        if (active_flag)
        {
            if (fire)
            {
                if (firecount < 6)
                {
                    // The wave clock runs at mm's speed multiplier, while the rest clock below
                    // uses plain frame time.
                    timer += Time.deltaTime * mm.get_speed_multiplier();
                    
                    if (!stop_fire)
                    {

                        // The six checks are independent, so a long frame can fire several slots
                        // at once. fired keeps each slot to one spawn, and firecount reaching 6
                        // ends the wave.
                        if (timer >= timer_set[0] && !fired[0])
                        {
                            fired[0] = true;
                            GameObject platform = GameObject.Instantiate(down_platform);
                            platform.SetActive(true);
                            platform.GetComponent<up_down_platform>().spawnme(firelines[0]);
                            firecount++;
                        }
                        if (timer >= timer_set[1] && !fired[1])
                        {

                            fired[1] = true;
                            GameObject platform = GameObject.Instantiate(up_platform);
                            platform.SetActive(true);
                            platform.GetComponent<up_down_platform>().spawnme(firelines[1]);
                            firecount++;


                        }
                        if (timer >= timer_set[2] && !fired[2])
                        {
                            fired[2] = true;
                            GameObject platform = GameObject.Instantiate(up_platform);
                            platform.SetActive(true);
                            platform.GetComponent<up_down_platform>().spawnme(firelines[2]);
                            firecount++;
                        }
                        if (timer >= timer_set[3] && !fired[3])
                        {
                            fired[3] = true;
                            GameObject platform = GameObject.Instantiate(down_platform);
                            platform.SetActive(true);
                            platform.GetComponent<up_down_platform>().spawnme(firelines[3]);
                            firecount++;
                        }
                        if (timer >= timer_set[4] && !fired[4])
                        {
                            fired[4] = true;
                            GameObject platform = GameObject.Instantiate(up_platform);
                            platform.SetActive(true);
                            platform.GetComponent<up_down_platform>().spawnme(firelines[4]);
                            firecount++;
                        }
                        if (timer >= timer_set[5] && !fired[5])
                        {
                            fired[5] = true;
                            GameObject platform = GameObject.Instantiate(up_platform);
                            platform.SetActive(true);
                            platform.GetComponent<up_down_platform>().spawnme(firelines[5]);
                            firecount++;
                        }
                    }
                    else
                    {
                        if (timer >= trinity_timer)
                        {
                            // Once stopped, the wave spawns nothing and ends when the clock
                            // reaches trinity_timer.
                            firecount = 6;

                        }
                    }


                }
                else
                {
                    fire = false;
                    firecount = 0;
                    // A finished wave counts as one stage event. check_stage_change may stop this
                    // stage, yet the warning laser below is still spawned unless stop_lasers was
                    // set.
                    mm.stage_event_counter_add();
                    mm.stage_controll.check_stage_change();
                    if (!stop_lasers)
                    {
                        
                        GameObject warninglaser = GameObject.Instantiate(warning_horizontal);
                        warninglaser.SetActive(true);
                        // Range(0, 2) gives 0 or 1, so the laser targets the lower or the upper
                        // player row at even odds.
                        int row = Random.Range(0, 2);
                        if (row == 0)
                        {
                            warninglaser.GetComponent<warning_script_horizontal>().fire_me(mm.get_y_lower());
                            warninglaser.GetComponent<warning_script_horizontal>().fix_size(mm.get_cell_size());

                        }
                        else
                        {
                            warninglaser.GetComponent<warning_script_horizontal>().fire_me(mm.get_y_upper());
                            warninglaser.GetComponent<warning_script_horizontal>().fix_size(mm.get_cell_size());
                        }

                    }

                }
            }
            else
            {
                // Between waves, waits rest_timer_set seconds, then picks one of the three
                // patterns at equal odds.
                if (rest_timer < rest_timer_set)
                {
                    rest_timer += Time.deltaTime;
                }
                else
                {
                    rest_timer = 0;
                    int shake = Random.Range(0, 3);
                    if (shake == 0)
                    {
                        init_fire_trinity_fork();
                    }
                    else if (shake == 1)
                    {
                        init_fire_trinity_left_to_right();
                    }
                    else if (shake == 2)
                    {
                        init_fire_trinity_right_to_left();
                    }

                }

            }




        }






    }
}
