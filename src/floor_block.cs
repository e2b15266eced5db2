using UnityEngine;

public class floor_block : MonoBehaviour {

    public GameObject line;
    public Main_Manager mm;
	// Use this for initialization
	void Start () {
		
	}

    public void kill_line()
    {
        line.SetActive(false);
    }

    public void player_kill_debug()
    {
    }
    // Update is called once per frame
    void Update () {
		
	}
}
