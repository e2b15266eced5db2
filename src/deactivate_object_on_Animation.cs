/*
 * Hides the GameObject held in self when deactivate is called; nothing else runs.
 */
using UnityEngine;

public class deactivate_object_on_Animation : MonoBehaviour
{
    public GameObject self;

    private void Start()
    {
    }

    public void deactivate()
    {
        this.self.SetActive(false);
    }

    private void Update()
    {
    }
}
