using UnityEngine;

public class line_marker_script : MonoBehaviour {
    public lines_constructor lc;
	// Use this for initialization
	void Start () {
		
	}

    public void swap()
    {
        lc.swap_door();
    }

	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}
