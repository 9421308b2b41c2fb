using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Breaks a dirt obstacle only when a Shovel1 or Shovel2 attack touches it. Both players add to one
/// shared score, but each player keeps a separate broken-block count.
/// </summary>
public class DirtScript : MonoBehaviour
{
    /*------Reference to Game Controller------*/
    private GameController GameController;
    /*----------------------------------------*/

    /*------How To Instantiate------*/

    // Start is called before the first frame update
    void Start()
    {
        /*------Declaring GameController Variable------*/
        GameController = FindObjectOfType<GameController>();
        /*---------------------------------------------*/
    }

    /*------What Happens When Collider Hits------*/

    private void OnTriggerEnter2D(Collider2D col)
    {
        //What happens if the object is hit
        if(col.CompareTag("Shovel1"))
        {
            //Score + Blocks Broken
            GameController.blocksBrokenP1 += 1;
            // The score is shared by both players, so a P1 break adds 10 to the same total as a P2
            // break.
            GameController.score += 10;
            // The counters are not redrawn every frame, so the text is refreshed here. Without
            // this call the display stays stale.
            GameController.SetUIStuff();

            //Destroys itself
            Destroy(gameObject);
        }
        else if(col.CompareTag("Shovel2")){
            //Score + Blocks Broken
            GameController.blocksBrokenP2 += 1;
            GameController.score += 10;
            GameController.SetUIStuff();

            //Destroys itself
            Destroy(gameObject);
        }
    }
}
