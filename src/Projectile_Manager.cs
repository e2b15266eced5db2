/*
 * While projectile_flag is set, this counts frame time up to projectile_timer_max and then, on the
 * next frame, spawns an active copy of the projectile prefab at startypos. The shot goes on one of
 * the three lanes read from mm, steering away from the lane mm reports as the last door, and each
 * shot shortens the interval toward projectile_timer_min.
 */
using UnityEngine;

public class Projectile_Manager : MonoBehaviour
{
    public GameObject projectile;
    public Main_Manager mm;
    bool projectile_flag = false;
    bool projectile_fired;
    float[] lines;

    int lastdoornum;
    float startypos = 10;


    public float projectile_timer_max = 10;
    public float projectile_timer_to_decreace = 1;
    public float projectile_timer_min = 8;
    public float projectile_timer_delta = 5;
    float projectile_timer = 0;
    // Start is called before the first frame update
    void Start()
    {
        lines = mm.get_lines();
        // Spawn height is the negated world y of the screen's top edge minus the world height of
        // one eighth of the screen; with a camera spanning y -5 to 5 that is -5 - 1.25 = -6.25,
        // just below the bottom edge.
        startypos =  -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height)).y - (Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height/8)).y - Camera.main.ScreenToWorldPoint(new Vector3(0, 0)).y);
        

    }

    // Update is called once per frame
    void Update()
    {

        if (projectile_flag)
        {
            if (projectile_fired)
            {
                GameObject projectile_shell = GameObject.Instantiate(projectile);
                projectile_shell.SetActive(true);
                projectile_fired = false;
                projectile_timer = 0;
                // Random.Range with ints excludes 3, so the roll is 0, 1 or 2; a roll equal to the
                // last door moves to lane 1, or to lane 0 when that door is 1.
                int line_num = Random.Range(0, 3);
                if(line_num == mm.get_last_door_num())
                {
                    if (mm.get_last_door_num() == 2)
                    {
                        line_num = 1;
                    }
                    else if(mm.get_last_door_num() == 0)
                    {
                        line_num = 1;
                    }
                    else
                    {
                        line_num = 0;
                    }
                }
                Debug.Log("last_door = " + mm.get_last_door_num() + "   current door = " + line_num);
                projectile_shell.GetComponent<projectile_script>().spawnme(mm.get_lines()[line_num], startypos);
                if(projectile_timer_max > projectile_timer_min)
                {
                    
                    
                    // With the defaults 10, 1 and 8, the interval goes 10, 9, 8 and then stays
                    // there.
                    projectile_timer_max -= projectile_timer_to_decreace;
                }
            }
            else
            {
                projectile_timer += Time.deltaTime;
                if(projectile_timer >= projectile_timer_max)
                {
                    projectile_fired = true;
                }
            }
        }
    }
}
