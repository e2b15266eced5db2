using UnityEngine;

public class boss_part_script : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    void OnTriggerEnter2D (Collider2D collision)
    {
    }

    // Update is called once per frame
    void Update() {

    }
}
