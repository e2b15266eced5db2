using UnityEngine;


public class res_change : MonoBehaviour
{
    public GameObject followme;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector2(followme.transform.position.x, transform.position.y);
    }
    public void Awake()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
    }
}
