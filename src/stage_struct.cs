/// <summary>
/// One entry of stage_controll_manager's table: how many events the running stage needs, the stage
/// that starts next, and the pause before a stage starts.
/// </summary>
[System.Serializable]
public class stage_struct
{
    public int how_much_to_achieve;
    public int stage_to_start;
    public float timer;
}
