using UnityEngine;
using UnityEngine.UI;

public class Main_Menu_Manager : MonoBehaviour {
    public Save_Manager save_manager;
    public Text high_score_text;

	// Use this for initialization
	void Awake () {
		
	}
	
	void Start () {
        high_score_text.text = save_manager.load_score().ToString();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) { Application.Quit(); }
	}
}
