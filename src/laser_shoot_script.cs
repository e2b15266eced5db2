/*
 * Switches a laser's hit collider. enable_collider logs itself as an animation event, adds one
 * point, turns the collider on and plays the shot sound. disable_collider turns it off and hides
 * the laser.
 */
using UnityEngine;

public class laser_shoot_script : MonoBehaviour
{
    public Main_Manager mm;
    public GameObject main_laser;
    public BoxCollider2D collider;

    // Use this for initialization
    void Start()
    {
        collider.size *= new Vector2(mm.get_mnogitel(), mm.get_mnogitel());
        collider.enabled = false;
    }

    public void enable_collider()
    {
        mm.score_add(1);
        Debug.Log("Laser_shoot_anim event");
        collider.enabled = true;
        mm.sm.play_laser_shot();
    }

    public void disable_collider()
    {
        collider.enabled = false;
        main_laser.SetActive(false);
    }

    public void deactivate()
    {
        main_laser.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
