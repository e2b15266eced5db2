/*
 * While active, spawns one of three star prefabs at random intervals between timer_start and
 * timer_end seconds. Each star gets a random x between the borders set by activate and the y from
 * mm.get_boss_y_pos(). deactivate only stops the spawning.
 */
using UnityEngine;

public class Background_Manager : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    public Main_Manager mm;
    public float timer_start;
    public float timer_end;
    private bool active;
    private float x_r_border;
    private float x_l_border;
    /// <summary>
    /// Length of the current wait. A new value is drawn after each spawn.
    /// </summary>
    private float rnd_timer;
    private float timer;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Sets the spawn borders and draws the first interval but does not reset timer, so a
    /// reactivation continues from wherever timer was left.
    /// </summary>
    public void activate(float left_x, float right_x)
    {
        active = true;

        x_r_border = right_x;
        x_l_border = left_x;
        rnd_timer = Random.Range(timer_start, timer_end);
    }

    public void deactivate()
    {
        active = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            if (timer < rnd_timer)
            {
                timer += Time.deltaTime;
            }
            else
            {
                // Zeroing the timer and drawing a new interval here makes each spawn start a fresh
                // wait.
                timer = 0.0f;
                rnd_timer = Random.Range(timer_start, timer_end);
                // The integer Random.Range excludes its upper bound, so i is 0, 1 or 2, each
                // picking one prefab with equal chance.
                int i = Random.Range(0, 3);
                if (i == 0)
                {
                    GameObject star = Instantiate(star1);
                    star.SetActive(true);
                    star.transform.position = new Vector2(Random.Range(x_l_border, x_r_border), mm.get_boss_y_pos());
                }
                else if (i == 1)
                {
                    GameObject star = Instantiate(star2);
                    star.SetActive(true);
                    star.transform.position = new Vector2(Random.Range(x_l_border, x_r_border), mm.get_boss_y_pos());
                }
                else if (i == 2)
                {
                    GameObject star = Instantiate(star3);
                    star.SetActive(true);
                    star.transform.position = new Vector2(Random.Range(x_l_border, x_r_border), mm.get_boss_y_pos());
                }
            }
        }
    }
}
