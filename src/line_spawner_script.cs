/*
 * Sensor that asks Main_Manager for a new floor line each time a line's marker reaches it.
 */
using UnityEngine;

public class line_spawner_script : MonoBehaviour {
    public Main_Manager mm;
    public bool active = true;
	// Use this for initialization
	void Start () {
        // Placed at screen centre x, at the negated world y of the point a third of the way up the
        // screen.
        GetComponent<Rigidbody2D>().transform.position = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0)).x, -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height / 3, 0)).y);
         
    }

    // Update is called once per frame
    void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (active == true && collision.gameObject.name == "marker")
        {
            mm.call_another_line();
            // Deactivating the marker makes each line trigger a spawn only once.
            collision.gameObject.SetActive(false);
        }
    }
}
