/*
 * Stores the high score, death counter, sound setting and tutorial flag in PlayerPrefs. Start
 * applies the stored sound setting to the global AudioListener volume and to the sound button
 * sprite. In the game scene it also shows the tutorial once and pauses time until the tutorial is
 * closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Save_Manager : MonoBehaviour {
    public int score;
    public Button Sound_button;
    public bool is_game;
    public bool sound = true;
    public GameObject tutorial_screen;

    public Sprite sound_on;
    public Sprite sound_off;

    // Use this for initialization
    void Start() {
        score = PlayerPrefs.GetInt("score", 0);

        // A missing key defaults to 1, so sound starts on.
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            sound = true;
            AudioListener.volume = 1;
            Sound_button.GetComponent<Image>().sprite = sound_on;
        }
        else {
            sound = false;
            AudioListener.volume = 0;
            Sound_button.GetComponent<Image>().sprite = sound_off;
        }

        if (is_game) { 
            // The flag is written as soon as the tutorial is shown, so the tutorial appears only
            // on the first game start.
            if (PlayerPrefs.GetInt("show_tut", 0) == 0)
            {
                tutorial_screen.SetActive(true);
                Time.timeScale = 0;
                PlayerPrefs.SetInt("show_tut", 1);
            }
        }
    }


    public int get_death_counter()
    {
        return PlayerPrefs.GetInt("death_counter", 0);
    }

    public void set_death_counter(int counter)
    {
        PlayerPrefs.SetInt("death_counter", counter);
    }

    public bool save_score(int score)
    {
        // Writes only a strictly higher score and returns whether it did, so an equal score
        // returns false. The parameter hides the score field, which this method leaves unchanged.
        if(score > PlayerPrefs.GetInt("score", 0))
        {
            PlayerPrefs.SetInt("score", score);
            return true;
        }

        return false;
    }

    public int load_score()
    {
        return PlayerPrefs.GetInt("score", 0);
    }


    public bool flip_sound()
    {
        sound = !sound;
        if (sound)
        {
            AudioListener.volume = 1.0f;
            Sound_button.GetComponent<Image>().sprite = sound_on;
            PlayerPrefs.SetInt("sound", 1);
            return true;
        }
        else
        {
            AudioListener.volume = 0;
            Sound_button.GetComponent<Image>().sprite = sound_off;
            PlayerPrefs.SetInt("sound", 0);
            return false;
        }
        
    }

    // Update is called once per frame
    void Update() {

    }
}
