/*
 * Runs the boss's attack cycle. After activate has cached the lane positions, Update alternates
 * between a short rest and a six-shot volley. Each volley is set up by one of three init methods,
 * picked at random, which fill parallel arrays of fire times, lanes and fired flags. Update then
 * spawns each shot once the scaled timer passes its time. Slots 0 to 4 spawn bad platforms and
 * slot 5 spawns the good one.
 */
using UnityEngine;

public class boss_fire_Manager : MonoBehaviour {
    public Main_Manager mm;

    public GameObject bad_platform;
    public GameObject good_platform;

    /// <summary>
    /// Lane x positions from the main manager; only indices 0 to 2 are read, so it needs at least
    /// three entries.
    /// </summary>
    private float[] lines;
    /// <summary>
    /// For each volley, slot i fires on lane firelines[i] once timer reaches timer_set[i].
    /// </summary>
    private float[] firelines;
    private bool fire = false;
    private bool[] fired;
    private int firecount = 0;
    /// <summary>
    /// The rest between volleys counts plain deltaTime, while the volley timer is scaled by the
    /// speed multiplier.
    /// </summary>
    private float rest_timer = 0.0f;
    private float timer = 0.0f;
    /// <summary>
    /// Length of a volley in scaled seconds; every pattern times its first three slots within the
    /// first half.
    /// </summary>
    public float trinity_timer = 6.0f;
    public float rest_timer_set = 0.1f;
    private float[] timer_set;
    private bool active_flag = false;

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// Must run before any init method, because it allocates the six-slot arrays and copies the
    /// lanes.
    /// </summary>
    public void activate()
    {
        firelines = new float[6];
        lines = mm.get_lines();
        timer_set = new float[6];
        fired = new bool[6];
        active_flag = true;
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

        // With trinity_timer 6 the times are 3, 2, 1, 6, 5, 4, so slots fire as 2, 1, 0 and then
        // 5, 4, 3, one second apart, on lanes 0, 1, 2, then 2 (good), 1, 0.
        timer_set[0] = trinity_timer/2;
        timer_set[1] = (trinity_timer/2)/3*2;
        timer_set[2] = (trinity_timer/2)/3;
        timer_set[3] = (trinity_timer/2)+timer_set[0];
        timer_set[4] = (trinity_timer/2)+timer_set[1];
        timer_set[5] = (trinity_timer/2)+timer_set[2];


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

        // Same times as above with the lanes mirrored: with trinity_timer 6 the shots hit lanes 2,
        // 1, 0, then 0 (good), 1, 2.
        timer_set[0] = trinity_timer / 2;
        timer_set[1] = (trinity_timer / 2) / 3 * 2;
        timer_set[2] = (trinity_timer / 2) / 3;
        timer_set[3] = (trinity_timer / 2) + timer_set[0];
        timer_set[4] = (trinity_timer / 2) + timer_set[1];
        timer_set[5] = (trinity_timer / 2) + timer_set[2];


        firelines[0] = lines[0];
        firelines[1] = lines[1];
        firelines[2] = lines[2];

        firelines[3] = lines[2];
        firelines[4] = lines[1];
        firelines[5] = lines[0];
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

        // With trinity_timer 6 the times are 3, 1.5, 3, 6, 4.5, 6: lane 1 at 1.5, lanes 2 and 0
        // together at 3, lane 1 at 4.5, then lane 0 (bad) and lane 2 (good) together at 6.
        timer_set[0] = trinity_timer / 2;
        timer_set[1] = (trinity_timer / 2) / 2;
        timer_set[2] = (trinity_timer / 2);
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

    void Awake() {

    }

    // Update is called once per frame
    void Update() {
        if (active_flag)
        {
            if (fire)
            {


                if (firecount < 6)
                {
                    timer += Time.deltaTime * mm.get_speed_multiplier();
                    // Each slot is checked on its own, so a long frame can release several shots
                    // at once; the fired flags keep each slot to one spawn.
                    if (timer >= timer_set[0] && fired[0] == false)
                    {
                        fired[0] = true;
                        GameObject platform = GameObject.Instantiate(bad_platform);
                        mm.sm.play_boss_shoot();
                        platform.SetActive(true);
                        platform.GetComponent<boss_platform_bad_script>().spawnme(firelines[0]);
                        firecount += 1;
                    }
                    if (timer >= timer_set[1] && fired[1] == false)
                    {
                        mm.sm.play_boss_shoot();
                        fired[1] = true;
                        GameObject platform = GameObject.Instantiate(bad_platform);
                        platform.SetActive(true);
                        platform.GetComponent<boss_platform_bad_script>().spawnme(firelines[1]);
                        firecount += 1;
                    }
                    if (timer >= timer_set[2] && fired[2] == false)
                    {
                        mm.sm.play_boss_shoot();
                        fired[2] = true;
                        GameObject platform = GameObject.Instantiate(bad_platform);
                        platform.SetActive(true);
                        platform.GetComponent<boss_platform_bad_script>().spawnme(firelines[2]);
                        firecount += 1;
                    }
                    if (timer >= timer_set[3] && fired[3] == false)
                    {
                        mm.sm.play_boss_shoot();
                        fired[3] = true;
                        GameObject platform = GameObject.Instantiate(bad_platform);
                        platform.SetActive(true);
                        platform.GetComponent<boss_platform_bad_script>().spawnme(firelines[3]);
                        firecount += 1;
                    }
                    if (timer >= timer_set[4] && fired[4] == false)
                    {
                        mm.sm.play_boss_shoot();
                        fired[4] = true;
                        GameObject platform = GameObject.Instantiate(bad_platform);
                        platform.SetActive(true);
                        platform.GetComponent<boss_platform_bad_script>().spawnme(firelines[4]);
                        firecount += 1;
                    }
                    if (timer >= timer_set[5] && fired[5] == false)
                    {
                        mm.sm.play_boss_shoot();
                        fired[5] = true;
                        GameObject platform = GameObject.Instantiate(good_platform);
                        platform.SetActive(true);
                        platform.GetComponent<boss_platform_good_script>().spawnme(firelines[5]);
                        firecount += 1;
                    }
                }
                else
                {
                    // Reached on the frame after the sixth shot; switches to the rest phase.
                    fire = false;
                    firecount = 0;
                }
            }
            else
            {
                // This branch also runs right after activate, because fire starts false, so the
                // first volley waits one rest period.
                if (rest_timer < rest_timer_set)
                {
                    rest_timer += Time.deltaTime;
                }
                else
                {
                    rest_timer = 0;
                    // The integer Range excludes its upper bound, so 0, 1 and 2 are equally
                    // likely, one for each pattern.
                    int random_attack = Random.Range(0, 3);
                    if (random_attack == 0) { init_fire_trinity_fork(); }
                    if (random_attack == 1) { init_fire_trinity_left_to_right(); }
                    if (random_attack == 2) { init_fire_trinity_right_to_left(); }
                }
            }
        }
    }
}
