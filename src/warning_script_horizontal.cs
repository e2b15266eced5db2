using UnityEngine;

/// <summary>
/// The row warning of the up/down stage. It counts the event, blinks and fires its laser like
/// warning_laser_script, but stands on the given row, across the screen, instead of on a lane.
/// </summary>
public class warning_script_horizontal : warning_laser_script
{
    public new void fire_me(float fireline)
    {
        base.fire_me(fireline);
        self.GetComponent<Rigidbody2D>().transform.position = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0)).x, fireline);
    }
}
