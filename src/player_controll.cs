/*
 * Keeps the player on one of three lanes and one of two rows. Holding A or D, or touching a screen
 * half, jumps to an outer lane, and letting go returns to the middle. The row heights come from
 * fix_size, and the choice between them comes from upper_lower_flag_set, which platforms and the
 * stage manager call. Trigger contacts are sorted by layer: layer 9 breaks a line and scores,
 * while layers 8, 14 and 11 run a death sequence that saves and reports the score, counts deaths
 * toward a video ad and freezes time.
 */
using UnityEngine;

public class player_controll : MonoBehaviour
{
    public Rigidbody2D rb;
    public GameObject leftWall;
    public GameObject rightWall;
    public Main_Manager main_manager;
    public Animator animator;
    public GameObject line_hit_effect;
    float[] cell;
    float y_upper;
    float y_lower;
    int current_cell;
    public bool alive = true;
    bool sound_flag = true;
    
    bool upper_lower_flag = true;
    bool key_held;
    
    void Start()
    {
        

        rb = GetComponent<Rigidbody2D>();
        // cell must exist before any updatePosition, including the one fix_size makes, so fix_size
        // needs to run after this Start; until fix_size is called, y_upper and y_lower are 0.
        getPositions();
        current_cell = 1;
        rb.position = new Vector2(cell[current_cell], rb.position.y);
        updatePosition();
    }
    
    /// <summary>
    /// A negative cell_size still gives positive sizes by flipping the sign, but the row heights
    /// below use the signed value. The hit effect is active only while its size is set, so the
    /// copies made on a line break start inactive until switched on.
    /// </summary>
    public void fix_size(float cell_size)
    {
        
        if (cell_size < 0)
        {
            GetComponent<SpriteRenderer>().size = new Vector2(-cell_size, -cell_size);
            GetComponent<BoxCollider2D>().size = new Vector2(-cell_size,-cell_size);
            line_hit_effect.SetActive(true);
            line_hit_effect.GetComponent<SpriteRenderer>().size = new Vector2(-cell_size, -cell_size);
            line_hit_effect.SetActive(false);
        }
        else
        {
            GetComponent<SpriteRenderer>().size = new Vector2(cell_size, cell_size);
            GetComponent<BoxCollider2D>().size = new Vector2(cell_size, cell_size);
            line_hit_effect.SetActive(true);
            line_hit_effect.GetComponent<SpriteRenderer>().size = new Vector2(cell_size, cell_size);
            line_hit_effect.SetActive(false);

        }
        // Rows sit one and two cell sizes above the negated bottom edge: with the bottom at y -5
        // and cell_size 1, y_upper is 6 and y_lower is 7.
        y_upper = -Camera.main.ScreenToWorldPoint(new Vector3(0, 0)).y + cell_size;
        y_lower = -Camera.main.ScreenToWorldPoint(new Vector3(0, 0)).y + cell_size*2;
        updatePosition();


    }

    /// <summary>
    /// Splits the screen width into three equal lanes and stores their centres; for a view from x
    /// -3 to 3, the lane width of 2 gives centres -2, 0 and 2. The walls are moved to the bottom
    /// corners on the way.
    /// </summary>
    void getPositions() // получение позиций для игрока
    {
        cell = new float[3];

        Vector3 downLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0));
        Vector3 downRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0));

        leftWall.transform.position = new Vector2(downLeft.x, downLeft.y);
        rightWall.transform.position = new Vector2(downRight.x, downRight.y);

        float walldelta = downRight.x - downLeft.x;
        float lane_width = walldelta / 3;
        float half_lane_width = lane_width / 2;


        cell[0] = downLeft.x + lane_width - half_lane_width;
        cell[1] = downLeft.x + lane_width * 2 - half_lane_width;
        cell[2] = downLeft.x + lane_width * 3 - half_lane_width;


    }
    public void upper_lower_flag_set(bool flag)
    {
        upper_lower_flag = flag;
        updatePosition();
    }
    public bool upper_lower_flag_get()
    {
        return upper_lower_flag;
    }
    /// <summary>
    /// Does nothing after death, so the player stays where it was hit; otherwise x comes from the
    /// current lane and y from the row picked by upper_lower_flag, where true means y_upper.
    /// </summary>
    void updatePosition()
    {
        if (alive)
        {
            if (upper_lower_flag)
            {

                transform.position = new Vector2(cell[current_cell], y_upper);
                

            }
            else
            {
                transform.position = new Vector2(cell[current_cell], y_lower);

            }
        }
    }

    /// <summary>
    /// Plays the move sound at most once until a caller sets sound_flag back to true; the flag is
    /// cleared even when dead, so nothing is held for later.
    /// </summary>
    void play_sound_once()
    {
        if (sound_flag)
        {
            if (alive)
            {
                main_manager.sm.play_player_move();

            }
            sound_flag = false;
        }
        
    }


    /// <summary>
    /// Each of these clears one animator bool; is_attack_playing is set true in the line-break
    /// branch of OnTriggerEnter2D.
    /// </summary>
    public void attack_ended()
    {
        animator.SetBool("is_attack_playing", false);
    }
    public void left_move_ended()
    {
        animator.SetBool("move_left", false);
    }
    public void right_move_ended()
    {
        animator.SetBool("move_right", false);
    }

    void FixedUpdate()
    {
        // ОБРАБОТКА НАЖАТИЙ
        if (Input.GetKey(KeyCode.A))
        {
            // A wins over D when both are held. The trigger fires only while sound_flag is still
            // true, which is the first frame of a press, because play_sound_once clears it;
            // switching straight from A to D without letting go plays neither trigger nor sound.
            key_held = true;
            current_cell = 0;
            updatePosition();
            if(sound_flag)
            {
                animator.SetTrigger("move_left");

            }
            play_sound_once();
            
        }
        else if (Input.GetKey(KeyCode.D))
        {
            key_held = true;
            current_cell = 2;
            updatePosition();
            if(sound_flag)
            {
                animator.SetTrigger("move_right");

            }
            play_sound_once();
            
        }
        else if (key_held)
        {
            // Runs on the first frame with neither key down and returns the player to the middle
            // lane. sound_flag is set so that the return plays the move sound, then set again so
            // that the next press gets its trigger and sound.
            key_held = false;
            current_cell = 1;
            updatePosition();
            sound_flag = true;
            play_sound_once();
            sound_flag = true;
        }
        foreach (var touch in Input.touches)
        {
            // Touches move the player without setting key_held or animator triggers. Screen.width
            // - x < Screen.width / 2 holds past the middle: on a 1080-wide screen, x 800 gives 280
            // < 540, the right lane, and x 300 gives 780, the left lane. With several touches, the
            // last one processed sets the lane.
            if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
            {
                if (Screen.width - touch.position.x < Screen.width / 2)
                {
                    current_cell = 2;
                    play_sound_once();
                    updatePosition();
                }
                else
                {
                    current_cell = 0;
                    play_sound_once();
                    updatePosition();
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // A lifted touch returns to the middle lane, with the same double sound_flag reset
                // that releasing a key uses.
                current_cell = 1;
                sound_flag = true;
                play_sound_once();
                sound_flag = true;
                updatePosition();
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.layer == 8) // наехал на препятствие
        {

            // The same death sequence appears for layers 14 and 11 and in OnTriggerStay2D. It
            // shows game over, stops movement through alive, shows the high-score text when
            // save_score returns true and reports the score to the leaderboard. Time.timeScale 0
            // then halts physics and every deltaTime-based timer in the other managers.
            main_manager.game_over_screen();
            alive = false;
            if (main_manager.savemanager.save_score(main_manager.score))
            {
                main_manager.high_score_text.SetActive(true);

            }
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(main_manager.score,
                        "YOUR_LEADERBOARD_ID", (bool success) =>
                        {
                            Debug.Log("GPG Post leaderboards result = " + success);
                        });
            main_manager.Score_gameover_text.text = main_manager.score.ToString();
            collision.gameObject.SendMessage("player_kill_debug");
            main_manager.sm.play_player_dead();
            
            main_manager.savemanager.set_death_counter(main_manager.savemanager.get_death_counter() + 1);
            Debug.Log("Death counter = " + main_manager.savemanager.get_death_counter());
            // The counter goes up on each death; at 5, the first value above 4, it sets
            // show_video_ad and restarts from 0.
            if (main_manager.savemanager.get_death_counter() > 4)
            {
                main_manager.show_video_ad = true;
                main_manager.savemanager.set_death_counter(0);
                Debug.Log("SHOW SOME ADS DAMMIT!!!");

            }
            Time.timeScale = 0;
        }
        else if (collision.gameObject.layer == 9) // взлом линий
        {
            animator.SetBool("is_attack_playing", true);
            // attack_state flips on every break, so the effect alternates a quarter cell to either
            // side: with cell size 2 the x offset is -0.5, then +0.5. The effect's y is y_upper -
            // 0.5 whichever row the player is on.
            animator.SetBool("attack_state", !animator.GetBool("attack_state"));

            float cell_size = 0;
            if (animator.GetBool("attack_state"))
            {
                cell_size = -main_manager.get_cell_size() / 4;
            }
            else
            {
                cell_size = main_manager.get_cell_size() / 4;
            }
            main_manager.score_add(1);
            main_manager.sm.play_line_break();
            collision.gameObject.SendMessage("kill_line");
            GameObject effect = GameObject.Instantiate(line_hit_effect);
            effect.SetActive(true);
            effect.transform.position = new Vector2(transform.position.x + cell_size, y_upper - main_manager.get_cell_size()/4);





        }
        else if (collision.gameObject.layer == 14) // повезло врезаться в самую линию
        {
            main_manager.game_over_screen();
            alive = false;
            if (main_manager.savemanager.save_score(main_manager.score))
            {
                main_manager.high_score_text.SetActive(true);


            }
            Debug.Log("TEST COLLISION");

            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(main_manager.score,
                        "YOUR_LEADERBOARD_ID", (bool success) =>
                        {
                            Debug.Log("GPG Post leaderboards result = " + success);
                        });
            main_manager.Score_gameover_text.text = main_manager.score.ToString();
            main_manager.sm.play_player_dead();
            main_manager.savemanager.set_death_counter(main_manager.savemanager.get_death_counter() + 1);
            Debug.Log("Death counter = " + main_manager.savemanager.get_death_counter());
            if (main_manager.savemanager.get_death_counter() > 4)
            {
                main_manager.show_video_ad = true;
                main_manager.savemanager.set_death_counter(0);
                Debug.Log("SHOW SOME ADS DAMMIT!!!");

            }
            Time.timeScale = 0;
        }
        else if (collision.gameObject.layer == 11) // выстрел платформы
        {
            main_manager.game_over_screen();
            alive = false;
            if (main_manager.savemanager.save_score(main_manager.score))
            {
                main_manager.high_score_text.SetActive(true);

            }
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(main_manager.score,
                        "YOUR_LEADERBOARD_ID", (bool success) =>
                        {
                            Debug.Log("GPG Post leaderboards result = " + success);
                        });
            main_manager.sm.play_player_dead();

            main_manager.Score_gameover_text.text = main_manager.score.ToString();
            Debug.Log("kiled by projectile");
            main_manager.savemanager.set_death_counter(main_manager.savemanager.get_death_counter() + 1);
            Debug.Log("Death counter = " + main_manager.savemanager.get_death_counter());
            if (main_manager.savemanager.get_death_counter() > 4)
            {
                main_manager.show_video_ad = true;
                main_manager.savemanager.set_death_counter(0);
                Debug.Log("SHOW SOME ADS DAMMIT!!!");

            }
            Time.timeScale = 0;
        }

        


    }

    /// <summary>
    /// Runs the same death sequence as the layer-11 branch of OnTriggerEnter2D for as long as a
    /// layer-11 overlap is reported.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 11)
        {
            main_manager.game_over_screen();
            alive = false;
            if (main_manager.savemanager.save_score(main_manager.score))
            {
                main_manager.high_score_text.SetActive(true);


            }
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(main_manager.score,
                        "YOUR_LEADERBOARD_ID", (bool success) =>
                        {
                            Debug.Log("GPG Post leaderboards result = " + success);
                        });
            main_manager.sm.play_player_dead();

            main_manager.Score_gameover_text.text = main_manager.score.ToString();
            Debug.Log("kiled by projectile");
            main_manager.savemanager.set_death_counter(main_manager.savemanager.get_death_counter() + 1);

            Debug.Log("Death counter = " + main_manager.savemanager.get_death_counter());
            if(main_manager.savemanager.get_death_counter() > 4)
            {
                main_manager.show_video_ad = true;

                main_manager.savemanager.set_death_counter(0);
                Debug.Log("SHOW SOME ADS DAMMIT!!!");

            }
            Time.timeScale = 0;
        }
        
        
    }
}
