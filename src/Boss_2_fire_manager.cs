/*
 * Fires boss volleys of six balls onto the lanes from mm.get_lines(). activate must run first,
 * because it allocates the six-slot arrays that the init_fire_* methods and Update use. Each
 * init_fire_* method fills in the lane, direction and fire time of every slot. Update then
 * advances a timer scaled by mm.get_speed_multiplier() and spawns each slot once its time is
 * reached: slots 0 to 4 spawn bad balls and slot 5 spawns a good one. After all six have fired, it
 * waits rest_timer_set seconds of unscaled time and picks one of the three patterns at random.
 */
using UnityEngine;

public class Boss_2_fire_manager : MonoBehaviour
{
    public GameObject bad_platform;
    public GameObject good_platform;
    /// <summary>
    /// Lane positions copied from mm.get_lines(). The patterns index 0 to 2, so at least three
    /// lanes are needed.
    /// </summary>
    private float[] lines;

    private float[] firelines;
    /// <summary>
    /// Passed unchanged to spawnme together with the lane of the same slot.
    /// </summary>
    private int[] direction;
    /// <summary>
    /// Length of one volley in scaled time. Slots 3 to 5 fire in its second half.
    /// </summary>
    public float trinity_timer = 6.0f;
    private bool fire;
    /// <summary>
    /// Makes sure each slot spawns only once per volley, even though the timer keeps passing its
    /// time on later frames.
    /// </summary>
    private bool[] fired;
    private int firecount;
    /// <summary>
    /// Pause between volleys, counted in unscaled Time.deltaTime.
    /// </summary>
    public float rest_timer_set = 0.1f;
    private float rest_timer;
    private float timer;
    private float[] timer_set;
    private bool active_flag;

    public Main_Manager mm;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// fire starts false, so the first active frame goes to the rest branch and then picks a
    /// pattern.
    /// </summary>
    public void activate()
    {
        firelines = new float[6];
        direction = new int[6];
        lines = mm.get_lines();
        timer_set = new float[6];
        fired = new bool[6];
        active_flag = true;
    }


    /// <summary>
    /// With trinity_timer 6, the fire times are 3, 2, 1, 6, 5, 4. The first half therefore hits
    /// lanes 0, 1 and 2 at t=1, 2 and 3. Then the good ball goes on lane 1 at t=4, and lane 1 at
    /// t=5 and lane 0 at t=6.
    /// </summary>
    public void init_fire_trinity_left_to_right()
    {
        fire = true;
        firecount = 0;
        timer = 0.0f;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        fired[3] = false;
        fired[4] = false;
        fired[5] = false;
        direction[0] = 2;
        direction[1] = 1;
        direction[2] = 0;
        direction[3] = 0;
        direction[4] = 1;
        direction[5] = 1;

        // The first three slots are spread at thirds of half the volley, and slots 3 to 5 repeat
        // that spread shifted by half the volley.
        timer_set[0] = (trinity_timer / 2.0f);
        timer_set[1] = ((trinity_timer / 2.0f) / 3.0f) * 2.0f;
        timer_set[2] = ((trinity_timer / 2.0f) / 3.0f);
        timer_set[3] = (trinity_timer / 2.0f) + timer_set[0];
        timer_set[4] = (trinity_timer / 2.0f) + timer_set[1];
        timer_set[5] = (trinity_timer / 2.0f) + timer_set[2];

        firelines[0] = lines[2];
        firelines[1] = lines[1];
        firelines[2] = lines[0];
        firelines[3] = lines[0];
        firelines[4] = lines[1];
        firelines[5] = lines[1];
    }

    /// <summary>
    /// The same timing as left_to_right with the lanes mirrored: with trinity_timer 6, lanes 2, 1
    /// and 0 are hit at t=1, 2 and 3, and lane 2 at t=6.
    /// </summary>
    public void init_fire_trinity_right_to_left()
    {
        fire = true;
        firecount = 0;
        timer = 0.0f;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        fired[3] = false;
        fired[4] = false;
        fired[5] = false;
        direction[0] = 0;
        direction[1] = 1;
        direction[2] = 2;
        direction[3] = 2;
        direction[4] = 1;
        direction[5] = 1;

        timer_set[0] = (trinity_timer / 2.0f);
        timer_set[1] = ((trinity_timer / 2.0f) / 3.0f) * 2.0f;
        timer_set[2] = ((trinity_timer / 2.0f) / 3.0f);
        timer_set[3] = (trinity_timer / 2.0f) + timer_set[0];
        timer_set[4] = (trinity_timer / 2.0f) + timer_set[1];
        timer_set[5] = (trinity_timer / 2.0f) + timer_set[2];

        firelines[0] = lines[0];
        firelines[1] = lines[1];
        firelines[2] = lines[2];
        firelines[3] = lines[2];
        firelines[4] = lines[1];
        firelines[5] = lines[1];
    }

    /// <summary>
    /// With trinity_timer 6, the times are 3, 1.5, 3, 6, 4.5, 6: lane 1 at t=1.5, then lanes 2 and
    /// 1 together at t=3, lane 1 at t=4.5, and lanes 0 and 1 (good) together at t=6.
    /// </summary>
    public void init_fire_trinity_fork()
    {
        fire = true;
        firecount = 0;
        timer = 0.0f;
        fired[0] = false;
        fired[1] = false;
        fired[2] = false;
        fired[3] = false;
        fired[4] = false;
        fired[5] = false;
        direction[0] = 2;
        direction[1] = 1;
        direction[2] = 1;
        direction[3] = 0;
        direction[4] = 1;
        direction[5] = 1;

        timer_set[0] = (trinity_timer / 2.0f);
        timer_set[1] = ((trinity_timer / 2.0f) / 2.0f);
        timer_set[2] = ((trinity_timer / 2.0f));
        timer_set[3] = (trinity_timer / 2.0f) + timer_set[0];
        timer_set[4] = (trinity_timer / 2.0f) + timer_set[1];
        timer_set[5] = (trinity_timer / 2.0f) + timer_set[2];

        firelines[0] = lines[2];
        firelines[1] = lines[1];
        firelines[2] = lines[1];
        firelines[3] = lines[0];
        firelines[4] = lines[1];
        firelines[5] = lines[1];
    }

    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (active_flag)
        {
            if (fire)
            {
                // After the sixth spawn, firecount is 6 and the next frame ends the volley.
                if (firecount < 6)
                {
                    // Scaling by the speed multiplier shortens or stretches the whole volley but
                    // not the rest that follows it.
                    timer += Time.deltaTime * mm.get_speed_multiplier();

                    // These are separate ifs, so several slots can fire in the same frame (for
                    // example the fork pattern's paired slots), in slot order 0 to 5.
                    if (timer >= timer_set[0] && fired[0] != true)
                    {
                        fired[0] = true;
                        GameObject ball = Instantiate(bad_platform);
                        mm.sm.play_boss_shoot();
                        ball.SetActive(true);
                        ball.GetComponent<boss_balls_bad_script>().spawnme(firelines[0], direction[0]);
                        firecount++;
                    }
                    if (timer >= timer_set[1] && fired[1] != true)
                    {
                        mm.sm.play_boss_shoot();
                        fired[1] = true;
                        GameObject ball = Instantiate(bad_platform);
                        ball.SetActive(true);
                        ball.GetComponent<boss_balls_bad_script>().spawnme(firelines[1], direction[1]);
                        firecount++;
                    }
                    if (timer >= timer_set[2] && fired[2] != true)
                    {
                        mm.sm.play_boss_shoot();
                        fired[2] = true;
                        GameObject ball = Instantiate(bad_platform);
                        ball.SetActive(true);
                        ball.GetComponent<boss_balls_bad_script>().spawnme(firelines[2], direction[2]);
                        firecount++;
                    }
                    if (timer >= timer_set[3] && fired[3] != true)
                    {
                        mm.sm.play_boss_shoot();
                        fired[3] = true;
                        GameObject ball = Instantiate(bad_platform);
                        ball.SetActive(true);
                        ball.GetComponent<boss_balls_bad_script>().spawnme(firelines[3], direction[3]);
                        firecount++;
                    }
                    if (timer >= timer_set[4] && fired[4] != true)
                    {
                        mm.sm.play_boss_shoot();
                        fired[4] = true;
                        GameObject ball = Instantiate(bad_platform);
                        ball.SetActive(true);
                        ball.GetComponent<boss_balls_bad_script>().spawnme(firelines[4], direction[4]);
                        firecount++;
                    }
                    if (timer >= timer_set[5] && fired[5] != true)
                    {
                        mm.sm.play_boss_shoot();
                        fired[5] = true;
                        // Only the last slot uses the good prefab and its own script type.
                        GameObject ball = Instantiate(good_platform);
                        ball.SetActive(true);
                        ball.GetComponent<boss_balls_good_script>().spawnme(firelines[5], direction[5]);
                        firecount++;
                    }
                }
                else
                {
                    // Ends the volley. firecount is also reset by the next init_fire_* call.
                    fire = false;
                    firecount = 0;
                }
            }
            else
            {
                if (rest_timer < rest_timer_set)
                {
                    rest_timer += Time.deltaTime;
                }
                else
                {
                    rest_timer = 0.0f;
                    // The integer range gives 0, 1 or 2, so each of the three patterns is chosen
                    // with equal chance.
                    int i = Random.Range(0, 3);
                    if (i == 0)
                    {
                        init_fire_trinity_fork();
                    }
                    else if (i == 1)
                    {
                        init_fire_trinity_left_to_right();
                    }
                    else if (i == 2)
                    {
                        init_fire_trinity_right_to_left();
                    }
                }
            }
        }
    }
}
