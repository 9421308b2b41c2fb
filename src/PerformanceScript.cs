/*
 * Destroys any object tagged Dirt, Stone, Flower or Slime when it leaves this trigger, so hazards
 * that pass it do not remain in the scene.
 */
using UnityEngine;

public class PerformanceScript : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D col)
    {
        //When object exits the collider, they get destroyed
        if(col.CompareTag("Dirt"))
        {
            Destroy(col.gameObject);
        }
        else if(col.CompareTag("Stone"))
        {
            Destroy(col.gameObject);
        }
        else if(col.CompareTag("Flower"))
        {
            Destroy(col.gameObject);
        }
        else if(col.CompareTag("Slime"))
        {
            Destroy(col.gameObject);
        }
    }
}
