using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Breaks a pot obstacle only when a Hammer1 or Hammer2 attack touches it. A break adds 10 to the
/// shared score and increments that player's broken-block count.
/// </summary>
public class PotScript : MonoBehaviour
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
        if(col.CompareTag("Hammer1"))
        {
            //Score + Blocks Broken
            GameController.blocksBrokenP1 += 1;
            GameController.score += 10;
            // The counters are not redrawn every frame, so each break must refresh the text here.
            GameController.SetUIStuff();

            //Destroys itself
            Destroy(gameObject);
        }
        else if(col.CompareTag("Hammer2")){
            //Score + Blocks Broken
            GameController.blocksBrokenP2 += 1;
            GameController.score += 10;
            GameController.SetUIStuff();

            //Destroys itself
            Destroy(gameObject);
        }
    }
}
