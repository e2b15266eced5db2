using UnityEngine;

public class projectile_script : MonoBehaviour
{
    float y_accel = 1;
    public float speeddelta = 10;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void spawnme(float xpos, float ypos)
    {
        GetComponent<Rigidbody2D>().transform.position = new Vector2(xpos,ypos);

    }
    // Update is called once per frame
    void Update()
    {
        y_accel += Time.deltaTime * speeddelta;

        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, y_accel);


        

    }


}
