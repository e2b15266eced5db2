/*
 * Drives a boss's repeating attack cycle: activate places both mallets on the outer lanes and arms
 * the loop, then Update alternates between a short rest and one of three six-slot patterns chosen
 * at random. Each pattern method fills timer_set with the second at which each slot fires and
 * firelines with per-slot lane x positions. Update advances timer and triggers each slot once its
 * time has passed, tracked by fired and firecount. Slots 0 and 3 fire the left mallet, 2 and 5 the
 * right mallet, 1 spawns a projectile_bad and 4 a projectile_good. activate must run before any
 * pattern method, since it allocates the arrays they write.
 */
using System;
using UnityEngine;

public class Boss_3_fire_script : MonoBehaviour
{
    public GameObject left_mallet;
    public GameObject right_mallet;
    public GameObject mallet_chain;
    public GameObject projectile_bad;
    public GameObject projectile_good;
    /// <summary>
    /// Lane x coordinates from Main_Manager; index 0 holds the left mallet and index 2 the right
    /// one, so at least three entries are required.
    /// </summary>
    private float[] lines;
    /// <summary>
    /// Per-slot lane x for the current pattern; Update reads only entries 1 and 4, the ball slots,
    /// which every pattern sets to lines[1].
    /// </summary>
    private float[] firelines;
    private bool fire;
    /// <summary>
    /// One flag per slot, so a slot fires once per pattern even though timer stays past its time on
    /// later frames.
    /// </summary>
    private bool[] fired;
    /// <summary>
    /// Count of slots fired in the current pattern; once it reaches 6, the next frame ends the
    /// pattern and starts the rest.
    /// </summary>
    private int firecount;
    /// <summary>
    /// Starts at 0, so the first pattern begins about rest_timer_set seconds after activate.
    /// </summary>
    private float rest_timer;
    /// <summary>
    /// Length in seconds of one pattern; every slot time is a fraction of it, and the last slot
    /// fires at exactly this value.
    /// </summary>
    public float trinity_timer = 6f;
    public float rest_timer_set = 0.1f;
    /// <summary>
    /// Seconds since the current pattern started; each pattern method resets it.
    /// </summary>
    private float timer;
    private float[] timer_set;
    /// <summary>
    /// Update does nothing until activate sets this.
    /// </summary>
    private bool active_flag;
    public Main_Manager mm;

    /// <summary>
    /// Reads the lanes once, shows the mallets and chain, and places the left mallet on lane 0 and
    /// the right on lane 2. fire stays false, so Update begins with the rest phase.
    /// </summary>
    public void activate()
    {
        this.firelines = new float[6];
        this.lines = this.mm.get_lines();
        this.timer_set = new float[6];
        this.fired = new bool[6];
        this.active_flag = true;
        this.mallet_chain.SetActive(true);
        this.left_mallet.SetActive(true);
        this.right_mallet.SetActive(true);
        this.left_mallet.GetComponent<boss_mallet>().spawnme(this.lines[0]);
        this.right_mallet.GetComponent<boss_mallet>().spawnme(this.lines[2]);
    }

    /// <summary>
    /// With trinity_timer 6: slot 2 (right mallet) fires at 1 s, slot 1 (bad ball) at 2 s, slot 0
    /// (left mallet) at 3 s, then slots 5, 4 and 3 at 4, 5 and 6 s.
    /// </summary>
    public void init_fire_trinity_left_to_right()
    {
        this.fire = true;
        this.firecount = 0;
        this.timer = 0f;
        this.fired[0] = false;
        this.fired[1] = false;
        this.fired[2] = false;
        this.fired[3] = false;
        this.fired[4] = false;
        this.fired[5] = false;
        this.timer_set[0] = this.trinity_timer / 2f;
        this.timer_set[1] = ((this.trinity_timer / 2f) / 3f) * 2f;
        this.timer_set[2] = (this.trinity_timer / 2f) / 3f;
        this.timer_set[3] = (this.trinity_timer / 2f) + this.timer_set[0];
        this.timer_set[4] = (this.trinity_timer / 2f) + this.timer_set[1];
        this.timer_set[5] = (this.trinity_timer / 2f) + this.timer_set[2];
        this.firelines[0] = this.lines[2];
        this.firelines[1] = this.lines[1];
        this.firelines[2] = this.lines[0];
        this.firelines[3] = this.lines[0];
        this.firelines[4] = this.lines[1];
        this.firelines[5] = this.lines[2];
    }

    /// <summary>
    /// Same timing as init_fire_trinity_left_to_right. Only the firelines for slots 0, 2, 3 and 5
    /// are mirrored, and Update never reads those, so the shots it makes match that pattern.
    /// </summary>
    public void init_fire_trinity_right_to_left()
    {
        this.fire = true;
        this.firecount = 0;
        this.timer = 0f;
        this.fired[0] = false;
        this.fired[1] = false;
        this.fired[2] = false;
        this.fired[3] = false;
        this.fired[4] = false;
        this.fired[5] = false;
        this.timer_set[0] = this.trinity_timer / 2f;
        this.timer_set[1] = ((this.trinity_timer / 2f) / 3f) * 2f;
        this.timer_set[2] = (this.trinity_timer / 2f) / 3f;
        this.timer_set[3] = (this.trinity_timer / 2f) + this.timer_set[0];
        this.timer_set[4] = (this.trinity_timer / 2f) + this.timer_set[1];
        this.timer_set[5] = (this.trinity_timer / 2f) + this.timer_set[2];
        this.firelines[0] = this.lines[0];
        this.firelines[1] = this.lines[1];
        this.firelines[2] = this.lines[2];
        this.firelines[3] = this.lines[2];
        this.firelines[4] = this.lines[1];
        this.firelines[5] = this.lines[0];
    }

    /// <summary>
    /// With trinity_timer 6: bad ball at 1.5 s, both mallets together at 3 s, good ball at 4.5 s,
    /// and both mallets again at 6 s.
    /// </summary>
    public void init_fire_trinity_fork()
    {
        this.fire = true;
        this.firecount = 0;
        this.timer = 0f;
        this.fired[0] = false;
        this.fired[1] = false;
        this.fired[2] = false;
        this.fired[3] = false;
        this.fired[4] = false;
        this.fired[5] = false;
        this.timer_set[0] = this.trinity_timer / 2f;
        this.timer_set[1] = (this.trinity_timer / 2f) / 2f;
        this.timer_set[2] = this.trinity_timer / 2f;
        this.timer_set[3] = (this.trinity_timer / 2f) + this.timer_set[0];
        this.timer_set[4] = (this.trinity_timer / 2f) + this.timer_set[1];
        this.timer_set[5] = (this.trinity_timer / 2f) + this.timer_set[2];
        this.firelines[0] = this.lines[2];
        this.firelines[1] = this.lines[1];
        this.firelines[2] = this.lines[0];
        this.firelines[3] = this.lines[0];
        this.firelines[4] = this.lines[1];
        this.firelines[5] = this.lines[2];
    }

    private void Start()
    {
    }

    private void Awake()
    {
    }

    private void Update()
    {
        if (this.active_flag)
        {
            if (this.fire)
            {
                // Slots are checked independently, so one long frame can fire several at once; the
                // fired flags still let each slot fire only once per pattern.
                if (this.firecount < 6)
                {
                    this.timer += Time.deltaTime;
                    if ((this.timer >= this.timer_set[0]) && !this.fired[0])
                    {
                        this.fired[0] = true;
                        this.left_mallet.GetComponent<boss_mallet>().shoot_up_down();
                        this.firecount++;
                    }
                    if ((this.timer >= this.timer_set[1]) && !this.fired[1])
                    {
                        this.fired[1] = true;
                        // Each ball is a new clone of the prefab, activated before spawnme.
                        // Direction 1 sends it straight up, and it hides itself once it leaves the
                        // vertical bounds.
                        GameObject ball = Instantiate(this.projectile_bad);
                        ball.SetActive(true);
                        ball.GetComponent<boss_balls_bad_script>().spawnme(this.firelines[1], 1);
                        this.firecount++;
                    }
                    if ((this.timer >= this.timer_set[2]) && !this.fired[2])
                    {
                        this.fired[2] = true;
                        this.right_mallet.GetComponent<boss_mallet>().shoot_up_down();
                        this.firecount++;
                    }
                    if ((this.timer >= this.timer_set[3]) && !this.fired[3])
                    {
                        this.fired[3] = true;
                        this.left_mallet.GetComponent<boss_mallet>().shoot_up_down();
                        this.firecount++;
                    }
                    if ((this.timer >= this.timer_set[4]) && !this.fired[4])
                    {
                        this.fired[4] = true;
                        GameObject ball = Instantiate(this.projectile_good);
                        ball.SetActive(true);
                        ball.GetComponent<boss_balls_good_script>().spawnme(this.firelines[4], 1);
                        this.firecount++;
                    }
                    if ((this.timer >= this.timer_set[5]) && !this.fired[5])
                    {
                        this.fired[5] = true;
                        this.right_mallet.GetComponent<boss_mallet>().shoot_up_down();
                        this.firecount++;
                    }
                }
                else
                {
                    // All six slots have fired: leave the pattern so the next frame starts the
                    // rest.
                    this.fire = false;
                    this.firecount = 0;
                }
            }
            else if (this.rest_timer < this.rest_timer_set)
            {
                // With rest_timer_set 0.1, the next pattern starts about 0.1 s after the previous
                // one ends.
                this.rest_timer += Time.deltaTime;
            }
            else
            {
                this.rest_timer = 0f;
                // The int overload excludes the upper bound, so random_attack is 0, 1 or 2.
                int random_attack = UnityEngine.Random.Range(0, 3);
                // The chosen method sets fire, so its slots start counting on the next frame.
                if (random_attack == 0)
                {
                    this.init_fire_trinity_fork();
                }
                else if (random_attack == 1)
                {
                    this.init_fire_trinity_left_to_right();
                }
                else if (random_attack == 2)
                {
                    this.init_fire_trinity_right_to_left();
                }
            }
        }
    }
}
