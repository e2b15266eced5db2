/*
 * Runs the game's stages in the order given by the stage_Struct entries. Each entry gives an event
 * threshold, a stage code to start and a delay. Other scripts add events through mm and then call
 * check_stage_change; once the threshold is met, everything is stopped, the next code is queued
 * and the counter resets. Update then waits out the delay and enables the objects for the code: 0
 * lines, 1 lines plus swapper, 2, 6 and 7 bosses, 3 lasers, 4 up/down, and 9 round end.
 */
using UnityEngine;
// координация этапов
public class stage_controll_manager : MonoBehaviour
{
    public Main_Manager mm;
    public GameObject line_spawner;
    public GameObject line_swapper;
    public GameObject boss1;
    public GameObject boss2;
    public GameObject boss3;
    public float timer_set = 1;

    /// <summary>
    /// Index of the entry whose how_much_to_achieve ends the running stage; it goes up by one at
    /// each launch, so current_stage - 1 is the entry that launched the running stage.
    /// </summary>
    int current_stage = 1;
    public stage_struct[] stage_Struct;
    // 2 = boss1 
    // 3 = laser stage
    // 4 = up_down
    float timer = 0;
    bool active_flag = false;
    int prev_next_stage;
    int launch_flag = 0;
    public GameObject up_down_stage_manager;
    int number_of_stages;
    // Start is called before the first frame update
    void Start()
    {
        number_of_stages = stage_Struct.Length;
    }


    public void check_stage_change()
    {
        // Example: with current_stage 1 and entry 1 needing 5 events, the fifth event launches
        // entry 1's stage_to_start. The delay comes from entry 2's timer, because Update reads it
        // after the increment below.
        if (stage_Struct[current_stage].how_much_to_achieve <= mm.stage_event_counter_get())
        {
            mm.playercontroll.upper_lower_flag_set(true);
            prev_next_stage = stage_Struct[current_stage].stage_to_start;
            stop_all();
            launch_flag = stage_Struct[current_stage].stage_to_start;
            active_flag = true;
            current_stage++;
            timer = 0;


            mm.stage_event_reset();

            Debug.Log("stage " + launch_flag + " started");
            Debug.Log("current stage = " + current_stage);

        }

        else if (prev_next_stage == 4)
        {
            // While a code-4 stage runs, reaching two events short of the threshold (8 of 10, say)
            // stops new platforms and warning lasers ahead of the switch.
            if(stage_Struct[current_stage].how_much_to_achieve-2 <= mm.stage_event_counter_get())
            {
                up_down_stage_manager.GetComponent<up_down_manager>().stop_lasers_f();
            }
        }
    }

    #region start_stages
    public void start_lines_stage()
    {
        mm.set_acc_speed(0);
        launch_flag = 0;
        active_flag = true;
        timer = 0;
    }
    public void start_lines_swap_stage()
    {
        mm.set_acc_speed(0);
        launch_flag = 1;
        active_flag = true;
        timer = 0;
    }
    public void start_boss1_stage()
    {
        launch_flag = 2;
        active_flag = true;
        timer = 0;

    }
    public void start_boss2_stage()
    {
        launch_flag = 6;
        active_flag = true;
        timer = 0;

    }
    public void start_boss3_stage()
    {
        launch_flag = 7;
        active_flag = true;
        timer = 0;

    }
    public void start_laser_stage()
    {
        launch_flag = 3;
        active_flag = true;
        timer = 0;
    }
    public void start_up_down_stage()
    {
        launch_flag = 4;
        active_flag = true;
        timer = 0;
    }
    #endregion
    /// <summary>
    /// Every launch calls this first, so only the objects for the new code end up active.
    /// </summary>
    public void stop_all()
    {
       mm.lvm.deactivate();
        boss1.SetActive(false);
        boss2.SetActive(false);
        boss3.SetActive(false);
        line_spawner.SetActive(false);
        line_swapper.SetActive(false);
        up_down_stage_manager.SetActive(false);
    }
    public void revive()
    {
        mm.playercontroll.upper_lower_flag_set(true);
        stop_all();
        // Relaunches the stage last started and sends clean to every object tagged clean; objects
        // without a clean method are skipped.
        launch_flag = stage_Struct[current_stage-1].stage_to_start;
        active_flag = true;
        timer = 0;
        GameObject[] cleanall = GameObject.FindGameObjectsWithTag("clean");
        for(int i = 0;i<cleanall.Length;i++)
        {
            cleanall[i].SendMessage("clean", string.Empty, SendMessageOptions.DontRequireReceiver);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (active_flag)
        {
            // This is the delay before a launch. Once it passes, the objects for launch_flag are
            // enabled once, and active_flag stays false until the next launch request; code 5
            // enables nothing.
            if (timer < stage_Struct[current_stage].timer)
            {
                timer += Time.deltaTime;
            }
            else
            {
                
                stop_all();
                timer = 0;
                active_flag = false;
                if (launch_flag == 0)
                {
                    Debug.Log("line_spawner_active");
                    line_spawner.SetActive(true);
                    mm.call_another_line();

                }
                else if (launch_flag == 1)
                {
                    line_spawner.SetActive(true);
                    mm.call_another_line();

                    line_swapper.SetActive(true);
                }
                else if (launch_flag == 2)
                {
                    boss1.SetActive(true);
                    boss1.SendMessage("refill_hp", 0, SendMessageOptions.DontRequireReceiver);

                }
                else if (launch_flag == 3)
                {
                    mm.lvm.activate();
                }
                else if (launch_flag == 4)
                {
                    up_down_stage_manager.SetActive(true);
                    up_down_stage_manager.SendMessage("activate", string.Empty, SendMessageOptions.DontRequireReceiver);
                    Debug.Log("Up_down_started");
                }else if(launch_flag == 5)
                {

                }
                else if (launch_flag == 6)
                {
                    boss2.SetActive(true);
                    boss2.SendMessage("refill_hp", 0, SendMessageOptions.DontRequireReceiver);
                }
                else if (launch_flag == 7)
                {
                    boss3.SetActive(true);
                    boss3.SendMessage("refill_hp", 0, SendMessageOptions.DontRequireReceiver);
                }
                else if (launch_flag == 9)
                {
                    // Code 9 ends a round: it adds 100 points, raises the round count and repeats
                    // check_stage_change's launch starting from entry 0, after which current_stage
                    // is 1.
                    mm.score_add(100);
                    current_stage = 0;
                    mm.add_round_number();
                    mm.playercontroll.upper_lower_flag_set(true);
                    stop_all();
                    launch_flag = stage_Struct[current_stage].stage_to_start;
                    active_flag = true;
                    current_stage++;
                    timer = 0;


                    mm.stage_event_reset();

                    Debug.Log("stage " + launch_flag + " started");
                    Debug.Log("current stage = " + current_stage);
                }
            }
        }
        
    }
}
