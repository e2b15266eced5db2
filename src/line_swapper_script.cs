/*
 * Trigger at screen centre that sends swap to passing layer-10 objects and plays the swap sound.
 */
using UnityEngine;

public class line_swapper_script : MonoBehaviour {

    public Main_Manager mm;
    public GameObject visual;
    // Use this for initialization
    void Start()
    {
        GetComponent<Rigidbody2D>().transform.position = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0)).x, -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height/2, 0)).y);
        visual.GetComponent<SpriteRenderer>().size *= new Vector2(mm.get_mnogitel(), mm.get_mnogitel());
    }


    // Update is called once per frame
    void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10)
        {
            // DontRequireReceiver lets objects without a swap method pass without an error; the
            // sound plays either way.
            collision.gameObject.SendMessage("swap", null, SendMessageOptions.DontRequireReceiver);
            mm.sm.play_swap_platform_sound();
        }
    }
}
