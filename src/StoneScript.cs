using UnityEngine;

/// <summary>
/// Attach to each stone block; it needs a trigger collider so that pickaxe contact raises
/// OnTriggerEnter2D.
/// </summary>
public class StoneScript : MonoBehaviour
{
    /// <summary>
    /// Cached once in Start; it stays null if the scene has no GameController.
    /// </summary>
    private GameController GameController;
    
    // Start is called before the first frame update
    void Start()
    {
        // Finding the GameController
        GameController = FindObjectOfType<GameController>();
    }

    /// <summary>
    /// Tags other than the two pickaxe tags are ignored, and the block stays.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // If the stone gets hit by one of the pickaxes...
        if (col.CompareTag("Pickaxe1"))
        {
            // The block broken/score values are incremented
            GameController.blocksBrokenP1 += 1;
            // Both players add to the same score, 10 per block, so five blocks give 50.
            GameController.score += 10;
            
            // UI Text gets updated
            GameController.SetUIStuff();
            
            // Block is destroyed
            Destroy(gameObject);
        }
        else if (col.CompareTag("Pickaxe2"))
        {
            // The block broken/score values are incremented
            GameController.blocksBrokenP2 += 1;
            GameController.score += 10;
            
            // UI Text gets updated
            GameController.SetUIStuff();
            
            // Block is destroyed
            Destroy(gameObject);
        }
    }
}
